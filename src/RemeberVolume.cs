/*
 * Keeps a UISlider value in PlayerPrefs under SaveKey. Start1 loads the saved value; if none
 * exists, it sets the slider to 1 and saves 1. RemeberVal stores the slider's current value.
 * Because it is not named Start, Unity does not call Start1 by itself.
 */
using UnityEngine;

public class RemeberVolume : MonoBehaviour {

	public UISlider slider;
	public float savedVal;

	public string SaveKey;
	// Use this for initialization
	public void Start1 () {
		
		if (PlayerPrefs.HasKey (SaveKey)) {
			savedVal = PlayerPrefs.GetFloat (SaveKey);
			slider.value = savedVal;
		} else {
			savedVal = 1;
			slider.value = 1;
			PlayerPrefs.SetFloat (SaveKey, savedVal);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void RemeberVal () {

		savedVal = slider.value;
		PlayerPrefs.SetFloat (SaveKey, savedVal);
	}
}
