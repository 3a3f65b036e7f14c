/*
 * Draws the immediate-mode HUD, pause menu and finish screen in an 800x600 layout scaled to the
 * real screen. Escape and the on-screen pause button share one toggle that freezes Time.timeScale,
 * pauses sound effects, mutes the player and stops camera orbit. Finish, called with the level
 * result, swaps the HUD for the finish screen. Its buttons go to the menu, load the next scene, or
 * restart through LevelManager.Restart after clearing the camera and player checkpoints. Once
 * InFinish is called, pausing is blocked from then on.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

public class GUIManager : MonoBehaviour {
	
	// PUBLIC OBJECTS & VARIABLES
	public LevelManager levelManager;
	public TimeManager timeManager;
	public CameraManager cameraManager;
	public AudioManager audioManager;
	public PlayerManager playerManager;
	
	public Texture2D hudBackground;
	public Texture2D finishBox;
	public Texture2D pauseBox;
	public Texture2D congrats;
	public Texture2D failed;
	
	// Used for GUI display
	public float originalWidth = 800.0f;
	public float originalHeight = 600.0f;
	
	/// <summary>
	/// Written by LevelManager as collected/total with two digits each, for example 03/12.
	/// </summary>
	public string coins = "00/00";
	public string timeToDisplay;
	public string powerUp = "Speed";
	public string countdown = "";
	
	public GUIStyle textStyle;
	public GUIStyle countdownStyle;
	public GUIStyle finishTextStyle;
	public GUIStyle finishMenu;
	public GUIStyle finishRestart;
	public GUIStyle finishNext;
	public GUIStyle pause;
	public GUIStyle pauseMenu;
	public GUIStyle pauseResume;
	public GUIStyle pauseRestart;
	
	public bool showFinished = false;
	public bool showPause = false;
	public bool drawCheckpoint = false;
	public bool isPassed = false;
	
	// PRIVATE OBJECTS & VARIABLES
	private bool inFinish = false;
	/// <summary>
	/// Hides the HUD while the pause menu or finish screen is up.
	/// </summary>
	private bool showGUI = true;
	
	private string remTime;
	private string coinsF;
	
	private Vector3 scale;
	
	/// <summary>
	/// Update keeps running at a time scale of 0, so Escape can also unpause. Both branches mirror
	/// the pause button in OnGUI.
	/// </summary>
	void Update ()
	{
		//Pause test
		
		if(Input.GetKeyDown("escape") && inFinish == false)
		{
			if(!showPause)
			{
				showPause = true;
				showGUI = false;
				
				audioManager.Pause();
				playerManager.Mute();
				
				Screen.showCursor = true;
				cameraManager.DisableOrbit();
				Time.timeScale = 0.0f;
			}
			else
			{
				showPause = false;
				showGUI = true;
				
				audioManager.Resume();
				
				Screen.showCursor = false;
				cameraManager.EnableOrbit();
				Time.timeScale = 1.0f;
			}
			
		}
		
	} // end Update
	
	void OnGUI()
	{
		// The button rectangle is in raw screen pixels because the scaling matrix is applied only
		// below.
		if(GUI.Button(new Rect(Screen.width*0.65f, Screen.height*0.005f, Screen.width*0.08f, Screen.height*0.1f), "",pause) && inFinish == false) 
		{
			if(!showPause)
			{
				showPause = true;
				showGUI = false;
				audioManager.Pause();
				playerManager.Mute();
				
				Screen.showCursor = true;
				cameraManager.DisableOrbit();
				Time.timeScale = 0.0f;
			}
			else
			{
				showPause = false;
				showGUI = true;
				
				audioManager.Resume();
				
				Screen.showCursor = false;
				cameraManager.EnableOrbit();
				Time.timeScale = 1.0f;
			}

		} // end if button
		
		// On a 1600x1200 screen the scale is 2, so a rect at (330, -50) lands at (660, -100). The
		// old matrix is kept so it can be restored at the end.
		scale.x = Screen.width/originalWidth;
		scale.y = Screen.height/originalHeight;
		scale.z = 1.0f;
		var matrix = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		if(showGUI) {
			
			//Background
			GUI.DrawTexture (new Rect (-5, -50, 155, 100), hudBackground);
			// Backgrounds start at y -50, so half of each 100-high texture lies above the screen
			// edge.
			GUI.DrawTexture (new Rect (330, -50, 145, 100), hudBackground);
			GUI.DrawTexture (new Rect (625, -50, 180, 100), hudBackground);
			
			// The timer turns red only when it reads exactly 00:00.
			if(timeToDisplay != "00:00")
				DrawOutline(new Rect(333,-26,135,100), timeToDisplay, textStyle, Color.black, Color.yellow);
			else
				DrawOutline(new Rect(333,-26,135,100), timeToDisplay, textStyle, Color.black, Color.red);
			
			DrawOutline(new Rect(0, -26, 145, 100), coins, textStyle, Color.black, Color.yellow);
			DrawOutline(new Rect(622, -26, 180, 100), powerUp, textStyle, Color.black, Color.yellow);
			DrawOutline(new Rect(312, 125, 175, 100), countdown, countdownStyle, Color.black, Color.red);

			//Check point
			if(drawCheckpoint == true)
			{
				DrawOutline(new Rect(100, 75, 610, 100), "Checkpoint!", countdownStyle, Color.black, Color.red);
			}
		}
		
		// FINISH SCREEN
		if(showFinished)
		{
			Screen.showCursor = true;
			
			//Background
			GUI.DrawTexture (new Rect (120, 100, 550, 400), finishBox);
			
			
			if(isPassed) {
				
				GUI.DrawTexture (new Rect (170, 140, 450, 55), congrats);
				DrawOutline(new Rect(145,205,500,100), "Remaining Time: " + remTime, finishTextStyle, Color.black, Color.red);
				DrawOutline(new Rect(145,255,500,100), "Coins Collected: " + playerManager.score1, finishTextStyle, Color.black, Color.red);
				
				if (GUI.Button (new Rect (150, 420, 125, 56), "", finishMenu)) {
					
					levelManager.DestroyMusic();
					Application.LoadLevel(0);

					// Random.Range on ints excludes 10, so values 0 to 3, four in ten, show a
					// Chartboost interstitial. Otherwise Unity Ads shows only if it is supported
					// and ready; it does not pause and only logs the result.
					var ranNum = Random.Range(0, 10);
					
					if(ranNum < 4)
						ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
					else // Unity Ads
						if(Advertisement.isSupported && Advertisement.isReady()){
							var options = new ShowOptions();
						    options.pause=false;
						    options.resultCallback = result => {Debug.Log(result.ToString());};
				    		Advertisement.Show(null, options);
						}
				}
				
				// Clearing both checkpoints first makes the camera and player restart from the
				// level start. LevelManager.Restart exits without resetting while its 3.5-second
				// restart window is still open.
				if (GUI.Button (new Rect (305, 420, 170, 56), "", finishRestart)) {

					showFinished = false;
					showGUI = true;
					
					inFinish = false;
					
					cameraManager.ClearCheckpoint();
					playerManager.ClearCheckpoint();
					StartCoroutine(levelManager.Restart());
				}
				
				// If on level 5 then disable next button
				if (Application.loadedLevel != 5) {
					// Shown on every scene except index 5, and it loads the next scene index.
					if (GUI.Button (new Rect (510, 420, 126, 56), "", finishNext)) {
						Application.LoadLevel(Application.loadedLevel + 1);
					}
				}
			}
			else {
				// The failed screen offers only menu and restart.
				GUI.DrawTexture (new Rect (225, 140, 338, 60), failed);
				DrawOutline(new Rect(145,205,500,100), "You have run out of time!", finishTextStyle, Color.black, Color.red);
				DrawOutline(new Rect(145,255,500,100), "Coins Collected: " + playerManager.score1, finishTextStyle, Color.black, Color.red);
				
				if (GUI.Button (new Rect (200, 420, 125, 56), "", finishMenu)) {
					
					levelManager.DestroyMusic();
					Application.LoadLevel(0);

					var ranNum = Random.Range(0, 10);
					
					if(ranNum < 4)
						ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
					else // Unity Ads
						if(Advertisement.isSupported && Advertisement.isReady()){
							var options = new ShowOptions();
						    options.pause=false;
						    options.resultCallback = result => {Debug.Log(result.ToString());};
				    		Advertisement.Show(null, options);
						}
				}
				
				if (GUI.Button (new Rect (400, 420, 170, 56), "", finishRestart)) {

					showFinished = false;
					showGUI = true;
					
					inFinish = false;
					
					cameraManager.ClearCheckpoint();
					playerManager.ClearCheckpoint();
					StartCoroutine(levelManager.Restart());
				}
			}
			

		} // end if(showFinished)
		
		// PAUSE
		if(showPause)
		{

			GUI.DrawTexture(new Rect(275, 150, 250, 240), pauseBox);
			
			if(GUI.Button (new Rect (310, 175, 179, 59), "", pauseResume))
			{
				showPause = false;
				showGUI = true;
				
				audioManager.Resume();
				
				cameraManager.EnableOrbit();
				Time.timeScale = 1.0f;
				Screen.showCursor = false;
			}
			
			// Time scale goes back to 1 before restarting because LevelManager's WaitForSeconds
			// timers do not advance at a scale of 0.
			if(GUI.Button (new Rect (310, 240, 179, 59), "", pauseRestart))
			{
				showPause = false;
				showGUI = true;
				
				Time.timeScale = 1.0f;
				Screen.showCursor = false;
				
				cameraManager.ClearCheckpoint();
				playerManager.ClearCheckpoint();
				StartCoroutine(levelManager.Restart());
			}
			
			if(GUI.Button (new Rect (310, 305, 179, 59), "", pauseMenu)) {
					
				levelManager.DestroyMusic();
				// Time scale is restored so the menu does not open frozen.
				Time.timeScale = 1.0f;
				Application.LoadLevel(0);

				// Same ad choice as the finish-screen menu buttons.
				var ranNum = Random.Range(0, 10);
				
				if(ranNum < 4)
					ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
				else // Unity Ads
					if(Advertisement.isSupported && Advertisement.isReady()){
						var options = new ShowOptions();
					    options.pause=false;
					    options.resultCallback = result => {Debug.Log(result.ToString());};
			    		Advertisement.Show(null, options);
					}
			}

		}
		
		// Restoring the saved matrix keeps later GUI drawing unscaled.
		GUI.matrix = matrix;

	} // end OnGUI
	
	/// <summary>
	/// LevelManager.Restart calls this before writing the real coin total into coins.
	/// </summary>
	public void Restart() {
		coins = "00/00";
		powerUp = "";
	}
	
	public void InFinish() {
		inFinish = true;
	}
	
	/// <summary>
	/// Returns the iterator without starting it, so the caller must pass it to StartCoroutine. The
	/// label then shows for two seconds of scaled time.
	/// </summary>
	public IEnumerator DrawCheckpoint() {
		return Checkpoint();
	}
	
	IEnumerator Checkpoint() {
		drawCheckpoint = true;
		yield return new WaitForSeconds(2);
		drawCheckpoint = false;
	}
	
	/// <summary>
	/// LevelManager.Finished passes true while gameTime is above zero. remTime is read from
	/// TimeManager once here and shown on the finish screen.
	/// </summary>
	public void Finish(bool completed) {
		
		showGUI = false;
		
		if(completed) {
			isPassed = true;
			
		}
		else {
			isPassed = false;
		}

		remTime = timeManager.CalculateRemTime();
		var gatheredCoins = levelManager.coins.Length;
		
		if(gatheredCoins < 10)
			coinsF = "0" + gatheredCoins + "/0" + gatheredCoins;
		else
			coinsF = gatheredCoins + "/" + gatheredCoins;
			
		showFinished = true;
	}
	
	// Outline Function
	private void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
    {
        // Draws the text four times in outColor, shifted one unit left, right, up and down, then
        // once centred in inColor. The style keeps inColor afterwards, and the caller's Rect is a
        // copy, so it is unchanged.
        style.normal.textColor = outColor;
        position.x--;
        GUI.Label(position, text, style);
        position.x += 2;
        GUI.Label(position, text, style);
 
        position.x -= 1;
        position.y -= 1;
        GUI.Label(position, text, style);
        position.y += 2;
        GUI.Label(position, text, style);
 
        position.y -= 1;
        style.normal.textColor = inColor;
        GUI.Label(position, text, style);
    }
}
