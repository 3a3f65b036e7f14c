/*
 * Draws the in-level HUD, the pause menu and the finish screen with immediate-mode GUI, laid out
 * in an 800 by 600 space that is stretched to the real screen. Escape toggles pause by freezing
 * Time.timeScale and telling the audio, player and camera components to stop; the pause buttons
 * undo that, restart, or leave to scene 0. Other code drives the finish flow: InFinish blocks
 * Escape, then Finish fills in the remaining time and coin text and shows the result panel. That
 * panel's buttons restart, return to scene 0 or load the next scene. Restarting clears the camera
 * and player checkpoints before starting LevelManager.Restart as a coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GUIManager : MonoBehaviour
{
    public float originalWidth;

    public float originalHeight;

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

    public string timeToDisplay;

    public string coins;

    public string powerUp;

    public string countdown;

    public GUIStyle textStyle;

    public GUIStyle countdownStyle;

    public GUIStyle finishTextStyle;

    public GUIStyle finishMenu;

    public GUIStyle finishRestart;

    public GUIStyle finishNext;

    public GUIStyle pauseMenu;

    public GUIStyle pauseResume;

    public GUIStyle pauseRestart;

    private bool showGUI;

    private bool showFinished;

    private bool showPause;

    /// <summary>
    /// Set for two seconds by DrawCheckpoint to show the Checkpoint! banner in the HUD.
    /// </summary>
    private bool drawCheckpoint;

    private bool isPassed;

    /// <summary>
    /// Set by InFinish and cleared only by the finish screen's restart buttons. While it is set,
    /// Escape cannot open the pause menu.
    /// </summary>
    private bool inFinish;

    private string remTime;

    private string coinsF;

    private Vector3 scale;

    public GUIManager()
    {
        this.originalWidth = 800f;
        this.originalHeight = 600f;
        this.coins = "00/00";
        this.powerUp = "Speed";
        this.countdown = string.Empty;
        this.showGUI = true;
    }

    public virtual void Update()
    {
        // Pausing mutes the player and stops the camera orbit before timeScale goes to 0.
        // Unpausing resumes only the audio manager, shows the HUD again and hides the cursor.
        if (Input.GetKeyDown("escape") && !this.inFinish)
        {
            if (!this.showPause)
            {
                this.showPause = true;
                this.showGUI = false;
                this.audioManager.Pause();
                this.playerManager.Mute();
                Screen.showCursor = true;
                this.cameraManager.DisableOrbit();
                Time.timeScale = 0f;
            }
            else
            {
                this.showPause = false;
                this.showGUI = true;
                this.audioManager.Resume();
                Screen.showCursor = false;
                this.cameraManager.EnableOrbit();
                Time.timeScale = 1f;
            }
        }
    }

    public virtual void OnGUI()
    {
        // The scale maps the 800x600 layout onto the screen; for example, 1024x768 gives 1.28 on
        // both axes. The previous GUI.matrix is saved and restored at the end so other OnGUI code
        // is not affected.
        this.scale.x = Screen.width / this.originalWidth;
        this.scale.y = Screen.height / this.originalHeight;
        this.scale.z = 1f;
        Matrix4x4 matrix = GUI.matrix;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, this.scale);
        if (this.showGUI)
        {
            // The backgrounds start at y -50, so only their lower half shows along the top edge.
            GUI.DrawTexture(new Rect(-5f, -50f, 155f, 100f), this.hudBackground);
            GUI.DrawTexture(new Rect(330f, -50f, 145f, 100f), this.hudBackground);
            GUI.DrawTexture(new Rect(625f, -50f, 180f, 100f), this.hudBackground);
            // The timer turns red when the displayed string is exactly 00:00.
            if (this.timeToDisplay != "00:00")
            {
                this.DrawOutline(new Rect(333f, -26f, 135f, 100f), this.timeToDisplay, this.textStyle, Color.black, Color.yellow);
            }
            else
            {
                this.DrawOutline(new Rect(333f, -26f, 135f, 100f), this.timeToDisplay, this.textStyle, Color.black, Color.red);
            }
            this.DrawOutline(new Rect(0f, -26f, 145f, 100f), this.coins, this.textStyle, Color.black, Color.yellow);
            this.DrawOutline(new Rect(622f, -26f, 180f, 100f), this.powerUp, this.textStyle, Color.black, Color.yellow);
            // Drawn on every pass; when countdown is empty, nothing visible appears.
            this.DrawOutline(new Rect(312f, 125f, 175f, 100f), this.countdown, this.countdownStyle, Color.black, Color.red);
            if (this.drawCheckpoint)
            {
                this.DrawOutline(new Rect(100f, 75f, 610f, 100f), "Checkpoint!", this.countdownStyle, Color.black, Color.red);
            }
        }
        if (this.showFinished)
        {
            // Set on each GUI pass while the finish panel is up, so the cursor stays visible.
            Screen.showCursor = true;
            GUI.DrawTexture(new Rect(120f, 100f, 550f, 400f), this.finishBox);
            if (this.isPassed)
            {
                GUI.DrawTexture(new Rect(170f, 140f, 450f, 55f), this.congrats);
                this.DrawOutline(new Rect(145f, 205f, 500f, 100f), "Remaining Time: " + this.remTime, this.finishTextStyle, Color.black, Color.red);
                this.DrawOutline(new Rect(145f, 255f, 500f, 100f), "Coins Collected: " + this.coinsF, this.finishTextStyle, Color.black, Color.red);
                if (GUI.Button(new Rect(150f, 420f, 125f, 56f), string.Empty, this.finishMenu))
                {
                    this.levelManager.DestroyMusic();
                    Application.LoadLevel(0);
                }
                // Restart resets this panel's flags and the checkpoints on camera and player, then
                // runs LevelManager.Restart as a coroutine on this component.
                if (GUI.Button(new Rect(305f, 420f, 170f, 56f), string.Empty, this.finishRestart))
                {
                    this.showFinished = false;
                    this.showGUI = true;
                    this.inFinish = false;
                    this.cameraManager.ClearCheckpoint();
                    this.playerManager.ClearCheckpoint();
                    this.StartCoroutine(this.levelManager.Restart());
                }
                // The Next button is left out when the loaded scene index is 5 or 11. Otherwise it
                // loads the following index, so scene 3 leads to 4.
                if (Application.loadedLevel != 5 && Application.loadedLevel != 11)
                {
                    if (GUI.Button(new Rect(510f, 420f, 126f, 56f), string.Empty, this.finishNext))
                    {
                        Application.LoadLevel(Application.loadedLevel + 1);
                    }
                }
            }
            else
            {
                GUI.DrawTexture(new Rect(225f, 140f, 338f, 60f), this.failed);
                this.DrawOutline(new Rect(145f, 205f, 500f, 100f), "You have run out of time!", this.finishTextStyle, Color.black, Color.red);
                this.DrawOutline(new Rect(145f, 255f, 500f, 100f), "Coins Collected: " + this.coinsF, this.finishTextStyle, Color.black, Color.red);
                if (GUI.Button(new Rect(150f, 420f, 125f, 56f), string.Empty, this.finishMenu))
                {
                    this.levelManager.DestroyMusic();
                    Application.LoadLevel(0);
                }
                if (GUI.Button(new Rect(305f, 420f, 170f, 56f), string.Empty, this.finishRestart))
                {
                    this.showFinished = false;
                    this.showGUI = true;
                    this.inFinish = false;
                    this.cameraManager.ClearCheckpoint();
                    this.playerManager.ClearCheckpoint();
                    this.StartCoroutine(this.levelManager.Restart());
                }
            }
        }
        if (this.showPause)
        {
            GUI.DrawTexture(new Rect(275f, 150f, 250f, 240f), this.pauseBox);
            if (GUI.Button(new Rect(310f, 175f, 179f, 59f), string.Empty, this.pauseResume))
            {
                this.showPause = false;
                this.showGUI = true;
                this.audioManager.Resume();
                this.cameraManager.EnableOrbit();
                Time.timeScale = 1f;
                Screen.showCursor = false;
            }
            // Unlike Resume, this path does not call audioManager.Resume or
            // cameraManager.EnableOrbit itself.
            if (GUI.Button(new Rect(310f, 240f, 179f, 59f), string.Empty, this.pauseRestart))
            {
                this.showPause = false;
                this.showGUI = true;
                Time.timeScale = 1f;
                Screen.showCursor = false;
                this.cameraManager.ClearCheckpoint();
                this.playerManager.ClearCheckpoint();
                this.StartCoroutine(this.levelManager.Restart());
            }
            if (GUI.Button(new Rect(310f, 305f, 179f, 59f), string.Empty, this.pauseMenu))
            {
                this.levelManager.DestroyMusic();
                // timeScale goes back to 1, so the menu does not open frozen.
                Time.timeScale = 1f;
                Application.LoadLevel(0);
            }
        }
        GUI.matrix = matrix;
    }

    /// <summary>
    /// Resets the HUD coin text to 00/00 and blanks the power-up label, which starts as Speed in
    /// the constructor.
    /// </summary>
    public virtual void Restart()
    {
        this.coins = "00/00";
        this.powerUp = string.Empty;
    }

    public virtual void InFinish()
    {
        this.inFinish = true;
    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so while timeScale is 0 during pause the banner stays up
    /// until play resumes.
    /// </summary>
    public virtual IEnumerator DrawCheckpoint()
    {
        this.drawCheckpoint = true;
        yield return new WaitForSeconds(2f);
        this.drawCheckpoint = false;
    }

    public virtual void Finish(bool completed)
    {
        this.showGUI = false;
        if (completed)
        {
            this.isPassed = true;
        }
        else
        {
            this.isPassed = false;
        }
        this.remTime = this.timeManager.CalculateRemTime();
        // Both sides of coinsF come from the length of levelManager.coins, padded to two digits: 7
        // gives 07/07 and 12 gives 12/12.
        int length = this.levelManager.coins.Length;
        if (length < 10)
        {
            this.coinsF = "0" + length + "/0" + length;
        }
        else
        {
            this.coinsF = length + "/" + length;
        }
        this.showFinished = true;
    }

    /// <summary>
    /// Draws an outline by rendering the label offset one unit left, right, up and down in
    /// outColor, then once in place in inColor. The Rect is a value copy, so the caller's rect is
    /// unchanged, but the shared style keeps inColor as its text color afterwards.
    /// </summary>
    public virtual void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
    {
        style.normal.textColor = outColor;
        position.x--;
        GUI.Label(position, text, style);
        position.x += 2f;
        GUI.Label(position, text, style);
        position.x--;
        position.y--;
        GUI.Label(position, text, style);
        position.y += 2f;
        GUI.Label(position, text, style);
        position.y--;
        style.normal.textColor = inColor;
        GUI.Label(position, text, style);
    }
}
