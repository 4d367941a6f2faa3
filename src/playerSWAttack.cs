/*
 * Pressing c while idle enables attackTrigger for 0.3 seconds, counted down by frame time. The
 * state is mirrored into the Animator's Attacking bool, with layer 1 at full weight. Awake starts
 * the trigger disabled.
 */
using UnityEngine;

public class playerSWAttack : MonoBehaviour {

	private bool attacking = false;
	private float attackTimer = 0;
	private float attackCD = 0.3f;

	public Collider2D attackTrigger;

	private Animator anim;



	void Awake()
	{
		anim = gameObject.GetComponent<Animator> ();
		attackTrigger.enabled = false;
		}
	
	void Update()
	{


		anim.SetLayerWeight (1, 1);

	    if(Input.GetKeyDown("c") && !attacking)
		{
						attacking = true;
						attackTimer = attackCD;

						attackTrigger.enabled = true;
						
				}

		if(attacking)
		{
			if(attackTimer > 0)
			{
				attackTimer -= Time.deltaTime;
			}
			else
			{
				attacking = false;
				attackTrigger.enabled = false;
		
		}

		}
		anim.SetBool ("Attacking", attacking);
	}

}
