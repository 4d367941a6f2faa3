/*
 * Moves a player projectile horizontally in the player's facing direction, spins or flips it by
 * character and attack type, and on solid contact asks a struck Turret or Enemy to take damage
 * before destroying itself.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	public static Bullet instance;
	public float speed;
	public Player player;
	public turretAI turret;
	public Enemy enemy;
	public GameObject collider;
	private int count;
	
	
	
	// Use this for initialization
	void Start () {
		// Each new bullet overwrites the static, so it refers to the most recently started one.
		instance = this;
		player = FindObjectOfType<Player>();
		turret = FindObjectOfType<turretAI>();
		enemy = FindObjectOfType<Enemy>();
		
		// A negative x scale means the player faces left, so the bullet flies left.
		if (player.transform.localScale.x < 0)
			speed = -speed;
	}
	
	// Update is called once per frame
	void Update () {
		
		//move bullet
		GetComponent <Rigidbody2D>().velocity = new Vector2 (speed, GetComponent<Rigidbody2D>().velocity.y);
		
		if (player.characterType == 1) {
			// count limits the 180-degree flip to once per bullet.
			if (player.lookLeft && count == 0) {
				transform.Rotate(0, 180, 0);
				count++;}
		}
		else if (player.attackType == 3) {
			// This yaw step is applied per frame, not scaled by time; the z term is always zero.
			transform.Rotate(0, -40, 0 * Time.deltaTime);
		}
		else {
			transform.Rotate(0, 0, -300 * Time.deltaTime);
		}
	}
	
	void OnTriggerEnter2D(Collider2D col) {
		// Trigger colliders are ignored, so the bullet passes through sensors and is destroyed
		// only on solid contact.
		if (!col.isTrigger) {
			
			if(col.CompareTag("Turret")) { 
				// SendMessageUpwards calls Damage on the hit object and its parents, and each
				// receiver works out its own amount.
				col.SendMessageUpwards("Damage", 10); 
			} 

			if(col.CompareTag("Enemy")) { 
				col.SendMessageUpwards("Damage", 10); 
			} 

		Destroy (gameObject);
		}
	}
}
