/*
 * Keeps score, XP and progress in PlayerPrefs and reports them to Google Play Games leaderboards
 * and achievements. Start loads saved values, signs in on scene 0, and grants at most one pending
 * character unlock by appending a random id to the "PlayerUnlock" string. On scene 1 it also shows
 * the level reached, with a level-based unlock when one applies. Update refreshes score text and,
 * on level 32, runs the completion rewards once enemies have raised lastBosses to 4. Unlock flags
 * PlayerUnlock1 to 4 hold 1 while pending and are set to 2 here once handled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using GooglePlayGames;

public class gameMaster : MonoBehaviour {
	/// <summary>
	/// Total XP, read from "Xp" at start; enemies add to it and the completion block saves it back.
	/// </summary>
	public int xp;
	public Text currentScoreT;
	public Text InputText;
	public int highScore;
	public Text HScore;
	public int currentScore;
	public Text overallScore;
	public int deaths;
	public Text deathsText;
	public int levelReached;
	public string playUnlock;
	int rnd;
	/// <summary>
	/// Each unlock block sets this to 1 and every later block requires 0, so one Start grants at
	/// most one unlock.
	/// </summary>
	int count = 0;
	string charName;
	public Player player;
	public int lastBosses;
	public GameObject portal;
	int completionCount;
	int diff;

	string[] playUnlockArray;  
	void Start () {
		if (Application.loadedLevel == 0) {
						GooglePlayGames.PlayGamesPlatform.Activate ();
						Social.localUser.Authenticate ((bool success) => {
								if (success) {
										Debug.Log ("Signed In");
								} else {
										Debug.Log ("Not Signed In");
								}
						});

				}
		// PlayerPrefs.GetInt gives 0 for keys never saved, so a fresh install starts every value
		// at zero.
		xp = PlayerPrefs.GetInt ("Xp");
		currentScore = PlayerPrefs.GetInt ("CurrentScore");
		deaths = PlayerPrefs.GetInt ("DeathCount");
		diff = PlayerPrefs.GetInt ("DiffSelect");

		// Scene 1 discards the saved run score and starts from zero; every other scene keeps it.
		if (PlayerPrefs.HasKey ("CurrentScore")) {
			if (Application.loadedLevel == 1) {
				PlayerPrefs.DeleteKey("CurrentScore");
				currentScore = 0;
			}
			else{
				currentScore = PlayerPrefs.GetInt ("CurrentScore");
			}
		}
		if (PlayerPrefs.HasKey ("HighScore")) {
			highScore = PlayerPrefs.GetInt ("HighScore");
		}
		Social.ReportScore (PlayerPrefs.GetInt ("HighScore"), "LEADERBOARD_ID_1", (bool success) => {});
		Social.ReportScore (PlayerPrefs.GetInt ("DeathCount"), "LEADERBOARD_ID_2", (bool success) => {});
		Social.ReportScore (PlayerPrefs.GetInt ("Xp"), "LEADERBOARD_ID_3", (bool success) => {});

		// A flag of 1 means pending. When two are pending, say 2 and 3, only 2 is handled now and
		// 3 waits for a later load.
		if (PlayerPrefs.GetInt ("PlayerUnlock1") == 1 && count == 0) {
			playUnlock = PlayerPrefs.GetString("PlayerUnlock");
			// Ids are stored dot-terminated, as "3.7.", which splits into three parts with an
			// empty last one. The loop acts only on its last pass, so the id is appended at most
			// once, and only if the id plus a dot is absent.
			playUnlockArray = playUnlock.Split ("."[0]);
			// The integer Random.Range excludes its maximum, so this picks 18 or 19.
			rnd = Random.Range (18, 20);
			string mystring = rnd.ToString ();
			
			for (int i=0; i < playUnlockArray.Length; i++) {
				if(!playUnlock.Contains(mystring + ".") &&(i == playUnlockArray.Length - 1)){
					Debug.Log ("mystring " + mystring);
					Debug.Log ("playunlock " + playUnlock);
					PlayerPrefs.SetString ("PlayerUnlock", playUnlock + mystring + ".");
					InputText.text = string.Empty;
				}
			}
			count++;
			PlayerPrefs.SetInt("PlayerUnlock1",2);
		}

		if (PlayerPrefs.GetInt ("PlayerUnlock2") == 1 && count == 0) {
			playUnlock = PlayerPrefs.GetString("PlayerUnlock");
			playUnlockArray = playUnlock.Split ("."[0]);
			// Picks 14 to 17.
			rnd = Random.Range (14, 18);
			string mystring = rnd.ToString ();
			
			for (int i=0; i < playUnlockArray.Length; i++) {
				if(!playUnlock.Contains(mystring + ".") &&(i == playUnlockArray.Length - 1)){
					Debug.Log ("mystring " + mystring);
					Debug.Log ("playunlock " + playUnlock);
					PlayerPrefs.SetString ("PlayerUnlock", playUnlock + mystring + ".");
					InputText.text = string.Empty;
				}
			}
			count++;
			PlayerPrefs.SetInt("PlayerUnlock2",2);
		}
		if (PlayerPrefs.GetInt ("PlayerUnlock3") == 1 && count == 0) {
			playUnlock = PlayerPrefs.GetString("PlayerUnlock");
			playUnlockArray = playUnlock.Split ("."[0]);
			// Picks 20 or 21.
			rnd = Random.Range (20, 22);
			string mystring = rnd.ToString ();
			
			for (int i=0; i < playUnlockArray.Length; i++) {
				if(!playUnlock.Contains(mystring + ".") &&(i == playUnlockArray.Length - 1)){
					Debug.Log ("mystring " + mystring);
					Debug.Log ("playunlock " + playUnlock);
					PlayerPrefs.SetString ("PlayerUnlock", playUnlock + mystring + ".");
					InputText.text = string.Empty;
				}
			}
			count++;
			PlayerPrefs.SetInt("PlayerUnlock3",2);
		}

		if (PlayerPrefs.GetInt ("PlayerUnlock4") == 1 && count == 0) {
			playUnlock = PlayerPrefs.GetString("PlayerUnlock");
			playUnlockArray = playUnlock.Split ("."[0]);
			// Picks 11 to 13.
			rnd = Random.Range (11, 14);
			string mystring = rnd.ToString ();
			
			for (int i=0; i < playUnlockArray.Length; i++) {
				if(!playUnlock.Contains(mystring + ".") &&(i == playUnlockArray.Length - 1)){
					Debug.Log ("mystring " + mystring);
					Debug.Log ("playunlock " + playUnlock);
					PlayerPrefs.SetString ("PlayerUnlock", playUnlock + mystring + ".");
					InputText.text = string.Empty;
				}
			}
			count++;
			PlayerPrefs.SetInt("PlayerUnlock4",2);
		}
		if (Application.loadedLevel == 1) {
						// Reached only when no flag unlock ran in this Start; levels 13 to 24
						// grant a regular id from 11 to 21.
						if (PlayerPrefs.GetInt ("LevelReached") >= 13 && PlayerPrefs.GetInt ("LevelReached") <= 24 && count == 0) {
								playUnlock = PlayerPrefs.GetString ("PlayerUnlock");
								playUnlockArray = playUnlock.Split ("."[0]);
								rnd = Random.Range (11, 22);
								string mystring = rnd.ToString ();

								for (int i=0; i < playUnlockArray.Length; i++) {
										if (!playUnlock.Contains (mystring + ".") && (i == playUnlockArray.Length - 1)) {
												Debug.Log ("mystring " + mystring);
												Debug.Log ("playunlock " + playUnlock);
												PlayerPrefs.SetString ("PlayerUnlock", playUnlock + mystring + ".");
												InputText.text = string.Empty;
										}
								}
								count++;
								// charName only feeds the ShowUnlock message.
								if (rnd == 11) {
										charName = "Earth Knight";
								}
								if (rnd == 12) {
										charName = "Wind Knight";
								}
								if (rnd == 13) {
										charName = "Water Knight";
								}
								if (rnd == 14) {
										charName = "Fire Ranger";
								}
								if (rnd == 15) {
										charName = "Earth Ranger";
								}
								if (rnd == 16) {
										charName = "Wind Ranger";
								}
								if (rnd == 17) {
										charName = "Water Ranger";
								}
								if (rnd == 18) {
										charName = "Fire Mage";
								}
								if (rnd == 19) {
										charName = "Earth Mage";
								}
								if (rnd == 20) {
										charName = "Wind Mage";
								}
								if (rnd == 21) {
										charName = "Water Mage";
								}
								StartCoroutine ("ShowUnlock");
						}
				if (PlayerPrefs.GetInt ("LevelReached") >= 25 && PlayerPrefs.GetInt ("LevelReached") <= 30 && count == 0) {
					playUnlock = PlayerPrefs.GetString ("PlayerUnlock");
					// Levels 25 to 30 draw an epic id from 22 to 33. This band splits on commas
					// and appends the id plus a comma, so the stored string can hold both
					// separators.
					playUnlockArray = playUnlock.Split (","[0]);
					rnd = Random.Range (22, 34);
					string mystring = rnd.ToString ();
					
					for (int i=0; i < playUnlockArray.Length; i++) {
						if (!playUnlock.Contains (mystring + ",") && (i == playUnlockArray.Length - 1)) {
							Debug.Log ("mystring " + mystring);
							Debug.Log ("playunlock " + playUnlock);
							PlayerPrefs.SetString ("PlayerUnlock", playUnlock + mystring + ",");
							InputText.text = string.Empty;
						}
					}
					count++;
					if (rnd == 22) {
						charName = "Epic Fire Knight";
					}
					if (rnd == 23) {
						charName = "Epic Earth Knight";
					}
					if (rnd == 24) {
						charName = "Epic Wind Knight";
					}
					if (rnd == 25) {
						charName = "Epic Water Knight";
					}
					if (rnd == 26) {
						charName = "Epic Fire Ranger";
					}
					if (rnd == 27) {
						charName = "Epic Earth Ranger";
					}
					if (rnd == 28) {
						charName = "Epic Wind Ranger";
					}
					if (rnd == 29) {
						charName = "Epic Water Ranger";
					}
					if (rnd == 30) {
						charName = "Epic Fire Mage";
					}
					if (rnd == 31) {
						charName = "Epic Earth Mage";
					}
					if (rnd == 32) {
						charName = "Epic Wind Mage";
					}
					if (rnd == 33) {
						charName = "Epic Water Mage";
					}
					StartCoroutine ("ShowUnlock");
				}

				// Runs even after ShowUnlock has already shown and reset the level in the same Start.
				if(PlayerPrefs.GetInt("LevelReached") != 0){
						// StartCoroutine runs ShowUnlock up to its first yield at once, so after
						// an unlock in this Start, LevelReached already reads 0 at the check
						// above.
						StartCoroutine("ShowLevelReached");
				}

		}
		// Update uses player only in the completion block.
		player = FindObjectOfType<Player> ();
	}
	IEnumerator ShowUnlock () {

		InputText.text = "You Reached Level "+PlayerPrefs.GetInt("LevelReached")+" And Unlocked The "+charName;
		Social.ReportScore (PlayerPrefs.GetInt ("LevelReached"), "LEADERBOARD_ID_4", (bool success) => {});
		// Zeroing LevelReached makes the message show once; the text clears 10 seconds later.
		PlayerPrefs.SetInt ("LevelReached", 0);
		yield return new WaitForSeconds(10);
		InputText.text = string.Empty;
	}
	
	IEnumerator ShowLevelReached () {
		
		InputText.text = "You Reached Level "+PlayerPrefs.GetInt("LevelReached");
		Social.ReportScore (PlayerPrefs.GetInt ("LevelReached"), "LEADERBOARD_ID_4", (bool success) => {});
		PlayerPrefs.SetInt ("LevelReached", 0);
		yield return new WaitForSeconds(10);
		InputText.text = string.Empty;
	}
	
	void Update () {
		// Scene 0 shows the menu stats, and scenes 1 and 27 show only the high score, so those
		// Text fields are used only in those scenes.
		currentScoreT.text = string.Empty + currentScore;
		if (Application.loadedLevel == 0) {
			HScore.text = "Highscore: " + highScore;
			overallScore.text = "Overall: "+ xp;
			deathsText.text = "Deaths: "+ deaths;
				}
		if (Application.loadedLevel == 1 || Application.loadedLevel == 27) {
			HScore.text = string.Empty + highScore;
		}
		// completionCount makes the completion rewards, saves and portal happen once, when the
		// fourth boss of level 32 dies.
		if(Application.loadedLevel == 32 && lastBosses == 4 && completionCount == 0){
			InputText.text = "Congratulations!!! You Beat the Elements!";
			// Difficulty adds achievements cumulatively: 0 reports ID 4, 1 adds ID 5, and 2 adds
			// ID 6.
			if(diff == 0){
				Social.ReportProgress("ACHIEVEMENT_ID_4", 100.0, (bool success) => {});
			}
			if(diff == 1){
				Social.ReportProgress("ACHIEVEMENT_ID_4", 100.0, (bool success) => {});
				Social.ReportProgress("ACHIEVEMENT_ID_5", 100.0, (bool success) => {});
			}
			if(diff == 2){
				Social.ReportProgress("ACHIEVEMENT_ID_4", 100.0, (bool success) => {});
				Social.ReportProgress("ACHIEVEMENT_ID_5", 100.0, (bool success) => {});
				Social.ReportProgress("ACHIEVEMENT_ID_6", 100.0, (bool success) => {});
			}
			// With playerSelect 0 to 11 on difficulty 1 or 2, one more achievement is chosen by
			// characterType 0, 1 or 2.
			if(player.playerSelect >= 0 && player.playerSelect <= 11 && player.characterType == 0 && diff >= 1){
				Social.ReportProgress("ACHIEVEMENT_ID_7", 100.0, (bool success) => {});
			}
			if(player.playerSelect >= 0 && player.playerSelect <= 11 && player.characterType == 1 && diff >= 1){
				Social.ReportProgress("ACHIEVEMENT_ID_8", 100.0, (bool success) => {});
			}
			if(player.playerSelect >= 0 && player.playerSelect <= 11 && player.characterType == 2 && diff >= 1){
				Social.ReportProgress("ACHIEVEMENT_ID_9", 100.0, (bool success) => {});
			}
			Social.ReportScore (PlayerPrefs.GetInt ("BeenHit"), "LEADERBOARD_ID_5", (bool success) => {});
			PlayerPrefs.SetInt ("Xp", xp);
			PlayerPrefs.SetInt ("CurrentScore", currentScore);
			// The high score only rises: with 1200 stored and a score of 1500 it becomes 1500, and
			// with none stored the score is saved as is.
			if (PlayerPrefs.HasKey ("HighScore")) {
				if(PlayerPrefs.GetInt("HighScore") < currentScore){
				PlayerPrefs.SetInt ("HighScore", currentScore);
				}
			}
			else{
				PlayerPrefs.SetInt ("HighScore", currentScore);
			}
			// 30 falls in the 25 to 30 band, so a later scene 1 load with no pending flag grants
			// an epic character.
			levelReached = 30;
			PlayerPrefs.SetInt ("LevelReached", levelReached);
			Social.ReportScore (PlayerPrefs.GetInt ("LevelReached"), "LEADERBOARD_ID_4", (bool success) => {});
			Instantiate (portal,new Vector3(-12.38f, -4.963606f, 0), Quaternion.identity);
			completionCount++;
		}
		// Escape quits the application from any scene.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
	}
	/// <summary>
	/// Opens the platform's own leaderboard and achievement screens.
	/// </summary>
	public void showLeaderboards(){
		Social.ShowLeaderboardUI ();
		}
	public void showAchievments(){
		Social.ShowAchievementsUI ();
	}
}
