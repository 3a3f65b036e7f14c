using UnityEngine;
using System.Collections;

/// <summary>
/// Drives a level: music, counters, coin tally and resetting coins, lifts, doors and time
/// modifiers.
/// </summary>
public class LevelManager : MonoBehaviour {
	
	// PUBLIC OBJECTS & VARIABLES
	public PlayerManager playerManager;
	public TimeManager timeManager;
	public GUIManager guiManager;
	public CameraManager cameraManager;
	public GameObject musicPlayerPrefab;
	
	public GameObject[] coins;
	public LiftManager[] lifts;
	public DoorButton[] doors;
	public GameObject[] timeModifiers;
	
	// PRIVATE OBJECTS & VARIABLES
	private int gatheredCoins = 0;
	private string coinsToDisplay = "";
	
	private bool inRestart = false;
	
	private GameObject musicPlayerGO;
	
	void Start () {
		
		// Disable cursor
		Screen.showCursor = false;
		
		// Restart calls are ignored until RestartOver clears this 3.5 seconds later.
		inRestart = true;
		
		// Resume time incase player is on pause when they finish level
		Time.timeScale = 1.0f;
		
		// Create Music Player
		if(!GameObject.Find("MusicPlayer(Clone)")) {
			musicPlayerGO = Instantiate(musicPlayerPrefab, new Vector3(0, 0, 0), transform.rotation) as GameObject;
			musicPlayerGO.GetComponent<MusicPlayer>().Initialize();
		}
		else {
			musicPlayerGO = GameObject.Find("MusicPlayer(Clone)");
		}
		
		// Calibrate the time system first
		timeManager.Calibrate();
		
		// Spawn the player to configure its values before the restart timer
		StartCoroutine(playerManager.Spawn());
		
		// Configure coins
		coinsToDisplay = "00/";
		
		// Pads below ten, e.g. 7 coins gives "00/07"; 12 gives "00/12".
		if(coins.Length < 10)
			coinsToDisplay = coinsToDisplay + "0" + coins.Length;
		else
			coinsToDisplay = coinsToDisplay + coins.Length;
		
		guiManager.coins = coinsToDisplay;

		// Start the restart counter
		StartCoroutine(RestartOver());
		
	} // end Start
	
	
	public IEnumerator Restart() {

		// Ignored while an earlier restart is still inside its 3.5 second window.
		if(inRestart) {
			yield break;
		}
		
		inRestart = true;
		
		// Restart all classes
		timeManager.Restart();
		guiManager.Restart();
		cameraManager.Restart();
		
		// Reset gathered coins
		gatheredCoins = 0;
		
		// Reenable all coins
		for( int i = 0; i < coins.Length; i++ )
			coins[i].SetActive(true);
		
		// Reset all lifts
		for( int i = 0; i < lifts.Length; i++ )
			lifts[i].Reset();
		
		// Restart all doors
		for( int i = 0; i < doors.Length; i++ )
			doors[i].Restart();
		
		// Reset time modifiers
		for( int i = 0; i < timeModifiers.Length; i ++)
			timeModifiers[i].SetActive(true);
		
		coinsToDisplay = "00/";
		
		if(coins.Length < 10)
			coinsToDisplay = coinsToDisplay + "0" + coins.Length;
		else
			coinsToDisplay = coinsToDisplay + coins.Length;
		
		guiManager.coins = coinsToDisplay;
		
		// Reset player and wait for the restart timer before allowing control
		StartCoroutine(playerManager.Respawn());
		StartCoroutine(RestartOver());
		
	} // en Restart
	
	public void Finished() {
		// Counts as passed only with time above zero.
		if (timeManager.gameTime > 0)
			guiManager.Finish(true);
		else
			guiManager.Finish(false);
	}
		
	public void Failed() {
		
		// Pause time
		timeManager.PauseCounting();
		
	}
	
	public void CoinCollected() {
		
		// Increment coins
		gatheredCoins ++;
		
		// Configure coins to display
		coinsToDisplay = "";
		
		// e.g. the 3rd of 12 coins shows "03/12".
		if(gatheredCoins < 10)
			coinsToDisplay = "0" + gatheredCoins + "/";
		else
			coinsToDisplay = gatheredCoins + "/";
		
		if(coins.Length < 10)
			coinsToDisplay = coinsToDisplay + "0" + coins.Length;
		else
			coinsToDisplay = coinsToDisplay + coins.Length;
			
		guiManager.coins = coinsToDisplay;
		
	} // end CoinCollected()
	
	public bool CanFinish() {
		
		// With zero coins in the level, finishing is allowed at once.
		if(gatheredCoins == coins.Length) {
			return true;
		}
		else {
			return false;
		}

	} // end CanFinish
	
	public void DestroyMusic() {
		musicPlayerGO.GetComponent<MusicPlayer>().Destroy();
	}
	
	/// <summary>
	/// target.gameObject is target itself; it comes back after duration seconds of scaled time,
	/// even if a restart happens meanwhile.
	/// </summary>
	public IEnumerator DisableObject(GameObject target, float duration) {
		// Disable object
		target.gameObject.SetActive(false);
		
		// Enable after duration
		return EnableObject(target, duration);
	} // end DisableObject
	
	IEnumerator RestartOver() {
		yield return new WaitForSeconds(3.5f);
		inRestart = false;
	}
	
	IEnumerator EnableObject(GameObject target, float waitTime) {
		yield return new WaitForSeconds(waitTime);
		target.gameObject.SetActive(true);
	}
}
