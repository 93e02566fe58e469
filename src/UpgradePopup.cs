/*
 * Shows the buy/upgrade popup for one powerup or ability and lets the player pay coins to raise
 * its level. Each level is a PlayerPrefs integer under a per-item key, and the coin balance is the
 * PlayerPrefs integer "coins". OnEnable reads the stored level, finds the matching catalog entry,
 * and fills in the description, the next price and the level pips. Upgrade applies one purchase
 * for the same item and refreshes the cost label, the button text and the pips. While the popup is
 * enabled, the two caller buttons are switched off, and OnDisable turns them back on.
 */
using UnityEngine;

public class UpgradePopup : MonoBehaviour {

	/// <summary>
	/// Which powerup this popup sells. NONE skips the powerup branch in Start, OnEnable and
	/// Upgrade.
	/// </summary>
	public SelectedPowerup powerup;
	/// <summary>
	/// Which ability this popup sells. NONE skips the ability branch. If both this and powerup are
	/// set, both branches run in each method, powerup first.
	/// </summary>
	public SelectedAbility ability;
	public UITexture upgradeTexture;
	public UILabel upgradeLabel;
	/// <summary>
	/// Holds the price of the next tier, taken from cost1 to cost4 of the matching catalog entry.
	/// It reads "N/A" once level 4 is reached.
	/// </summary>
	public UILabel costlabel;
	/// <summary>
	/// Filled from the matching catalog entry's Description in OnEnable only. Upgrade leaves it as
	/// it is.
	/// </summary>
	public UILabel Description;

	/// <summary>
	/// Level pips in inspector order. The first `level` entries get upgradedColor and the rest get
	/// defaultColor, so with 4 pips the array length matches the highest level that Upgrade can
	/// reach.
	/// </summary>
	public UISprite[] upgradeSprites; 
	
	/// <summary>
	/// Catalog searched by matching item.ability. If no entry matches, the labels keep whatever
	/// text they already had.
	/// </summary>
	public UpgradeAbility[] upgradeAbility;
	/// <summary>
	/// Catalog searched by matching item.powerup. Each entry gives four tier prices, cost1 to
	/// cost4, plus a description.
	/// </summary>
	public UpgradePowerup[] upgradePowerup;
	
	/// <summary>
	/// Color for pips that represent levels already bought.
	/// </summary>
	public Color upgradedColor;
	public Color defaultColor;
	
	/// <summary>
	/// This button and powerupButton get their enabled flag cleared in OnEnable and set again in
	/// OnDisable, so they cannot be used while the popup is showing.
	/// </summary>
	public UIButton abilityButton;
	public UIButton powerupButton;
	
