/*
 * Drives a patrolling boss that walks until it loses floor or hits a wall, takes elemental damage
 * from player shots, fires when child triggers report the player, and on death pays out experience
 * scaled by difficulty. Start caches components and the scene-wide Player and gameMaster.
 * FixedUpdate handles movement and the death sequence, which runs only once. Damage lowers
 * curHealth, which FixedUpdate checks on the next physics step. Attack is called from BossShoot
 * triggers, and both sides share bulletTimer.
 */
using UnityEngine;

public class Boss : MonoBehaviour {
	
	
	//Set in Editor
	public float speed = 1;
	/// <summary>
	/// Overwritten in Start, by maxHealth or by 300 in some scenes, so the Inspector value does not
	/// last into play.
	/// </summary>
	public int curHealth = 100;
	public LayerMask enemyMask;
	public bool lookingRight = true;
	public float bulletSpeed = 100;
	
	//Private Settings
	private int maxHealth = 100;
	/// <summary>
	/// Base damage added to every hit in Damage; FixedUpdate raises it to 20 for playerSelect 12 to
	/// 23, and nothing lowers it again.
	/// </summary>
	private int dmg = 10;
	private int XPAwarded = 500;
	private Rigidbody2D myBody;
	private Transform myTrans;
	private float myWidth;
	private float myHeight;
	private Player player;
	
	//bullet spawn points
	public GameObject bullet;
	public Transform target;
	public Transform shootPointLeft;
	public Transform shootPointRight;
	private gameMaster gm;
	public float distance;
	public float wakeRange;
	public float shootInterval;
	public float bulletTimer;
	public GameObject portal;
	public GameObject DeathParticle;
	private AudioSource audio;
	/// <summary>
	/// Guards the death sequence so effects and rewards run only once while the object waits to be
	/// destroyed.
	/// </summary>
	private int count;
	public AudioClip deathSound;
	private int totDam;
	public int enemyType;
	private int fireDam;
	private int earthDam;
	private int windDam;
	private int waterDam;
	private int diff;
	
	
	
	void  Start ()
	{
		player = FindObjectOfType<Player>();
		audio = GetComponent<AudioSource>(); //picks up audio source to play sound when hit
		curHealth = maxHealth;
		myTrans = this.transform; //cache our transform and rigidbody2D
		myBody = GetComponent<Rigidbody2D> ();
		SpriteRenderer mySprite = GetComponent<SpriteRenderer> (); //cache our sprite renderer
		myWidth = mySprite.bounds.extents.x; //find the half width and height
		myHeight = mySprite.bounds.extents.y;
		
		gm = GameObject.FindGameObjectWithTag ("GameController").GetComponent<gameMaster>();
		
		// Scene build indices 7, 20 and 32 give this boss 300 health instead of maxHealth.
		if (Application.loadedLevel == 7  || Application.loadedLevel == 20 || Application.loadedLevel == 32)
		{
			curHealth = 300;
		}
	}
	
