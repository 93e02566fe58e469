/*
 * Checks every half second whether the particle system and its children are still alive, then
 * deactivates or destroys the object once they are not. Playback runs at 14 times normal speed.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;
	
	public Transform player;
	
	void OnEnable() {
		StartCoroutine("CheckIfAlive");
		particleSystem.playbackSpeed = 14;
	}
	
	IEnumerator CheckIfAlive() {
		while (true) {
			yield return new WaitForSeconds(0.5f);
			if (!particleSystem.IsAlive(true)) {
				if (OnlyDeactivate)
					gameObject.SetActive(false);
				else
					Destroy(gameObject);
				break;
			}
		}
	}
}
