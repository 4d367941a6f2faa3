using UnityEngine;

/// <summary>
/// A pickup that adds a random character id from 0 to 10 when the player presses the button while
/// standing in it.
/// </summary>
public class playerUnlock : MonoBehaviour {
	public string playUnlock;
	int rnd;
	int count = 0;
	public Player player;
	gameMaster gm;

	string[] playUnlockArray;  
	// Use this for initialization
	void Start () {
		gm = GameObject.FindGameObjectWithTag ("GameController").GetComponent<gameMaster> ();
		player = FindObjectOfType<Player> ();
	}

	void OnTriggerEnter2D(Collider2D col){
		if(col.tag == "Player"){
			gm.InputText.text = "[s] to open me!";
		}
	}

	void OnTriggerStay2D(Collider2D col){
		// count lets this trigger grant at most once.
		if(col.tag == "Player" && player.buttenPressed == true && count == 0){
			playUnlock = PlayerPrefs.GetString("PlayerUnlock");
			// These ids are stored as "id," tokens.
			playUnlockArray = playUnlock.Split (","[0]);
			// Clearing the flag makes one press grant one try.
			player.buttenPressed = false;
			// The int overload excludes max, so this picks 0 to 10.
			rnd = Random.Range (0, 11);
			string mystring = rnd.ToString ();
			
			for (int i=0; i < playUnlockArray.Length; i++) {
				// The pickup is destroyed only when a new id is added; if the id is already owned,
				// it stays but count still blocks it. The id is matched as a whole token, so 0 is not
				// found inside 10.
				if(!("," + playUnlock.Replace(".", ",")).Contains("," + mystring + ",") &&(i == playUnlockArray.Length - 1)){
					Debug.Log ("mystring " + mystring);
					Debug.Log ("playunlock " + playUnlock);
					PlayerPrefs.SetString ("PlayerUnlock", playUnlock + mystring + ",");
					gm.InputText.text = string.Empty;
					Destroy(gameObject);
				}
			}
			count++;
		}
	}
	void OnTriggerExit2D(Collider2D col){
		if(col.tag == "Player"){
			gm.InputText.text = string.Empty;
		}
	}
}
