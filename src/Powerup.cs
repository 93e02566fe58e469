/*
 * Tags an object with the powerup it stands for; it holds only that value.
 */
using UnityEngine;

public class Powerup : MonoBehaviour {

	public SelectedPowerup powerup;

}
