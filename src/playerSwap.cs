/*
 * Marks a character-switch spot. Entering shows a prompt, and pressing the button inside saves
 * guildMember as the chosen character and loads scene 1. Leaving clears the prompt.
 */
using UnityEngine;

public class playerSwap : MonoBehaviour {
	private gameMaster gm;
	public int guildMember;
	public Player player;

	// Use this for initialization
	void Start () {
		gm = GameObject.FindGameObjectWithTag ("GameController").GetComponent<gameMaster> ();
		player = FindObjectOfType<Player> ();
	}

	void OnTriggerEnter2D(Collider2D col){
		
		if (col.CompareTag ("Player")) {
			gm.InputText.text = "Change Character Here!";
		}
		
	}
	
	void OnTriggerStay2D(Collider2D col){
		
		if (col.CompareTag ("Player") && player.buttenPressed) {
			PlayerPrefs.SetInt("PlayerSelect", guildMember);
			// Clearing the flag stops later stay callbacks, before the scene switch, from
			// repeating the save and load.
			player.buttenPressed = false;
			Application.LoadLevel(1);
		}
		
	}
	
	void OnTriggerExit2D(Collider2D col){
		
		if (col.CompareTag ("Player")) {
			gm.InputText.text = string.Empty;
		}
		
	}
}
