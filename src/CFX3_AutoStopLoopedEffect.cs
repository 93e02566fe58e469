/*
 * Stops a looping particle effect, children included, once effectDuration seconds have passed
 * since it was enabled, and disables any demo translation on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX3_AutoStopLoopedEffect : MonoBehaviour {

	private float timeLeft;
	public float effectDuration = 2.5f;
	
	void OnEnable() {
		timeLeft = effectDuration;

	}

	
	
	void Update () {
		if (timeLeft>0) {
			timeLeft -= Time.deltaTime;
			 if (timeLeft<=0) {
				particleSystem.Stop(true);

				CFX3_Demo_Translate translation = gameObject.GetComponent<CFX3_Demo_Translate>();
				if (translation != null)
					translation.enabled = false;
			}
		}
	
	}
	

}
