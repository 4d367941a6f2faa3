/*
 * A spinning enemy projectile. On touching any non-trigger collider it damages the player by an
 * amount chosen from the loaded level, then destroys itself.
 */
using UnityEngine;

public class turretBullet : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
        // Spins 300 degrees per second about z, scaled by frame time.
        transform.Rotate(0, 0, -300 * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Trigger colliders are passed through; every solid hit, player or not, removes the
        // bullet.
        if (!col.isTrigger) {
            // The four level tests are mutually exclusive, so each player hit calls Damage exactly
            // once: level 15 gives 15, level 3 gives 10.
            if (col.CompareTag("Player"))
            {
                // Levels 17 and 26 deal 35 in place of the 15 above 14, and levels 4 and 13 deal 30
                // in place of the 10 up to 14.
                if ((Application.loadedLevel > 14) && (Application.loadedLevel != 17) && (Application.loadedLevel != 26))
                {
                    col.GetComponent<Player>().Damage(15, 0, 0, 0, 0);
                }
                if ((Application.loadedLevel == 4) || (Application.loadedLevel == 13))
                {
                    col.GetComponent<Player>().Damage(30, 0, 0, 0, 0);
                }
                if ((Application.loadedLevel == 17) || (Application.loadedLevel == 26))
                {
                    col.GetComponent<Player>().Damage(35, 0, 0, 0, 0);
                }
                if (Application.loadedLevel <= 14)
                {
                    if ((Application.loadedLevel != 4) && (Application.loadedLevel != 13))
                    {
                        if ((Application.loadedLevel != 17) && (Application.loadedLevel != 26))
                        {
                            col.GetComponent<Player>().Damage(10, 0, 0, 0, 0);
                        }
                    }
                }
            }
            Destroy(this.gameObject);
        }
    }
}
