/*
 * Runs the player during a game. Each frame it turns the z position into a distance and uses that
 * distance to time boost and catapult phases. It also flashes the mesh material during those
 * phases and during invincibility after a revive. A collision with an object named "Building" ends
 * the run through Crash unless the player is invincible. Revive and Restart put back state on
 * AccelerometerControl, GameControll and the selected powerup controller. Boost, catapult and
 * invincibility switch the layer to noCollisionLayer until Update or Crash sets it back, and they
 * share defaultMat for flashing.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	
	public AccelerometerControl accelControll;
	public float distance = 0;
	public UILabel distanceLabel;
	Transform originalTransform;
	public GameControll gameControll;
	
	public Animator zMan;
	public bool inBuilding;

	/// <summary>
	/// While true, a Building collision only shows the hit particle and does not crash. Revive sets
	/// it, and the countdown in Update or a call to Crash clears it.
	/// </summary>
	public bool Invinicible;
	public float InvincibleTimer;
	public Material ReviveMaterial;
	public Material InvisibleMaterial;

	public Material defaultMaterial;
	public int defaultLayer;
	public int noCollisionLayer;

	public GUIStyle playerGUIStyle;
	public GUIStyle playerShootBtnStyle;

	public AudioSource crashSound;
	public AudioSource pickup;
	public AudioSource sonic;
	public AudioSource fly;
	public AudioSource swoosh;

	public GameObject boostButton;
	
	//boost
	public float boostSlowDistance;
	public bool boost = false;
	/// <summary>
	/// Read from PlayerPrefs in Boost; the boost ends at distance 100 times this level.
	/// </summary>
	int boostLevel;

	public bool catapault = false;
	/// <summary>
	/// Distance at the moment Catapault started; the catapult window is measured from here.
	/// </summary>
	public float catapaultStart; 

	//xray
	public bool xray;
	
	//visual shit
	public int revive = 0;
	/// <summary>
	/// Counts calls to Revive in this game, whether or not they succeed; Restart resets it to zero.
	/// </summary>
	public int revivesThisGame = 0;
	public int decreaseDamage = 0;

	/// <summary>
	/// Tracks which half of a flash cycle the mesh is in; boost, catapult and revive flashing all
	/// toggle it.
	/// </summary>
	bool defaultMat = true;
	public float ReviveFlashTick;
	public float ReviveFlashTimer;

	public float BoostFlashTick;
	float BoostFlashTimer;

	public bool dead = false;
	public bool sideHit;

	public GameObject hitParticle;

	public GameObject headStartEffect;
	
	void Awake()
	{
		originalTransform = transform;
	}
	
	void OnEnable()
	{
		fly.Play ();
	}
	
	void Update() 
	{
		// Dividing z by 150 gives the distance: z = 15000 shows "Distance: 100.0".
		distance = transform.position.z/150;
		distanceLabel.text = "Distance: " + distance.ToString("F1");

		// The boost target is an absolute distance, not one measured from where the boost began.
		// With boostLevel 2 and boostSlowDistance 20, the player accelerates below 180, slows and
		// flashes from 180 to 200, and the boost ends at 200.
		if (boost && distance < 100*boostLevel) 
		{
			if (distance < (100*boostLevel)-boostSlowDistance)
				accelControll.Boost1 ();
			else
				accelControll.UnBoost1 ();
			
			if (distance > ((100*boostLevel)-boostSlowDistance))
			{
				// The timer counts down to below zero, then the material swaps and the timer
				// reloads with BoostFlashTick.
				if(BoostFlashTimer < 0)
				{
					if(defaultMat)
						GetComponentInChildren<SkinnedMeshRenderer>().material = InvisibleMaterial;
					else
						GetComponentInChildren<SkinnedMeshRenderer>().material = defaultMaterial;

					defaultMat = !defaultMat;
					BoostFlashTimer = BoostFlashTick;
				}
				else
				{
					BoostFlashTimer -= Time.deltaTime;
				}
			}
		}
		else if(boost)
		{
			// This runs on the first frame past the target. Clearing boost here makes the restore
			// run only once.
			boost = false;
			gameObject.layer = defaultLayer;
			accelControll.UnBoost ();
			Debug.Log("Unboost");
			GetComponentInChildren<SkinnedMeshRenderer> ().material = defaultMaterial;
		}

		// The catapult covers a fixed 75 units from catapaultStart: it accelerates for 45 and
		// slows for 30. A start at 40 boosts until 85 and slows until 115. This branch is skipped
		// while a boost is active.
		if (catapault && !boost && distance < (catapaultStart+75)) 
		{
			if (distance < (catapaultStart+45))
				accelControll.BoostCa ();
			else
				accelControll.UnBoostCa ();

			if(BoostFlashTimer < 0)
			{
				if(defaultMat)
					GetComponentInChildren<SkinnedMeshRenderer>().material = InvisibleMaterial;
				else
					GetComponentInChildren<SkinnedMeshRenderer>().material = defaultMaterial;
				
				defaultMat = !defaultMat;
				BoostFlashTimer = BoostFlashTick;
			}
			else
			{
				BoostFlashTimer -= Time.deltaTime;
			}
		}
		else if(catapault && !boost)
		{
			catapault = false;
			gameObject.layer = defaultLayer;
			accelControll.UnBoostCa ();
			Debug.Log("Unboost");
			GetComponentInChildren<SkinnedMeshRenderer> ().material = defaultMaterial;
		}

		// The flash countdown drains at 1x while more than 2 s of invincibility remain, 2x between
		// 1 and 2 s, and 3x below 1 s. So the flashing speeds up as the invincibility nears its
		// end.
		if (InvincibleTimer > 0) {
			InvincibleTimer -= Time.deltaTime;

			if(ReviveFlashTimer < 0)
			{
				// When sideHit is set the material is left alone, but defaultMat still toggles.
				if(!sideHit)
				{
					if(defaultMat)
						GetComponentInChildren<SkinnedMeshRenderer>().material = ReviveMaterial;
					else
						GetComponentInChildren<SkinnedMeshRenderer>().material = defaultMaterial;
				}
				defaultMat = !defaultMat;
				ReviveFlashTimer = ReviveFlashTick;
			}
			else if (InvincibleTimer > 2)
			{
				ReviveFlashTimer-=Time.deltaTime;
			}
			else if(InvincibleTimer > 1)
			{
				ReviveFlashTimer-=Time.deltaTime*2;
			}
			else
			{
				ReviveFlashTimer-=Time.deltaTime*3;
			}

			// Restores the normal material, layer and collision once the 3-second window that
			// Revive sets has run out.
			if(InvincibleTimer <= 0)
			{
				GetComponentInChildren<SkinnedMeshRenderer>().material = defaultMaterial;
				Invinicible = false;
				gameObject.layer = defaultLayer;
				sideHit = false;
			}
			
		}

	}

	/// <summary>
	/// Reacts only to objects whose name is exactly "Building". The hit particle shows even when
	/// the player is invincible.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.name == "Building")
		{
			hitParticle.SetActive(true);

			if(!Invinicible)
			{
				crashSound.Play();

				// Zeros health and combo, and disables the selected powerup's controller and both
				// of its buttons, before Crash ends the run.
				gameControll.cityCurrentHealth = 0;
				gameControll.damageBar.value = 0;

				gameControll.combo = 0;
				gameControll.ComboLabel.text = "Combo: 0";

				if (gameControll.selectedPowerup == SelectedPowerup.SLOWMO)
				{
					SlowMoControll slowMoControl = FindObjectOfType<SlowMoControll>();
					slowMoControl.Deactivate();
					slowMoControl.leftButton.SetActive(false);
					slowMoControl.rightButton.SetActive(false);
				}
				
				if (gameControll.selectedPowerup == SelectedPowerup.INVISIBLE)
				{
					InvisibleControll invisibleControll = FindObjectOfType<InvisibleControll>();
					invisibleControll.Deactivate();
					invisibleControll.leftButton.SetActive(false);
					invisibleControll.rightButton.SetActive(false);
				}
				
				if (gameControll.selectedPowerup == SelectedPowerup.XRAY)
				{
					XrayController xrayController = FindObjectOfType<XrayController>();
					xrayController.Deactivate();
					xrayController.leftButton.SetActive(false);
					xrayController.rightButton.SetActive(false);
				}
				if (gameControll.selectedPowerup == SelectedPowerup.AIR_BREAKS)
				{
					AirBreakController airController = FindObjectOfType<AirBreakController>();
					airController.Deactivate();
					airController.leftButton.SetActive(false);
					airController.rightButton.SetActive(false);
				}
				xray = false;
				dead = true;
				Crash ();
			}
		}
	}

	/// <summary>
	/// Works only if the stored ReviveCount is above zero and fewer than two calls have been made
	/// this game. Gives 3 seconds of invincibility on noCollisionLayer with full health.
	/// </summary>
	public void Revive()
	{
		if (PlayerPrefs.GetInt ("ReviveCount") > 0 && revivesThisGame < 2) 
		{
			accelControll.ResetJoystick ();
			gameControll.GameStuff[1].SetActive(true);
			Invinicible = true;
			InvincibleTimer = 3;
            accelControll.speed = accelControll.NormallSpeed;
            accelControll.dead = false;
			dead = false;
			boost = false;
			catapault = false;
			xray = false;
			GetComponentInChildren<SkinnedMeshRenderer> ().material = ReviveMaterial;
			gameObject.layer = noCollisionLayer;
			ReviveFlashTimer = ReviveFlashTick;
			revive--;
			fly.Play();
			
			gameControll.cityCurrentHealth = gameControll.cityMaxHealth;
			gameControll.damageBar.value = 1;
			
			// Uses up one stored revive, which persists across sessions.
			PlayerPrefs.SetInt("ReviveCount",PlayerPrefs.GetInt("ReviveCount")-1);
			
			// A powerup's button comes back only if its timer is still above zero. In joystick
			// mode the left button is shown, otherwise the right one.
			if (gameControll.selectedPowerup == SelectedPowerup.SLOWMO)
			{
				SlowMoControll slowMoControl = FindObjectOfType<SlowMoControll>();
				if(slowMoControl.timer > 0)
				{
					if(gameControll.joystick)
					{
						slowMoControl.rightButton.SetActive(false);
						slowMoControl.leftButton.SetActive(true);
					}
					else
					{
						slowMoControl.rightButton.SetActive(true);
						slowMoControl.leftButton.SetActive(false);
					}
				}
			}
			
			if (gameControll.selectedPowerup == SelectedPowerup.INVISIBLE)
			{
				InvisibleControll invisibleControll = FindObjectOfType<InvisibleControll>();
				if(invisibleControll.timer > 0)
				{
					if(gameControll.joystick)
					{
						invisibleControll.rightButton.SetActive(false);
						invisibleControll.leftButton.SetActive(true);
					}
					else
					{
						invisibleControll.rightButton.SetActive(true);
						invisibleControll.leftButton.SetActive(false);
					}
				}
			}
			
			if (gameControll.selectedPowerup == SelectedPowerup.XRAY)
			{
				XrayController xrayController = FindObjectOfType<XrayController>();
				if(xrayController.timer > 0)
				{
					if(gameControll.joystick)
					{
						xrayController.rightButton.SetActive(false);
						xrayController.leftButton.SetActive(true);
					}
					else
					{
						xrayController.rightButton.SetActive(true);
						xrayController.leftButton.SetActive(false);
					}
				}
			}
			if (gameControll.selectedPowerup == SelectedPowerup.AIR_BREAKS)
			{
				AirBreakController airController = FindObjectOfType<AirBreakController>();
				if(airController.timer > 0)
				{
					if(gameControll.joystick)
					{
						airController.rightButton.SetActive(false);
						airController.leftButton.SetActive(true);
					}
					else
					{
						airController.rightButton.SetActive(true);
						airController.leftButton.SetActive(false);
					}
				}
			}
			
			
			accelControll.UnBoost ();
			gameControll.DeadStuff[0].SetActive(false);
		}
		// Counted even when the conditions fail, so after two calls Revive does nothing until
		// Restart.
		revivesThisGame++;
	}

	/// <summary>
	/// Puts the player back at the start for a new run and restores speeds, layer, material, camera
	/// offsets and full health.
	/// </summary>
	public void Restart()
	{
		revivesThisGame = 0;
		accelControll.dead = false;
        accelControll.NormallSpeed = 30f;
        accelControll.SonicSpeed = 45f;
        accelControll.SonicSpeed = 55f;
		accelControll.ResetJoystick ();
		fly.Play();
		catapault = false;
		collider.isTrigger = false;
		Invinicible = false;
		gameObject.layer = defaultLayer;
		boost = false;
		xray = false;
		dead = false;
		accelControll.UnBoost1 ();
		defaultMat = true;
		if (GetComponentInChildren<SkinnedMeshRenderer> () != null && defaultMaterial != null) 
		{
			GetComponentInChildren<SkinnedMeshRenderer> ().material = defaultMaterial;
			Debug.Log ("default Mat");
		}
		// The start height matches the Y position that the rigidbody constraint below keeps fixed.
		transform.position = new Vector3 (0, 303.8f, 0);
		accelControll.speed = 40f;
		rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY;
		accelControll.UnBoost ();
		accelControll.cameraRotationX = 11f;
		accelControll.cameraOffsetY = 10f;
		gameControll.cityCurrentHealth = gameControll.cityMaxHealth;
		gameControll.damageBar.value = 1;

		// A powerup timer still equal to its full duration is left as it is. Any other value is
		// set to 0. Slow-mo compares against slowDuration * 5.
		if (gameControll.selectedPowerup == SelectedPowerup.SLOWMO) 
		{
			SlowMoControll slowMoControl = FindObjectOfType<SlowMoControll>();
			if (slowMoControl != null)
			if (slowMoControl.timer != (slowMoControl.slowDuration * 5))

					slowMoControl.timer = 0;
		}

		if (gameControll.selectedPowerup == SelectedPowerup.INVISIBLE)
		{
			InvisibleControll invisibleControll = FindObjectOfType<InvisibleControll>();
			if (invisibleControll != null)
			if(invisibleControll.timer != invisibleControll.invisibleDuration)
				invisibleControll.timer = 0;
		}
		
		if (gameControll.selectedPowerup == SelectedPowerup.XRAY)
		{
			XrayController xrayController = FindObjectOfType<XrayController>();
			if (xrayController != null)
			if(xrayController.timer != xrayController.duration)
				xrayController.timer = 0;
		}
		
		if (gameControll.selectedPowerup == SelectedPowerup.AIR_BREAKS)
		{
			AirBreakController airController = FindObjectOfType<AirBreakController>();
			if (airController != null)
			if(airController.timer != airController.duration)
				airController.timer = 0;
		}
	}

	/// <summary>
	/// Stops movement, marks the player dead on both this component and the controller, and sets
	/// the animator State to 0. It ends any boost or catapult, then hands control to
	/// gameControll.Dead.
	/// </summary>
	public void Crash()
	{
		accelControll.speed = 0;
		accelControll.dead = true;
		zMan.SetInteger ("State", 0);
		fly.Stop();
		collider.isTrigger = false;
		GetComponentInChildren<SkinnedMeshRenderer>().material = defaultMaterial;
		Invinicible = false;
		gameObject.layer = defaultLayer;
		boost = false;
		catapault = false;

		accelControll.UnBoost ();
		fly.Stop();
		gameControll.Dead();
		
		// Slow-mo is turned off whenever a SlowMoControll exists, whichever powerup is selected.
		SlowMoControll slowMoControl = FindObjectOfType<SlowMoControll>();
		if (slowMoControl != null)
			slowMoControl.Deactivate ();
	}

	/// <summary>
	/// Does not check for an active catapult. While boost is true, the catapult branch in Update is
	/// skipped.
	/// </summary>
	public void Boost()
	{
		sonic.Play();
		boost = true;
		boostLevel = PlayerPrefs.GetInt("BoostLevel");
		gameObject.layer = noCollisionLayer;
		accelControll.Boost ();
		// Passing true includes inactive children, so the first renderer is found even if it is
		// hidden.
		GetComponentsInChildren<SkinnedMeshRenderer>(true)[0].material = InvisibleMaterial;



	}

	/// <summary>
	/// Starts only when neither a boost nor a catapult is running. Update then switches from Boost
	/// to BoostCa on the next frame.
	/// </summary>
	public void Catapault()
	{
		if (!boost && !catapault) 
		{
			catapault = true;
			catapaultStart = distance;
			gameObject.layer = noCollisionLayer;
			accelControll.Boost ();
			GetComponentsInChildren<SkinnedMeshRenderer>(true)[0].material = InvisibleMaterial;
		}
	}
}
