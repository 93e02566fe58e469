/*
 * Drives a rigidbody forward and sideways each physics step from arrow keys, choosing a target
 * speed from the boost, head-start and air-brake flags and setting the animator "State" to match.
 * Start loads handling and roll from PlayerPrefs, writing defaults when absent, and
 * updateSensitivity rescales and saves both from a slider. FixedUpdate also puts the camera at a
 * fixed offset above and behind this object and publishes lateral input, forward thrust and
 * current z velocity through Globals. The public Boost, Break and head-start methods only toggle
 * flags and effects, which FixedUpdate reads on its next step.
 */
using UnityEngine;

public class AccelerometerControl : MonoBehaviour
{
	public GameControll gameControll;
	public Transform player;
	public Animator zMan;
	public AnimationClip[] zmanMovements;
	
	public Rigidbody playerR;
    public bool dead;
    public bool boost;
	 public bool headStart;
	 public Player player1;
	public float speed = 40.0f;
    public float AirBreakSpeed = 15.0f;
    public float NormallSpeed = 30.0f;
    public float SonicSpeed = 55.0f;
	public float SonicSpeed1 = 55.0f;
	public float headStartSpeed = 55.0f;
	public float curSpeed = 10;
    public bool slow;
    public bool airBreak;

    public GameObject boostEffect;
	public GameObject HeadStartEffect;
	public float handling = 100.0f;	
	private float filter=5.0f;
	private float handlingMultiplier = 4;
	
	public float minRoll = -50.0f;
	public float maxRoll = 50.0f;
	
	public float roll = 10.0f;
	public float cameraRotationX = 24.0f;
    public float cameraOffsetY = 20.0f;
    public float cameraOffsetZ = 20.0f;

    Vector3 accel;
	
	public Transform spaceshipCameraTransform;
	public Transform spaceshipTransform;

	public float joystickMultiplier;
	public float joystickSizeLandscape;
	public float joystickSizePortrait;
	
	public UISlider sensitivitySlider;

