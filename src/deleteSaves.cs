using UnityEngine;

/// <summary>
/// Wipes all saved progress and settings as soon as the object's scene starts.
/// </summary>
public class deleteSaves : MonoBehaviour {

	// Use this for initialization
	void Start () {
        PlayerPrefs.DeleteAll();
    }
}
