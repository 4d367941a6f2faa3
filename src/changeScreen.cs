/*
 * Button handlers for menus: a scene change unpauses, saves xp, score and a raised high score,
 * then loads through LoadingScreenManager; the others store difficulty, quit, toggle pause with
 * its menu, and toggle mute.
 */
using UnityEngine;

public class changeScreen : MonoBehaviour {
    gameMaster gm;
    public int difficultyItem;
    public GameObject pauseMenu;

    void Awake()
    {
        gm = GameObject.FindGameObjectWithTag("GameController").GetComponent<gameMaster>();
    }

    public void changeToScene(int sceneToChangeTo)
    {
        // timeScale carries across scene loads, so without this reset a scene left from pause
        // would open frozen.
        Time.timeScale = 1;
        PlayerPrefs.SetInt("Xp", gm.xp);
        PlayerPrefs.SetInt("CurrentScore", gm.currentScore);
        if (PlayerPrefs.HasKey("HighScore") == true)
        {
            if (PlayerPrefs.GetInt("HighScore") < gm.currentScore)
            {
                PlayerPrefs.SetInt("HighScore", gm.currentScore);
            }
        }
        else { PlayerPrefs.SetInt("HighScore", gm.currentScore); }

        LoadingScreenManager.LoadScene(sceneToChangeTo);
    }

    public void changeDifficultyTo(int difficultyItem)
    {
        PlayerPrefs.SetInt("DiffSelect", difficultyItem);
    }

    public void exitApp()
    {
        Application.Quit();
    }

    public void pauseApp()
    {
        // Any timeScale other than exactly 1 counts as paused, so this toggle always resumes at 1.
        if(Time.timeScale == 1)
        { 
            Time.timeScale = 0;
            pauseMenu.gameObject.SetActive(true);
        }
        else
        { 
            Time.timeScale = 1;
            pauseMenu.gameObject.SetActive(false);
        }
        
    }

    public void muteApp()
    {
        if(AudioListener.volume == 1)
        { AudioListener.volume = 0; }
        else { AudioListener.volume = 1; }
    }
}
