using UnityEngine;
using System.Collections;

public class Instructions : MonoBehaviour {
	
	public float originalWidth = 800.0f;
	public float originalHeight = 600.0f;
	
	public string textLine = "" ;
	public GUIStyle textStyle;
	private Vector3 scale;
	
	private bool canShow = false;
	
	/// <summary>
	/// Any collider entering shows the text; nothing filters by tag or layer.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		// A new entry cancels a hide still pending from an earlier exit.
		StopAllCoroutines();
		canShow = true;
	}
	
	void OnTriggerExit(Collider other)
	{
		// The hide fires one second later unless a collider enters again meanwhile.
		StartCoroutine(WaitAndHide());
	}
	
	void OnGUI()
	{
		// Layout is authored for 800x600 and scaled; e.g. 1600x900 gives a scale of 2 by 1.5.
		scale.x = Screen.width/originalWidth;
		scale.y = Screen.height/originalHeight;
		scale.z = 1.0f;
		var matrix = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		if(canShow)
		{
			DrawOutline(new Rect(170,200,500,75), textLine, textStyle, Color.black, Color.red);
		}
		
		GUI.matrix = matrix;
	}
	
	/// <summary>
	/// Draws the text four times in outColor, one pixel left, right, up and down, then once in
	/// inColor on top.
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
    {
        // GUIStyle is a class, so the style keeps inColor after the call.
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
	
	IEnumerator WaitAndHide() {
        yield return new WaitForSeconds(1);
        canShow =false;
    }
}
