/*
 * Drives a shooting enemy. Start sets health and finds the controller and player, and Update turns
 * the animator toward the target and runs a one-time death sequence once health is at or below
 * zero. Attack fires bullets on a timer, and Damage subtracts a total built from the player's
 * attack type and this enemy's type. Death adds difficulty-scaled XP to the shared gameMaster; on
 * boss levels it also spawns a portal, unlocks a character and reports achievements.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class turretAI : MonoBehaviour {

    /// <summary>
    /// Overwritten in Start with maxHealth, or 1000 on levels 4, 17 and 32. turretHealth scales its
    /// bar with the same 100 and 1000 maxima, so change them together.
    /// </summary>
    public int curHealth = 100;
    private int maxHealth = 100;
    public float distance;
    public float wakeRange;
    public float shootInterval;
    public float bulletSpeed = 100f;
    /// <summary>
    /// Seconds accumulated by Attack since the last shot; reset to zero when a bullet fires.
    /// </summary>
    public float bulletTimer;
    public bool awake;
    public bool lookingRight = true;
    public GameObject bullet;
    public Transform target;
    public Animator anim;
    public Transform shootPointLeft;
    public Transform shootPointRight;
    private gameMaster gm;
    private Player player;
    /// <summary>
    /// Holds the last computed hit. When the player's attackType is outside 1 to 4, Damage
    /// subtracts the previous total again, starting from 0.
    /// </summary>
    private int totDam;
    public int enemyType;
    private int fireDam;
    private int dmg = 10;
    private int earthDam;
    private int windDam;
    private int waterDam;
    public GameObject portal;
    public GameObject DeathParticle;
    private AudioSource audio;
    /// <summary>
    /// Zero until the death sequence runs. It becomes 1 right after, then 2 after the boss branch,
    /// so the sequence never repeats.
    /// </summary>
    private int count;
    public AudioClip deathSound;
    private int diff;
    private int XPAwarded = 100;
    private int bossXPAwarded = 400;

    // Use this for initialization
    void Start()
    {
        audio = GetComponent<AudioSource>();
        gm = GameObject.FindGameObjectWithTag("GameController").GetComponent<gameMaster>();

        curHealth = maxHealth;
        anim = gameObject.GetComponent<Animator>();
        player = Object.FindObjectOfType<Player>();
        if ((Application.loadedLevel == 4) || (Application.loadedLevel == 17) || (Application.loadedLevel == 32))
        {
            curHealth = 1000;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame and never set back, so dmg stays 20 once raised.
        if ((player.playerSelect >= 12) && (player.playerSelect <= 23))
        {
            dmg = 20;
        }
        // A target to the right gives animation layer 1 full weight; equal x positions leave the
        // weights as they were.
        if (target.transform.position.x > transform.position.x)
        {
            
            anim.SetLayerWeight(1, 1.0f);
        }
        if (target.transform.position.x < transform.position.x)
        {
            anim.SetLayerWeight(1, 0.0f);
            anim.SetLayerWeight(0, 1.0f);
        }

                // The count == 0 test is needed because curHealth stays at or below zero on every
                // frame until the delayed Destroy runs.
                if ((curHealth <= 0) && count == 0)
                {
                    Instantiate(DeathParticle, transform.position, transform.rotation);
                    audio.clip = deathSound;
                    audio.Play();
                    // Difficulty 0 halves the award, 2 doubles it, and other values keep it: 100
                    // becomes 50 or 200. The scaling changes the field in place, but only once,
                    // because the block runs once.
                    diff = PlayerPrefs.GetInt("DiffSelect");
                    if (diff == 0)
                    {
                        XPAwarded = XPAwarded / 2;
                    }
                    if (diff == 2)
                    {
                        XPAwarded = XPAwarded * 2;
                    }
                    gm.xp += XPAwarded;
                    gm.currentScore += XPAwarded;
                    gameObject.GetComponent<Renderer>().enabled = false;
                    gameObject.GetComponentInChildren<BoxCollider2D>().enabled = false;
                    PolygonCollider2D[] col = gameObject.GetComponentsInChildren<PolygonCollider2D>();
                    foreach (PolygonCollider2D colider in col)
                        colider.enabled = false;
                    count++;

                    // Both level 4 and level 17 enter here, since count was just raised to 1.
                    if (((Application.loadedLevel == 4) || ((Application.loadedLevel == 17) && (count == 1))))
                    {
                        Instantiate(DeathParticle, transform.position, transform.rotation);
                        audio.clip = deathSound;
                        audio.Play();
                        if (player.attackType == 3) {
                            Social.ReportProgress(EWResources.achievement_earth_weakness, 100.0f, (bool success) =>
                            {});
                        }
                        // The boss bonus scales the same way: 400 becomes 200 or 800.
                        if (diff == 0)
                        {
                            bossXPAwarded = bossXPAwarded / 2;
                        }
                        if (diff == 2)
                        {
                            bossXPAwarded = bossXPAwarded * 2;
                        }
                        gm.xp += bossXPAwarded;
                        gm.currentScore += bossXPAwarded;
                        // The portal spawns at a fixed world position, not at this enemy.
                        Instantiate(portal, new Vector3(-18.8f, -5.54f, 0f), Quaternion.identity);
                        gameObject.GetComponent<Renderer>().enabled = false;
                        gameObject.GetComponentInChildren<BoxCollider2D>().enabled = false;
                        PolygonCollider2D[] cols = gameObject.GetComponentsInChildren<PolygonCollider2D>();
                        foreach (PolygonCollider2D colider in cols)
                            colider.enabled = false;
                        

                        // The unlock message shows only the first time the key is written.
                        if (!PlayerPrefs.HasKey("PlayerUnlock1"))
                        {
                            PlayerPrefs.SetInt("PlayerUnlock1", 1);
                            gm.InputText.text = "Character Unlocked!";
                        }


                        Social.ReportProgress(EWResources.achievement_earth_lord_defeated, 100.0f, (bool success) =>
                        {});
                        if (Application.loadedLevel == 17)
                        {
                            Social.ReportProgress(EWResources.achievement_empowered_earth_lord_defeated, 100.0f, (bool success) =>
                            {});
                        }
                        count++;
                    }
                    if (Application.loadedLevel == 32)
                    {
                        gm.lastBosses++;
                    }

                    // Destruction waits for the death clip's length so the sound can finish; the
                    // renderer and colliders are already off.
                    Destroy(gameObject, deathSound.length);
                }
                
        }

    public void Attack(bool attackingRight)
    {
        // The timer grows by Time.deltaTime per call, so the interval is in seconds only if Attack
        // is called once per frame.
        bulletTimer += Time.deltaTime;
        if (bulletTimer >= shootInterval)
        {
            // Storing the Vector3 difference as a Vector2 drops z. Normalizing makes the bullet
            // speed equal bulletSpeed whatever the distance.
            Vector2 dir = (target.transform.position - transform.position);
            dir.Normalize();
            if (attackingRight == false) {
                anim.SetLayerWeight(1, 1.0f);
                GameObject shotClone = (GameObject)Instantiate(bullet, shootPointLeft.transform.position, shootPointLeft.transform.rotation);
                shotClone.GetComponent<Rigidbody2D>().velocity = dir * bulletSpeed;
                bulletTimer = 0f;
            }
            if (attackingRight == true) {
                GameObject shotClone = (GameObject)Instantiate(bullet, shootPointRight.transform.position, shootPointRight.transform.rotation);
                shotClone.GetComponent<Rigidbody2D>().velocity = dir * bulletSpeed;
                bulletTimer = 0f;
            }
        }
    }

        /// <summary>
        /// Result is dmg plus this enemy's value for the player's element. Example: enemyType 0 hit
        /// by attackType 4 with playerSelect 15 and dmg already 20 gives 20 + (15 + 5) = 40.
        /// </summary>
        public void Damage(int damage)
    {
        // An enemyType outside 0 to 3 keeps the previous values, which start at 0.
        if (enemyType == 0)
        {
            waterDam = 15;
            windDam = 5;
            fireDam = 10;
            earthDam = 10;
        }
        if (enemyType == 1)
        {
            waterDam = 5;
            windDam = 15;
            fireDam = 10;
            earthDam = 10;
        }
        if (enemyType == 2)
        {
            waterDam = 10;
            windDam = 10;
            fireDam = 15;
            earthDam = 5;
        }
        if (enemyType == 3)
        {
            waterDam = 10;
            windDam = 10;
            fireDam = 5;
            earthDam = 15;
        }
        // This range starts at 11, one below the range that sets dmg to 20 in Update.
        if ((player.playerSelect >= 11) && (player.playerSelect <= 23))
        {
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
        // Health is not clamped and may go below zero; Update's <= 0 test handles that.
        curHealth -= totDam;
        gameObject.GetComponent<Animation>().Play("FlashLegacy");
    }

}
