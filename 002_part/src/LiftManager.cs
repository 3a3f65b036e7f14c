using UnityEngine;
using System;

/// <summary>
/// A platform that rides back and forth between its start position and start + offset.
/// </summary>
[Serializable]
public class LiftManager : MonoBehaviour
{
	public Vector3 offset = new Vector3(0, 1, 0);
	public float speed = 0.5f;

	Vector3 startPos;
	float t;
	bool outward = true;

	void Start()
	{
		startPos = transform.position;
	}

	void Update()
	{
		// t runs from 0 at the start to 1 at the far end and turns back at either end.
		t = Mathf.Clamp01(t + (outward ? 1 : -1) * speed * Time.deltaTime / offset.magnitude);
		if(t == 1 || t == 0)
			outward = t == 0;
		transform.position = Vector3.Lerp(startPos, startPos + offset, t);
	}

	public void Reset()
	{
		t = 0;
		outward = true;
		transform.position = startPos;
	}
}
