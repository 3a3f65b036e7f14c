/*
 * Shows one line of outlined text on screen while something is inside this object's trigger, and
 * keeps it for one second after an exit before hiding it. OnTriggerExit runs as a coroutine, and
 * OnTriggerEnter stops any pending one, so re-entering within that second keeps the text up.
 * Layout uses an 800 by 600 space scaled to the screen.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Instructions : MonoBehaviour
{
    public float originalWidth;

    public float originalHeight;

    public string textLine;

    public GUIStyle textStyle;

    private Vector3 scale;

    private bool canShow;

    public Instructions()
    {
        this.originalWidth = 800f;
        this.originalHeight = 600f;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // A new entry cancels a hide still pending from an earlier exit.
        this.StopAllCoroutines();
        this.canShow = true;
    }

    public virtual IEnumerator OnTriggerExit(Collider other)
    {
        // WaitForSeconds uses scaled time, so the hide waits while Time.timeScale is 0.
        yield return new WaitForSeconds(1f);
        this.canShow = false;
    }

    public virtual void OnGUI()
    {
        this.scale.x = Screen.width / this.originalWidth;
        this.scale.y = Screen.height / this.originalHeight;
        this.scale.z = 1f;
        Matrix4x4 matrix = GUI.matrix;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, this.scale);
        if (this.canShow)
        {
            DrawOutline(new Rect(170f, 200f, 500f, 75f), this.textLine, this.textStyle, Color.black, Color.red);
        }
        GUI.matrix = matrix;
    }

    /// <summary>
    /// Draws four offset passes in outColor plus one centered pass in inColor; the style is left
    /// with inColor as its text color.
    /// </summary>
    public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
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