	void  FixedUpdate ()
	{	
		if ((player.playerSelect >= 12) && (player.playerSelect <= 23)) {
			dmg = 20;
		}
		
		//create the forward and down vectors
		Vector2 lineCastPos = myTrans.position.toVector2() - myTrans.right.toVector2() * myWidth + Vector2.up * myHeight;
		//getting down vector
		Debug.DrawLine(lineCastPos, lineCastPos + Vector2.down);
		// If a one-unit downward probe from that corner hits nothing on enemyMask, the front has
		// run off the floor.
		bool isGrounded = Physics2D.Linecast(lineCastPos, lineCastPos + Vector2.down, enemyMask);
		//getting forward vector
		Debug.DrawLine(lineCastPos, lineCastPos - myTrans.right.toVector2() * 0.05f);
		bool isBlocked = Physics2D.Linecast(lineCastPos, lineCastPos - myTrans.right.toVector2() * 0.05f, enemyMask);
		
		//if there is no floor or there is something in the way, turn around
		if (!isGrounded || isBlocked) {
			Vector3 currRot = myTrans.eulerAngles;
			// Turning 180 degrees about y flips right, which reverses the velocity set below.
			currRot.y += 180;
			myTrans.eulerAngles = currRot;
		}
		
		//always move forward
		Vector2 myVel = myBody.velocity;
		// Only x is replaced so gravity keeps acting on y; the boss moves along -right at speed
		// units per second.
		myVel.x = -myTrans.right.x * speed;
		myBody.velocity = myVel;
		
		
		if (curHealth <= 0 && count == 0) {
			Instantiate(DeathParticle, myTrans.position, myTrans.rotation);
			audio.clip = deathSound;
			audio.Play ();
			// Hiding the sprite and disabling the colliders makes the boss vanish and stop taking
			// hits while the object lingers for the death sound.
			gameObject.GetComponent<Renderer>().enabled = false;
			gameObject.GetComponentInChildren<BoxCollider2D>().enabled = false;
			PolygonCollider2D[] halfcol = gameObject.GetComponentsInChildren<PolygonCollider2D>();
			foreach (PolygonCollider2D hc in halfcol)
				hc.enabled = false;
			if (Application.loadedLevel == 7 || Application.loadedLevel == 20) {
				diff = PlayerPrefs.GetInt ("DiffSelect");
				// XPAwarded is changed in place, and the count guard keeps it from compounding.
				// From 500, difficulty 0 gives 250, difficulty 2 gives 1000, and any other value
				// keeps 500.
				if (diff == 0) {XPAwarded = XPAwarded/2;}
				if (diff == 2) {XPAwarded = XPAwarded*2;}
				gm.xp += XPAwarded;
				gm.currentScore += XPAwarded;
				// The unlock key is written only when absent, so the message shows once per save.
				if (!PlayerPrefs.HasKey ("PlayerUnlock2")){
					PlayerPrefs.SetInt("PlayerUnlock2", 1);
					gm.InputText.text = "Character Unlocked!";}
				if (player.attackType == 1) {
					// Reporting progress 100 marks the achievement complete; the callback's result
					// is ignored.
					Social.ReportProgress("ACHIEVEMENT_ID_1", 100.0f, (bool success) => {});}
				Social.ReportProgress("ACHIEVEMENT_ID_2", 100.0f, (bool success) => {});
				if (Application.loadedLevel == 20) {
					Social.ReportProgress("ACHIEVEMENT_ID_3", 100.0f, (bool success) => {});}
				// The portal spawns at fixed world coordinates, and only in scenes 7 and 20.
				Instantiate(portal, new Vector3(-10.38f,-6.014719f,0), Quaternion.identity);}
			else {
				diff = PlayerPrefs.GetInt ("DiffSelect");
				if (diff == 0) {XPAwarded = XPAwarded/2;}
				if (diff == 2) {XPAwarded = XPAwarded*2;}
				gm.xp += XPAwarded;
				gm.currentScore += XPAwarded;}
			if (Application.loadedLevel == 32) {
				// Scene 32 takes the else branch for experience and also counts toward lastBosses.
				gm.lastBosses += 1;}
			count += 1;
			// Destruction waits for the death clip's length so the sound can finish.
			Destroy (gameObject, deathSound.length);
		}
		
	}
	
	public void Damage(int damage){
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
		// This bonus starts at playerSelect 11, but dmg's raise to 20 starts at 12, so selection
		// 11 gets the +5 here while dmg stays 10.
		if (player.playerSelect >= 11 && player.playerSelect <= 23) {
			waterDam += 5;
			windDam += 5;
			fireDam += 5;
			earthDam += 5;}
		if (player.attackType == 1) {totDam = dmg + fireDam;}
		if (player.attackType == 2) {totDam = dmg + earthDam;}
		if (player.attackType == 3) {totDam = dmg + windDam;}
		if (player.attackType == 4) {totDam = dmg + waterDam;}
		// Example: enemyType 0, attackType 4, playerSelect 15 gives waterDam 15+5=20 and dmg 20,
		// so curHealth falls by 40.
		curHealth -= totDam;
		
		gameObject.GetComponent<Animation>().Play("FlashLegacy");
	}
	
	/// <summary>
	/// Called every physics step while the player stays inside a BossShoot trigger, so bulletTimer
	/// only advances during that contact.
	/// </summary>
	public void Attack(bool attackingRight)
	{
		bulletTimer += Time.deltaTime;
		
		// Example: with shootInterval 1 and a 0.02 s step, a shot fires about every 50 calls; the
		// timer resets to 0 and drops any remainder.
		if (bulletTimer >= shootInterval)
		{
			
			Vector2 direction;
			
			// Both sides aim along the same normalized boss-to-target direction; only the spawn
			// position and rotation differ.
			direction = target.transform.position - transform.position;
			direction.Normalize();
			
			if(attackingRight == false)
			{
				GameObject bulletClone; 
				bulletClone = (GameObject)Instantiate(bullet, shootPointLeft.transform.position, shootPointLeft.transform.rotation);
				bulletClone.GetComponent<Rigidbody2D>().velocity = direction*bulletSpeed;
				
				bulletTimer = 0;
			}
			if(attackingRight == true)
			{
				GameObject bulletClone;
				bulletClone = (GameObject)Instantiate(bullet, shootPointRight.transform.position, shootPointRight.transform.rotation);
				bulletClone.GetComponent<Rigidbody2D>().velocity = direction*bulletSpeed;
				bulletTimer = 0;
			}
		}
	}
	
}
