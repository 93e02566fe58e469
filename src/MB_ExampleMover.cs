/*
 * Swings one coordinate between -5 and 5 with the sine of time, keeping the others at 5.
 */
using UnityEngine;

public class MB_ExampleMover : MonoBehaviour {
	public int axis;
	
	void Update () {
		Vector3 p = new Vector3(5,5,5);
		p[axis] *= Mathf.Sin (Time.time);
		transform.position = p;
	}
}
