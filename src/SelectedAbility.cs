/*
 * The abilities that can be selected; NONE, at -1, means none.
 */
using UnityEngine;

public enum SelectedAbility {
	HEAD_START = 0,
	COIN_VALUE = 1,
	MAGNET = 2,
	DECREASE_DAMAGE = 3,
	NONE = -1
}
