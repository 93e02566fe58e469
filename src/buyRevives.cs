/*
 * Shows the stored revive count on two labels and buys one more revive for cost coins, saving both
 * values to PlayerPrefs.
 */
using UnityEngine;

public class buyRevives : MonoBehaviour {
	public int curRevives;
	public UILabel label;
	public UILabel label2;
	public int cost;
	
	void OnEnable () {
		// Without a saved count, the labels keep their current text.
		if(PlayerPrefs.HasKey("ReviveCount")) {
			curRevives = PlayerPrefs.GetInt("ReviveCount");
			UpdateReviveCount();
		}
		else
			curRevives = 0;
	}
	
	public void buyRevivess () {
		if (PlayerPrefs.GetInt("coins") >= cost) {
			curRevives = curRevives + 1;
			PlayerPrefs.SetInt("ReviveCount", curRevives);
			PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins")-cost);
			UpdateReviveCount();
		}
	}
	void UpdateReviveCount () {
		label.text = curRevives.ToString();
		label2.text = curRevives.ToString();
	}
}
