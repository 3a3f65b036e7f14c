/*
 * Holds two integer camera values set in the editor; no logic of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class Checkpoint : MonoBehaviour
{
    public int newCamX;

    public int newCamY;
}
