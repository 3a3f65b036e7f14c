/*
 * Holds two integer camera values set per object; no behaviour.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {
	
	public int newCamX;
	public int newCamY;
}
