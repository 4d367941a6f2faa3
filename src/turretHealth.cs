/*
 * Drives a health bar image for whichever enemy script sits on its parents. Start looks up four
 * possible enemy scripts. Update turns the found one's curHealth into an Image fill using a
 * per-level maximum, and the bar destroys its own GameObject once that health is at or below zero.
 * If several scripts are found, each matching block sets fillAmount in turn and the last one in
 * the method wins.
 */
using UnityEngine;
using UnityEngine.UI;

public class turretHealth : MonoBehaviour
{
    public Image content;
    /// <summary>
    /// Only the turret block uses this; the boss maxima are written inline.
    /// </summary>
    private float maxHealth;
    public float fillAmount;
    public Text HText;
    private turretAI turret;
    private FolShoot fireBoss;
    private enemyFollow waterBoss;
    private Boss windBoss;

    // Use this for initialization
    void Start ()
    {
        // Each lookup yields null when no parent carries that type, and the Unity object checks in
        // Update then skip it.
        fireBoss = gameObject.GetComponentInParent<FolShoot>();
        waterBoss = gameObject.GetComponentInParent<enemyFollow>();
        windBoss = gameObject.GetComponentInParent<Boss>();
        turret = gameObject.GetComponentInParent<turretAI>();

    }

    // Update is called once per frame
    void Update ()
    {

        // Wind boss levels use a 300 maximum; elsewhere the later block uses 100.
        if ((Application.loadedLevel == 7) || (Application.loadedLevel == 20) || (Application.loadedLevel == 32))
        {
            if (windBoss)
            {
                float curHealth = windBoss.curHealth;
                content.fillAmount = Map(curHealth, 0, 300, 0, 1);
                
                if (curHealth <= 0)
                {
                    // Destroys only this bar's GameObject, not the enemy.
                    Destroy(gameObject);
                }
            }
        }
        if ((Application.loadedLevel == 10) || (Application.loadedLevel == 23) || (Application.loadedLevel == 32))
        {
            if (waterBoss)
            {
                float curHealth = waterBoss.curHealth;
                content.fillAmount = Map(curHealth, 0, 2000, 0, 1);

                if (curHealth <= 0)
                {
                    Destroy(gameObject);
                }
            }
        }
        if ((Application.loadedLevel == 13) || (Application.loadedLevel == 26) || (Application.loadedLevel == 32))
        {
            if (fireBoss)
            {
                float curHealth = fireBoss.curHealth;
                content.fillAmount = Map(curHealth, 0, 2000, 0, 1);

                if (curHealth <= 0)
                {
                    Destroy(gameObject);
                }
            }
        }

            // These tests are the complements of the three above, so each boss type gets exactly
            // one maximum per level. Level 32 counts as a boss level for all three.
            if (Application.loadedLevel != 7 && Application.loadedLevel != 20 && Application.loadedLevel != 32)
            {
                if (windBoss)
                {
                    float curHealth = windBoss.curHealth;
                    content.fillAmount = Map(curHealth, 0, 100, 0, 1);

                    if (curHealth <= 0)
                    {
                        Destroy(gameObject);
                    }
                }
            }
            if (Application.loadedLevel != 10 && Application.loadedLevel != 23 && Application.loadedLevel != 32)
            {
                if (waterBoss)
                {
                    float curHealth = waterBoss.curHealth;
                    content.fillAmount = Map(curHealth, 0, 300, 0, 1);

                    if (curHealth <= 0)
                    {
                        Destroy(gameObject);
                    }
                }
            }
            if (Application.loadedLevel != 13 && Application.loadedLevel != 26 && Application.loadedLevel != 32)
            {
                if (fireBoss)
                {
                    float curHealth = fireBoss.curHealth;
                    content.fillAmount = Map(curHealth, 0, 200, 0, 1);

                    if (curHealth <= 0)
                    {
                        Destroy(gameObject);
                    }
                }


            }

        // The turret bar is skipped on levels 7, 10 and 13 but still runs on 20, 23 and 26. Its
        // 100 and 1000 maxima match turretAI's Start.
        if (Application.loadedLevel != 13 && Application.loadedLevel != 7 && Application.loadedLevel != 10)
        {
            maxHealth = 100;
            if ((Application.loadedLevel == 4) || (Application.loadedLevel == 17) || (Application.loadedLevel == 32))
            {
                maxHealth = 1000;
            }
            if (turret)
            {
                float curHealth = turret.curHealth;
                content.fillAmount = Map(curHealth, 0, maxHealth, 0, 1);

                if (curHealth <= 0)
                {
                    Destroy(gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Linear rescale without clamping: Map(150, 0, 300, 0, 1) is 0.5, and health above inMax
    /// yields more than 1.
    /// </summary>
    private float Map(float value, float inMin, float inMax, float outMin, float outMax)
    {
        return (value - inMin) * (outMax - outMin) / (inMax - inMin) + outMin;
    }
}
