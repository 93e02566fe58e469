/*
 * Shows how many of the chosen powerup or ability the player owns, read from "Count" keys in
 * PlayerPrefs. In drop-down mode it loads the saved choice on enable, then follows GameControll's
 * selection and redraws every LateUpdate. Otherwise it redraws only when refresh is set, by
 * OnEnable through UpdateCount or by PowerupManager. refresh is cleared after each redraw.
 */
using UnityEngine;

public class SelectionCount : MonoBehaviour {

	public SelectedPowerup powerup;
	public SelectedAbility ability;
	public UILabel label;
	public GameControll gameControll;
	public bool dropDown;
	public bool isAbility;
	public bool refresh;
	// Use this for initialization
	void OnEnable () {
		
		if (dropDown) {

			if (isAbility) {
				// A missing key and a stored NONE both give NONE.
				if (PlayerPrefs.HasKey ("Ability") && PlayerPrefs.GetInt ("Ability") != (int)SelectedAbility.NONE) {
					ability = (SelectedAbility)PlayerPrefs.GetInt ("Ability");
				} else {
					ability = SelectedAbility.NONE;		
				}
			} else {
				if (PlayerPrefs.HasKey ("Powerup") && PlayerPrefs.GetInt ("Powerup") != (int)SelectedPowerup.NONE) {
					powerup = (SelectedPowerup)PlayerPrefs.GetInt ("Powerup");
				} else {
					powerup = SelectedPowerup.NONE;		
				}
			}
		}
		UpdateCount ();
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if (dropDown) {
			if (isAbility) {
				ability = gameControll.selectedAbility;
			} else {
				powerup = gameControll.selectedPowerup;
			}
		}
		if (refresh || dropDown) {
			// The label is emptied only when both fields are NONE. If this mode's field is NONE
			// but the other field is not, the old text stays.
			if (powerup == SelectedPowerup.NONE && ability == SelectedAbility.NONE) {
				label.text = string.Empty;
			}

			if (!isAbility) {
				if (powerup != SelectedPowerup.NONE) {
					switch (powerup) {
						case SelectedPowerup.AIR_BREAKS:
							if (PlayerPrefs.HasKey ("AirBreaksCount")) {
								label.text = PlayerPrefs.GetInt ("AirBreaksCount").ToString ();
							} else {
								label.text = "0";	
							}
							break;
						case SelectedPowerup.INVISIBLE:
							if (PlayerPrefs.HasKey ("InvisibleCount")) {
								label.text = PlayerPrefs.GetInt ("InvisibleCount").ToString ();
							} else {
								label.text = "0";	
							}
							break;
						case SelectedPowerup.SLOWMO:
							// The nonzero check gives the same "0" text that a stored zero would
							// show anyway.
							if (PlayerPrefs.HasKey ("SlowmoCount") && PlayerPrefs.GetInt ("SlowmoCount") != 0) {
								label.text = PlayerPrefs.GetInt ("SlowmoCount").ToString ();
							} else {
								label.text = "0";	
							}
							break;
						case SelectedPowerup.XRAY:
							if (PlayerPrefs.HasKey ("XrayCount")) {
								label.text = PlayerPrefs.GetInt ("XrayCount").ToString ();
							} else {
								label.text = "0";	
							}
							break;
					}
				} 
			} else {
				if (ability != SelectedAbility.NONE) {
					switch (ability) {
						case SelectedAbility.COIN_VALUE:
							if (PlayerPrefs.HasKey ("CoinValueCount")) {
								label.text = PlayerPrefs.GetInt ("CoinValueCount").ToString ();
							} else {
								label.text = "0";	
							}
							break;
						case SelectedAbility.DECREASE_DAMAGE:
							if (PlayerPrefs.HasKey ("DecreaseDamageCount")) {
								label.text = PlayerPrefs.GetInt ("DecreaseDamageCount").ToString ();
							} else {
								label.text = "0";	
							}
							break;
						case SelectedAbility.HEAD_START:
							// HEAD_START reads the "BoostCount" key.
							if (PlayerPrefs.HasKey ("BoostCount") && PlayerPrefs.GetInt ("BoostCount") != 0) {
								label.text = PlayerPrefs.GetInt ("BoostCount").ToString ();
							} else {
								label.text = "0";	
							}
							break;
						case SelectedAbility.MAGNET:
							if (PlayerPrefs.HasKey ("MagnetCount")) {
								label.text = PlayerPrefs.GetInt ("MagnetCount").ToString ();
							} else {
								label.text = "0";	
							}
							break;
					}
						
				}
			}
			// In drop-down mode this flag does not matter, because the redraw runs every frame
			// anyway.
			refresh = false;
		}
	}

	/// <summary>
	/// Only requests a redraw; the label changes in the next LateUpdate.
	/// </summary>
	public void UpdateCount () {
		refresh = true;
	}
}
