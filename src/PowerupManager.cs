/*
 * Handles a click on a powerup or ability entry. If the unlock key exists in PlayerPrefs, the
 * choice goes to GameControll and is saved as an int under "Powerup" or "Ability". If it does not,
 * the unavailable popup opens and the drop-down closes. NONE is accepted with no check. In every
 * case selectionCount.refresh is set, so the count label redraws in its next LateUpdate.
 */
using UnityEngine;

public class PowerupManager : MonoBehaviour {

	public GameControll GameScript;
	public bool Powerup;
	public bool Ability;
	public SelectedPowerup powerup;
	public SelectedAbility ability;
	public Texture2D texture;
	public UITexture sprite;
	public GameObject unavailablePowerupPopup;
	public GameObject unavailableAbilityPopup;
	public GameObject dropDown;
	public SelectionCount selectionCount;

	public void Start () {
			

	}

		public void OnClick () {

		if (Powerup) {
						// A powerup value without a case here changes nothing.
						switch (powerup) {

						case SelectedPowerup.SLOWMO:
								// A powerup counts as unlocked when its level key exists, whatever
								// its value.
								if (PlayerPrefs.HasKey ("SlowmoLevel")) {
										GameScript.selectedPowerup = SelectedPowerup.SLOWMO;
										// SelectionCount.OnEnable reads this int back and casts it
										// to the enum, so the enum's numeric values must stay
										// stable.
										PlayerPrefs.SetInt ("Powerup", (int)SelectedPowerup.SLOWMO);
								} else {
									unavailablePowerupPopup.SetActive(true);
									dropDown.SetActive(false);
								}

								break;

						case SelectedPowerup.INVISIBLE:
								if (PlayerPrefs.HasKey ("InvisibleLevel")) {
										GameScript.selectedPowerup = SelectedPowerup.INVISIBLE;
										PlayerPrefs.SetInt ("Powerup", (int)SelectedPowerup.INVISIBLE);
								} else {
									unavailablePowerupPopup.SetActive(true);
									dropDown.SetActive(false);
								}

								break;

						case SelectedPowerup.XRAY:
								if (PlayerPrefs.HasKey ("XrayLevel")) {
										GameScript.selectedPowerup = SelectedPowerup.XRAY;
										PlayerPrefs.SetInt ("Powerup", (int)SelectedPowerup.XRAY);
								} else {
									unavailablePowerupPopup.SetActive(true);
									dropDown.SetActive(false);
								}

								break;

						case SelectedPowerup.AIR_BREAKS:
								if (PlayerPrefs.HasKey ("AirBreaksLevel")) {
										GameScript.selectedPowerup = SelectedPowerup.AIR_BREAKS;
										PlayerPrefs.SetInt ("Powerup", (int)SelectedPowerup.AIR_BREAKS);
								} else {
									unavailablePowerupPopup.SetActive(true);
									dropDown.SetActive(false);
								}

								break;

						case SelectedPowerup.NONE:

								GameScript.selectedPowerup = SelectedPowerup.NONE;
								PlayerPrefs.SetInt ("Powerup", (int)SelectedPowerup.NONE);

								break;

						}

				}

				// Not an else: with both flags set, both switches run on the same click.
				if (Ability) {

						switch (ability) {

						case SelectedAbility.DECREASE_DAMAGE:
								// Abilities also need a nonzero level, so a stored 0 is treated as
								// locked.
								if (PlayerPrefs.HasKey ("DecreaseDamageLevel") && PlayerPrefs.GetInt ("DecreaseDamageLevel") != 0) {

										GameScript.selectedAbility = SelectedAbility.DECREASE_DAMAGE;
										PlayerPrefs.SetInt ("Ability", (int)SelectedAbility.DECREASE_DAMAGE);
								} else {
									unavailableAbilityPopup.SetActive(true);
									dropDown.SetActive(false);
								}

								break;

						case SelectedAbility.MAGNET:
								if (PlayerPrefs.HasKey ("MagnetLevel") && PlayerPrefs.GetInt ("MagnetLevel") != 0) {

										GameScript.selectedAbility = SelectedAbility.MAGNET;
										PlayerPrefs.SetInt ("Ability", (int)SelectedAbility.MAGNET);
								} else {
									unavailableAbilityPopup.SetActive(true);
									dropDown.SetActive(false);
								}

								break;

						case SelectedAbility.HEAD_START:
								// HEAD_START is unlocked by the "BoostLevel" key.
								if (PlayerPrefs.HasKey ("BoostLevel") && PlayerPrefs.GetInt ("BoostLevel") != 0) {

										GameScript.selectedAbility = SelectedAbility.HEAD_START;
										PlayerPrefs.SetInt ("Ability", (int)SelectedAbility.HEAD_START);
								} else {
									unavailableAbilityPopup.SetActive(true);
									dropDown.SetActive(false);
								}

								break;

						case SelectedAbility.COIN_VALUE:
							if (PlayerPrefs.HasKey ("CoinValueLevel") && PlayerPrefs.GetInt ("CoinValueLevel") != 0) {

									GameScript.selectedAbility = SelectedAbility.COIN_VALUE;
									PlayerPrefs.SetInt ("Ability", (int)SelectedAbility.COIN_VALUE);
							} else {
									unavailableAbilityPopup.SetActive(true);
									dropDown.SetActive(false);
							}

								break;

						case SelectedAbility.NONE:


								GameScript.selectedAbility = SelectedAbility.NONE;
								PlayerPrefs.SetInt ("Ability", (int)SelectedAbility.NONE);

								break;

						}
						

						
				}
		// This is set even after a rejected choice, so the label is redrawn from the unchanged
		// selection.
		selectionCount.refresh = true;
	}
	
}
