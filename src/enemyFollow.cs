/*
 * Moves one enemy toward target, lets Damage subtract elemental hits, and hurts the Player on
 * contact. On levels 10, 23 and 32 it starts at 2000 health and loses one point per frame. Its
 * death runs once: it hides and adds difficulty-scaled XP to the shared gameMaster. On levels 10
 * and 23 it also sets an unlock flag, reports achievements and spawns a portal, while level 32
 * raises gameMaster.lastBosses.
 */
using UnityEngine;

public class enemyFollow : MonoBehaviour {
	public float speed = 3f;
	public int curHealth = 300;
	int maxHealth = 300;
	public Transform target;
	private gameMaster gm;
	public GameObject portal;
	AudioSource audio;
	/// <summary>
	/// Keeps the death block to one run, since the object lingers until the death sound ends.
	/// </summary>
	int count = 0;
	public AudioClip deathSound;
	/// <summary>
	/// Base damage added to the elemental value in Damage; Update raises it to 20 once playerSelect
	/// is 12 to 23.
	/// </summary>
	int dmg = 10;
	public GameObject DeathParticle;
	int totDam;
	public int enemyType;
	Player player;
	int fireDam;
	int earthDam;
	int windDam;
	int waterDam;
	int XPAwarded = 500;
	int diff;
	// Use this for initialization
	void Start () {
		player = FindObjectOfType<Player> ();
		curHealth = maxHealth;
		audio = GetComponent<AudioSource> ();
		if (Application.loadedLevel == 10 || Application.loadedLevel == 23 || Application.loadedLevel == 32) {
			curHealth = 2000;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (player.playerSelect >= 12 && player.playerSelect <= 23) {
			dmg = 20;
				}
		gm = GameObject.FindGameObjectWithTag ("GameController").GetComponent<gameMaster> ();
		transform.LookAt (target.position);
		// LookAt aims local z at the target; turning -90 about y points local x there, the axis
		// Translate moves along.
		transform.Rotate (new Vector3(0, -90, 0), Space.Self);
		if (Vector3.Distance(transform.position, target.position) > .1f) {
				transform.Translate (new Vector3 (speed * Time.deltaTime, 0, 0));
			}
		if (Application.loadedLevel == 10 || Application.loadedLevel == 23 || Application.loadedLevel == 32) {
			curHealth = curHealth - 1;
		}
		if (curHealth <= 0 && count == 0) {
			Instantiate(DeathParticle, transform.position, transform.rotation);
			audio.clip = deathSound;
			audio.Play ();
			gameObject.GetComponent<Renderer>().enabled = false;
			gameObject.GetComponent<CircleCollider2D> ().enabled = false;
			foreach (CircleCollider2D cc in gameObject.GetComponentsInChildren<CircleCollider2D> ())
				cc.enabled = false;
			if (Application.loadedLevel == 10 || Application.loadedLevel == 23) {
							// Difficulty 0 halves the 500 XP to 250, difficulty 2 doubles it to
							// 1000, and any other value keeps 500.
							diff = PlayerPrefs.GetInt ("DiffSelect");
							if (diff == 0) {
									XPAwarded = XPAwarded / 2;
							}
							if (diff == 2) {
									XPAwarded = XPAwarded * 2;
							}
							gm.xp = gm.xp + XPAwarded;
							gm.currentScore = gm.currentScore + XPAwarded;
						// gameMaster.Start sees the 1 on a later scene load, grants character id
						// 20 or 21 and sets the flag to 2.
						if (PlayerPrefs.HasKey ("PlayerUnlock3") == false) {
								PlayerPrefs.SetInt ("PlayerUnlock3", 1);
								gm.InputText.text = "Character Unlocked!";
						}
						if (player.attackType == 2) {
								Social.ReportProgress ("ACHIEVEMENT_ID_1", 100.0, (bool success) => {});
						}
						Social.ReportProgress ("ACHIEVEMENT_ID_2", 100.0, (bool success) => {});
						if (Application.loadedLevel == 23) {
							Social.ReportProgress ("ACHIEVEMENT_ID_3", 100.0, (bool success) => {});
						}
						Instantiate (portal, new Vector3 (-12.38f, -4.963606f, 0), Quaternion.identity);
				} 
			else {
				diff = PlayerPrefs.GetInt ("DiffSelect");
				if (diff == 0) {
					XPAwarded = XPAwarded / 2;
				}
				if (diff == 2) {
					XPAwarded = XPAwarded * 2;
				}
				gm.xp = gm.xp + XPAwarded;
				gm.currentScore = gm.currentScore + XPAwarded;
			}
			if (Application.loadedLevel == 32) {
				gm.lastBosses = gm.lastBosses+1;
			}
			count++;
			Destroy (gameObject, deathSound.length);
		}
	}
	/// <summary>
	/// Adds dmg to the element value that the player's attackType picks, and for enemyType 0 to 3
	/// the four values are reset on each call. Example: enemyType 2 with a fire attack and
	/// playerSelect 15, after Update has run, gives 20 + 15 + 5 = 40.
	/// </summary>
	public void Damage(int damage)
	{
		if (enemyType == 0) {
			waterDam = 15;
			windDam = 5;
			fireDam = 10;
			earthDam = 10;
				}
		if (enemyType == 1) {
			waterDam = 5;
			windDam = 15;
			fireDam = 10;
			earthDam = 10;
		}
		if (enemyType == 2) {
			waterDam = 10;
			windDam = 10;
			fireDam = 15;
			earthDam = 5;
		}
		if (enemyType == 3) {
			waterDam = 10;
			windDam = 10;
			fireDam = 5;
			earthDam = 15;
		}
		if (player.playerSelect >= 11 && player.playerSelect <= 23) {
			waterDam = waterDam + 5;
			windDam = windDam + 5;
			fireDam = fireDam + 5;
			earthDam = earthDam + 5;
		}
		if (player.attackType == 1) {
						totDam = dmg + fireDam;
				}
		if (player.attackType == 2) {
			totDam = dmg + earthDam;
		}
		if (player.attackType == 3) {
			totDam = dmg + windDam;
		}
		if (player.attackType == 4) {
			totDam = dmg + waterDam;
		}
		curHealth -= totDam;
		gameObject.GetComponent<Animation>().Play("FlashLegacy");
	}

	void OnTriggerEnter2D(Collider2D col){
		// Only solid Player colliders are hurt: 40 damage on levels 21 to 23 and 20 elsewhere, and
		// only while this enemy still has health.
		if(col.isTrigger == false){
		if((col.tag == "Player")){
			if(Application.loadedLevel == 21 || Application.loadedLevel == 22 || Application.loadedLevel == 23){
				if(curHealth > 0)
					col.GetComponent<Player>().Damage(40, 0, 0, 0, 0);
			}
			else{
				if(curHealth > 0)
					col.GetComponent<Player>().Damage(20, 0, 0, 0, 0);
			}
		}
		}
    }
}
