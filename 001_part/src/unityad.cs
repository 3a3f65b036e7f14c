/*
 * Initializes Unity Ads on Awake when the platform supports it, allowing precaching.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class unityad : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		if(Advertisement.isSupported)
		{
			Advertisement.allowPrecache = true;
			Advertisement.Initialize ("YOUR_GAME_ID",false);			
		}
	}
}
