/*
 * Serializable entry pairing a powerup with its description and four costs.
 */
using UnityEngine;

[System.Serializable]
public class UpgradePowerup {

	public SelectedPowerup powerup;
	public string Description;
	public int cost1;
	public int cost2;
	public int cost3;
	public int cost4;
}
