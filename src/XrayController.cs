/*
 * Runs a timed x-ray power: holding space sets player.xray and drains a timer, shown on a label
 * and as the fill of one of two buttons. Which button is shown depends on whether joystick control
 * is on. When the timer runs out, the UI is hidden and the component disables itself, and
 * OnDisable hides the UI as well. Reset restores the same state that OnEnable sets up. The first
 * activation also spends one stored x-ray count.
 */
using UnityEngine;

public class XrayController : MonoBehaviour {
	public GameControll gameControll;
	public float duration;
	public UILabel durationLabel;
	public GameObject leftButton;
	public GameObject rightButton;
	public Player player;
	
	public float timer;
	public bool isEnabled;
	
	void OnEnable() {
		isEnabled = false;
		timer = duration;	
		
		if (gameControll.joystick) {
			leftButton.SetActive(true);
			rightButton.SetActive(false);
			leftButton.GetComponent<UISprite>().fillAmount = 1f;
		}
		else {
			leftButton.SetActive(false);
			rightButton.SetActive(true);
			rightButton.GetComponent<UISprite>().fillAmount = 1f;
		}
		

		durationLabel.gameObject.SetActive(true);
		durationLabel.text = timer.ToString("F1");
	}
	
	public void Reset() {
		isEnabled = false;
		timer = duration;	
		
		if (gameControll.joystick) {
			leftButton.SetActive(true);
			rightButton.SetActive(false);
			leftButton.GetComponent<UISprite>().fillAmount = 1f;
		}
		else {
			leftButton.SetActive(false);
			rightButton.SetActive(true);
			rightButton.GetComponent<UISprite>().fillAmount = 1f;
		}
		

		durationLabel.gameObject.SetActive(true);
		durationLabel.text = timer.ToString("F1");
	}
	
	public bool isUsed;
	
	public void Activate() {
		isEnabled = true;
		
		// isUsed keeps the stored count from dropping more than once; neither Reset nor OnEnable
		// clears it.
		if (!isUsed && PlayerPrefs.GetInt("XrayCount") > 0)
		{
			isUsed = true;
			PlayerPrefs.SetInt("XrayCount", PlayerPrefs.GetInt("XrayCount") - 1);
		}
	}
	
	public void Deactivate() {
		isEnabled = false;
	}
	
	void Update() {
		if (Input.GetKeyDown("space"))
			Activate();
		if (Input.GetKeyUp("space"))
			Deactivate();
		
		// With a zero duration nothing is shown, and because the timer then starts at 0, the first
		// active frame takes the expiry branch.
		if (duration == 0) {
			durationLabel.gameObject.SetActive(false);
			leftButton.gameObject.SetActive(false);
			rightButton.gameObject.SetActive(false);
		}
		
		// While boost or catapult is on, the x-ray state is left as it is and the timer does not
		// run.
		if (!player.boost && !player.catapault) {
			if (isEnabled) {
				if (timer > 0) {
					player.xray = true;
					timer -= Time.deltaTime;
					durationLabel.text = timer.ToString("F1");
					
					if (leftButton.activeSelf) {
						// Example: a duration of 5 and a timer of 2 give a fill of 0.4.
						leftButton.GetComponent<UISprite>().fillAmount = timer / duration;
					}
					else if (rightButton.activeSelf) {
						rightButton.GetComponent<UISprite>().fillAmount = timer / duration;
					}
				}
				else {
					if (durationLabel.gameObject.activeSelf) {
						durationLabel.gameObject.SetActive(false);
					}
					
					player.xray = false;
					leftButton.SetActive(false);
					rightButton.SetActive(false);
					enabled = false;
				}
			}
			else {
				player.xray = false;
			}
		}
	}
	
	void OnDisable() {
		if (leftButton != null)
			leftButton.SetActive(false);
		if (rightButton != null)
			rightButton.SetActive(false);
		
		if (durationLabel != null)
			durationLabel.gameObject.SetActive(false);
	}
}
