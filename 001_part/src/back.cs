/*
 * Shows a top-left button that loads the MainMenu scene.
 */
using UnityEngine;

public class back : MonoBehaviour {
	public GUIStyle style1;
	// Use this for initialization
	void Awake () {
		// Restores normal game speed on scene start.
		Time.timeScale = 1;
	}

	void OnGUI () {
		if (GUI.Button (new Rect(Screen.width * 0.02f,Screen.height * 0.05f,Screen.width * 0.10f,Screen.height * 0.12f), "", style1)) {
			Application.LoadLevel("MainMenu");
		}
	}
}
