/*
 * Draws a full-screen main menu with immediate-mode GUI, redrawn on every OnGUI call. Three flags
 * pick which panel shows. The title starts visible, Play swaps it for level select, and Back swaps
 * it back. Any level button hides level select, draws a loading texture over the background and
 * loads that scene by build index. The sound toggle stores its state in the "volume" preference
 * that volumestop reads.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class mainmenu : MonoBehaviour {
	public Texture2D background;
	public Texture2D loading;
	public GUIStyle play;
	public GUIStyle mute;
	public GUIStyle sound;
	public GUIStyle back;
	public GUIStyle exit;
	public GUIStyle level1;
	public GUIStyle level2;
	public GUIStyle level3;
	public GUIStyle level4;
	public GUIStyle level5;
	public GUIStyle loadingText;

	/// <summary>
	/// At most one of these flags is true at a time, since every button that sets one also clears
	/// the one that was showing.
	/// </summary>
	private bool showTitle = true;
	private bool showLevel = false;
	private bool showLoading = false;

	void OnGUI () {
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), background);
		if (showTitle) {
			if (GUI.Button(new Rect(Screen.width * 0.62f,Screen.height * 0.45f,Screen.width * 0.20f,Screen.height * 0.12f), "", play)) {
				showTitle = false;
				showLevel = true;
			}
			if (GUI.Button(new Rect(Screen.width * 0.62f,Screen.height * 0.6f,Screen.width * 0.20f,Screen.height * 0.12f), "", exit)) {
				Application.Quit();
			}
			// A stored 1 means muted, so the mute-styled button shows; GetInt returns 0 when the
			// key is absent, so a fresh install starts unmuted.
			if (PlayerPrefs.GetInt("volume") == 1) {
				if (GUI.Button(new Rect(Screen.width * 0.82f,Screen.height * 0.72f,Screen.width * 0.12f,Screen.height * 0.12f), "", mute)) {
					audio.mute = false;
					PlayerPrefs.SetInt("volume", 0);
					PlayerPrefs.Save();
				}
			}
			else {
				if (GUI.Button(new Rect(Screen.width * 0.82f,Screen.height * 0.72f,Screen.width * 0.12f,Screen.height * 0.12f), "", sound)) {
					audio.mute = true;
					PlayerPrefs.SetInt("volume",1);
					PlayerPrefs.Save();
				}
			}
		}
		if (showLevel) {
			// Each level button passes its build index, 1 through 5, to LoadLevel; rects are
			// fractions of the screen size, so the layout scales with resolution.
			if (GUI.Button(new Rect(Screen.width * 0.21f,Screen.height * 0.33f,Screen.width * 0.20f,Screen.height * 0.12f), "", level1)) {
				showLevel = false;
				showLoading = true;
				Application.LoadLevel(1);
			}
			if (GUI.Button(new Rect(Screen.width * 0.60f,Screen.height * 0.32f,Screen.width * 0.20f,Screen.height * 0.12f), "", level2)) {
				showLevel = false;
				showLoading = true;
				Application.LoadLevel(2);
			}
			if (GUI.Button(new Rect(Screen.width * 0.24f,Screen.height * 0.54f,Screen.width * 0.20f,Screen.height * 0.12f), "", level3)) {
				showLevel = false;
				showLoading = true;
				Application.LoadLevel(3);
			}
			if (GUI.Button(new Rect(Screen.width * 0.75f,Screen.height * 0.70f,Screen.width * 0.20f,Screen.height * 0.12f), "", level4)) {
				showLevel = false;
				showLoading = true;
				Application.LoadLevel(4);
			}
			if (GUI.Button(new Rect(Screen.width * 0.47f,Screen.height * 0.80f,Screen.width * 0.20f,Screen.height * 0.12f), "", level5)) {
				showLevel = false;
				showLoading = true;
				Application.LoadLevel(5);
			}
			if (GUI.Button(new Rect(Screen.width * 0.10f,Screen.height * 0.77f,Screen.width * 0.12f,Screen.height * 0.12f), "", back)) {
				showLevel = false;
				showTitle = true;
			}
		}
		if (showLoading) {
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), loading);
		}
	}
}
