/*
 * The powerups that can be selected; NONE, at -1, means none.
 */
using UnityEngine;

public enum SelectedPowerup {
	SLOWMO = 0,
	INVISIBLE = 1,
	XRAY = 2,
	AIR_BREAKS = 3,
	NONE = -1
}
