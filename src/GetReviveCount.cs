using UnityEngine;

public class GetReviveCount : MonoBehaviour {

	public UILabel label;

	void OnEnable () {
	
		if (PlayerPrefs.HasKey ("ReviveCount")) {
			label.text = PlayerPrefs.GetInt ("ReviveCount").ToString ();
		} else {
			label.text = "0";	
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
