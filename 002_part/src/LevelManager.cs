/*
 * Runs one level's lifecycle. Start sets up the music, timer, player spawn and coin counter, then
 * blocks restarts for 3.5 seconds. Restart puts coins, lifts, doors, time modifiers and the
 * managers back to their starting state and respawns the player, behind the same inRestart guard.
 * CoinCollected keeps the "gathered/total" text in guiManager up to date. CanFinish and Finished
 * let callers check the coin goal and report a win or loss based on the remaining time.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class LevelManager : MonoBehaviour
{
	public PlayerManager playerManager;
	public TimeManager timeManager;
	public GUIManager guiManager;
	public CameraManager cameraManager;

	public GameObject musicPlayerPrefab;

	public GameObject[] coins;
	public LiftManager[] lifts;
	public DoorButton[] doors;
	public GameObject[] timeModifiers;

	int gatheredCoins;
	string coinsToDisplay;
	bool inRestart;
	GameObject musicPlayerGO;

	public IEnumerator Start()
	{
		Screen.showCursor = false;

		// While inRestart is true, Restart does nothing; it is cleared after the 3.5 second spawn
		// window.
		inRestart = true;
		// Time.timeScale carries over between scene loads, so it is set back to normal speed here.
		Time.timeScale = 1;
		// The music object survives scene loads (see MusicPlayer.Awake), so a reloaded level finds
		// the existing copy instead of starting a second one.
		if(!GameObject.Find("MusicPlayer(Clone)"))
		{
			musicPlayerGO = (GameObject)Instantiate(musicPlayerPrefab, new Vector3(0,0,0), transform.rotation);
			musicPlayerGO.GetComponent<MusicPlayer>().Initialize();
		}
		else
			musicPlayerGO = GameObject.Find("MusicPlayer(Clone)");
		timeManager.Calibrate();
		StartCoroutine(playerManager.Spawn());

		// The counter shows two-digit totals: 7 coins gives "00/07" and 12 gives "00/12".
		coinsToDisplay = "00/";
		if(coins.Length<10)
			coinsToDisplay += "0"+coins.Length;
		else
			coinsToDisplay += coins.Length;
		guiManager.coins = coinsToDisplay;

		yield return new WaitForSeconds(3.5f);
		
		inRestart = false;
	}

	public IEnumerator Restart()
	{
		// A call made during the restart window does nothing and ends at once.
		if(!inRestart)
		{
			inRestart = true;
			timeManager.Restart();
			guiManager.Restart();
			cameraManager.Restart();
			gatheredCoins = 0;
			for(int i=0; i<coins.Length; i++)
				coins[i].SetActive(true);
			for(int i=0; i<lifts.Length; i++)
				lifts[i].Reset();
			for(int i=0; i<doors.Length; i++)
				doors[i].Restart();
			for(int i=0; i<timeModifiers.Length; i++)
				timeModifiers[i].SetActive(true);

			coinsToDisplay = "00/";
			if(coins.Length<10)
				coinsToDisplay += "0"+coins.Length;
			else
				coinsToDisplay += coins.Length;
			guiManager.coins = coinsToDisplay;
			StartCoroutine(playerManager.Respawn());

			yield return new WaitForSeconds(3.5f);
			
			inRestart = false;

		}
		else
			yield break;
	}

	public void Finished()
	{
		// Time left above zero means a win; exactly zero or less means a loss.
		if(timeManager.gameTime>0)
			guiManager.Finish(true);
		else
			guiManager.Finish(false);
	}

	public void Failed()
	{
		timeManager.PauseCounting();
	}

	public void CoinCollected()
	{
		gatheredCoins ++;
		
		coinsToDisplay = string.Empty;
		
		// For example, the third of 12 coins gives "03/12".
		if(gatheredCoins<10)
			coinsToDisplay = "0"+gatheredCoins+"/";
		else
			coinsToDisplay = gatheredCoins+"/";
		if(coins.Length<10)
			coinsToDisplay += "0"+coins.Length;
		else
			coinsToDisplay += coins.Length;

		guiManager.coins = coinsToDisplay;
	}

	public bool CanFinish()
	{
		// A level with no coins can always be finished.
		if(gatheredCoins==coins.Length)
			return true;
		else
			return false;
	}

	public void DestroyMusic()
	{
		musicPlayerGO.GetComponent<MusicPlayer>().Destroy();
	}

	/// <summary>
	/// Hides target, then shows it again after duration seconds; it must be run with
	/// StartCoroutine.
	/// </summary>
	public IEnumerator DisableObject(GameObject target, float duration)
	{
		target.gameObject.SetActive(false);
		yield return new WaitForSeconds(duration);
		target.gameObject.SetActive(true);
	}
}
