using UnityEngine;

/// <summary>
/// Falls at a constant speed, deals 10 damage to the player, and is removed on touching any
/// non-trigger collider.
/// </summary>
public class fireFall : MonoBehaviour {

	public float speed = .1f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector2.down* speed * Time.deltaTime);
	}
	void OnTriggerEnter2D(Collider2D col){
		if(col.isTrigger == false){
			if((col.tag == "Player")){
			col.GetComponent<Player>().Damage(10, 0, 0, 0, 0);
			}
			Destroy (gameObject);
		}
	}
}
