/*
 * Controls a basic walking enemy that patrols a platform and turns at ledges and walls. It takes
 * elemental damage and, on death, grants difficulty-scaled experience and removes itself after its
 * death sound. Start caches components and the shared Player and gameMaster, and FixedUpdate moves
 * the enemy and checks health. Damage is reached through SendMessageUpwards from Bullet and lowers
 * curHealth.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
		

	//Set in Editor
	public float speed = 1;
	public int curHealth = 40;
	public LayerMask enemyMask;

	//Private Settings
	private int maxHealth = 40;
	/// <summary>
	/// Base damage per hit; raised to 20 in FixedUpdate for playerSelect 12 to 23 and never lowered
	/// again.
	/// </summary>
	private int dmg = 10;
	private int XPAwarded = 20;
	private Rigidbody2D myBody;
	private Transform myTrans;
	private float myWidth;
	private float myHeight;
	private int totDam;
	public int enemyType;
	private Player player;
	private int fireDam;
	private int earthDam;
	private int windDam;
	private int waterDam;
	private gameMaster gm;
	public GameObject DeathParticle;
	private AudioSource audio;
	/// <summary>
	/// Guards the death sequence so rewards run once while the object lingers.
	/// </summary>
	private int count;
	public AudioClip deathSound;
	private int diff;



	void  Start ()
	{
		audio = GetComponent<AudioSource>(); //picks up audio source to play sound when hit
		curHealth = maxHealth;
		myTrans = this.transform; //cache our transform and rigidbody2D
		myBody = GetComponent<Rigidbody2D> ();
		SpriteRenderer mySprite = GetComponent<SpriteRenderer> (); //cache our sprite renderer
		myWidth = mySprite.bounds.extents.x; //find the half width and height
		myHeight = mySprite.bounds.extents.y;

		player = FindObjectOfType<Player> ();

		gm = GameObject.FindGameObjectWithTag ("GameController").GetComponent<gameMaster>();

		int turretLayer = LayerMask.NameToLayer ("turretshoot");
		int enemyLayer = LayerMask.NameToLayer ("enemy");
		// This setting is global to the 2D physics world, not only this object, and every enemy's
		// Start sets it again.
		Physics2D.IgnoreLayerCollision (enemyLayer, turretLayer);
	}

	void  FixedUpdate ()
	{
	//create the forward and down vectors
		Vector2 lineCastPos = myTrans.position.toVector2() - myTrans.right.toVector2() * myWidth + Vector2.up * myHeight;
	//getting down vector
		Debug.DrawLine(lineCastPos, lineCastPos + Vector2.down);
		// A missing hit below the corner means the floor has ended, and a hit within 0.05 units
		// ahead means a wall.
		bool isGrounded = Physics2D.Linecast(lineCastPos, lineCastPos + Vector2.down, enemyMask);
	//getting forward vector
		Debug.DrawLine(lineCastPos, lineCastPos - myTrans.right.toVector2() * 0.05f);
		bool isBlocked = Physics2D.Linecast(lineCastPos, lineCastPos - myTrans.right.toVector2() * 0.05f, enemyMask);

		if ((player.playerSelect >= 12) && (player.playerSelect <= 23)) {
			dmg = 20;
		}

	//if there is no floor or there is something in the way, turn around
		if (!isGrounded || isBlocked) {
			Vector3 currRot = myTrans.eulerAngles;
			// A 180-degree turn about y flips right, which reverses the velocity below.
			currRot.y += 180;
			myTrans.eulerAngles = currRot;
		}

	//always move forward
		Vector2 myVel = myBody.velocity;
		// Only x is replaced so gravity still drives y.
		myVel.x = -myTrans.right.x * speed;
		myBody.velocity = myVel;

		// Damage only lowers curHealth; death is handled here on the next physics step.
		if (curHealth <= 0 && count == 0) {
			Instantiate (DeathParticle, myTrans.position, myTrans.rotation);
			audio.clip = deathSound;
			audio.Play ();
			diff = PlayerPrefs.GetInt ("DiffSelect");
			// From 20, difficulty 0 gives 10 and difficulty 2 gives 40.
			if (diff == 0) {XPAwarded = XPAwarded/2;}
			if (diff == 2) {XPAwarded = XPAwarded*2;}
			gm.xp += XPAwarded;
			gm.currentScore += XPAwarded;
			gameObject.GetComponent<Renderer>().enabled = false;
			// Only this object's own BoxCollider2D is disabled; colliders on children stay as they
			// are.
			gameObject.GetComponent<BoxCollider2D>().enabled = false;
			// Destruction waits for the death clip so the sound can finish.
			Destroy (gameObject, deathSound.length);
			count += 1;
		}

	}

	public void Damage(int damage){
		// Each enemyType takes 15 from one element, 5 from another and 10 from the other two.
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
		// Selections 11 to 23 add 5 to every element.
		if (player.playerSelect >= 11 && player.playerSelect <= 23) {
			waterDam += 5;
			windDam += 5;
			fireDam += 5;
			earthDam += 5;}
		// Example: enemyType 1, attackType 3, playerSelect 5 gives 10+15=25, so a 40-health enemy
		// dies on the second hit.
		if (player.attackType == 1) {totDam = dmg + fireDam;}
		if (player.attackType == 2) {totDam = dmg + earthDam;}
		if (player.attackType == 3) {totDam = dmg + windDam;}
		if (player.attackType == 4) {totDam = dmg + waterDam;}
		curHealth -= totDam;

		gameObject.GetComponent<Animation>().Play("FlashLegacy");
	}

}
