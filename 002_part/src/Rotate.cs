/*
 * Spins this object about one of its local axes, chosen by the direction enum, at speed degrees
 * per second scaled by frame time.
 */
using System;
using UnityEngine;

[Serializable]
public class Rotate : MonoBehaviour
{
    public rotatingDirection direction;

    public float speed;

    public Rotate()
    {
        this.direction = rotatingDirection.x;
        this.speed = 1f;
    }

    public virtual void Update()
    {
        switch (this.direction)
        {
            case rotatingDirection.x:
                // Multiplying speed by deltaTime makes the turn frame-rate independent: speed 90
                // at 0.02 seconds per frame adds 1.8 degrees.
                this.transform.Rotate(this.speed * Time.deltaTime, 0f, 0f);
                break;
            case rotatingDirection.y:
                this.transform.Rotate(0f, this.speed * Time.deltaTime, 0f);
                break;
            case rotatingDirection.z:
                this.transform.Rotate(0f, 0f, this.speed * Time.deltaTime);
                break;
        }
    }
}

public enum rotatingDirection
{
    x,
    y,
    z
}
