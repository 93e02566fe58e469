/*
 * Keeps a UITexture icon matched to the powerup or the ability selected in GameControll,
 * rechecking every FixedUpdate. The Powerup and Ability flags choose which selection drives the
 * icon. If both are set, the ability switch runs second, so its icon wins. Each case assigns the
 * texture only when it differs, so an unchanged selection causes no reassignment.
 */
using UnityEngine;

public class LoadPowerup : MonoBehaviour {

	public GameControll gameControl;
	public bool Powerup;
	public bool Ability;

	public Texture2D Slowmo;
	public Texture2D Invisible;
	public Texture2D Xray;
	public Texture2D HeadStart;
	public Texture2D AirBreaks;
	public Texture2D DecreaseDamage;
	public Texture2D CoinValue;
	public Texture2D Magnet;

	public Texture2D Empty;

	UITexture uitexture;

	void Start(){
	
			// Cached once here; FixedUpdate relies on this object having a UITexture.
			uitexture = GetComponent<UITexture>();
	
	}

	void FixedUpdate () {
	
		if (Powerup) {

			// A selection with no case below leaves the current texture in place.
			switch(gameControl.selectedPowerup)
					{
			case SelectedPowerup.SLOWMO:
				if(uitexture.mainTexture != Slowmo){
					uitexture.mainTexture = Slowmo;
				}

				break;

			case SelectedPowerup.INVISIBLE:
				if(uitexture.mainTexture != Invisible){
					uitexture.mainTexture = Invisible;
				}
				
				break;

			case SelectedPowerup.AIR_BREAKS:
				if(uitexture.mainTexture != AirBreaks){
					uitexture.mainTexture = AirBreaks;
				}
				
				break;

			case SelectedPowerup.XRAY:
				if(uitexture.mainTexture != Xray){
					uitexture.mainTexture = Xray;
				}
				
				break;

			// The NONE selection shows the Empty texture rather than leaving the previous icon.
			case SelectedPowerup.NONE:
				if(uitexture.mainTexture != Empty){
					uitexture.mainTexture = Empty;
				}
				
				break;

			}	

				}

				// Not an else: with both flags set, this switch overwrites any icon chosen above.
				if (Ability) {

						switch (gameControl.selectedAbility) {
								case SelectedAbility.DECREASE_DAMAGE:
										if (uitexture.mainTexture != DecreaseDamage) {
												uitexture.mainTexture = DecreaseDamage;
										}

										break;

								case SelectedAbility.MAGNET:
										if (uitexture.mainTexture != Magnet) {
												uitexture.mainTexture = Magnet;
										}

										break;

								case SelectedAbility.HEAD_START:
										if (uitexture.mainTexture != HeadStart) {
												uitexture.mainTexture = HeadStart;
										}

										break;

								case SelectedAbility.COIN_VALUE:
										if (uitexture.mainTexture != CoinValue) {
												uitexture.mainTexture = CoinValue;
										}

										break;

								case SelectedAbility.NONE:
										if (uitexture.mainTexture != Empty) {
												uitexture.mainTexture = Empty;
										}

										break;
								}

						
						
				}
	}
}
