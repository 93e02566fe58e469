/*
 * Keeps a UISlider in sync with the stored "Sensitivity" value, starting at 0.5 if none is saved.
 * UpdateValue raises values below 0.25 to 0.26 before saving.
 */
using UnityEngine;

public class remberSensitivity : MonoBehaviour {

	public UISlider slider;

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.HasKey ("Sensitivity")) 
		{
			slider.value = PlayerPrefs.GetFloat ("Sensitivity");
		} 
		else 
		{
			slider.value = 0.5f;
			PlayerPrefs.SetFloat ("Sensitivity", slider.value);
		}

	}

	public void UpdateValue()
	{
		if (slider.value < 0.25f)
			slider.value = 0.26f;

		PlayerPrefs.SetFloat ("Sensitivity", slider.value);
	}

}
