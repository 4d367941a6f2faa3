/*
 * Runs a flying boss that turns to face its target each frame, closes in until within two units,
 * and fires when BFolShot triggers report the player. It takes the same elemental damage as the
 * other enemies. Update combines movement with the death sequence, which runs only once. In scenes
 * 13 and 26 that sequence also unlocks a character, reports achievements and spawns a portal.
 * Damage only lowers curHealth, and death is handled on the next Update.
 */
using UnityEngine;

public class FolShoot : MonoBehaviour {

	//Set in Editor
	public float speed = 3;
	/// <summary>
	/// Overwritten in Start with maxHealth, or with 2000 in scenes 13, 26 and 32.
	/// </summary>
	public int curHealth = 200;
	public bool lookingRight = true;

	//Private Settings
	private int maxHealth = 200;
	private int dmg = 10;
	private int XPAwarded = 500;

	//bullet spawn points
	public Transform target;
	public float distance;
	public float shootInterval;
	public float bulletSpeed;
	public float bulletTimer;
	public GameObject bullet;
	public Transform shootPointLeft;
	public Transform shootPointRight;
	private gameMaster gm;
	/// <summary>
	/// Holds the negated frame time, used as the step along local x.
	/// </summary>
	private float timer;
	public GameObject portal;
	public GameObject DeathParticle;
	private AudioSource audio;
	private int count;
	public AudioClip deathSound;
	private int totDam;
	public int enemyType;
	private Player player;
	private int fireDam;
	private int earthDam;
	private int windDam;
	private int waterDam;
	private int diff;
	
	void  Start ()
	{
		player = FindObjectOfType<Player> ();
		audio = GetComponent<AudioSource>(); //picks up audio source to play sound when hit
		
		curHealth = maxHealth;
		
		gm = GameObject.FindGameObjectWithTag ("GameController").GetComponent<gameMaster>();
		
		if (Application.loadedLevel == 13  || Application.loadedLevel == 26 || Application.loadedLevel == 32)
		{
			curHealth = 2000;
		}
	}

	void  Update ()
	{
		// Once raised to 20 for playerSelect 12 to 23, dmg is never lowered.
		if ((player.playerSelect >= 12) && (player.playerSelect <= 23)) {
			dmg = 20;
		}
		// LookAt points local z at the target, and the 90-degree turn about y then leaves local -x
		// pointing at it, which is why the step below is negative.
		transform.LookAt(target.position);
		transform.Rotate (new Vector3 (0, 90, 0), Space.Self); //facing player
		timer = Time.deltaTime;
		timer = timer*-1;
		// The boss moves only while farther than 2 units away. Translate works in local space, so
		// with speed 3 it closes at 3 units per second.
		if (Vector3.Distance(transform.position, target.position) >2 ) {
			transform.Translate(new Vector3((timer * speed),0,0));} //move toward player
		// The count guard keeps the rewards and effects from repeating while the object lingers.
		if (curHealth <= 0 && count == 0) {
			Instantiate(DeathParticle, transform.position, transform.rotation);
			audio.clip = deathSound;
			audio.Play ();
			gameObject.GetComponent<Renderer>().enabled = false;
			// Disabling every CircleCollider2D on this object and its children stops further hits
			// while the object waits to be destroyed.
			gameObject.GetComponent<CircleCollider2D>().enabled = false;
			foreach (CircleCollider2D cc in gameObject.GetComponentsInChildren<CircleCollider2D>())
				cc.enabled = false;
			if (Application.loadedLevel == 13 || Application.loadedLevel == 26) {
				diff = PlayerPrefs.GetInt ("DiffSelect");
				// From 500, difficulty 0 gives 250 and difficulty 2 gives 1000.
				if (diff == 0) {XPAwarded = XPAwarded/2;}
				if (diff == 2) {XPAwarded = XPAwarded*2;}
				gm.xp += XPAwarded;
				gm.currentScore += XPAwarded;
				// The unlock key is written only when absent, so the message shows once per save.
				if (!PlayerPrefs.HasKey ("PlayerUnlock4")){
					PlayerPrefs.SetInt("PlayerUnlock4", 1);
					gm.InputText.text = "Character Unlocked!";}
				if (player.attackType == 4) {
					// Reporting progress 100 completes the achievement; the callback result is
					// ignored.
					Social.ReportProgress("ACHIEVEMENT_ID_4", 100.0f, (bool success) => {});}
				Social.ReportProgress("ACHIEVEMENT_ID_5", 100.0f, (bool success) => {});
				if (Application.loadedLevel == 26) {
					Social.ReportProgress("ACHIEVEMENT_ID_6", 100.0f, (bool success) => {});}
				// The portal appears at fixed world coordinates, only in scenes 13 and 26.
				Instantiate(portal, new Vector3(-10.38f,-5.46f,0), Quaternion.identity);}
			else { 
				diff = PlayerPrefs.GetInt ("DiffSelect");
				if (diff == 0) {XPAwarded = XPAwarded/2;}
				if (diff == 2) {XPAwarded = XPAwarded*2;}
				gm.xp += XPAwarded;
				gm.currentScore += XPAwarded;}
			// Scene 32 takes the else branch for experience and also adds to lastBosses.
			if (Application.loadedLevel == 32) {
				gm.lastBosses += 1;}
			count += 1;
			// Destruction waits for the death clip's length.
			Destroy (gameObject, deathSound.length);
		}
	
	}

