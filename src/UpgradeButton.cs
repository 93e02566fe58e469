/*
 * Shows an upgrade popup for one powerup or ability when this button is clicked. Start puts the
 * button's texture on its own UITexture. OnClick copies the button's powerup or ability into the
 * shared UpgradePopup, shows the popup with the same texture, and hides the drop-down. Each case
 * sets one of the popup's two fields and clears the other to NONE.
 */
using UnityEngine;

public class UpgradeButton : MonoBehaviour {

    public GameControll GameScript;
    /// <summary>
    /// Set either this or ability to a value other than NONE; if both are set, both branches run
    /// and the ability branch, running last, leaves the popup with powerup NONE.
    /// </summary>
    public SelectedPowerup powerup;
    public SelectedAbility ability;
    public Texture2D texture;
    /// <summary>
    /// One popup can be written by many buttons, so the last click decides what it shows.
    /// </summary>
    public UpgradePopup upgradePopup;
    public GameObject dropDown;
	// Use this for initialization
	public void Start () {
        // Gives the button the same texture that OnClick later hands to the popup, so the button
        // icon and the popup image match.
        this.GetComponent<UITexture>().mainTexture = texture;
	}
	
    public void OnClick()
    {
        // Only the four listed powerups open the popup; any other value falls through the switch
        // and nothing changes.
        if (powerup != SelectedPowerup.NONE)
        {
            switch(powerup)
            {
                case SelectedPowerup.SLOWMO:
                    upgradePopup.powerup = SelectedPowerup.SLOWMO;
                    upgradePopup.ability = SelectedAbility.NONE;
                    upgradePopup.gameObject.SetActive(true);
                    upgradePopup.upgradeTexture.mainTexture = texture;
                    // The drop-down is hidden only when a matching case runs.
                    dropDown.SetActive(false);
                    break;
                case SelectedPowerup.INVISIBLE:
                    upgradePopup.powerup = SelectedPowerup.INVISIBLE;
                    upgradePopup.ability = SelectedAbility.NONE;
                    upgradePopup.gameObject.SetActive(true);
                    upgradePopup.upgradeTexture.mainTexture = texture;
                    dropDown.SetActive(false);
                    break;
                case SelectedPowerup.XRAY:
                    upgradePopup.powerup = SelectedPowerup.XRAY;
                    upgradePopup.ability = SelectedAbility.NONE;
                    upgradePopup.gameObject.SetActive(true);
                    upgradePopup.upgradeTexture.mainTexture = texture;
                    dropDown.SetActive(false);
                    break;
                case SelectedPowerup.AIR_BREAKS:
                    upgradePopup.powerup = SelectedPowerup.AIR_BREAKS;
                    upgradePopup.ability = SelectedAbility.NONE;
                    upgradePopup.gameObject.SetActive(true);
                    upgradePopup.upgradeTexture.mainTexture = texture;
                    dropDown.SetActive(false);
                    break;
            }
            
        }
        // Not an else: this also runs after a powerup case, and a matching ability overwrites
        // popup.powerup with NONE.
        if (ability != SelectedAbility.NONE)
        {
            switch (ability)
            {
                case SelectedAbility.DECREASE_DAMAGE:
                    // Clears the powerup so a popup reused after an earlier powerup click does not
                    // keep it.
                    upgradePopup.powerup = SelectedPowerup.NONE;
                    upgradePopup.ability = SelectedAbility.DECREASE_DAMAGE;
                    upgradePopup.gameObject.SetActive(true);
                    upgradePopup.upgradeTexture.mainTexture = texture;
                    dropDown.SetActive(false);
                    break;
                case SelectedAbility.MAGNET:
                    upgradePopup.powerup = SelectedPowerup.NONE;
                    upgradePopup.ability = SelectedAbility.MAGNET;
                    upgradePopup.gameObject.SetActive(true);
                    upgradePopup.upgradeTexture.mainTexture = texture;
                    dropDown.SetActive(false);
                    break;
                case SelectedAbility.HEAD_START:
                    upgradePopup.powerup = SelectedPowerup.NONE;
                    upgradePopup.ability = SelectedAbility.HEAD_START;
                    upgradePopup.gameObject.SetActive(true);
                    upgradePopup.upgradeTexture.mainTexture = texture;
                    dropDown.SetActive(false);
                    break;
                case SelectedAbility.COIN_VALUE:
                    upgradePopup.powerup = SelectedPowerup.NONE;
                    upgradePopup.ability = SelectedAbility.COIN_VALUE;
                    upgradePopup.gameObject.SetActive(true);
                    upgradePopup.upgradeTexture.mainTexture = texture;
                    dropDown.SetActive(false);
                    break;
            }
        }
    }
}
