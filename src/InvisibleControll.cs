/*
 * Runs a hold-to-use invisibility powerup. While space is held and the player is not boosting,
 * catapulting or invincible, the player goes to its no-collision layer and gets the invisible
 * material, and a countdown drains the label and the fill of the visible button. Releasing space
 * restores the default layer and material. When the countdown runs out, the component switches
 * itself off. Activate takes one stored InvisibleCount charge, but only while isUsed is still
 * false.
 */
using UnityEngine;

public class InvisibleControll : MonoBehaviour {
	

	public GameControll gameControll;
	public float invisibleDuration;

	public UILabel durationLabel;
		
	public GameObject leftButton;
	public GameObject rightButton;
	public bool isUsed;
	
	public float timer;
	public GameObject player;
	public Material invisibleMaterial;
	public Material defaultMaterial;
	
	public bool isEnabled = false;


	void OnEnable()
	{
		isEnabled = false;
		timer = invisibleDuration;
		// The joystick setting decides which one of the two buttons is shown; its fill starts full
		// to match the full timer.
		if (gameControll.joystick) {
			leftButton.SetActive(true);
			rightButton.SetActive(false);
			leftButton.GetComponent<UISprite>().fillAmount = 1f;
		}
		else{
			leftButton.SetActive(false);
			rightButton.SetActive(true);
			rightButton.GetComponent<UISprite>().fillAmount = 1f;
		}
		durationLabel.gameObject.SetActive(true);
		durationLabel.text = timer.ToString("F1");

	}
	
	/// <summary>
	/// Repeats the OnEnable setup so the timer can be refilled without toggling the component;
	/// isUsed is left unchanged.
	/// </summary>
	public void Reset()
	{
		isEnabled = false;
		timer = invisibleDuration;
		if (gameControll.joystick) {
			leftButton.SetActive(true);
			rightButton.SetActive(false);
			leftButton.GetComponent<UISprite>().fillAmount = 1f;
		}
		else{
			leftButton.SetActive(false);
			rightButton.SetActive(true);
			rightButton.GetComponent<UISprite>().fillAmount = 1f;
		}
		durationLabel.gameObject.SetActive(true);
		durationLabel.text = timer.ToString("F1");
		
	}

	
	public void Activate()
	{
		isEnabled = true;


		// Only the first press with a positive stored count spends a charge, because isUsed then
		// blocks any further decrement.
		if (!isUsed) {

			if (PlayerPrefs.GetInt("InvisibleCount") > 0) {

				isUsed = true;
			
				PlayerPrefs.SetInt ("InvisibleCount", PlayerPrefs.GetInt ("InvisibleCount") - 1);
			}
		}
	}

	public void Deactivate()
	{
		isEnabled = false;
	}

	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown ("space")) {
			Activate ();
		}

		if (Input.GetKeyUp ("space")) {
			Deactivate ();
		}

		if (invisibleDuration == 0f) {
			durationLabel.gameObject.SetActive(false);
			leftButton.gameObject.SetActive(false);
			rightButton.gameObject.SetActive(false);
		}

				// If any of these player flags is set, this frame changes nothing, so the layer
				// and material stay as they already were.
				if (!player.GetComponent<Player> ().boost && !player.GetComponent<Player> ().catapault && !player.GetComponent<Player>().Invinicible) {

						if (isEnabled) {
					
								// The fill tracks the time left, for example duration 5 after 2
								// seconds held gives timer 3 and fill 0.6.
								if (timer > 0f) {
									player.layer = player.GetComponent<Player> ().noCollisionLayer;
									player.GetComponentsInChildren<SkinnedMeshRenderer> (true) [0].renderer.material = invisibleMaterial;
										
										durationLabel.text = timer.ToString ("F1");
										timer -= Time.deltaTime;
								if(leftButton.activeSelf)
								{
									leftButton.GetComponent<UISprite>().fillAmount = timer/invisibleDuration;
								}
								else if(rightButton.activeSelf)
								{
									rightButton.GetComponent<UISprite>().fillAmount = timer/invisibleDuration;
								}
								
								
								} else {


										// Time is used up, so the player is restored and the UI
										// hidden. Disabling the component stops Update and runs
										// OnDisable, which hides the buttons again.
										player.layer = player.GetComponent<Player> ().defaultLayer;
									player.GetComponentsInChildren<SkinnedMeshRenderer> (true) [0].renderer.material = defaultMaterial;
										if (durationLabel.gameObject.activeSelf) {
												durationLabel.gameObject.SetActive (false);
										}
										
												leftButton.SetActive(false);
												rightButton.SetActive(false);
										
										this.enabled = false;
								}
						} else {
				// Space is released, so the default layer and material are reapplied every frame
				// until the next press.
				player.layer = player.GetComponent<Player> ().defaultLayer;
									player.GetComponentsInChildren<SkinnedMeshRenderer> (true) [0].renderer.material = defaultMaterial;
						
						}
				}
	}
	
	/// <summary>
	/// Hides the buttons and the label whenever the component is turned off, including by the
	/// timeout branch above.
	/// </summary>
	void OnDisable()
	{
		if (leftButton != null) {
			leftButton.SetActive(false);
		}
		if (rightButton != null) {
			rightButton.SetActive(false);
		}
		if (durationLabel != null) {
			durationLabel.gameObject.SetActive(false);
		}
		
	}
}