	void Start ()
	{

		if(PlayerPrefs.HasKey("handling"))
			{
				handling = PlayerPrefs.GetFloat("handling");
			}
			else
			{
				// The default handling equals a slider value of 0.5 in updateSensitivity (0.5 *
				// 225).
				handling = 112.5f;
				PlayerPrefs.SetFloat("handling", handling);
			}
			
			if(PlayerPrefs.HasKey("roll"))
			{
				roll = PlayerPrefs.GetFloat("roll");
			}
			else
			{
				roll = 14.5f;
				PlayerPrefs.SetFloat("roll", roll);
			}
			
		accel = Input.acceleration;	
		playerR.freezeRotation = true;
	}
	public void updateSensitivity ()
	{		
		PlayerPrefs.SetFloat("Sensitivity", sensitivitySlider.value);
		// Slider maps linearly: a value of 0.4 gives handling 90 and roll 12.
		handling = sensitivitySlider.value * 225;
		roll = sensitivitySlider.value * 30;			
		PlayerPrefs.SetFloat("roll", roll);
		PlayerPrefs.SetFloat("handling", handling);
	}
	void FixedUpdate()
	{
		
        Vector3 cameraPosition = new Vector3(transform.position.x, transform.position.y + cameraOffsetY,  transform.position.z - cameraOffsetZ);
		spaceshipCameraTransform.position = cameraPosition;
        spaceshipCameraTransform.localRotation = Quaternion.Euler(cameraRotationX,0,0);
		Vector3 acceleration = Vector3.zero;
		
		if (!dead)
		{
            // Order matters: the combined boost and head-start case must be tested before plain
            // boost, and boost wins over air brake.
            if (boost && headStart)
            {
                speed = headStartSpeed;
				zMan.SetInteger("State",2);
            }
            else if (boost)
            {
                speed = SonicSpeed;
				zMan.SetInteger("State",2);
            }
            else if (airBreak)
            {
                speed = AirBreakSpeed;
				zMan.SetInteger("State",1);
            }

            else
            {
                speed = NormallSpeed;
				zMan.SetInteger("State",1);
            }

            // Boost and UnBoost change only the flags, so the new speed takes effect on the next
            // physics step because speed was already chosen above.
            if (Input.GetKeyDown("up"))
			{
				Boost();
			}

			if (Input.GetKeyUp("up"))
			{
				UnBoost();
			}

			if (Input.GetKey("right"))
			{
			
					// handlingMultiplier is applied twice, so the factor is 16: with handling
					// 112.5, x = 0.3 * 112.5 * 16 = 540. Globals receives this value before the
					// deltaTime and speed scaling below.
					acceleration.x = 0.3f * handling * handlingMultiplier;
					acceleration.x *= handlingMultiplier;
					Globals.accelDirection = acceleration;
					
					iTween.RotateTo(gameObject, iTween.Hash("x", -40, "easeType", "linear", "time", 0.2f));					
			}

			else
                if (Input.GetKey("left"))
                {
	
						// acceleration starts at zero, so += acts as a plain assignment; this
						// mirrors the right branch with the sign reversed.
						acceleration.x += -0.3f * handling * handlingMultiplier;
						acceleration.x *= handlingMultiplier;
                        Globals.accelDirection = acceleration;
						
						iTween.RotateTo(gameObject, iTween.Hash("x", 40, "easeType", "linear", "time", 0.2f));
			
                }
				else {
				
					// With neither key held the object eases back to level over 0.2 s.
					iTween.RotateTo(gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
				}
			
			
			
			//top speed
			
            acceleration.z = speed * curSpeed;
			// Speed enters twice: z = speed * curSpeed, then the force is multiplied by speed
			// again. With speed 30, curSpeed 10 and a 0.02 s step, z becomes 6 here and the force
			// is 180.
			acceleration*= Time.deltaTime;
            Globals.accelerometerForwardSpeed = acceleration.z;
            // Truncated velocity read before this step's force is added.
            Globals.speed = (int)spaceshipTransform.rigidbody.velocity.z;

            spaceshipTransform.rigidbody.AddRelativeForce(acceleration * speed);
		}
		else
		{
			// When dead no force is added, but the camera still follows.
			acceleration.x = 0;
		}
	}
    public void Break()
    {
        airBreak = true;
    }
    public void UnBreak()
    {
        airBreak = false;
    }

    public void Boost()
    {
        boost = true;
        boostEffect.SetActive(true);
		player1.sonic.Play();
       
    }
    public void UnBoost()
    {
        boost = false;
        boostEffect.SetActive(false);
		player1.sonic.Stop();
    }
	 /// <summary>
	 /// Head-start variant: sets both flags so FixedUpdate uses headStartSpeed, and shows the extra
	 /// effect without playing the sonic sound.
	 /// </summary>
	 public void Boost1()
    {
        boost = true;
		headStart = true;
        boostEffect.SetActive(true);
		HeadStartEffect.SetActive(true);
    }

    public void UnBoost1()
    {
        boost = false;
		headStart = false;        
        boostEffect.SetActive(false);
		HeadStartEffect.SetActive(false);
		Debug.Log("Un Boost");
    }
	/// <summary>
	/// Like Boost1, but also disables the xray script on gameControll.
	/// </summary>
	public void BoostCa()
    {
        boost = true;
		headStart = true;
		gameControll.xrayScript.isEnabled = false;
        boostEffect.SetActive(true);
		HeadStartEffect.SetActive(true);
    }

    public void UnBoostCa()
    {
        boost = false;
		headStart = false;        
        boostEffect.SetActive(false);
		// Also stops the sonic sound that Boost plays.
		player1.sonic.Stop();
		HeadStartEffect.SetActive(false);
    }

    public void ResetJoystick()
    {
        // Resets the joystick registered under the name "Joystick".
        UniversalMobileJoystick.InputManager.ResetJoystick("Joystick");
    }
}