	/// <summary>
	/// Sets up the pips and the Buy/Upgrade text from the stored level when the object first
	/// starts. Unity calls OnEnable before Start on the first activation, so on the first showing
	/// this repeats the same refresh without touching the cost or description labels.
	/// </summary>
	void Start()
	{
		Debug.Log("upgraaaaaaaade");
		// Stays 0 unless a stored level is nonzero. A value of 0 means nothing has been bought
		// yet.
		int level = 0;
	
		if (powerup != SelectedPowerup.NONE)
		{
			switch(powerup)
			{				
				case SelectedPowerup.SLOWMO:
					// A missing key and a stored 0 are treated the same, and both leave level at
					// 0. Every case below uses the same pattern with its own key.
					if (PlayerPrefs.HasKey("SlowmoLevel") && PlayerPrefs.GetInt("SlowmoLevel") != 0)
					{
						level = PlayerPrefs.GetInt("SlowmoLevel");
					}
					break;
					
				case SelectedPowerup.INVISIBLE:
					if (PlayerPrefs.HasKey("InvisibleLevel") && PlayerPrefs.GetInt("InvisibleLevel") != 0)
					{
						level = PlayerPrefs.GetInt("InvisibleLevel");
					}
					break;
					
				case SelectedPowerup.XRAY:
					if (PlayerPrefs.HasKey("XrayLevel") && PlayerPrefs.GetInt("XrayLevel") != 0)
					{
						level = PlayerPrefs.GetInt("XrayLevel");
					}
					break;
					
				case SelectedPowerup.AIR_BREAKS:
					if (PlayerPrefs.HasKey("AirBreaksLevel") && PlayerPrefs.GetInt("AirBreaksLevel") != 0)
					{
						level = PlayerPrefs.GetInt("AirBreaksLevel");
					}
					break;
			}
		}
		
		// Runs after the powerup switch, so a nonzero ability level replaces any level found
		// above. A zero or missing ability level leaves the earlier value in place.
		if (ability != SelectedAbility.NONE)
		{
			switch(ability)
			{
				case SelectedAbility.DECREASE_DAMAGE:
					if (PlayerPrefs.HasKey("DecreaseDamageLevel") && PlayerPrefs.GetInt("DecreaseDamageLevel") != 0)
					{
						level = PlayerPrefs.GetInt("DecreaseDamageLevel");
					}
					break;
					
				case SelectedAbility.MAGNET:
					if (PlayerPrefs.HasKey("MagnetLevel") && PlayerPrefs.GetInt("MagnetLevel") != 0)
					{
						level = PlayerPrefs.GetInt("MagnetLevel");
					}
					break;
					
				case SelectedAbility.HEAD_START:
					// HEAD_START is stored under the key "BoostLevel". This key name is shared
					// with OnEnable and Upgrade and must stay identical in all three.
					if (PlayerPrefs.HasKey("BoostLevel") && PlayerPrefs.GetInt("BoostLevel") != 0)
					{
						level = PlayerPrefs.GetInt("BoostLevel");
					}
					break;
					
				case SelectedAbility.COIN_VALUE:
					if (PlayerPrefs.HasKey("CoinValueLevel") && PlayerPrefs.GetInt("CoinValueLevel") != 0)
					{
						level = PlayerPrefs.GetInt("CoinValueLevel");
					}
					break;
			}
		}
		
		// A negative stored value also lands here, because the check above only rules out 0.
		if (level <= 0)
		{
			upgradeLabel.text = "Buy";
			
			foreach (UISprite upgSprite in upgradeSprites)
			{
				upgSprite.color = defaultColor;
			}
		}
		else
		{
			upgradeLabel.text = "Upgrade";
			
			// i is the pip index, counted separately because the loop is a foreach.
			int i = 0;
			foreach (UISprite upgSprite in upgradeSprites)
			{
				// Example: level 2 with 4 pips colors pips 0 and 1 with upgradedColor and pips 2
				// and 3 with defaultColor. A level above the pip count colors every pip.
				if (i < level)
				{
					upgSprite.color = upgradedColor;
				}
				else
				{
					upgSprite.color = defaultColor;
				}
				i++;
			}
		}
	}
	
