/*
 * Controls the player character and its saved state in PlayerPrefs. Start maps the scene index to
 * an enemy element and a LevelReached value. Each Update re-reads the chosen character to set
 * animation layer, element, class and maxHealth, then ground-checks, animates and moves with the
 * input stored by StartMoving. Contact in OnCollisionEnter2D goes through Damage, which calls
 * Hurt; Hurt either runs Die once at zero health or starts a Knockback that briefly ignores enemy
 * and turret collisions. Falling below y -13 costs health and reloads the scene, and the FallenOff
 * flag tells the reloaded Player to keep that health instead of refilling it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Player : MonoBehaviour {
    /// <summary>
    /// The scene's gameMaster, found by the GameController tag; its xp, currentScore and
    /// levelReached are the values saved on a fall or death.
    /// </summary>
    gameMaster gm;
    /// <summary>
    /// Zero until the first Update has refilled health, then set to 1; nothing in this class sets
    /// it back.
    /// </summary>
    int count;
    /// <summary>
    /// When true, Move cuts horizontal velocity by a quarter each frame before adding the input
    /// force.
    /// </summary>
    public bool gravity;
    /// <summary>
    /// Armed by a grounded jump and spent by exactly one mid-air jump.
    /// </summary>
    public bool canDoubleJump;
    /// <summary>
    /// Difficulty from DiffSelect: 0, 1 and 2 scale damage by a half, one or two times, and set
    /// fall costs of 20, 30 and 40.
    /// </summary>
    public int diff;
    /// <summary>
    /// Character choice, re-read every frame; 12 to 23 behave as 0 to 11 plus an element aura and
    /// 10 less damage taken per hit.
    /// </summary>
    public int playerSelect;
    /// <summary>
    /// Child transform named tag_ground; the ground check is a line cast from the player's position
    /// to it.
    /// </summary>
    Transform tagGround;
    /// <summary>
    /// Written by playerMeleeAttack: true while an attack's cooldown runs.
    /// </summary>
    public bool buttenPressed;
    /// <summary>
    /// Layers that count as ground for the Linecast in Update.
    /// </summary>
    public LayerMask playerMask;
    Rigidbody2D rb2d;
    Animator anim;

    float hInput;
    public bool hardDif;

    public bool lookLeft;

    /// <summary>
    /// Layer indices are looked up once per instance, in Start, so Knockback can toggle collisions
    /// between the player and the enemy and turret layers.
    /// </summary>
    int enemyLayer;
    int turretLayer;
    int playerLayer;

    public float maxSpeed = 3f;
    public float speed = 50f;
    public float jumpPower = 150f;

    public int maxHealth = 100;
    public int currentHealth;
    /// <summary>
    /// Stored health minus the fall cost for the current difficulty.
    /// </summary>
    int healthAfterFall;
	/// <summary>
	/// All of this object's 2D colliders, switched off and on again by Knockback.
	/// </summary>
	Collider2D[] myColls;
    bool isGrounded;
    /// <summary>
    /// Seconds that Knockback keeps the enemy and turret layers ignored after a surviving hit.
    /// </summary>
    public float invincibleAfterHurt = 2f;
    /// <summary>
    /// attackType 1 to 4 is the player's element and picks the elemental table in Damage;
    /// characterType 0, 1 or 2 gives maxHealth 200, 150 or 100.
    /// </summary>
    public int attackType;
    public int characterType;

    /// <summary>
    /// Last total computed by Damage; as a field it keeps its value between hits.
    /// </summary>
    int totDam;
    int firDam;
    int earthDam;
    int windDam;
    int waterDam;
    int layer;
    public GameObject FireAura;
    public GameObject EarthAura;
    public GameObject WindAura;
    public GameObject WaterAura;
    /// <summary>
    /// Element of the scene's enemies, set in Start: 0 to 3 select the fire, earth, wind and water
    /// branches in Damage.
    /// </summary>
    int enemyType;
    int levelReach;
    public Text LReachText;
    AudioSource audio;
    public AudioClip jumpSound;
    public AudioClip walkSound;
    Enemy enemy;
    /// <summary>
    /// Running total of deaths, persisted under DeathCount by Die.
    /// </summary>
    public int deathCount;
    int dieCount;
    /// <summary>
    /// Hit counter persisted under BeenHit; Start resets it to 0 on scenes 0 and 1.
    /// </summary>
    int beenHit;

	void Start () {
        enemyLayer = LayerMask.NameToLayer("enemy");
        turretLayer = LayerMask.NameToLayer("turretshoot");
        playerLayer = LayerMask.NameToLayer("player");
        // The fall flag survives only a reload of the same scene it was set in; any other scene
        // clears it, so the first Update refills health.
        if(PlayerPrefs.GetInt("FallenOff") == 1 && PlayerPrefs.GetInt("levelFellOff") == Application.loadedLevel)
        {

        }
        else
        {
            PlayerPrefs.SetInt("FallenOff", 0);
        }

        audio = GetComponent<AudioSource>();

        // Layer collision settings are global to Physics2D, so a Knockback cut short by a scene
        // load would otherwise leave the player passing through enemies and turrets.
        Physics2D.IgnoreLayerCollision(enemyLayer, playerLayer, false);
        Physics2D.IgnoreLayerCollision(turretLayer, playerLayer, false);

        // Scenes 0 and 1 clear the hit count and the fall flag; scene 1 is where Die sends the
        // player.
        if (Application.loadedLevel > -1 && Application.loadedLevel < 2)
        {
            enemyType = 1;
            beenHit = 0;
            PlayerPrefs.SetInt("BeenHit", beenHit);
            PlayerPrefs.SetInt("FallenOff", 0);
        }
        // Each block of three scene indices gets one element, cycling earth, wind, water, fire,
        // and LevelReached is the index minus 1; for example, scene 6 gives enemyType 2 and
        // LevelReached 5.
        if (Application.loadedLevel > 1 && Application.loadedLevel < 5)
        {
            enemyType = 1;
            levelReach = Application.loadedLevel - 1;
            PlayerPrefs.SetInt("LevelReached", levelReach);
        }
        if (Application.loadedLevel > 4 && Application.loadedLevel < 8)
        {
            enemyType = 2;
            levelReach = Application.loadedLevel - 1;
            PlayerPrefs.SetInt("LevelReached", levelReach);
        }
        if (Application.loadedLevel > 7 && Application.loadedLevel < 11)
        {
            enemyType = 3;
            levelReach = Application.loadedLevel - 1;
            PlayerPrefs.SetInt("LevelReached", levelReach);
        }
        if (Application.loadedLevel > 10 && Application.loadedLevel < 14)
        {
            enemyType = 0;
            levelReach = Application.loadedLevel - 1;
            PlayerPrefs.SetInt("LevelReached", levelReach);
        }
        // From scene 15 the offset becomes 2 and the element cycle repeats; for example, scene 16
        // gives enemyType 1 and LevelReached 14.
        if (Application.loadedLevel > 14 && Application.loadedLevel < 18)
        {
            enemyType = 1;
			levelReach = Application.loadedLevel - 2;
			PlayerPrefs.SetInt("LevelReached", levelReach);
        }
        if (Application.loadedLevel > 17 && Application.loadedLevel < 21)
        {
            enemyType = 2;
			levelReach = Application.loadedLevel - 2;
			PlayerPrefs.SetInt("LevelReached", levelReach);
        }
        if (Application.loadedLevel > 20 && Application.loadedLevel < 24)
        {
            enemyType = 3;
			levelReach = Application.loadedLevel - 2;
			PlayerPrefs.SetInt("LevelReached", levelReach);
        }
        if (Application.loadedLevel > 23 && Application.loadedLevel < 27)
        {
            enemyType = 0;
			levelReach = Application.loadedLevel - 2;
			PlayerPrefs.SetInt("LevelReached", levelReach);
        }
        // Scenes 28 to 32 set only LevelReached, at index minus 3, so enemyType keeps its default
        // 0; an index in none of the ranges writes nothing.
        if (Application.loadedLevel > 27 && Application.loadedLevel < 33)
        {
			levelReach = Application.loadedLevel - 3;
			PlayerPrefs.SetInt("LevelReached", levelReach);
        }
        enemy = FindObjectOfType<Enemy>();

        // Needs an object tagged GameController that carries gameMaster in the scene.
        gm = GameObject.FindGameObjectWithTag("GameController").GetComponent<gameMaster>();
        myColls = GetComponents<Collider2D>();
        rb2d = gameObject.GetComponent<Rigidbody2D>();
        anim = gameObject.GetComponent<Animator>();
        
        // This stored health lasts only when the fall flag survived; otherwise the first Update
        // overwrites it with maxHealth.
        currentHealth = PlayerPrefs.GetInt("CurrentHealth");
        // The path lookup uses this object's name, so tag_ground must be a direct child.
        tagGround = GameObject.Find(name + "/tag_ground").transform;
        

        diff = PlayerPrefs.GetInt("DiffSelect");
    }


    void Update()
    {
        // Read every frame, so layer, element, class and maxHealth follow any change to
        // PlayerSelect.
        playerSelect = PlayerPrefs.GetInt("PlayerSelect");

        // While BeenHit is still 0 in scene 15, every frame reports 100 percent progress through
        // Unity's Social API, with an empty callback.
        if(PlayerPrefs.GetInt("BeenHit") == 0 && Application.loadedLevel == 15)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID", 100.0f, (bool success) => {
            });
        }

        // Selections 0 to 11 give one animation layer full weight, cycle attackType 1 to 4, and
        // step characterType 0, 1, 2 in blocks of four; for example, 6 gives layer 6, attackType 3
        // and characterType 1.
        if (playerSelect == 0)
        {
            anim.SetLayerWeight(0, 1);
            attackType = 1; 
            characterType = 0;
        }
        if (playerSelect == 1)
        {
            anim.SetLayerWeight(1, 1);
            attackType = 2;
            characterType = 0;
        }
        if (playerSelect == 2)
        {
            anim.SetLayerWeight(2, 1);
            attackType = 3;
            characterType = 0;
        }
        if (playerSelect == 3)
        {
            anim.SetLayerWeight(3, 1);
            attackType = 4;
            characterType = 0;
        }
        if (playerSelect == 4)
        {
            anim.SetLayerWeight(4, 1);
            attackType = 1;
            characterType = 1;
        }
        if (playerSelect == 5)
        {
            anim.SetLayerWeight(5, 1);
            attackType = 2;
            characterType = 1;
        }
        if (playerSelect == 6)
        {
            anim.SetLayerWeight(6, 1);
            attackType = 3;
            characterType = 1;
        }
        if (playerSelect == 7)
        {
            anim.SetLayerWeight(7, 1);
            attackType = 4;
            characterType = 1;
        }
        if (playerSelect == 8)
        {
            anim.SetLayerWeight(8, 1);
            attackType = 1;
            characterType = 2;
        }
        if (playerSelect == 9)
        {
            anim.SetLayerWeight(9, 1);
            attackType = 2;
            characterType = 2;
        }
        if (playerSelect == 10)
        {
            anim.SetLayerWeight(10, 1);
            attackType = 3;
            characterType = 2;
        }
        if (playerSelect == 11)
        {
            anim.SetLayerWeight(11, 1);
            attackType = 4;
            characterType = 2;
        }
        // Selections 12 to 23 repeat the layer, element and class of the value 12 lower and also
        // switch on the aura for that element; for example, 17 is 5 plus EarthAura.
        if (playerSelect == 12)
        {
            anim.SetLayerWeight(0, 1);
            attackType = 1;
            characterType = 0;
			FireAura.gameObject.SetActive(true); 
        }
        if (playerSelect == 13)
        {
            anim.SetLayerWeight(1, 1);
            attackType = 2;
            characterType = 0;
			EarthAura.gameObject.SetActive(true);
        }
        if (playerSelect == 14)
        {
            anim.SetLayerWeight(2, 1);
            attackType = 3;
            characterType = 0;
			WindAura.gameObject.SetActive(true);
        }
        if (playerSelect == 15)
        {
            anim.SetLayerWeight(3, 1);
            attackType = 4;
            characterType = 0;
			WaterAura.gameObject.SetActive(true);
        }
        if (playerSelect == 16)
        {
            anim.SetLayerWeight(4, 1);
            attackType = 1;
            characterType = 1;
			FireAura.gameObject.SetActive(true);
        }
        if (playerSelect == 17)
        {
            anim.SetLayerWeight(5, 1);
            attackType = 2;
            characterType = 1;
			EarthAura.gameObject.SetActive(true);
        }
        if (playerSelect == 18)
        {
            anim.SetLayerWeight(6, 1);
            attackType = 3;
            characterType = 1;
			WindAura.gameObject.SetActive(true);
        }
        if (playerSelect == 19)
        {
            anim.SetLayerWeight(7, 1);
            attackType = 4;
            characterType = 1;
			WaterAura.gameObject.SetActive(true);
        }
        if (playerSelect == 20)
        {
            anim.SetLayerWeight(8, 1);
            attackType = 1;
            characterType = 2;
			FireAura.gameObject.SetActive(true);
        }
        if (playerSelect == 21)
        {
            anim.SetLayerWeight(9, 1);
            attackType = 2;
            characterType = 2;
			EarthAura.gameObject.SetActive(true);
        }
        if (playerSelect == 22)
        {
            anim.SetLayerWeight(10, 1);
            attackType = 3;
            characterType = 2;
			WindAura.gameObject.SetActive(true);
        }
        if (playerSelect == 23)
        {
            anim.SetLayerWeight(11, 1);
            attackType = 4;
            characterType = 2;
			WaterAura.gameObject.SetActive(true);
        }
        // An unknown selection leaves characterType at its previous value, 0 at first, which gives
        // 200.
        if(characterType == 0)
        {
            maxHealth = 200;
        }
        if (characterType == 1)
        {
            maxHealth = 150;
        }
        if (characterType == 2)
        {
            maxHealth = 100;
        }


        // This runs here rather than in Start because maxHealth is only known after the selection
        // above. For example, characterType 1 starts at 150 unless a surviving fall flag skips the
        // refill.
        if (count == 0)
        {
            if (PlayerPrefs.GetInt("FallenOff") == 0)
            {
                currentHealth = maxHealth;
                PlayerPrefs.SetInt("CurrentHealth", maxHealth);
            
            }
            count = 1;
        }
        // Grounded means the line to tag_ground touches a collider on a playerMask layer; Jump and
        // the Gravity animator parameter read the result.
        isGrounded = Physics2D.Linecast(transform.position, tagGround.position, playerMask);
        // Both take hInput, the last value given to StartMoving, so movement continues until
        // StartMoving is called again.
        Animations(hInput);
        Move(hInput);

        // Dropping below y -13 counts as falling off; the flag and scene index let the reloaded
        // scene keep the reduced health.
        if (transform.position.y < -13)
        {
            PlayerPrefs.SetInt("FallenOff", 1);
            PlayerPrefs.SetInt("levelFellOff", Application.loadedLevel);
            if (diff == 0)
            {
                // For example, with 150 stored health on difficulty 1, healthAfterFall is 120.
                healthAfterFall = PlayerPrefs.GetInt("CurrentHealth") - 20;
            }
            if (diff == 1)
            {
                healthAfterFall = PlayerPrefs.GetInt("CurrentHealth") - 30;
            }
            if (diff == 2)
            {
                healthAfterFall = PlayerPrefs.GetInt("CurrentHealth") - 40;
            }
            // When diff is not 0, 1 or 2, no cost is computed and healthAfterFall keeps its
            // earlier value, 0 on a fresh instance, which leads to Die.
            PlayerPrefs.SetInt("CurrentHealth", healthAfterFall);
            // Zero or less stores 0 and dies; otherwise progress is saved and the same scene
            // reloads.
            if (PlayerPrefs.GetInt("CurrentHealth") <= 0)
            {
                PlayerPrefs.SetInt("CurrentHealth", 0);
                Die();
            }
            else
            {
                PlayerPrefs.SetInt("Xp", gm.xp);
                PlayerPrefs.SetInt("CurrentHealth", healthAfterFall);
                PlayerPrefs.SetInt("CurrentScore", gm.currentScore);
                PlayerPrefs.SetInt("LevelReached", gm.levelReached);
                Application.LoadLevel(Application.loadedLevel);
            }
        }
    }

    public void Animations(float horizontalInput)
    {//called in update
        anim.SetBool("Gravity", isGrounded);
        anim.SetFloat("Speed", Mathf.Abs(rb2d.velocity.x));

        // Input between -0.1 and 0.1 keeps the current facing; mirroring the X scale also mirrors
        // child objects.
        if (horizontalInput < -0.1f)
        {
            transform.localScale = new Vector3(-1, 1, 1);
            lookLeft = true;
        }
        if (horizontalInput > 0.1f)
        {
            transform.localScale = new Vector3(1, 1, 1);
            lookLeft = false;
        }

    }

    public void Jump()
    {
        // A grounded jump arms one extra jump in the air.
        if (isGrounded)
        {
            audio.clip = jumpSound;
            audio.Play();
            rb2d.AddForce(Vector2.up * jumpPower);
            canDoubleJump = true;
        }
        else {
            if (canDoubleJump) {
                audio.clip = jumpSound;
                audio.Play();
                canDoubleJump = false;
                // Vertical velocity is zeroed first, so the second jump gives the same lift
                // whether the player is rising or falling.
                rb2d.velocity = new Vector2(rb2d.velocity.x, 0);
                rb2d.AddForce(Vector2.up * jumpPower);
            }
        }

    }

    public void StartMoving(float horizontalInput)
    {
        hInput = horizontalInput;

    }
    public void Move(float horizontalInput)
    {//called in update
        // X is cut to 75 percent and applied only when gravity is true, for example 2.0 becomes
        // 1.5; y is kept.
        Vector3 easeVelocity = rb2d.velocity;
        easeVelocity.y = rb2d.velocity.y;
        easeVelocity.z = 0.0f;
        easeVelocity.x *= 0.75f;

        if (gravity)
        {
            rb2d.velocity = easeVelocity;
        }
        // The force scales with input, for example input 1 and speed 50 give a force of 50 to the
        // right; X speed is then clamped to plus or minus maxSpeed, 3 by default, and y is left
        // alone.
        rb2d.AddForce(Vector2.right * speed * horizontalInput);
        if (rb2d.velocity.x > maxSpeed)
        {
            rb2d.velocity = new Vector2(maxSpeed, rb2d.velocity.y);
        }
        if (rb2d.velocity.x < -maxSpeed)
        {
            rb2d.velocity = new Vector2(-maxSpeed, rb2d.velocity.y);
        }
    }

    public void Die()
    {   
        // DeathCount starts at 1 on the first death and grows by one each time.
        if(PlayerPrefs.HasKey("DeathCount") == true)
        {
            deathCount = PlayerPrefs.GetInt("DeathCount") + 1;
        }
        else
        {
            deathCount = 1;
        }
        PlayerPrefs.SetInt("DeathCount", deathCount);
        PlayerPrefs.SetInt("Xp", gm.xp);
        PlayerPrefs.SetInt("CurrentScore", gm.currentScore);
        // HighScore is written when it is absent or lower than the current score; an equal score
        // leaves it unchanged.
        if (PlayerPrefs.HasKey("HighScore") == true)
        {
            if (PlayerPrefs.GetInt("HighScore") < gm.currentScore)
            {
                PlayerPrefs.SetInt("HighScore", gm.currentScore);
            }
        }
        else { PlayerPrefs.SetInt("HighScore", gm.currentScore); }
        // Scene 1 falls in Start's 0 to 1 range, which clears BeenHit and the fall flag.
        Application.LoadLevel(1);
    }

    /// <summary>
    /// Health is clamped to 0..maxHealth. dieCount stops Die from running more than once when
    /// several hits land after death.
    /// </summary>
    public void Hurt()
    {
        if (currentHealth > maxHealth)
        {
            currentHealth = maxHealth;
        }
        if (currentHealth <= 0)
        {
            currentHealth = 0;
            if (dieCount == 0)
            {

                // A killing hit still counts toward BeenHit before Die runs.
                beenHit = PlayerPrefs.GetInt("BeenHit") + 1;
                PlayerPrefs.SetInt("BeenHit", beenHit);
                Die();
                dieCount = dieCount + 1;
            }
            // die
            return;
        }
        else
        {

            // Each hit the player survives adds to BeenHit and starts the timed Knockback
            // coroutine.
            beenHit = PlayerPrefs.GetInt("BeenHit") + 1;
            PlayerPrefs.SetInt("BeenHit", beenHit);
            // Knockback =)
            StartCoroutine(Knockback(invincibleAfterHurt));
        }
    }
	private void OnCollisionEnter2D(Collision2D collision) 
	{
        // Base damage is 10 from an Enemy (15 after scene 14) and 20 from a Boss (40 in scene 23);
        // a collider carrying both components applies both.
        var enemyHit = collision.collider.GetComponent<Enemy>();
        var bossHit = collision.collider.GetComponent<Boss>();



        if (enemyHit != null)
        {
            if (Application.loadedLevel > 14)
            {
                Damage(15, 0, 0, 0, 0);
                Hurt();
            }
            else
            {
				Damage(10, 0, 0, 0, 0);
				Hurt();
            }
			
		}
		if (bossHit != null)
		{
			if (Application.loadedLevel == 23) {
				Damage(40, 0, 0, 0, 0);
				Hurt();
			}
			else {
				Damage(20, 0, 0, 0, 0);
				Hurt();
			}

		}
	}

    /// <summary>
    /// The earthDam, windDam and waterDam parameters hide the fields of the same names, so the
    /// writes below change only the locals.
    /// </summary>
    public void Damage(int dmg, int fireDam, int earthDam, int windDam, int waterDam)
    {//damage this player
        // When all elemental values are zero, as they are from OnCollisionEnter2D, the player's
        // own attackType fills them; every table sums to 40, and after scene 14 each value gains
        // 5.
        if (fireDam == 0 && earthDam == 0 && windDam == 0 && waterDam == 0)
        {
            if (attackType == 1)
            {//fire attack
                waterDam = 15;
                windDam = 5;
                fireDam = 10;
                earthDam = 10;
            }
            if (attackType == 2)
            {//earth attack
                waterDam = 5;
                windDam = 15;
                fireDam = 10;
                earthDam = 10;
            }
            if (attackType == 3)
            {//wind attack
                waterDam = 10;
                windDam = 10;
                fireDam = 15;
                earthDam = 5;
            }
            if (attackType == 4)
            {//water attack
                waterDam = 10;
                windDam = 10;
                fireDam = 5;
                earthDam = 15;
            }
            if (Application.loadedLevel > 14)
            {
                waterDam = waterDam + 5;
                windDam = windDam + 5;
                fireDam = fireDam + 5;
                earthDam = earthDam + 5;
            }
        } //attack stuff
        // Scene 17 doubles earth and scene 26 doubles fire, whether the values came from the table
        // or the caller.
        if (Application.loadedLevel == 17)
        {
            earthDam = earthDam * 2;
        }
        if (Application.loadedLevel == 26)
        {
            fireDam = fireDam * 2;
        }
        // The enemy element is the scene's, set in Start, and totDam keeps its old value if
        // enemyType is outside 0-3.
        if (enemyType == 0)
        {//enemy fire attack
            totDam = dmg + fireDam;
        }
        if (enemyType == 1)
        {//enemy earth attack
            totDam = dmg + earthDam;
        }
        if (enemyType == 2)
        {//enemy wind attack
            totDam = dmg + windDam;
        }
        if (enemyType == 3)
        {//enemy water attack
            totDam = dmg + waterDam;
        }
        // Selections 12 to 23 take 10 off. For example, a fire player in scene 6 (enemyType 2) hit
        // by an Enemy gets 10 + windDam 5 = 15, or 5 with an aura.
        if (playerSelect >= 12 && playerSelect <= 23)
        {
            totDam = totDam - 10;
        }
        // Difficulty 0 halves with integer division, so 15 becomes 7; any diff outside 0 to 2
        // leaves health unchanged.
        if (diff == 1)
        {
            currentHealth = currentHealth - totDam;
        }
        if (diff == 2)
        {
            currentHealth = currentHealth - (totDam * 2);
        }
        if (diff == 0)
        {
            currentHealth = currentHealth - (totDam / 2);
        }
        
        // Hurt runs before the save, so the stored value is already clamped to 0..maxHealth.
        Hurt();
        PlayerPrefs.SetInt("CurrentHealth", currentHealth);
    }



    public IEnumerator Knockback(float hurtTime)
    {
        // These ignores apply to every object on these layers against every player-layer object
        // until they are restored below.
        Physics2D.IgnoreLayerCollision(enemyLayer, playerLayer);
        Physics2D.IgnoreLayerCollision(turretLayer, playerLayer);
		// Animator layer 12 has full weight only during this window.
		anim.SetLayerWeight(12, 1);
        // Switching each collider off and on drops its current contacts, so the ignore settings
        // also apply to bodies already touching.
        foreach (Collider2D thisCol in myColls)
        {
            thisCol.enabled = false;
            thisCol.enabled = true;
        }
        
        // WaitForSeconds runs on scaled time, so pausing with timeScale 0 lengthens the window.
        yield return new WaitForSeconds(hurtTime);

        Physics2D.IgnoreLayerCollision(enemyLayer, playerLayer, false);
        Physics2D.IgnoreLayerCollision(turretLayer, playerLayer, false);
        anim.SetLayerWeight(12, 0);
    }
}
