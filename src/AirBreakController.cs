/*
 * Runs a timed air brake for the player. Activation comes from the space key or other callers of
 * Activate and Deactivate. While held, each frame re-applies the brake on the player's
 * accelControll and counts the remaining time down on the label and the button's fill. When time
 * runs out the component disables itself, and OnDisable releases the brake and hides the UI.
 */
using UnityEngine;

public class AirBreakController : MonoBehaviour {
	
	public GameControll gameControll;
	public float duration;
	public UILabel durationLabel;
	public GameObject leftButton;
	public GameObject rightButton;
	
	/// <summary>
	/// True only between Activate and Deactivate; Update brakes only while it is set.
	/// </summary>
	private bool isEnabled = false;
	
	/// <summary>
	/// Makes sure the stored AirBreaksCount drops by at most one per enable cycle, however often
	/// Activate is called.
	/// </summary>
	public bool isUsed = false;
	
	public float timer;
	
	public GameObject player;

	void OnEnable() {
		
		isEnabled = false;
		isUsed = false;
		timer = duration;
		
		// Only the button on the side away from the joystick is shown, refilled to full.
		if(gameControll.joystick) {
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
	
	/// <summary>
	/// Repeats the OnEnable setup so a fresh timer can start without toggling the component off and
	/// on.
	/// </summary>
	public void Reset() {
		
		isEnabled = false;
		isUsed = false;
		timer = duration;
		
		if(gameControll.joystick) {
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
	
	public void Activate() {
	
		// The stored count is spent only when it is above zero, yet the brake below is applied
		// either way.
		if(!isUsed && PlayerPrefs.GetInt("AirBreaksCount") > 0) {
			isUsed = true;
			PlayerPrefs.SetInt("AirBreaksCount", PlayerPrefs.GetInt("AirBreaksCount") - 1);
		}
		isEnabled = true;
		
		player.GetComponent<Player>().accelControll.Break();
	}
	
	public void Deactivate() {
		
		player.GetComponent<Player>().accelControll.UnBreak();
		isEnabled = false;
		
	}
	
	void Update(){
		
		if(Input.GetKeyDown("space")) {
			Activate();
		}
		
		if(Input.GetKeyUp("space")) {
			Deactivate();
		}
		
		// A zero duration hides the label and both buttons and also keeps the fill division below
		// from ever being reached with a full timer.
		if(duration == 0f) {
			durationLabel.gameObject.SetActive(false);
			leftButton.gameObject.SetActive(false);
			rightButton.gameObject.SetActive(false);
		}
				
		
		// During boost or catapult none of the brake logic runs, so the timer is frozen and the
		// brake is not touched.
		if(!player.GetComponent<Player>().boost && !player.GetComponent<Player>().catapault) {
			if(isEnabled) {
				
				// With duration 3 and timer 1.5, the visible button's fill is 0.5; the label shows
				// the value from before this frame's subtraction.
				if(timer > 0) {
				
					durationLabel.text = timer.ToString("F1");
					timer -= Time.deltaTime;
					
					player.GetComponent<Player>().accelControll.Break();
					
					if(leftButton.activeSelf) 
						leftButton.GetComponent<UISprite>().fillAmount = timer/duration;
					else if(rightButton.activeSelf) 
						rightButton.GetComponent<UISprite>().fillAmount = timer/duration;
				}
				
				else {				
					player.GetComponent<Player>().accelControll.UnBreak();
					if(durationLabel.gameObject.activeSelf)
						durationLabel.gameObject.SetActive(false);
						
					leftButton.SetActive(false);
					rightButton.SetActive(false);
					
					// Disabling stops Update and fires OnDisable, which releases the brake again
					// and hides the UI.
					this.enabled = false;
				}
			}
			
			else {
				player.GetComponent<Player>().accelControll.UnBreak();
			}
				
		}
			
	}
	
	void OnDisable() {
		
		// Null checks let this run during teardown, when referenced objects may already be gone.
		if(player != null) player.GetComponent<Player>().accelControll.UnBreak();
		
		if(leftButton != null) leftButton.SetActive(false);
		if(rightButton != null) rightButton.SetActive(false);
		if(durationLabel != null) durationLabel.gameObject.SetActive(false);
	}
	
}
