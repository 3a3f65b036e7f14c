/*
 * Drives a third-person camera around a target. While orbiting, mouse movement turns yaw and
 * clamped pitch, and the camera sits a short distance behind the target, pulled closer when
 * geometry on hitLayers is near. In look-at mode the camera stays where it is and eases its
 * rotation toward the target. The orbit and lookAt flags choose the mode each LateUpdate; when
 * neither is set, the camera is left alone. Restart reapplies either the checkpoint angles or the
 * angles captured in Start, depending on SetCheckpoint and ClearCheckpoint. Finish stops orbiting
 * and glides the camera to finishPos over one second.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class CameraManager : MonoBehaviour
{
    public Transform target;

    public Transform finishPos;

    public float distance;

    public int xSpeed;

    public int ySpeed;

    public int yMinLimit;

    public int yMaxLimit;

    public int damping;

    public LayerMask hitLayers;

    private float x;

    private float y;

    private float startX;

    private float startY;

    private bool newPos;

    private float newX;

    private float newY;

    private bool orbit;

    private bool lookAt;

    private RaycastHit rayHit;

    public CameraManager()
    {
        this.distance = 1f;
        this.xSpeed = 250;
        this.ySpeed = 120;
        this.yMinLimit = -20;
        this.yMaxLimit = 80;
        this.damping = 6;
        this.orbit = true;
    }

    public virtual void Start()
    {
        // Euler x is pitch and y is yaw, so they are stored swapped into y and x to match the
        // Quaternion.Euler(y, x, 0) call in LateUpdate.
        Vector3 angles = this.transform.eulerAngles;
        this.x = angles.y;
        this.y = angles.x;
        this.startX = this.x;
        this.startY = this.y;
    }

    public virtual void LateUpdate()
    {
        if (this.orbit)
        {
            // Casts from the target back along the camera's view line for up to 2 units. A hit at
            // 1.2 units gives distance 0.6, keeping the camera halfway to the obstacle; no hit
            // restores the default of 1.
            if (Physics.Raycast(this.target.position, -this.transform.forward, out this.rayHit, 2f, this.hitLayers))
            {
                this.distance = this.rayHit.distance * 0.5f;
            }
            else
            {
                this.distance = 1f;
            }
            // Mouse axes are scaled by speed and 0.02, so with xSpeed 250 an axis value of 1 turns
            // the yaw by 5 degrees.
            this.x += Input.GetAxis("Mouse X") * this.xSpeed * 0.02f;
            this.y -= Input.GetAxis("Mouse Y") * this.ySpeed * 0.02f;
            this.y = ClampAngle(this.y, this.yMinLimit, this.yMaxLimit);
            Quaternion rotation = Quaternion.Euler(this.y, this.x, 0f);
            Vector3 position = rotation * new Vector3(0f, 0f, -this.distance) + this.target.position;
            this.transform.rotation = rotation;
            this.transform.position = position;
        }
        else if (this.lookAt)
        {
            Quaternion direction = Quaternion.LookRotation(this.target.position - this.transform.position);
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation, direction, Time.deltaTime * this.damping);
        }
    }

    public virtual void SwitchToLookAt()
    {
        this.orbit = false;
        this.lookAt = true;
    }

    public virtual void SwitchToOrbit()
    {
        this.lookAt = false;
        this.orbit = true;
    }

    public virtual void DisableOrbit()
    {
        this.orbit = false;
    }

    public virtual void EnableOrbit()
    {
        this.orbit = true;
    }

    public static float ClampAngle(float angle, float min, float max)
    {
        // Wraps at most one full turn before clamping: 400 becomes 40 and -370 becomes -10, then
        // Mathf.Clamp keeps the result within min and max.
        if (angle < -360f)
        {
            angle += 360f;
        }
        if (angle > 360f)
        {
            angle -= 360f;
        }
        return Mathf.Clamp(angle, min, max);
    }

    public virtual void Restart()
    {
        this.lookAt = false;
        this.orbit = false;
        if (this.newPos)
        {
            this.x = this.newX;
            this.y = this.newY;
        }
        else
        {
            this.x = this.startX;
            this.y = this.startY;
        }
        this.orbit = true;
    }

    public virtual void SetCheckpoint(float x, float y)
    {
        this.newX = x;
        this.newY = y;
        this.newPos = true;
    }

    public virtual void ClearCheckpoint()
    {
        this.newPos = false;
    }

    public virtual void Finish()
    {
        this.orbit = false;
        this.newPos = false;
        this.StartCoroutine(this.MoveToLocation(this.finishPos.position, 1f));
        this.StartCoroutine(this.RotateTo(this.finishPos.eulerAngles, 1f));
    }

    public virtual IEnumerator MoveToLocation(Vector3 to, float time)
    {
        Vector3 startPos = this.transform.position;
        float rate = 1f / time;
        float t = 0f;
        while (t < 1f)
        {
            // t can pass 1 on the last frame, but Vector3.Lerp clamps t, so the camera lands
            // exactly on the target.
            t += Time.deltaTime * rate;
            this.transform.position = Vector3.Lerp(startPos, to, t);
            yield return null;
        }
    }

    public virtual IEnumerator RotateTo(Vector3 to, float time)
    {
        Vector3 startRot = this.transform.eulerAngles;
        float rate = 1f / time;
        float t = 0f;
        while (t < 1f)
        {
            t += Time.deltaTime * rate;
            this.transform.eulerAngles = Vector3.Lerp(startRot, to, t);
            yield return null;
        }
    }
}
