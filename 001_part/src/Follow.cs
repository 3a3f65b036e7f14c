using UnityEngine;

public class Follow : MonoBehaviour {
	
	public Transform target;
	public float xAxis;
	public float yAxis;
	public float zAxis;
	
	// Update is called once per frame
	void Update () {
		// Only position follows, shifted by the three offsets; rotation is left as it is.
		transform.position = new Vector3(target.position.x + xAxis, target.position.y + yAxis, target.position.z + zAxis);
	}
}
