/*
 * Holds an isEnabled flag, which Restart sets back to false.
 */
using UnityEngine;
using System;

[Serializable]
public class CollideDetect : MonoBehaviour
{
	public bool isEnabled;

	public void Restart()
	{
		isEnabled = false;
	}
}
