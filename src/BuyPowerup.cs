using UnityEngine;

/// <summary>
/// Spends stored coins to add one unit of a powerup and/or ability to its stored count. A purchase
/// goes through only when coins cover the cost and the item's stored level key exists and is
/// non-zero. A missing or zero count starts at 1, otherwise it is incremented, and the cost is
/// taken from coins. For example, with coins 500, cost 200, MagnetLevel 2 and MagnetCount 0, a
/// magnet click leaves MagnetCount 1 and coins 300.
/// </summary>
public class BuyPowerup : MonoBehaviour {

	public SelectedPowerup powerup;
	public SelectedAbility ability;
	public int cost;
	public GameControll gameControll;
	
	void OnClick() {
	
		// The single coin check covers both the powerup and the ability branch below.
		if(PlayerPrefs.GetInt("coins") >= cost) {
			if(powerup != SelectedPowerup.NONE) {
				switch(powerup) {
				case SelectedPowerup.AIR_BREAKS : 
					// A level of zero or an absent key means the item is locked, so nothing is
					// bought or charged.
					if(PlayerPrefs.HasKey("AirBreaksLevel") && PlayerPrefs.GetInt("AirBreaksLevel") != 0) {
						if(PlayerPrefs.HasKey("AirBreaksCount") && PlayerPrefs.GetInt("AirBreaksCount") != 0) {
							PlayerPrefs.SetInt("AirBreaksCount", PlayerPrefs.GetInt("AirBreaksCount") + 1);
							PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - cost);
						}
						else {
							// Writing 1 both creates the key and resets a zero count.
							PlayerPrefs.SetInt("AirBreaksCount", 1);
							PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - cost);
						}
					}
					break;
					
				case SelectedPowerup.INVISIBLE :
					if(PlayerPrefs.HasKey("InvisibleLevel") && PlayerPrefs.GetInt("InvisibleLevel") != 0) {
						if(PlayerPrefs.HasKey("InvisibleCount") && PlayerPrefs.GetInt("InvisibleCount") != 0) {
							PlayerPrefs.SetInt("InvisibleCount", PlayerPrefs.GetInt("InvisibleCount") + 1);
							PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - cost);
						}
						else {
							PlayerPrefs.SetInt("InvisibleCount", 1);
							PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - cost);
						}
					}
					break;
					
				case SelectedPowerup.SLOWMO :
					if(PlayerPrefs.HasKey("SlowmoLevel") && PlayerPrefs.GetInt("SlowmoLevel") != 0) {
						if(PlayerPrefs.HasKey("SlowmoCount") && PlayerPrefs.GetInt("SlowmoCount") != 0) {
							PlayerPrefs.SetInt("SlowmoCount", PlayerPrefs.GetInt("SlowmoCount") + 1);
							// Logs the slowmo level, not the new count.
							Debug.Log(PlayerPrefs.GetInt("SlowmoLevel"));
							PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - cost);
						}
						else {
							PlayerPrefs.SetInt("SlowmoCount", 1);
							Debug.Log(PlayerPrefs.GetInt("SlowmoLevel"));
							PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - cost);
						}
					}
					break;
					
				case SelectedPowerup.XRAY :
					if(PlayerPrefs.HasKey("XrayLevel") && PlayerPrefs.GetInt("XrayLevel") != 0) {
						if(PlayerPrefs.HasKey("XrayCount") && PlayerPrefs.GetInt("XrayCount") != 0) {
							PlayerPrefs.SetInt("XrayCount", PlayerPrefs.GetInt("XrayCount") + 1);
							PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - cost);
						}
						else {
							PlayerPrefs.SetInt("XrayCount", 1);
							PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - cost);
						}
					}
					break;
				}
			}
			
			// Checked independently of the powerup, so one click can buy both when both fields are
			// set.
			if(ability != SelectedAbility.NONE) {
				switch(ability) {
				case SelectedAbility.COIN_VALUE :
					if(PlayerPrefs.HasKey("CoinValueLevel") && PlayerPrefs.GetInt("CoinValueLevel") != 0) {
						if(PlayerPrefs.HasKey("CoinValueCount") && PlayerPrefs.GetInt("CoinValueCount") != 0) {
							PlayerPrefs.SetInt("CoinValueCount", PlayerPrefs.GetInt("CoinValueCount") + 1);
							PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - cost);
						}
						else {
							PlayerPrefs.SetInt("CoinValueCount", 1);
							PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - cost);
						}
					}
					break;
					
				case SelectedAbility.DECREASE_DAMAGE :
					if(PlayerPrefs.HasKey("DecreaseDamageLevel") && PlayerPrefs.GetInt("DecreaseDamageLevel") != 0) {
						if(PlayerPrefs.HasKey("DecreaseDamageCount") && PlayerPrefs.GetInt("DecreaseDamageCount") != 0) {
							PlayerPrefs.SetInt("DecreaseDamageCount", PlayerPrefs.GetInt("DecreaseDamageCount") + 1);
							PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - cost);
						}
						else {
							PlayerPrefs.SetInt("DecreaseDamageCount", 1);
							PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - cost);
						}
					}
					break;
					
				// HEAD_START is stored under the Boost keys.
				case SelectedAbility.HEAD_START :
					if(PlayerPrefs.HasKey("BoostLevel") && PlayerPrefs.GetInt("BoostLevel") != 0) {
						if(PlayerPrefs.HasKey("BoostCount") && PlayerPrefs.GetInt("BoostCount") != 0) {
							PlayerPrefs.SetInt("BoostCount", PlayerPrefs.GetInt("BoostCount") + 1);
							PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - cost);
						}
						else {
							PlayerPrefs.SetInt("BoostCount", 1);
							PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - cost);
						}
					}
					break;
					
				case SelectedAbility.MAGNET :
					if(PlayerPrefs.HasKey("MagnetLevel") && PlayerPrefs.GetInt("MagnetLevel") != 0) {
						if(PlayerPrefs.HasKey("MagnetCount") && PlayerPrefs.GetInt("MagnetCount") != 0) {
							PlayerPrefs.SetInt("MagnetCount", PlayerPrefs.GetInt("MagnetCount") + 1);
							PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - cost);
						}
						else {
							PlayerPrefs.SetInt("MagnetCount", 1);
							PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - cost);
						}
					}
					break;
				}
			}
		}
	}

}
