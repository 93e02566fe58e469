/*
 * Shows the saved coin balance on the attached UILabel, or "0" when none is stored. It refreshes
 * on enable, on every physics step, and whenever Refresh is called.
 */
using UnityEngine;

public class CoinDisplay : MonoBehaviour {

	void OnEnable () {
		if (PlayerPrefs.HasKey ("coins")) {
			GetComponent<UILabel> ().text = PlayerPrefs.GetInt ("coins").ToString ();
		} else {
			GetComponent<UILabel> ().text = "0";
		}
	}

	public void FixedUpdate() {
		if (PlayerPrefs.HasKey ("coins")) {
			GetComponent<UILabel> ().text = PlayerPrefs.GetInt ("coins").ToString ();
		} else {
			GetComponent<UILabel> ().text = "0";
		}
	}

	public void Refresh() {
		if (PlayerPrefs.HasKey ("coins")) {
			GetComponent<UILabel> ().text = PlayerPrefs.GetInt ("coins").ToString ();
		} else {
			GetComponent<UILabel> ().text = "0";
		}
	}

}
