/*
 * Draws the main menu with immediate-mode GUI, laid out for 800x600 and scaled to the actual
 * screen. The three flags step through three stages: title with a play button, then five level
 * buttons, then a loading label. Each level button loads the scene with build index 1 to 5.
 */
using UnityEngine;
using System;

[Serializable]
public class MenuManager : MonoBehaviour
{
	public float originalWidth;
	public float originalHeight;
	public Texture2D background;
	public GUIStyle title, play, level, levelText, loadingText;
	
	bool showTitle, showLevel, showLoading;
	Vector3 scale;
	
	public MenuManager()
	{
		originalWidth = 800;
		originalHeight = 600;
		showTitle = true;
	}
	
	public void OnGUI()
	{
		// Scaling can be uneven: a 1280x720 screen gives x 1.6 and y 1.2.
		scale.x = Screen.width / originalWidth;
		scale.y = Screen.height / originalHeight;
		scale.z = 1;
		// The matrix is saved here and put back at the end, so other GUI code draws without this
		// scaling.
		var svMat = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		GUI.DrawTexture(new Rect(0,0,800,600), background);
		if(showTitle)
		{
			DrawOutline(new Rect(60,75,675,100), "Advanced Marble Rolling Kit", title, Color.black, Color.yellow);
			if(GUI.Button(new Rect(250,250,298,98), string.Empty, play))
			{
				showTitle = false;
				showLevel = true;
			}
		}
		if(showLevel)
		{
			if(GUI.Button(new Rect(285,75,224,74), string.Empty, level))
			{
				showLevel = false;
				showLoading = true;
				// The loading label keeps drawing until the new scene replaces this one.
				Application.LoadLevel(1);
			}
			DrawOutline(new Rect(295,100,190,25), "Level 1", levelText, Color.black, Color.red);
			if(GUI.Button(new Rect(285,155,224,74), string.Empty, level))
			{
				showLevel = false;
				showLoading = true;
				Application.LoadLevel(2);
			}
			DrawOutline(new Rect(295,180,190,25), "Level 2", levelText, Color.black, Color.red);
			if(GUI.Button(new Rect(285,235,224,74), string.Empty, level))
			{
				showLevel = false;
				showLoading = true;
				Application.LoadLevel(3);
			}
			DrawOutline(new Rect(295,260,190,25), "Level 3", levelText, Color.black, Color.red);
			if(GUI.Button(new Rect(285,315,224,74), string.Empty, level))
			{
				showLevel = false;
				showLoading = true;
				Application.LoadLevel(4);
			}
			DrawOutline(new Rect(295,340,190,25), "Level 4", levelText, Color.black, Color.red);
			if(GUI.Button(new Rect(285,395,224,74), string.Empty, level))
			{
				showLevel = false;
				showLoading = true;
				Application.LoadLevel(5);
			}
			DrawOutline(new Rect(295,420,190,25), "Level 5", levelText, Color.black, Color.red);
		}
		if(showLoading)
			DrawOutline(new Rect(200,190,425,75), "Loading...", loadingText, Color.black, Color.red);
		GUI.matrix = svMat;
		
	}
	
	/// <summary>
	/// Draws the text in outColor at one-pixel offsets to the left, right, up and down, then in
	/// inColor on top. Because Rect is a struct, the caller's rectangle does not change. The shared
	/// style, however, keeps inColor as its text color afterwards.
	/// </summary>
	public void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
	{
		style.normal.textColor = outColor;
		position.x--;
		GUI.Label (position, text, style);
		position.x +=2; 
		GUI.Label (position, text, style); 
		// Goes back to the centre before the vertical offsets.
		position.x--;
		position.y--; 
		GUI.Label (position, text, style); 
		position.y +=2; 
		GUI.Label (position, text, style); 
		position.y--;
		style.normal.textColor = inColor;
		GUI.Label (position, text, style);
		
	}
}
