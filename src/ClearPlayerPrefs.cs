/*
 * Debug reset actions for saved PlayerPrefs data, driven by Inspector checkboxes. Each frame, any
 * ticked flag runs its reset once and then unticks itself, so the checkbox acts like a button.
 */
using UnityEngine;

public class ClearPlayerPrefs : MonoBehaviour {

	public bool clear;
	public bool resetRevives;
	public bool resetCoins;

	// Update is called once per frame
	void Update () {
		// Deletes the saved key, level and count for each upgrade, plus the chosen powerup and
		// ability, the first-play and ad-removal flags, and both volume settings.
		if(clear){
			PlayerPrefs.DeleteKey("Slowmo");
			PlayerPrefs.DeleteKey("SlowmoLevel");
			PlayerPrefs.DeleteKey("SlowmoCount");
			
			PlayerPrefs.DeleteKey("Invisible");
			PlayerPrefs.DeleteKey("InvisibleLevel");
			PlayerPrefs.DeleteKey("InvisibleCount");
			
			PlayerPrefs.DeleteKey("Xray");
			PlayerPrefs.DeleteKey("XrayLevel");
			PlayerPrefs.DeleteKey("XrayCount");
			
			PlayerPrefs.DeleteKey("Revive");
			PlayerPrefs.DeleteKey("ReviveLevel");
			PlayerPrefs.DeleteKey("ReviveCount");
			
			
			PlayerPrefs.DeleteKey("Magnet");
			PlayerPrefs.DeleteKey("MagnetLevel");
			PlayerPrefs.DeleteKey("MagnetCount");
			
			PlayerPrefs.DeleteKey("Boost");
			PlayerPrefs.DeleteKey("BoostLevel");
			PlayerPrefs.DeleteKey("BoostCount");
			
			PlayerPrefs.DeleteKey("CoinValue");
			PlayerPrefs.DeleteKey("CoinValueLevel");
			PlayerPrefs.DeleteKey("CoinValueCount");
			
			PlayerPrefs.DeleteKey("AirBreaks");
			PlayerPrefs.DeleteKey("AirBreaksLevel");
			PlayerPrefs.DeleteKey("AirBreaksCount");
			
			PlayerPrefs.DeleteKey("DecreaseDamage");
			PlayerPrefs.DeleteKey("DecreaseDamageLevel");
			PlayerPrefs.DeleteKey("DecreaseDamageCount");

			PlayerPrefs.DeleteKey("Powerup");
			PlayerPrefs.DeleteKey("Ability");

			PlayerPrefs.DeleteKey("firstPlay");

			PlayerPrefs.DeleteKey("RemoveAds");

			// Coins are set rather than deleted, so after a clear the balance reads 1000 instead
			// of being missing.
			PlayerPrefs.SetInt("coins", 1000);

			PlayerPrefs.DeleteKey("MusicVolume");
			PlayerPrefs.DeleteKey("SFXvolume");
			
			// Clearing the flag stops the deletions from repeating on every later frame.
			clear = false;
		}

		if(resetRevives){
			PlayerPrefs.SetInt("ReviveCount", 2);
			resetRevives = false;
		}

		if(resetCoins){
			PlayerPrefs.SetInt("coins", 10000);
			resetCoins = false;
		}
	
	}
}