	/// <summary>
	/// Runs every time the popup is shown. It fills the description and next-tier price from the
	/// catalog, then refreshes the pips and the button text exactly as Start does.
	/// </summary>
	void OnEnable () 
	{
		// These flags are undone in OnDisable. Keep the two methods paired, or the buttons stay
		// disabled after the popup closes.
		abilityButton.enabled = false;
		powerupButton.enabled = false;
		
		// Shared by both switches. The ability branch reads it, so a powerup level set here
		// changes how the ability's first-purchase branch behaves.
		int level = 0;		
		if (powerup != SelectedPowerup.NONE)
		{
			switch(powerup)
			{				
				case SelectedPowerup.SLOWMO:
					// The stored level has already been bought, so the price shown is for the next
					// tier. Level n shows cost(n+1).
					if (PlayerPrefs.HasKey("SlowmoLevel") && PlayerPrefs.GetInt("SlowmoLevel") != 0)
					{
						level = PlayerPrefs.GetInt("SlowmoLevel");
						// Every matching catalog entry is visited, and the last match's text wins.
						foreach (UpgradePowerup item in upgradePowerup)
						{
							if (item.powerup == SelectedPowerup.SLOWMO)
							{
								Description.text = item.Description;
								// Mapping of stored level to shown price: 1 shows cost2, 2 shows
								// cost3, 3 shows cost4, and 4 shows "N/A". A level above 4 updates
								// the description but leaves costlabel unchanged.
								if (level == 1)
								{
									costlabel.text = item.cost2.ToString();
								} else if (level == 2)
								{
									costlabel.text = item.cost3.ToString();
								} else if (level == 3)
								{
									costlabel.text = item.cost4.ToString();
								} else if (level == 4)
								{
									costlabel.text = "N/A";
								}
							}
						}
					}
					else
					{
						// Nothing has been bought yet, or the key holds 0, so the entry price
						// cost1 is shown.
						foreach (UpgradePowerup item in upgradePowerup)
						{
							// Here level is still 0, so this test passes whenever the kind
							// matches.
							if (item.powerup == SelectedPowerup.SLOWMO && level == 0)
							{
								Description.text = item.Description;
								costlabel.text = item.cost1.ToString();
							}
						}
					}
					break;
					
				case SelectedPowerup.INVISIBLE:
					if (PlayerPrefs.HasKey("InvisibleLevel") && PlayerPrefs.GetInt("InvisibleLevel") != 0)
					{
						level = PlayerPrefs.GetInt("InvisibleLevel");
						foreach (UpgradePowerup item in upgradePowerup)
						{
							if (item.powerup == SelectedPowerup.INVISIBLE)
							{
								Description.text = item.Description;
								if (level == 1)
								{
									costlabel.text = item.cost2.ToString();
								} else if (level == 2)
								{
									costlabel.text = item.cost3.ToString();
								} else if (level == 3)
								{
									costlabel.text = item.cost4.ToString();
								} else if (level == 4)
								{
									costlabel.text = "N/A";
								}
							}
						}
					}
					else
					{
						foreach (UpgradePowerup item in upgradePowerup)
						{
							if (item.powerup == SelectedPowerup.INVISIBLE && level == 0)
							{
								Description.text = item.Description;
								costlabel.text = item.cost1.ToString();
							}
						}
					}
					break;
					
				case SelectedPowerup.XRAY:
					if (PlayerPrefs.HasKey("XrayLevel") && PlayerPrefs.GetInt("XrayLevel") != 0)
					{
						level = PlayerPrefs.GetInt("XrayLevel");
						foreach (UpgradePowerup item in upgradePowerup)
						{
							if (item.powerup == SelectedPowerup.XRAY)
							{
								Description.text = item.Description;
								if (level == 1)
								{
									costlabel.text = item.cost2.ToString();
								} else if (level == 2)
								{
									costlabel.text = item.cost3.ToString();
								} else if (level == 3)
								{
									costlabel.text = item.cost4.ToString();
								} else if (level == 4)
								{
									costlabel.text = "N/A";
								}
							}
						}
					}
					else
					{
						foreach (UpgradePowerup item in upgradePowerup)
						{
							if (item.powerup == SelectedPowerup.XRAY && level == 0)
							{
								Description.text = item.Description;
								costlabel.text = item.cost1.ToString();
							}
						}
					}
					break;
					
				case SelectedPowerup.AIR_BREAKS:
					if (PlayerPrefs.HasKey("AirBreaksLevel") && PlayerPrefs.GetInt("AirBreaksLevel") != 0)
					{
						level = PlayerPrefs.GetInt("AirBreaksLevel");
						foreach (UpgradePowerup item in upgradePowerup)
						{
							if (item.powerup == SelectedPowerup.AIR_BREAKS)
							{
								Description.text = item.Description;
								if (level == 1)
								{
									costlabel.text = item.cost2.ToString();
								} else if (level == 2)
								{
									costlabel.text = item.cost3.ToString();
								} else if (level == 3)
								{
									costlabel.text = item.cost4.ToString();
								} else if (level == 4)
								{
									costlabel.text = "N/A";
								}
							}
						}
					}
					else
					{
						foreach (UpgradePowerup item in upgradePowerup)
						{
							if (item.powerup == SelectedPowerup.AIR_BREAKS && level == 0)
							{
								Description.text = item.Description;
								costlabel.text = item.cost1.ToString();
							}
						}
					}
					break;
			}
		}
		
		// Same lookup for abilities. It runs after the powerup switch and overwrites the labels if
		// both selections are set.
		if (ability != SelectedAbility.NONE)
		{
			switch(ability)
			{
				case SelectedAbility.DECREASE_DAMAGE:
					if (PlayerPrefs.HasKey("DecreaseDamageLevel") && PlayerPrefs.GetInt("DecreaseDamageLevel") != 0)
					{
						level = PlayerPrefs.GetInt("DecreaseDamageLevel");
						foreach (UpgradeAbility item in upgradeAbility)
						{
							if (item.ability == SelectedAbility.DECREASE_DAMAGE)
							{
								Description.text = item.Description;
								if (level == 1)
								{
									costlabel.text = item.cost2.ToString();
								} else if (level == 2)
								{
									costlabel.text = item.cost3.ToString();
								} else if (level == 3)
								{
									costlabel.text = item.cost4.ToString();
								} else if (level == 4)
								{
									costlabel.text = "N/A";
								}
							}
						}
					}
					else
					{
						foreach (UpgradeAbility item in upgradeAbility)
						{
							// Inside the ability branches, level can already hold a nonzero
							// powerup level from above. In that case this test fails and the
							// ability's cost1 and description are not shown.
							if (item.ability == SelectedAbility.DECREASE_DAMAGE && level == 0)
							{
								Description.text = item.Description;
								costlabel.text = item.cost1.ToString();
							}
						}
					}
					break;
					
				case SelectedAbility.MAGNET:
					if (PlayerPrefs.HasKey("MagnetLevel") && PlayerPrefs.GetInt("MagnetLevel") != 0)
					{
						level = PlayerPrefs.GetInt("MagnetLevel");
						foreach (UpgradeAbility item in upgradeAbility)
						{
							if (item.ability == SelectedAbility.MAGNET)
							{
								Description.text = item.Description;
								if (level == 1)
								{
									costlabel.text = item.cost2.ToString();
								} else if (level == 2)
								{
									costlabel.text = item.cost3.ToString();
								} else if (level == 3)
								{
									costlabel.text = item.cost4.ToString();
								} else if (level == 4)
								{
									costlabel.text = "N/A";
								}
							}
						}
					}
					else
					{
						foreach (UpgradeAbility item in upgradeAbility)
						{
							if (item.ability == SelectedAbility.MAGNET && level == 0)
							{
								Description.text = item.Description;
								costlabel.text = item.cost1.ToString();
							}
						}
					}
					break;
					
				case SelectedAbility.HEAD_START:
					// Reads the same "BoostLevel" key that Start and Upgrade use for HEAD_START.
					if (PlayerPrefs.HasKey("BoostLevel") && PlayerPrefs.GetInt("BoostLevel") != 0)
					{
						level = PlayerPrefs.GetInt("BoostLevel");
						foreach (UpgradeAbility item in upgradeAbility)
						{
							if (item.ability == SelectedAbility.HEAD_START)
							{
								Description.text = item.Description;
								if (level == 1)
								{
									costlabel.text = item.cost2.ToString();
								} else if (level == 2)
								{
									costlabel.text = item.cost3.ToString();
								} else if (level == 3)
								{
									costlabel.text = item.cost4.ToString();
								} else if (level == 4)
								{
									costlabel.text = "N/A";
								}
							}
						}
					}
					else
					{
						foreach (UpgradeAbility item in upgradeAbility)
						{
							if (item.ability == SelectedAbility.HEAD_START && level == 0)
							{
								Description.text = item.Description;
								costlabel.text = item.cost1.ToString();
							}
						}
					}
					break;
					
				case SelectedAbility.COIN_VALUE:
					if (PlayerPrefs.HasKey("CoinValueLevel") && PlayerPrefs.GetInt("CoinValueLevel") != 0)
					{
						level = PlayerPrefs.GetInt("CoinValueLevel");
						foreach (UpgradeAbility item in upgradeAbility)
						{
							if (item.ability == SelectedAbility.COIN_VALUE)
							{
								Description.text = item.Description;
								if (level == 1)
								{
									costlabel.text = item.cost2.ToString();
								} else if (level == 2)
								{
									costlabel.text = item.cost3.ToString();
								} else if (level == 3)
								{
									costlabel.text = item.cost4.ToString();
								} else if (level == 4)
								{
									costlabel.text = "N/A";
								}
							}
						}
					}
					else
					{
						foreach (UpgradeAbility item in upgradeAbility)
						{
							if (item.ability == SelectedAbility.COIN_VALUE && level == 0)
							{
								Description.text = item.Description;
								costlabel.text = item.cost1.ToString();
							}
						}
					}
					break;
			}
		}
		
		// Same pip and label refresh as in Start. The level used is the last nonzero one read
		// above.
		if (level <= 0)
		{
			upgradeLabel.text = "Buy";
			
			foreach (UISprite upgSprite in upgradeSprites)
			{
				upgSprite.color = defaultColor;
			}
		}
		else
		{
			upgradeLabel.text = "Upgrade";
			
			int i = 0;
			foreach (UISprite upgSprite in upgradeSprites)
			{
				if (i < level)
				{
					upgSprite.color = upgradedColor;
				}
				else
				{
					upgSprite.color = defaultColor;
				}
				i++;
			}
		}
	}
	
