/*
 * Runs the player's attacks. Awake reads the selection from PlayerPrefs into attackType and
 * characterType, using the same table as Player, and startAttack records the input that Update
 * hands to Attaack every frame. An attack enables the hitbox collider for attackCD seconds and
 * plays the sound. For characterType 1 or 2 it instead disables the hitbox and spawns a projectile
 * at firePoint. While the timer runs, player.buttenPressed stays true; at expiry the flag and the
 * hitbox clear, and the Animator's Attacking bool follows the state every frame.
 */
using UnityEngine;

public class playerMeleeAttack : MonoBehaviour {

    bool attacking;
    float attackTimer;
    /// <summary>
    /// Seconds an attack stays active before another can begin.
    /// </summary>
    float attackCD = 0.3f;
    public Collider2D attackTrigger;
    Animator anim;
    Player player;
    float attackInput;
    public float buttonInput;
    public Transform firePoint;
    public GameObject fireball;
    public GameObject rock;
    public GameObject whirlwind;
    public GameObject iceStar;
    public GameObject rangerArrow;
    public int attackType;
    public int characterType;
    public int playerSelect;
	AudioSource audio;
	public AudioClip attackSound;

	void Awake () {
		audio = GetComponent<AudioSource>();
        anim = gameObject.GetComponent<Animator>();
        // The hitbox starts off, so nothing is hit until an attack begins.
        attackTrigger.enabled = false;
        player = FindObjectOfType<Player>();



        // Read once here, unlike Player, which re-reads it every frame. A value outside 0 to 23
        // leaves attackType and characterType at 0, so attacks use only the hitbox. For example,
        // 10 gives attackType 3 and characterType 2, which spawns whirlwind.
        playerSelect = PlayerPrefs.GetInt("PlayerSelect");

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
        if (playerSelect == 12)
        {
            anim.SetLayerWeight(0, 1);
            attackType = 1;
            characterType = 0;
        }
        if (playerSelect == 13)
        {
            anim.SetLayerWeight(1, 1);
            attackType = 2;
            characterType = 0;
        }
        if (playerSelect == 14)
        {
            anim.SetLayerWeight(2, 1);
            attackType = 3;
            characterType = 0;
        }
        if (playerSelect == 15)
        {
            anim.SetLayerWeight(3, 1);
            attackType = 4;
            characterType = 0;
        }
        if (playerSelect == 16)
        {
            anim.SetLayerWeight(4, 1);
            attackType = 1;
            characterType = 1;
        }
        if (playerSelect == 17)
        {
            anim.SetLayerWeight(5, 1);
            attackType = 2;
            characterType = 1;
        }
        if (playerSelect == 18)
        {
            anim.SetLayerWeight(6, 1);
            attackType = 3;
            characterType = 1;
        }
        if (playerSelect == 19)
        {
            anim.SetLayerWeight(7, 1);
            attackType = 4;
            characterType = 1;
        }
        if (playerSelect == 20)
        {
            anim.SetLayerWeight(8, 1);
            attackType = 1;
            characterType = 2;
        }
        if (playerSelect == 21)
        {
            anim.SetLayerWeight(9, 1);
            attackType = 2;
            characterType = 2;
        }
        if (playerSelect == 22)
        {
            anim.SetLayerWeight(10, 1);
            attackType = 3;
            characterType = 2;
        }
        if (playerSelect == 23)
        {
            anim.SetLayerWeight(11, 1);
            attackType = 4;
            characterType = 2;
        }
    }

    /// <summary>
    /// attackInput holds the last input value passed to startAttack; a value of 1 keeps starting
    /// attacks again after each cooldown.
    /// </summary>
    void Update()
    {
        Attaack(attackInput);
    }

    public void startAttack(float buttonInput)
    {
        attackInput = buttonInput;
    }

    public void Attaack(float buttonInput)
    {
        // An attack can start only from idle, so an input held at 1 attacks again about once per
        // attackCD; any other value starts nothing.
        if (attackInput == 1 && !attacking)

        {
            player.buttenPressed = true;
            attacking = true;
            attackTimer = attackCD;
            attackTrigger.enabled = true;

			audio.clip = attackSound;
			audio.Play();

			// Character type 1 always fires rangerArrow, whatever its attackType; type 2 picks
			// fireball, rock, whirlwind or iceStar from attackType 1 to 4.
			if (characterType == 1)//ranger
			{
			    attackTrigger.enabled = false;
				Instantiate(rangerArrow, firePoint.position, firePoint.rotation);	
			}
            if (attackType == 1 && characterType == 2)
            {
                attackTrigger.enabled = false;
                Instantiate(fireball, firePoint.position, firePoint.rotation);
            }
            if (attackType == 2 && characterType == 2)
            {
                attackTrigger.enabled = false;
                Instantiate(rock, firePoint.position, firePoint.rotation);
            }
            if (attackType == 3 && characterType == 2)
            {
                attackTrigger.enabled = false;
                Instantiate(whirlwind, firePoint.position, firePoint.rotation);
            }
            if (attackType == 4 && characterType == 2)
            {
                attackTrigger.enabled = false;
                Instantiate(iceStar, firePoint.position, firePoint.rotation);
            }
        }

        // The timer counts down by frame time, and the attack ends once it is no longer positive;
        // at 60 frames per second, 0.3 seconds lasts about 18 frames.
        if (attacking)
        {
            if (attackTimer > 0)
            {
                attackTimer -= Time.deltaTime;
            }
            else
            {
                player.buttenPressed = false;
                attacking = false;
                attackTrigger.enabled = false;
            }
        }

        // Set every frame, so the animation starts with an attack and stops on the frame the
        // cooldown ends.
        anim.SetBool("Attacking", attacking);
    }
}
