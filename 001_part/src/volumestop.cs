/*
 * Mutes this object's audio on Awake unless the stored volume is 0.
 */
using UnityEngine;

public class volumestop : MonoBehaviour {

	// Use this for initialization
	void Awake(){
		if (PlayerPrefs.GetInt("volume") == 0) {
			audio.mute = false;
		}
		else
			audio.mute = true;
	}
	void Update () {
	
	}
}
