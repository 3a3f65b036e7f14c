/*
 * Spins its object every frame about one local axis picked by direction, turning speed degrees per
 * second of scaled time.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
	
	public rDirection direction;
	public float speed = 1.0f;
	
	void Update () {
		
		switch (direction){
			
		case rDirection.x:
			transform.Rotate(speed * Time.deltaTime, 0, 0);
			break;
		case rDirection.y:
			transform.Rotate(0, speed * Time.deltaTime, 0);
			break;
		case rDirection.z:
			transform.Rotate(0, 0, speed * Time.deltaTime);
			break;
		}
	}
	
	public enum rDirection {
		x,
		y,
		z
	}
}