	public void Damage(int damage) {
		//if statement in case
		if (enemyType == 0) {waterDam = 15;
			windDam = 5;
			fireDam = 10;
			earthDam = 10;}
		if (enemyType == 1) {waterDam = 5;
			windDam = 15;
			fireDam = 10;
			earthDam = 10;}
		if (enemyType == 2) {waterDam = 10;
			windDam = 10;
			fireDam = 15;
			earthDam = 5;}
		if (enemyType == 3) {waterDam = 10;
			windDam = 10;
			fireDam = 5;
			earthDam = 15;}
		// The +5 bonus starts at playerSelect 11, while dmg's raise starts at 12.
		if (player.playerSelect >= 11 && player.playerSelect <= 23) {
			waterDam += 5;
			windDam += 5;
			fireDam += 5;
			earthDam += 5;}
		if (player.attackType == 1) {totDam = dmg + fireDam;}
		if (player.attackType == 2) {totDam = dmg + earthDam;}
		if (player.attackType == 3) {totDam = dmg + windDam;}
		if (player.attackType == 4) {totDam = dmg + waterDam;}
		// Example: enemyType 3, attackType 2, playerSelect 20 gives dmg 20 plus earthDam 15+5, so
		// 40 per hit, and 2000 health takes 50 hits.
		curHealth -= totDam;

		gameObject.GetComponent<Animation>().Play("FlashLegacy");
	}

	/// <summary>
	/// Called each physics step while the player stays in a BFolShot trigger, so bulletTimer
	/// advances only during contact and is shared by both sides.
	/// </summary>
	public void Attack(bool attackingRight){
		bulletTimer += Time.deltaTime;
		
		if (bulletTimer >= shootInterval) {
			
			Vector2 direction;
			
			// Both spawn points use the same normalized boss-to-target direction; only position
			// and rotation differ.
			direction = target.transform.position - transform.position;
			direction.Normalize();
			
			if (attackingRight == false) {
				GameObject bulletClone; 
				bulletClone = (GameObject)Instantiate(bullet, shootPointLeft.transform.position, shootPointLeft.transform.rotation);
				bulletClone.GetComponent<Rigidbody2D>().velocity = direction*bulletSpeed;
				
				bulletTimer = 0;
			}
			if (attackingRight == true) {
				GameObject bulletClone;
				bulletClone = (GameObject)Instantiate(bullet, shootPointRight.transform.position, shootPointRight.transform.rotation);
				bulletClone.GetComponent<Rigidbody2D>().velocity = direction*bulletSpeed;
				bulletTimer = 0;
			}
		}
	}
}
