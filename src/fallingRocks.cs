/*
 * Spawns a rock at height 4.91 with a random x on each frame once counter passes
 * timeBetweenSpawns. Past that value plus 0.01, a second rock spawns in the same frame and counter
 * resets.
 */
using UnityEngine;

public class fallingRocks : MonoBehaviour {
	public float xPosition;
	public GameObject turretBullet;
	public float speed = .1f;
	float counter;
	[SerializeField]
	private float timeBetweenSpawns = .01f;


	// Use this for initialization
	void Start () {
				
	}
	
	// Update is called once per frame
	void Update () {
		counter += Time.deltaTime;
		if (counter > timeBetweenSpawns) {
			xPosition = Random.Range (-14, -23);
			Instantiate (turretBullet, new Vector3 (xPosition, 4.91f, 90), Quaternion.identity);
				}
		if (counter > timeBetweenSpawns+.01f) {
			xPosition = Random.Range (-14, -23);
			Instantiate (turretBullet, new Vector3 (xPosition, 4.91f, 90), Quaternion.identity);
			counter = 0;
				}

				
	}
}
