using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// The level's clock: counts gameTime down from levelTime while counting and shows it on the HUD.
/// </summary>
[Serializable]
public class TimeManager : MonoBehaviour
{
	public LevelManager levelManager;
	public GUIManager guiManager;

	public float levelTime = 120;
	public float modifierTime = 5;
	public float gameTime;

	bool counting;
	bool held;

	public void Calibrate()
	{
		gameTime = levelTime;
		counting = false;
		held = false;
	}

	public void Restart()
	{
		Calibrate();
	}

	public void StartCounting()
	{
		counting = true;
	}

	public void PauseCounting()
	{
		counting = false;
	}

	void Update()
	{
		if(counting && !held)
		{
			gameTime -= Time.deltaTime;
			// The clock stays at zero and the level fails once, as Failed stops the counting.
			if(gameTime <= 0)
			{
				gameTime = 0;
				levelManager.Failed();
			}
		}
		guiManager.timeToDisplay = CalculateRemTime();
	}

	/// <summary>
	/// Whole seconds are rounded up, e.g. 59.2 s left reads "01:00", so "00:00" shows only when
	/// time is out.
	/// </summary>
	public string CalculateRemTime()
	{
		int seconds = (int)Math.Ceiling(gameTime);
		return (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
	}

	/// <summary>
	/// Holds the clock for modifierTime seconds; counting, pausing and restarts keep their own
	/// effect meanwhile.
	/// </summary>
	public IEnumerator TimeModifier()
	{
		held = true;
		yield return new WaitForSeconds(modifierTime);
		held = false;
	}
}
