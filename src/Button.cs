/*
 * On a mouse click, waits 0.4 seconds, then spawns effectToPlay at effectPos, rotated effectAngle
 * degrees about the X axis.
 */
using UnityEngine;
using System.Collections;

public class Button : MonoBehaviour {

	public Transform effectToPlay;
	public Vector3 effectPos;
	public float effectAngle;

	void OnMouseDown() {
		StartCoroutine (PlayEffect ());
	}

	IEnumerator PlayEffect() {
		yield return new WaitForSeconds (0.4f);
		Instantiate (effectToPlay, effectPos, Quaternion.Euler (effectAngle, 0, 0));
	}
}
