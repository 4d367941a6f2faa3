/*
 * Hides locked character choices in two scenes and reports character-collection achievements.
 * Every physics step it rereads the PlayerUnlock preference. On level 1 it deactivates each of
 * eleven basic characters whose marker is missing and lowers basicCount; on level 27 it does the
 * same for twelve epic characters and epicCount. On the first step only, it adds twelve to the
 * scene's counter and reports half and full collection achievements. Both counters start from
 * their inspector values.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class unlockController : MonoBehaviour
{
    /// <summary>
    /// Raw unlock string. The tests below search it as a whole with Contains, so a marker matches
    /// anywhere, including inside a longer number.
    /// </summary>
    public string playUnlock;
    public string[] playUnlockArray;
    public GameObject FKnight;
    public GameObject EKnight;
    public GameObject AKnight;
    public GameObject WKnight;
    public GameObject FRanger;
    public GameObject ERanger;
    public GameObject ARanger;
    public GameObject WRanger;
    public GameObject FMage;
    public GameObject EMage;
    public GameObject AMage;
    public GameObject WMage;
    public GameObject FKnight2;
    public GameObject EKnight2;
    public GameObject AKnight2;
    public GameObject WKnight2;
    public GameObject FRanger2;
    public GameObject ERanger2;
    public GameObject ARanger2;
    public GameObject WRanger2;
    public GameObject FMage2;
    public GameObject EMage2;
    public GameObject AMage2;
    public GameObject WMage2;
    /// <summary>
    /// Lowered by one per basic character hidden. Each object can lower it only once, since the
    /// tests require the object to be active.
    /// </summary>
    public int basicCount;
    public int epicCount;
    /// <summary>
    /// Zero until the first step's achievement block runs, then 1 for the life of this component.
    /// </summary>
    private int Count;

    // Use this for initialization
    void Start()
    {
        Count = 0;

    }
    /// <summary>
    /// FixedUpdate makes the checks run at the physics rate, reading PlayerPrefs on each step.
    /// </summary>
    void FixedUpdate()
    {

        // With no saved key, GetString returns an empty string, which splits into one empty entry.
        // The loop then runs once and every checked character is hidden.
        playUnlock = PlayerPrefs.GetString("PlayerUnlock");
        playUnlockArray = playUnlock.Split(',');
        // Each pass repeats the same whole-string checks. After the first pass, hidden objects
        // fail the activeSelf test, so further passes change nothing.
        for (int i = 0; i < playUnlockArray.Length; i++)
        {
            if (Application.loadedLevel == 1)
            {
                // Level 1 markers are a number followed by a period: "11." being present leaves
                // EKnight active. FKnight has no check here and stays as it is.
                if ((!playUnlock.Contains("11.")) && (EKnight.activeSelf == true))
                {
                    EKnight.gameObject.SetActive(false);
                    basicCount = basicCount - 1;

                }
                if ((!playUnlock.Contains("12.")) && (AKnight.activeSelf == true))
                {
                    AKnight.gameObject.SetActive(false);
                    basicCount = basicCount - 1;
                }
                if ((!playUnlock.Contains("13.")) && (WKnight.activeSelf == true))
                {
                    WKnight.gameObject.SetActive(false);
                    basicCount = basicCount - 1;
                }
                if ((!playUnlock.Contains("14.")) && (FRanger.activeSelf == true))
                {
                    FRanger.gameObject.SetActive(false);
                    basicCount = basicCount - 1;
                }
                if ((!playUnlock.Contains("15.")) && (ERanger.activeSelf == true))
                {
                    ERanger.gameObject.SetActive(false);
                    basicCount = basicCount - 1;
                }
                if ((!playUnlock.Contains("16.")) && (ARanger.activeSelf == true))
                {
                    ARanger.gameObject.SetActive(false);
                    basicCount = basicCount - 1;
                }
                if ((!playUnlock.Contains("17.")) && (WRanger.activeSelf == true))
                {
                    WRanger.gameObject.SetActive(false);
                    basicCount = basicCount - 1;
                }
                if ((!playUnlock.Contains("18.")) && (FMage.activeSelf == true))
                {
                    FMage.gameObject.SetActive(false);
                    basicCount = basicCount - 1;
                }
                if ((!playUnlock.Contains("19.")) && (EMage.activeSelf == true))
                {
                    EMage.gameObject.SetActive(false);
                    basicCount = basicCount - 1;
                }
                if ((!playUnlock.Contains("20.")) && (AMage.activeSelf == true))
                {
                    AMage.gameObject.SetActive(false);
                    basicCount = basicCount - 1;
                }
                if ((!playUnlock.Contains("21.")) && (WMage.activeSelf == true))
                {
                    WMage.gameObject.SetActive(false);
                    basicCount = basicCount - 1;
                }
            }

            if (Application.loadedLevel == 27)
            {
                // Level 27 markers are a number followed by a comma: "22," leaves FKnight2 active,
                // and so on through "33," for WMage2.
                if ((!playUnlock.Contains("22,")) && (FKnight2.activeSelf == true))
                {
                    FKnight2.gameObject.SetActive(false);
                    epicCount = epicCount - 1;

                }
                if ((!playUnlock.Contains("23,")) && (EKnight2.activeSelf == true))
                {
                    EKnight2.gameObject.SetActive(false);
                    epicCount = epicCount - 1;
                }
                if ((!playUnlock.Contains("24,")) && (AKnight2.activeSelf == true))
                {
                    AKnight2.gameObject.SetActive(false);
                    epicCount = epicCount - 1;
                }
                if ((!playUnlock.Contains("25,")) && (WKnight2.activeSelf == true))
                {
                    WKnight2.gameObject.SetActive(false);
                    epicCount = epicCount - 1;
                }
                if ((!playUnlock.Contains("26,")) && (FRanger2.activeSelf == true))
                {
                    FRanger2.gameObject.SetActive(false);
                    epicCount = epicCount - 1;
                }
                if ((!playUnlock.Contains("27,")) && (ERanger2.activeSelf == true))
                {
                    ERanger2.gameObject.SetActive(false);
                    epicCount = epicCount - 1;
                }
                if ((!playUnlock.Contains("28,")) && (ARanger2.activeSelf == true))
                {
                    ARanger2.gameObject.SetActive(false);
                    epicCount = epicCount - 1;
                }
                if ((!playUnlock.Contains("29,")) && (WRanger2.activeSelf == true))
                {
                    WRanger2.gameObject.SetActive(false);
                    epicCount = epicCount - 1;
                }
                if ((!playUnlock.Contains("30,")) && (FMage2.activeSelf == true))
                {
                    FMage2.gameObject.SetActive(false);
                    epicCount = epicCount - 1;
                }
                if ((!playUnlock.Contains("31,")) && (EMage2.activeSelf == true))
                {
                    EMage2.gameObject.SetActive(false);
                    epicCount = epicCount - 1;
                }
                if ((!playUnlock.Contains("32,")) && (AMage2.activeSelf == true))
                {
                    AMage2.gameObject.SetActive(false);
                    epicCount = epicCount - 1;
                }
                if ((!playUnlock.Contains("33,")) && (WMage2.activeSelf == true))
                {
                    WMage2.gameObject.SetActive(false);
                    epicCount = epicCount - 1;
                }
            }
        }
        // Runs once per component, on the first step, after the hiding above; each scene counts
        // only its own entries. Example: basicCount 0 in the inspector with 3 entries hidden gives
        // -3 + 12 = 9 (the Fire Knight included), which reaches the half threshold of 6.
        if (Count == 0)
        {
            if (Application.loadedLevel == 1) {
                basicCount = basicCount + 12;
            }
            if (Application.loadedLevel == 27) {
                epicCount = epicCount + 12;
            }
            // Both counters are tested in either scene. A counter whose scene did not run keeps
            // its inspector value, so that value alone decides its achievements.
            if (basicCount >= 6) {
                // Progress 100 completes the achievement; the callback result is ignored.
                Social.ReportProgress(EWResources.achievement_half_basic_characters, 100.0f, (bool success) =>
                {});
            }
            if (basicCount >= 12) {
                Social.ReportProgress(EWResources.achievement_all_basic_characters, 100.0f, (bool success) =>
                {});
            }
            // The epic thresholds match the basic ones: 6 for half, 12 for all.
            if (epicCount >= 6) {
                Social.ReportProgress(EWResources.achievement_half_epic_characters, 100.0f, (bool success) =>
                {});
            }
            if (epicCount >= 12) {
                Social.ReportProgress(EWResources.achievement_all_epic_characters, 100.0f, (bool success) =>
                {});
            }
            // Set last, so the block never runs again. Later hides on this component lower the
            // counters without rechecking achievements.
            Count = 1;
        }
        

    }
   }
