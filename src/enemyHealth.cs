/*
 * Shows the parent Enemy's health as a bar fill, mapping 0–40 health onto 0–1 so that 20 health
 * fills half, and removes the bar once health reaches 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class enemyHealth : MonoBehaviour {

	public Image content;
	public float fillAmount;
	turretAI turret;
	Enemy enemy;
	Enemy enemy2;
	public Text HText;
	public float currenthealth;
	
	void Start () {
		enemy = gameObject.GetComponentInParent<Enemy> ();
	}
	
	void Update () {
		currenthealth = enemy.curHealth;
		content.fillAmount = Map (currenthealth, 0, 40, 0, 1);
		if (currenthealth <= 0) {
						Destroy (gameObject);
				}
	}
	private float Map(float value, float inMin, float inMax, float outMin, float outMax) {
		return (value - inMin) * (outMax - outMin) / (inMax - inMin) + outMin;
	}
}
