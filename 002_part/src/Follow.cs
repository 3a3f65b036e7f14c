/*
 * Keeps this object at the target's position plus a fixed per-axis offset every frame, leaving its
 * rotation untouched.
 */
using System;
using UnityEngine;

[Serializable]
public class Follow : MonoBehaviour
{
    public Transform target;

    public float xAxis;

    public float yAxis;

    public float zAxis;

    public virtual void Update()
    {
        this.transform.position = new Vector3(this.target.position.x + this.xAxis, this.target.position.y + this.yAxis, this.target.position.z + this.zAxis);
    }
}