	/// <summary>
	/// Applies one purchase for the selected item when the player can afford it. Affordability is
	/// checked against "coins", and on success the price is deducted, the stored level goes up by
	/// one, and costlabel shows the following tier's price. A failed check changes nothing, but the
	/// pips and label are still refreshed below. A stored level of 4 or above matches no branch, so
	/// 4 is the highest level this method sets.
	/// </summary>
	public void Upgrade () 
	{
		// Ends up as the stored level after any purchase. The refresh at the end uses this value.
		int level = 0;
		
		if (powerup != SelectedPowerup.NONE)
		{
			switch(powerup)
			{	
				case SelectedPowerup.SLOWMO:
					// Existing owner: the tier bought next is level + 1, priced at cost(level +
					// 1).
					if (PlayerPrefs.HasKey("SlowmoLevel") && PlayerPrefs.GetInt("SlowmoLevel") != 0)
					{
						level = PlayerPrefs.GetInt("SlowmoLevel");
						foreach (UpgradePowerup item in upgradePowerup)
						{
							if (item.powerup == SelectedPowerup.SLOWMO)
							{
								// The level here is the value read before the loop. It is updated
								// inside a successful branch, so the else-if chain is re-evaluated
								// against the new value on any later matching entry.
								if (level == 1)
								{
									// PlayerPrefs.GetInt returns 0 for a missing key, so a player
									// with no "coins" entry can afford only a zero price.
									if (PlayerPrefs.GetInt("coins")>= item.cost2)
									{
										// Example: 500 coins at level 1 with cost2 = 300 leaves
										// 200 coins and moves the level to 2, and costlabel then
										// shows cost3.
										PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost2);									
										// The level is incremented from the stored value, not from
										// the local copy, so the saved key is the source of truth.
										PlayerPrefs.SetInt("SlowmoLevel", PlayerPrefs.GetInt("SlowmoLevel") + 1);
										// The level is re-read so the final pip refresh reflects
										// the purchase just made.
										level = PlayerPrefs.GetInt("SlowmoLevel");

										// After this purchase the next price is cost3. Each tier
										// shifts the shown price by one.
										costlabel.text = item.cost3.ToString();
									}
								} else if (level == 2)
								{
									if (PlayerPrefs.GetInt("coins")>= item.cost3)
									{
										PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost3);									
										PlayerPrefs.SetInt("SlowmoLevel", PlayerPrefs.GetInt("SlowmoLevel") + 1);
										level = PlayerPrefs.GetInt("SlowmoLevel");

										costlabel.text = item.cost4.ToString();
									}
								} else if (level == 3)
								{
									if (PlayerPrefs.GetInt("coins")>= item.cost4)
									{
										PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost4);									
										PlayerPrefs.SetInt("SlowmoLevel", PlayerPrefs.GetInt("SlowmoLevel") + 1);
										level = PlayerPrefs.GetInt("SlowmoLevel");

										// Level 4 is reached, and no further branch exists for it.
										// "N/A" signals there is nothing left to buy.
										costlabel.text = "N/A";
									}
								}
							}
						}
					}
					else
					{
						// First purchase: the price is cost1 and the key is set straight to 1
						// rather than incremented. This also covers a key that exists but holds 0.
						foreach (UpgradePowerup item in upgradePowerup)
						{
							if (item.powerup == SelectedPowerup.SLOWMO)
							{
								if (PlayerPrefs.GetInt("coins") >= item.cost1)
								{
									PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost1);	
									// Writing 1 makes the stored value nonzero, so later calls
									// take the existing-owner branch above.
									PlayerPrefs.SetInt("SlowmoLevel",1);
									level = PlayerPrefs.GetInt("SlowmoLevel");

									// After the first purchase the shown price is the level-2
									// price.
									costlabel.text = item.cost2.ToString();
								}
							}
						}
					}
					break;
					
				// AIR_BREAKS comes before INVISIBLE here, unlike in Start and OnEnable. The order
				// does not matter because only one case runs.
				case SelectedPowerup.AIR_BREAKS:
					if (PlayerPrefs.HasKey("AirBreaksLevel") && PlayerPrefs.GetInt("AirBreaksLevel") != 0)
					{
						level = PlayerPrefs.GetInt("AirBreaksLevel");
						foreach (UpgradePowerup item in upgradePowerup)
						{
							if (item.powerup == SelectedPowerup.AIR_BREAKS)
							{
								if (level == 1)
								{
									if (PlayerPrefs.GetInt("coins")>= item.cost2)
									{
										PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost2);									
										PlayerPrefs.SetInt("AirBreaksLevel", PlayerPrefs.GetInt("AirBreaksLevel") + 1);
										level = PlayerPrefs.GetInt("AirBreaksLevel");

										costlabel.text = item.cost3.ToString();
									}
								} else if (level == 2)
								{
									if (PlayerPrefs.GetInt("coins")>= item.cost3)
									{
										PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost3);									
										PlayerPrefs.SetInt("AirBreaksLevel", PlayerPrefs.GetInt("AirBreaksLevel") + 1);
										level = PlayerPrefs.GetInt("AirBreaksLevel");

										costlabel.text = item.cost4.ToString();
									}
								} else if (level == 3)
								{
									if (PlayerPrefs.GetInt("coins")>= item.cost4)
									{
										PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost4);									
										PlayerPrefs.SetInt("AirBreaksLevel", PlayerPrefs.GetInt("AirBreaksLevel") + 1);
										level = PlayerPrefs.GetInt("AirBreaksLevel");

										costlabel.text = "N/A";
									}
								}
							}
						}
					}
					else
					{
						foreach (UpgradePowerup item in upgradePowerup)
						{
							if (item.powerup == SelectedPowerup.AIR_BREAKS)
							{
								if (PlayerPrefs.GetInt("coins") >= item.cost1)
								{
									PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost1);	
									PlayerPrefs.SetInt("AirBreaksLevel",1);
									level = PlayerPrefs.GetInt("AirBreaksLevel");

									costlabel.text = item.cost2.ToString();
								}
							}
						}
					}
					break;
					
				case SelectedPowerup.INVISIBLE:
					if (PlayerPrefs.HasKey("InvisibleLevel") && PlayerPrefs.GetInt("InvisibleLevel") != 0)
					{
						level = PlayerPrefs.GetInt("InvisibleLevel");
						foreach (UpgradePowerup item in upgradePowerup)
						{
							if (item.powerup == SelectedPowerup.INVISIBLE)
							{
								if (level == 1)
								{
									if (PlayerPrefs.GetInt("coins")>= item.cost2)
									{
										PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost2);									
										PlayerPrefs.SetInt("InvisibleLevel", PlayerPrefs.GetInt("InvisibleLevel") + 1);
										level = PlayerPrefs.GetInt("InvisibleLevel");

										costlabel.text = item.cost3.ToString();
									}
								} else if (level == 2)
								{
									if (PlayerPrefs.GetInt("coins")>= item.cost3)
									{
										PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost3);									
										PlayerPrefs.SetInt("InvisibleLevel", PlayerPrefs.GetInt("InvisibleLevel") + 1);
										level = PlayerPrefs.GetInt("InvisibleLevel");

										costlabel.text = item.cost4.ToString();
									}
								} else if (level == 3)
								{
									if (PlayerPrefs.GetInt("coins")>= item.cost4)
									{
										PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost4);									
										PlayerPrefs.SetInt("InvisibleLevel", PlayerPrefs.GetInt("InvisibleLevel") + 1);
										level = PlayerPrefs.GetInt("InvisibleLevel");

										costlabel.text = "N/A";
									}
								}
							}
						}
					}
					else
					{
						foreach (UpgradePowerup item in upgradePowerup)
						{
							if (item.powerup == SelectedPowerup.INVISIBLE)
							{
								if (PlayerPrefs.GetInt("coins") >= item.cost1)
								{
									PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost1);	
									PlayerPrefs.SetInt("InvisibleLevel",1);
									level = PlayerPrefs.GetInt("InvisibleLevel");

									costlabel.text = item.cost2.ToString();
								}
							}
						}
					}
					break;
					
				case SelectedPowerup.XRAY:
					if (PlayerPrefs.HasKey("XrayLevel") && PlayerPrefs.GetInt("XrayLevel") != 0)
					{
						level = PlayerPrefs.GetInt("XrayLevel");
						foreach (UpgradePowerup item in upgradePowerup)
						{
							if (item.powerup == SelectedPowerup.XRAY)
							{
								if (level == 1)
								{
									if (PlayerPrefs.GetInt("coins")>= item.cost2)
									{
										PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost2);									
										PlayerPrefs.SetInt("XrayLevel", PlayerPrefs.GetInt("XrayLevel") + 1);
										level = PlayerPrefs.GetInt("XrayLevel");

										costlabel.text = item.cost3.ToString();
									}
								} else if (level == 2)
								{
									if (PlayerPrefs.GetInt("coins")>= item.cost3)
									{
										PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost3);									
										PlayerPrefs.SetInt("XrayLevel", PlayerPrefs.GetInt("XrayLevel") + 1);
										level = PlayerPrefs.GetInt("XrayLevel");

										costlabel.text = item.cost4.ToString();
									}
								} else if (level == 3)
								{
									if (PlayerPrefs.GetInt("coins")>= item.cost4)
									{
										PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost4);									
										PlayerPrefs.SetInt("XrayLevel", PlayerPrefs.GetInt("XrayLevel") + 1);
										level = PlayerPrefs.GetInt("XrayLevel");

										costlabel.text = "N/A";
									}
								}
							}
						}
					}
					else
					{
						foreach (UpgradePowerup item in upgradePowerup)
						{
							if (item.powerup == SelectedPowerup.XRAY)
							{
								if (PlayerPrefs.GetInt("coins") >= item.cost1)
								{
									PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost1);	
									PlayerPrefs.SetInt("XrayLevel",1);
									level = PlayerPrefs.GetInt("XrayLevel");

									costlabel.text = item.cost2.ToString();
								}
							}
						}
					}
					break;
			}
		}
		
		// Ability purchases follow the same tier rules. If a powerup is also selected, both
		// purchases can happen in a single call, and the ability's resulting level is the one
		// shown.
		if (ability != SelectedAbility.NONE)
		{
			switch(ability)
			{
				case SelectedAbility.DECREASE_DAMAGE:
					if (PlayerPrefs.HasKey("DecreaseDamageLevel") && PlayerPrefs.GetInt("DecreaseDamageLevel") != 0)
					{
						level = PlayerPrefs.GetInt("DecreaseDamageLevel");
						foreach (UpgradeAbility item in upgradeAbility)
						{
							if (item.ability == SelectedAbility.DECREASE_DAMAGE)
							{
								if (level == 1)
								{
									if (PlayerPrefs.GetInt("coins")>= item.cost2)
									{
										PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost2);									
										PlayerPrefs.SetInt("DecreaseDamageLevel", PlayerPrefs.GetInt("DecreaseDamageLevel") + 1);
										level = PlayerPrefs.GetInt("DecreaseDamageLevel");

										costlabel.text = item.cost3.ToString();
									}
								} else if (level == 2)
								{
									if (PlayerPrefs.GetInt("coins")>= item.cost3)
									{
										PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost3);									
										PlayerPrefs.SetInt("DecreaseDamageLevel", PlayerPrefs.GetInt("DecreaseDamageLevel") + 1);
										level = PlayerPrefs.GetInt("DecreaseDamageLevel");

										costlabel.text = item.cost4.ToString();
									}
								} else if (level == 3)
								{
									if (PlayerPrefs.GetInt("coins")>= item.cost4)
									{
										PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost4);									
										PlayerPrefs.SetInt("DecreaseDamageLevel", PlayerPrefs.GetInt("DecreaseDamageLevel") + 1);
										level = PlayerPrefs.GetInt("DecreaseDamageLevel");

										costlabel.text = "N/A";
									}
								}
							}
						}
					}
					else
					{
						foreach (UpgradeAbility item in upgradeAbility)
						{
							if (item.ability == SelectedAbility.DECREASE_DAMAGE)
							{
								if (PlayerPrefs.GetInt("coins") >= item.cost1)
								{
									PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost1);	
									PlayerPrefs.SetInt("DecreaseDamageLevel",1);
									level = PlayerPrefs.GetInt("DecreaseDamageLevel");

									costlabel.text = item.cost2.ToString();
								}
							}
						}
					}
					break;
					
				case SelectedAbility.MAGNET:
					if (PlayerPrefs.HasKey("MagnetLevel") && PlayerPrefs.GetInt("MagnetLevel") != 0)
					{
						level = PlayerPrefs.GetInt("MagnetLevel");
						foreach (UpgradeAbility item in upgradeAbility)
						{
							if (item.ability == SelectedAbility.MAGNET)
							{
								if (level == 1)
								{
									if (PlayerPrefs.GetInt("coins")>= item.cost2)
									{
										PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost2);									
										PlayerPrefs.SetInt("MagnetLevel", PlayerPrefs.GetInt("MagnetLevel") + 1);
										level = PlayerPrefs.GetInt("MagnetLevel");

										costlabel.text = item.cost3.ToString();
									}
								} else if (level == 2)
								{
									if (PlayerPrefs.GetInt("coins")>= item.cost3)
									{
										PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost3);									
										PlayerPrefs.SetInt("MagnetLevel", PlayerPrefs.GetInt("MagnetLevel") + 1);
										level = PlayerPrefs.GetInt("MagnetLevel");

										costlabel.text = item.cost4.ToString();
									}
								} else if (level == 3)
								{
									if (PlayerPrefs.GetInt("coins")>= item.cost4)
									{
										PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost4);									
										PlayerPrefs.SetInt("MagnetLevel", PlayerPrefs.GetInt("MagnetLevel") + 1);
										level = PlayerPrefs.GetInt("MagnetLevel");

										costlabel.text = "N/A";
									}
								}
							}
						}
					}
					else
					{
						foreach (UpgradeAbility item in upgradeAbility)
						{
							if (item.ability == SelectedAbility.MAGNET)
							{
								if (PlayerPrefs.GetInt("coins") >= item.cost1)
								{
									PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost1);	
									PlayerPrefs.SetInt("MagnetLevel",1);
									level = PlayerPrefs.GetInt("MagnetLevel");

									costlabel.text = item.cost2.ToString();
								}
							}
						}
					}
					break;
					
				case SelectedAbility.HEAD_START:
					// HEAD_START is stored as "BoostLevel", matching the key that Start and
					// OnEnable read.
					if (PlayerPrefs.HasKey("BoostLevel") && PlayerPrefs.GetInt("BoostLevel") != 0)
					{
						level = PlayerPrefs.GetInt("BoostLevel");
						foreach (UpgradeAbility item in upgradeAbility)
						{
							if (item.ability == SelectedAbility.HEAD_START)
							{
								if (level == 1)
								{
									if (PlayerPrefs.GetInt("coins")>= item.cost2)
									{
										PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost2);									
										PlayerPrefs.SetInt("BoostLevel", PlayerPrefs.GetInt("BoostLevel") + 1);
										level = PlayerPrefs.GetInt("BoostLevel");

										costlabel.text = item.cost3.ToString();
									}
								} else if (level == 2)
								{
									if (PlayerPrefs.GetInt("coins")>= item.cost3)
									{
										PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost3);									
										PlayerPrefs.SetInt("BoostLevel", PlayerPrefs.GetInt("BoostLevel") + 1);
										level = PlayerPrefs.GetInt("BoostLevel");

										costlabel.text = item.cost4.ToString();
									}
								} else if (level == 3)
								{
									if (PlayerPrefs.GetInt("coins")>= item.cost4)
									{
										PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost4);									
										PlayerPrefs.SetInt("BoostLevel", PlayerPrefs.GetInt("BoostLevel") + 1);
										level = PlayerPrefs.GetInt("BoostLevel");

										costlabel.text = "N/A";
									}
								}
							}
						}
					}
					else
					{
						foreach (UpgradeAbility item in upgradeAbility)
						{
							if (item.ability == SelectedAbility.HEAD_START)
							{
								// A first-time HEAD_START purchase sets "BoostLevel" to 1 once
								// cost1 is affordable.
								if (PlayerPrefs.GetInt("coins") >= item.cost1)
								{
									PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost1);	
									PlayerPrefs.SetInt("BoostLevel",1);
									level = PlayerPrefs.GetInt("BoostLevel");

									costlabel.text = item.cost2.ToString();
								}
							}
						}
					}
					break;
					
				case SelectedAbility.COIN_VALUE:
					if (PlayerPrefs.HasKey("CoinValueLevel") && PlayerPrefs.GetInt("CoinValueLevel") != 0)
					{
						level = PlayerPrefs.GetInt("CoinValueLevel");
						foreach (UpgradeAbility item in upgradeAbility)
						{
							if (item.ability == SelectedAbility.COIN_VALUE)
							{
								if (level == 1)
								{
									if (PlayerPrefs.GetInt("coins")>= item.cost2)
									{
										PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost2);									
										PlayerPrefs.SetInt("CoinValueLevel", PlayerPrefs.GetInt("CoinValueLevel") + 1);
										level = PlayerPrefs.GetInt("CoinValueLevel");

										costlabel.text = item.cost3.ToString();
									}
								} else if (level == 2)
								{
									if (PlayerPrefs.GetInt("coins")>= item.cost3)
									{
										PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost3);									
										PlayerPrefs.SetInt("CoinValueLevel", PlayerPrefs.GetInt("CoinValueLevel") + 1);
										level = PlayerPrefs.GetInt("CoinValueLevel");

										costlabel.text = item.cost4.ToString();
									}
								} else if (level == 3)
								{
									if (PlayerPrefs.GetInt("coins")>= item.cost4)
									{
										PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost4);									
										PlayerPrefs.SetInt("CoinValueLevel", PlayerPrefs.GetInt("CoinValueLevel") + 1);
										level = PlayerPrefs.GetInt("CoinValueLevel");

										costlabel.text = "N/A";
									}
								}
							}
						}
					}
					else
					{
						foreach (UpgradeAbility item in upgradeAbility)
						{
							if (item.ability == SelectedAbility.COIN_VALUE)
							{
								if (PlayerPrefs.GetInt("coins") >= item.cost1)
								{
									PlayerPrefs.SetInt("coins",  PlayerPrefs.GetInt("coins") - item.cost1);	
									PlayerPrefs.SetInt("CoinValueLevel",1);
									level = PlayerPrefs.GetInt("CoinValueLevel");

									costlabel.text = item.cost2.ToString();
								}
							}
						}
					}
					break;
			}
		}
		
		// If no purchase happened, level still reflects the stored value, so the display is simply
		// redrawn unchanged. The text says "Upgrade" even at the top level, while costlabel shows
		// "N/A".
		if (level <= 0)
		{
			upgradeLabel.text = "Buy";
			
			foreach (UISprite upgSprite in upgradeSprites)
			{
				upgSprite.color = defaultColor;
			}
		}
		else
		{
			upgradeLabel.text = "Upgrade";
			
			int i = 0;
			foreach (UISprite upgSprite in upgradeSprites)
			{
				if (i < level)
				{
					upgSprite.color = upgradedColor;
				}
				else
				{
					upgSprite.color = defaultColor;
				}
				i++;
			}
		}

	}
	
	
	/// <summary>
	/// Reverses OnEnable, so the two buttons become usable again once the popup is hidden or
	/// destroyed.
	/// </summary>
	void OnDisable()
	{
		abilityButton.enabled = true;
		powerupButton.enabled = true;
	}
}
