/*
 * When a non-trigger collider tagged Enemy or Turret enters, sends Damage with dmg up that
 * object's hierarchy, unless the player's characterType is 2.
 */
using UnityEngine;

public class attackTrigger : MonoBehaviour {

    public static attackTrigger instance;
    public Enemy enemy;
    Player player;

    public int windDam;
    public int earthDam;
    public int dmg = 10;
    public int waterDam = 10;
    public int fireDam = 5;

    // Use this for initialization
    void Start()
    {
        // The static instance points at whichever attackTrigger ran Start most recently.
        instance = this;
        enemy = FindObjectOfType<Enemy>();
        player = FindObjectOfType<Player>();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
		if(player.characterType != 2)
		{
	        if (col.isTrigger != true && col.CompareTag("Enemy"))
	        {
	            col.SendMessageUpwards("Damage", dmg);
	        }
	        if (col.isTrigger != true && col.CompareTag("Turret"))
	        {
	            col.SendMessageUpwards("Damage", dmg);
	        }
		}
    }
}
