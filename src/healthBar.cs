/*
 * Each frame reads "CurrentHealth" from PlayerPrefs into the text and into a bar whose full value
 * depends on characterType: 200, 150 or 100 for types 0, 1 and 2. For example, 75 health on type 1
 * fills half, and other types leave the fill unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class healthBar : MonoBehaviour {
	public Text HText;
	public Image content;
	public float fillAmount;
	public float curHealth;
	Player player;

	void Start () {
		player = FindObjectOfType<Player> ();
	}

	void Update () {
		curHealth = PlayerPrefs.GetInt ("CurrentHealth");
		HText.text = curHealth.ToString ();
		if(player.characterType == 0)
		content.fillAmount = Map (curHealth, 0, 200, 0, 1);
		if(player.characterType == 1)
			content.fillAmount = Map (curHealth, 0, 150, 0, 1);
		if(player.characterType == 2)
			content.fillAmount = Map (curHealth, 0, 100, 0, 1);
	}
	private float Map(float value, float inMin, float inMax, float outMin, float outMax) {
		return (value - inMin) * (outMax - outMin) / (inMax - inMin) + outMin;
	}
}
