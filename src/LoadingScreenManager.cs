using UnityEngine;

/// <summary>
/// Loads the scene that a menu button asks for.
/// </summary>
public class LoadingScreenManager : MonoBehaviour {

	public static void LoadScene(int levelNum) {
		Application.LoadLevel(levelNum);
	}
}
