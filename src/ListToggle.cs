/*
 * Flips this object's active state; turning it on also deactivates every object in toggleObjects,
 * so showing this one hides the others.
 */
using UnityEngine;

public class ListToggle : MonoBehaviour {

	public GameObject[] toggleObjects;

	public void Toggle()
	{
		if (this.gameObject.activeSelf) {
			this.gameObject.SetActive(false);
		}
		else{
			this.gameObject.SetActive(true);
			foreach(GameObject g in toggleObjects)
			{
				g.SetActive(false);
			}
		}
	}

}
