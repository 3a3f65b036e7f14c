using UnityEngine;
using System;

/// <summary>
/// Opens its door the first time the ball touches it; a restart closes the door again.
/// </summary>
[Serializable]
public class DoorButton : MonoBehaviour
{
	public GameObject door;

	bool triggered;

	public bool Triggered()
	{
		if(triggered)
			return false;
		triggered = true;
		door.SetActive(false);
		return true;
	}

	public void Restart()
	{
		triggered = false;
		door.SetActive(true);
	}
}
