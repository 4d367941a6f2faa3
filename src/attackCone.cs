/*
 * While a Player-tagged collider stays inside this trigger, every physics step calls Attack on the
 * parent turretAI, passing false for a left cone and true otherwise.
 */
using UnityEngine;

public class attackCone : MonoBehaviour {
    public turretAI myTurretAI;
    public bool isLeft;

    void Start()
    {
        myTurretAI = this.gameObject.GetComponentInParent<turretAI>();
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            if(isLeft == true)
            {
                myTurretAI.Attack(false);
                
            }
            else
            {
                myTurretAI.Attack(true);
            }
        }
    }
}
