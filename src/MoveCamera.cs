/*
 * Moves the camera from input axes each frame, scaled by deltaTime so speed does not depend on
 * frame rate.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour {
	public float speed = 3f;
	public float ZoomSpeed = 3f;
	
	// Update is called once per frame
	void LateUpdate () {
		float translationH = Input.GetAxis ("Horizontal");
		float translationV = Input.GetAxis ("Vertical");
		float translationZ = Input.GetAxis ("Fire1");
		
		// The vertical axis moves along negative X and the horizontal axis along Z, not
		// screen-relative directions.
		transform.position += Vector3.left * translationV * speed * Time.deltaTime;
		transform.position += Vector3.forward * translationH * speed * Time.deltaTime;
		// Fire1 raises the camera at ZoomSpeed.
		transform.position += Vector3.up * translationZ * ZoomSpeed * Time.deltaTime;
		
	}
}
