/*
 * Passes the player's presence in this trigger to the parent FolShoot, firing from the left shoot
 * point when isLeft is set and from the right one otherwise.
 */
using UnityEngine;

public class BFolShot : MonoBehaviour {
	
	public FolShoot boss;
	public bool isLeft;
	
	
	void Start()
	{
		boss = this.gameObject.GetComponentInParent<FolShoot>();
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
