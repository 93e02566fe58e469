/*
 * Runs a limited slow-motion meter: holding Space calls Activate, which halves Time.timeScale
 * while the player is neither boosting nor on the catapult. OnEnable and Reset refill the timer
 * and show one button whose sprite fill tracks timer/slowDuration. When the timer runs out, Update
 * restores normal time, hides the meter and disables the component, which runs OnDisable. Pausing
 * overrides all of this by setting timeScale to zero.
 */
using UnityEngine;

public class SlowMoControll : MonoBehaviour
{
    public GameControll gameControll;
    public float slowDuration;
    public UILabel durationLabel;
    public GameObject leftButton;
    public GameObject rightButton;
    public Player player;
    public AccelerometerControl accel;
    public float timer;
    /// <summary>
    /// True while slow motion is requested; Activate and Deactivate toggle it, and OnEnable and
    /// Reset clear it.
    /// </summary>
    private bool isEnabled;
    public bool isUsed;

    void OnEnable()
    {
        isEnabled = false;
        timer = slowDuration;
        // Only one of the two buttons is shown, picked by the joystick setting, and its fill
        // starts full.
        if (gameControll.joystick)
        {
            leftButton.SetActive(true);
            rightButton.SetActive(false);
            leftButton.GetComponent<UISprite>().fillAmount = 1;
        }
        else
        {
            leftButton.SetActive(false);
            rightButton.SetActive(true);
            rightButton.GetComponent<UISprite>().fillAmount = 1;
        }
        durationLabel.gameObject.SetActive(true);
        durationLabel.text = timer.ToString("F1");
    }

    /// <summary>
    /// Same refill as OnEnable, for callers that restart the meter without toggling the component.
    /// </summary>
    public void Reset()
    {
        isEnabled = false;
        timer = slowDuration;
        if (gameControll.joystick)
        {
            leftButton.SetActive(true);
            rightButton.SetActive(false);
            leftButton.GetComponent<UISprite>().fillAmount = 1;
        }
        else
        {
            leftButton.SetActive(false);
            rightButton.SetActive(true);
            rightButton.GetComponent<UISprite>().fillAmount = 1;
        }
        durationLabel.gameObject.SetActive(true);
        durationLabel.text = timer.ToString("F1");
    }

    public void Activate()
    {
        isEnabled = true;
        // One SlowmoCount is deducted from PlayerPrefs only while isUsed is false, and setting
        // isUsed stops later activations from deducting again; slow motion is enabled even when
        // the stored count is zero.
        if (!isUsed && PlayerPrefs.GetInt("SlowmoCount") > 0)
        {
            isUsed = true;
            PlayerPrefs.SetInt("SlowmoCount", PlayerPrefs.GetInt("SlowmoCount") - 1);
        }
    }

    public void Deactivate()
    {
        isEnabled = false;
    }

	void Update () {
        if (Input.GetKeyDown(KeyCode.Space))
            Activate();
        if (Input.GetKeyUp(KeyCode.Space))
            Deactivate();

        // A zero slowDuration hides the label and both buttons every frame.
        if (slowDuration == 0)
        {
            durationLabel.gameObject.SetActive(false);
            leftButton.gameObject.SetActive(false);
            rightButton.gameObject.SetActive(false);
        }

        if (!gameControll.paused)
        {
            // While boosting or on the catapult, this script leaves Time.timeScale as it is.
            if (player.boost == false && player.catapault == false)
            {
                if (isEnabled)
                {
                    if (timer > 0)
                    {
                        accel.slow = true;
                        Time.timeScale = 0.5f;
                        durationLabel.text = timer.ToString("F1");
                        // At timeScale 0.5, deltaTime is half a real frame, so doubling it drains
                        // the timer in real seconds; for example, slowDuration 4 with timer 1
                        // gives fill 0.25.
                        timer -= Time.deltaTime * 2;
                        if (leftButton.activeSelf)
                        {
                            leftButton.GetComponent<UISprite>().fillAmount = timer / slowDuration;
                        }
                        else if (rightButton.activeSelf)
                        {
                            rightButton.GetComponent<UISprite>().fillAmount = timer / slowDuration;
                        }
                    }
                    else
                    {
                        if (durationLabel.gameObject.activeSelf)
                        {
                            durationLabel.gameObject.SetActive(false);
                        }
                        accel.slow = false;
                        Time.timeScale = 1;
                        this.leftButton.SetActive(false);
                        this.rightButton.SetActive(false);
                        // Disabling stops Update and runs OnDisable; OnEnable refills the meter
                        // when the component is enabled again.
                        this.enabled = false;
                        
                    }
                }
                else
                {
                    accel.slow = false;
                    Time.timeScale = 1;
                }
            }
        }
        else
        {
            accel.slow = false;
            // Pausing freezes time whatever the state of the meter.
            Time.timeScale = 0;
        }
	}

    void OnDisable()
    {
        // Null checks allow for references that are missing or destroyed when the component is
        // disabled.
        if (leftButton != null)
        {
            leftButton.SetActive(false);
        }
        if (rightButton != null)
        {
            rightButton.SetActive(false);
        }
        if (durationLabel != null)
        {
            durationLabel.gameObject.SetActive(false);
        }
    }
}
