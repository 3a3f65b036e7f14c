/*
 * Orbits the camera around a target from mouse movement and pulls in when geometry blocks the
 * view. It can also switch to a mode that only turns toward the target. Restart returns to the
 * checkpoint angles when SetCheckpoint was called, and otherwise to the angles read in Start.
 * Finish stops orbiting and animates the camera onto finishPos.
 */
using UnityEngine;
using System.Collections;

public class CameraManager : MonoBehaviour {
	
	public Transform target;
	public Transform finishPos;
	
	public float distance = 1.0f;
	public int xSpeed = 250;
	public int ySpeed = 120;
	
	public int yMinLimit = -20;
	public int yMaxLimit = 80;
	
	public int damping = 6;
	
	public LayerMask hitLayers;
	
	private bool orbit = true;
	
	private float x = 0.0f;
	private float y = 0.0f;
	
	private float startX;
	private float startY;
	
	private bool newPos = false;
	private float newX;
	private float newY;

	private bool lookAt = false;
	
	private RaycastHit rayHit;
	
	void Start ()
	{
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		startX = x;
		startY = y;
	}

	void LateUpdate ()
	{
		if(orbit) {
			
			// Casts up to 2 units back from the target along the camera's view. On a hit the
			// camera sits halfway to it, so a hit at 1.6 gives distance 0.8; otherwise the
			// distance is 1.
			if(Physics.Raycast(target.position, -transform.forward, out rayHit, 2, hitLayers)) {
				distance = rayHit.distance * 0.5f;
			}
			else {
				distance = 1.0f;
			}
			
			// With xSpeed 250, a mouse axis value of 1 turns the camera 5 degrees this frame.
			x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
			y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;

			y = ClampAngle(y, yMinLimit, yMaxLimit);

			Quaternion rotation = Quaternion.Euler(y, x, 0);

			Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;

			transform.rotation = rotation;
			transform.position = position;

		} else if(lookAt){
			// With damping 6 and a 0.016-second frame, the slerp covers about a tenth of the
			// remaining turn, easing toward the target.
			Quaternion currentRotation = Quaternion.LookRotation(target.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, currentRotation, Time.deltaTime * damping);		
			}
	} // end LateUpdate
	
	public void SwitchToLookAt() {
		orbit = false;
		lookAt = true;
	} // end SwitchTolookAt
	
	public void SwitchToOrbit() {
		lookAt = false;
		orbit = true;
	} // end SwitchToOrbit
	
	public void DisableOrbit() {
		orbit = false;
	} // end DisableOrbit
	
	public void EnableOrbit() {
		orbit = true;
	} // end EnableOrbit

	/// <summary>
	/// Wraps by 360 once, then clamps to min..max, so with the defaults the pitch stays between -20
	/// and 80.
	/// </summary>
	private float ClampAngle (float angle, float min, float max) 
	{
		if(angle < -360) {
			angle += 360;
		}
		if(angle > 360) {
			angle -= 360;
		}
		return Mathf.Clamp (angle, min, max);
	}
	
	/// <summary>
	/// Ends with orbit on and lookAt off, so LateUpdate places the camera from the restored angles
	/// on the next frame.
	/// </summary>
	public void Restart() {
		
		lookAt = false;
		orbit = false;
		
		if (newPos) {
			x = newX;
			y = newY;
		} else {
			x = startX;
			y = startY;
		} // end else
		
		orbit = true;
	} // end Restart
		
	public void SetCheckpoint(float x, float y) {
		newX = x;
		newY = y;
		newPos = true;
	}
	
	public void ClearCheckpoint() {
		newPos = false;
	}
	
	public void Finish() {
		
		orbit = false;
		newPos = false;
		
		// Move camera to front of trophy
		StartCoroutine( MoveToLocation( finishPos.position, 1 ) );
		
		// Rotate camera to face trophy
		StartCoroutine( RotateTo( finishPos.eulerAngles, 1 ) );
		
	} // end Finish
	
	IEnumerator MoveToLocation( Vector3 to, float time ) 
	{
		Vector3 startPos = transform.position;
		float rate = 1.0f / time;
		float t = 0.0f;
		
		while( t < 1.0f ) {
			t += Time.deltaTime * rate;
			transform.position = Vector3.Lerp( startPos, to, t );
			yield return null;
		} // end while
	} // end MoveToLocation

	
	IEnumerator RotateTo( Vector3 to, float time ) 
	{
		Vector3 startRot = transform.eulerAngles;
		float rate = 1.0f / time;
		float t = 0.0f;
		
		while( t < 1.0f ) {
			t += Time.deltaTime * rate;
			transform.eulerAngles = Vector3.Lerp( startRot, to, t);
			yield return null;
		} // end while
	} // end RotateTo
}
