/*
 * refresh shows Child only when joystick control is on, and in that case also calls
 * TouchManager.Obsolete.
 */
using UnityEngine;

public class joystickToggle : MonoBehaviour {
	public GameControll gameControll;
	public GameObject Child;
	public void refresh() {
		if (gameControll.joystick) {
			Child.SetActive(true);
			UniversalMobileJoystick.TouchManager.Obsolete();
		}
		else 
			Child.SetActive(false);
	}
}
