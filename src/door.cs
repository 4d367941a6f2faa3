/*
 * A spinning exit: when the Player-tagged collider enters, it waits 0.3 seconds, stores xp, the
 * player's health, score and level reached, then loads LevelToLoad.
 */
using UnityEngine;
using System.Collections;

public class door : MonoBehaviour {
    
    public int LevelToLoad;
    gameMaster gm;
    Player player;
    // Use this for initialization
    void Start () {
        gm = GameObject.FindGameObjectWithTag("GameController").GetComponent<gameMaster>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }
	
	// Update is called once per frame
	void Update () {
        // Turns 200 degrees per second clockwise, independent of frame rate.
        transform.Rotate(0, 0, -200 * Time.deltaTime);
	}
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            StartCoroutine("SaveAndLoad");
        }
    }
    IEnumerator SaveAndLoad()
    {
        yield return new WaitForSeconds(0.3f);
        SaveXP();
        Application.LoadLevel(LevelToLoad);
    }

    void SaveXP()
    {
        PlayerPrefs.SetInt("Xp", gm.xp);
        PlayerPrefs.SetInt("CurrentHealth", player.currentHealth);
        PlayerPrefs.SetInt("CurrentScore", gm.currentScore);
        PlayerPrefs.SetInt("LevelReached", gm.levelReached);
    }
}
