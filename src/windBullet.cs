/*
 * An enemy projectile that turns every frame. On touching a non-trigger collider it damages the
 * player by a level-dependent amount, then destroys itself.
 */
using UnityEngine;

public class windBullet : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        // Turns 40 degrees about y on every frame; the z argument is zero, so frame time has no
        // effect.
        transform.Rotate(0, -40, 0 * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (!col.isTrigger)
        {
            // Same level table as turretBullet: 30 on levels 4 and 13, 35 on 17 and 26, 15 on
            // other levels above 14, and 10 on the rest. Each player hit makes exactly one call.
            if (col.CompareTag("Player"))
            {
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
            // Any solid collider, not just the player, consumes the bullet.
            Destroy(this.gameObject);
        }
    }
}
