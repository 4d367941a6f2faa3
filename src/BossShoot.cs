/*
 * Passes the player's presence in this trigger to the parent Boss, firing from the left shoot
 * point when isLeft is set and from the right one otherwise.
 */
using UnityEngine;

public class BossShoot : MonoBehaviour {

	public Boss boss;
	public bool isLeft;


	void Start()
	{
		boss = this.gameObject.GetComponentInParent<Boss>();
	}

	void  OnTriggerStay2D (Collider2D col)
	{
		// Playerがいるかどうかを判定するタグ
		if (col.CompareTag ("Player")) {
			if (isLeft){
				boss.Attack(false);
			}
			else {
				boss.Attack(true);
			}
		}
	}
}
