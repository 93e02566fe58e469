/*
 * Runs the game's menu and run lifecycle. Start seeds default upgrade levels in PlayerPrefs,
 * restores the saved powerup, ability, control and orientation choices, and then shows the main
 * menu through LaunchMenu. PlayGame and Restart both begin a run by reading stored counts and
 * levels to set coin value, magnet level, damage reduction and the powerup script to enable,
 * spending a stored use of an ability when its count and level are nonzero. Dead ends a run by
 * turning distance and pickups into coins added to the saved total, while PauseGame, Resume and
 * the tutorial methods drive Time.timeScale. PlayerPrefs carries state between runs, and the other
 * public methods are UI button handlers that toggle panels and their buttons' colliders.
 */
using UnityEngine;

public class GameControll : MonoBehaviour
{

    /// <summary>
    /// player supplies distance, revive count, damage reduction and the accelControll used to reset
    /// speeds and brakes; the AccelControll field below is a separate reference used only to hide
    /// the head-start effect in Dead.
    /// </summary>
    public Player player;
    public AccelerometerControl AccelControll;

    public Transform camTrans;

    /// <summary>
    /// game owns the road pieces: Reset and Restart zero its road counter, destroy its three
    /// dynamic roads and reactivate Road_Main.
    /// </summary>
    public Game game;

    /// <summary>
    /// Best distance, loaded from the "Player High Score" key in Start and raised by
    /// CheckHighScore.
    /// </summary>
    public float highScore;
    /// <summary>
    /// Distance per bonus coin in Dead; it must be nonzero because integer division by zero throws.
    /// </summary>
    public int coinDistance;
    public int coinTotal;
    /// <summary>
    /// Coins collected this run; PlayGame, Restart and Reset zero it and UpdateCoins shows it.
    /// </summary>
    public int coinsPickUp;
    /// <summary>
    /// Set at each run start to 1, or to CoinValueLevel + 1 when the coin value ability has uses
    /// left, so level 2 gives 3.
    /// </summary>
    public int coinsValue;


    public float magnetSpeed;
    public float magnetDistance;
    /// <summary>
    /// Stays 0 unless the magnet ability is selected with uses left, in which case it takes the
    /// stored MagnetLevel.
    /// </summary>
    public float magnetLevel;

    public int catapaultDistance;
    /// <summary>
    /// true means joystick steering and false means tilt; it is stored as 1 or 0 under "Joystick"
    /// and mirrored by the SJoyStick and STilt button backgrounds.
    /// </summary>
    public bool joystick;

    public UILabel HighScoreLabel;
    public UILabel gameOverDistanceLbl;
    public UILabel CoinsTotalLabel;
    public UILabel CoinsPicupLabel;
    public UILabel ComboLabel;
    public UILabel Combos;
    public UILabel BestCombos;


    public GameObject OPortraitBtnBg;
    public GameObject OLandscapeBtnBg;
    public GameObject STiltBtnBg;
    public GameObject SJoyStickBtnBg;

    public joystickToggle joyToggle;

    public GameObject SettingsMenu;
    public GameObject HTP;
    /// <summary>
    /// These panel arrays are indexed directly, so GameStuff needs at least two elements and the
    /// other three need at least one each.
    /// </summary>
    public GameObject[] MenuStuff;
    public GameObject[] GameStuff;
    public GameObject[] PauseStuff;
    public GameObject[] DeadStuff;

    public GameObject tutorialTilt;
    public GameObject tutorialTouch;
    public GameObject ReviveMenu;
    public GameObject ExitMenu;
    public GameObject InfoMenu;

    public GameObject supersDropdownBtn;
    public GameObject abilitiesDropDownBtn;
    public GameObject upgradeBtn;

    private bool vertical;
    /// <summary>
    /// Set by PauseGame and cleared by Resume, Restart and Reset, together with Time.timeScale.
    /// </summary>
    public bool paused;

    /// <summary>
    /// LaunchMenu, Restart and Reset clear indices 0 to 8, so the array must hold at least nine
    /// road creators.
    /// </summary>
    public RoadCreator[] roads;
    public SlowMoControll slowMoScript;
    public InvisibleControll invisibleScript;
    public XrayController xrayScript;
    public AirBreakController airBreakScript;
    public SelectedPowerup selectedPowerup;
    public SelectedAbility selectedAbility;
    public PowerupManager powerupManager;

    /// <summary>
    /// Refilled to cityMaxHealth at each run start, with damageBar set to 1 to match a full bar.
    /// </summary>
    public float cityCurrentHealth;
    public float cityMaxHealth;
    public int cityPlayerDamage;
    public int cityPlayerReducedDamage;
    public UIProgressBar damageBar;

    /// <summary>
    /// Current combo; Update shows ComboLabel only while it is above zero and feeds it into the two
    /// best-combo fields.
    /// </summary>
    public int combo;
    public int comboValue = 10;
    public int bestCombThisRun;
    /// <summary>
    /// All-time best, saved under "bestCombo" by Update and reloaded at each run start, defaulting
    /// to 0.
    /// </summary>
    public int bestCombo;
    public float comboDuration;

    public RemeberVolume music;
    public RemeberVolume SFX;

    public int removesAdds;
    public int AddCount;

    // Use this for initialization
    void Start()
    {
        // The settings panel stays active while the rest of Start runs, including the orientation
        // and control button setup, and is hidden again at the end.
        SettingsMenu.SetActive(true);
        ExitMenu.SetActive(false);
        music.Start1();
        SFX.Start1();
        // Re-enables the three menu button colliders and hides the info panel, giving a known
        // starting state.
        infoMenuOff();
        // PlayerPrefs.GetInt returns 0 for a missing key, so a level of 0, whether stored or
        // absent, becomes 1. Levels therefore start at 1, and the level-times-5 durations in
        // PlayGame and Restart come out at least 5.
        if (PlayerPrefs.GetInt("SlowmoLevel") == 0)
        {
            PlayerPrefs.SetInt("SlowmoLevel", 1);
        }
        if (PlayerPrefs.GetInt("InvisibleLevel") == 0)
        {
            PlayerPrefs.SetInt("InvisibleLevel", 1);
        }
        if (PlayerPrefs.GetInt("XrayLevel") == 0)
        {
            PlayerPrefs.SetInt("XrayLevel", 1);
        }
        if (PlayerPrefs.GetInt("AirBreaksLevel") == 0)
        {
            PlayerPrefs.SetInt("AirBreaksLevel", 1);
        }
        if (PlayerPrefs.GetInt("DecreaseDamageLevel") == 0)
        {
            PlayerPrefs.SetInt("DecreaseDamageLevel", 1);
        }
        if (PlayerPrefs.GetInt("MagnetLevel") == 0)
        {
            PlayerPrefs.SetInt("MagnetLevel", 1);
        }
        if (PlayerPrefs.GetInt("BoostLevel") == 0)
        {
            PlayerPrefs.SetInt("BoostLevel", 1);
        }
        if (PlayerPrefs.GetInt("CoinValueLevel") == 0)
        {
            PlayerPrefs.SetInt("CoinValueLevel", 1);
        }

        // Keeps the device screen from dimming during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        selectedAbility = SelectedAbility.MAGNET;

        combo = 0;
        bestCombThisRun = 0;
        CoinsPicupLabel.text = "Coins: 0";

        HTP.SetActive(false);

        // Sets up the menu view, which also resets the player and roads through Reset.
        LaunchMenu();

        highScore = PlayerPrefs.GetFloat("Player High Score");
        // A stored powerup equal to NONE, or no stored powerup at all, leaves selectedPowerup as
        // NONE.
        if (PlayerPrefs.HasKey("Powerup") && PlayerPrefs.GetInt("Powerup") != (int)SelectedPowerup.NONE)
        {
            selectedPowerup = (SelectedPowerup)PlayerPrefs.GetInt("Powerup");
        }
        else
        {
            selectedPowerup = SelectedPowerup.NONE;
        }
        // A stored 0 means tilt and any other value except -1 means joystick. When the key is
        // missing or -1, the inspector value of joystick is kept and written back as 1 or 0.
        if (PlayerPrefs.HasKey("Joystick") && PlayerPrefs.GetInt("Joystick") != -1)
        {
            if (PlayerPrefs.GetInt("Joystick") == 0)
            {
                joystick = false;
            }
            else
            {
                joystick = true;
            }
        }
        else if (joystick)
        {
            PlayerPrefs.SetInt("Joystick", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Joystick", 0);
        }
        if (PlayerPrefs.HasKey("Ability") && PlayerPrefs.GetInt("Ability") != (int)SelectedAbility.NONE)
        {
            selectedAbility = (SelectedAbility)PlayerPrefs.GetInt("Ability");
        }
        else
        {
            selectedAbility = SelectedAbility.NONE;
        }
        // The stored integer is cast straight back to ScreenOrientation, as written by
        // ChangeOrientationP and ChangeOrientationL.
        if (PlayerPrefs.HasKey("ScreenOrientation"))
        {
            Screen.orientation = (ScreenOrientation)PlayerPrefs.GetInt("ScreenOrientation");
        }
        // Only LandscapeLeft and Portrait update the orientation buttons; any other orientation
        // leaves both backgrounds as they were.
        if (Screen.orientation == ScreenOrientation.LandscapeLeft)
        {
            OLandscapeBtnBg.SetActive(true);
            OPortraitBtnBg.SetActive(false);
        }
        if (Screen.orientation == ScreenOrientation.Portrait)
        {
            OLandscapeBtnBg.SetActive(false);
            OPortraitBtnBg.SetActive(true);
        }
        if (joystick)
        {
            SJoyStickBtnBg.SetActive(true);
            STiltBtnBg.SetActive(false);
        }
        else
        {
            SJoyStickBtnBg.SetActive(false);
            STiltBtnBg.SetActive(true);
        }
        SettingsMenu.SetActive(false);
    }

    public void Update()
    {
        // Escape, which Unity also raises for the Android back button, opens the exit confirmation
        // instead of quitting directly.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ExitMenuShow();
        }
        if (combo > 0)
        {
            ComboLabel.gameObject.SetActive(true);
        }
        else
        {
            ComboLabel.gameObject.SetActive(false);
        }
        // PlayerPrefs is written only on frames where the combo goes above the stored best.
        if (combo > bestCombo)
        {
            bestCombo = combo;
            PlayerPrefs.SetInt("bestCombo",bestCombo);
        }
        // bestCombThisRun tracks the peak combo of the current run, and CheckHighScore shows it as
        // Combos.
        if (combo > bestCombThisRun)
        {
            bestCombThisRun = combo;
        }
    }

    /// <summary>
    /// Refreshes the pickup label from coinsPickUp and plays the player's pickup sound; Restart
    /// also calls it to show the zeroed count.
    /// </summary>
    public void UpdateCoins()
    {
        CoinsPicupLabel.text = "Coins: " + coinsPickUp.ToString();
        
        player.pickup.Play();
    }

    /// <summary>
    /// Returns to the main menu. It hides the game, pause and dead panels, shows the menu, resets
    /// run state through Reset, disables the slow motion and invisibility scripts and moves the
    /// camera to a fixed menu pose.
    /// </summary>
    public void LaunchMenu()
    {
        roads[0].collided = false;
        roads[1].collided = false;
        roads[2].collided = false;
        roads[3].collided = false;
        roads[4].collided = false;
        roads[5].collided = false;
        roads[6].collided = false;
        roads[7].collided = false;
        roads[8].collided = false;
        GameStuff[0].SetActive(false);
        GameStuff[1].SetActive(false);
        PauseStuff[0].SetActive(false);
        DeadStuff[0].SetActive(false);
        MenuStuff[0].SetActive(true);
        Reset();
        slowMoScript.enabled = false;
        invisibleScript.enabled = false;
        // Fixed menu camera pose: 329 units up and 135 units back, pitched down 24 degrees.
        camTrans.position = new Vector3(0, 329.0f, -135.0f);
        camTrans.rotation = Quaternion.Euler(24f, 0f, 0f);
    }

    //The following funtions are for buttons on the GUIs

    public void ExitMenuShow()
    {
        ExitMenu.SetActive(true);
    }
    public void ExitMenuclose()
    {
        ExitMenu.SetActive(false);
    }
    public void CloseGame()
    {
        // Application.Quit is ignored in the Unity editor; on a device it closes the app.
        Application.Quit();
    }

    public void infoMenuShow()
    {
        // With these colliders off, the upgrade and dropdown buttons take no touches through the
        // open panel, because NGUI routes touches through colliders. infoMenuOff, HTPMenuOff and
        // CloseSettings turn them back on.
        upgradeBtn.collider.enabled = false;
        supersDropdownBtn.collider.enabled = false;
        abilitiesDropDownBtn.collider.enabled = false;
        HTP.SetActive(false);
        InfoMenu.SetActive(true);
    }
    public void infoMenuOff()
    {
        upgradeBtn.collider.enabled = true;
        supersDropdownBtn.collider.enabled = true;
        abilitiesDropDownBtn.collider.enabled = true;
        InfoMenu.SetActive(false);
    }
    /// <summary>
    /// Opening how-to-play also closes settings and info, so only one overlay shows at a time.
    /// </summary>
    public void HTPMenuOn()
    {
        upgradeBtn.collider.enabled = false;
        supersDropdownBtn.collider.enabled = false;
        abilitiesDropDownBtn.collider.enabled = false;

        HTP.SetActive(true);
        SettingsMenu.SetActive(false);
        InfoMenu.SetActive(false);
    }
    public void HTPMenuOff()
    {
        upgradeBtn.collider.enabled = true;
        supersDropdownBtn.collider.enabled = true;
        abilitiesDropDownBtn.collider.enabled = true;
        HTP.SetActive(false);
    }
    /// <summary>
    /// Also closes info and how-to-play; the button colliders stay off until CloseSettings.
    /// </summary>
    public void OpenSettings()
    {
        upgradeBtn.collider.enabled = false;
        SettingsMenu.SetActive(true);
        InfoMenu.SetActive(false);
        HTP.SetActive(false);
        supersDropdownBtn.collider.enabled = false;
        abilitiesDropDownBtn.collider.enabled = false;
    }
    public void CloseSettings()
    {
        upgradeBtn.collider.enabled = true;
        SettingsMenu.SetActive(false);
        supersDropdownBtn.collider.enabled = true;
        abilitiesDropDownBtn.collider.enabled = true;
    }
    public void Quit_()
    {
        Application.Quit();
    }

    /// <summary>
    /// Starts a run from the menu: it shows the game panels, hides the menu and applies the saved
    /// ability and powerup. It does not call player.Restart or clear roads itself; Reset, run from
    /// LaunchMenu, does that.
    /// </summary>
    public void PlayGame()
    {
        // Both speed values go back to their starting values at each run start, here and in
        // Restart.
        player.accelControll.SonicSpeed = 45f;
        player.accelControll.SonicSpeed1 = 55f;
        joyToggle.refresh();
        GameStuff[0].SetActive(true);
        GameStuff[1].SetActive(true);
        MenuStuff[0].SetActive(false);
        coinsPickUp = 0;

        bestCombThisRun = 0;

        // The best combo is reloaded from storage so that Update compares against the saved
        // record.
        if (PlayerPrefs.HasKey("bestCombo"))
        {
            bestCombo = PlayerPrefs.GetInt("bestCombo");
        }
        else
        {
            bestCombo = 0;
        }

        cityCurrentHealth = cityMaxHealth;
        damageBar.value = 1;
        player.accelControll.UnBreak();

        // The revive count is capped at 2: a stored 5 gives 2, a stored 1 gives 1, and 0 or a
        // missing key gives 0. A negative stored count matches neither inner branch, so
        // player.revive keeps its previous value.
        if (PlayerPrefs.HasKey("ReviveCount") && PlayerPrefs.GetInt("ReviveCount") != 0)
        {
            if (PlayerPrefs.GetInt("ReviveCount") >= 2)
            {
                player.revive = 2;
            }
            else if (PlayerPrefs.GetInt("ReviveCount") == 1)
            {
                player.revive = 1;
            }
        }
        else
        {
            player.revive = 0;
        }

        // Head start needs the ability selected and a nonzero BoostCount. It boosts at once and
        // spends one use; Restart has no matching branch.
        if (selectedAbility == SelectedAbility.HEAD_START && PlayerPrefs.HasKey("BoostCount") && PlayerPrefs.GetInt("BoostCount") != 0)
        {
            player.Boost();
            PlayerPrefs.SetInt("BoostCount", PlayerPrefs.GetInt("BoostCount") - 1);
        }

        // Coin value needs both a nonzero level and a nonzero count. For example, level 3 with 4
        // uses gives coinsValue 4 and leaves 3 uses; otherwise coinsValue falls back to 1.
        if (selectedAbility == SelectedAbility.COIN_VALUE)
        {
            if (PlayerPrefs.HasKey("CoinValueLevel") && PlayerPrefs.GetInt("CoinValueLevel") != 0 && PlayerPrefs.HasKey("CoinValueCount") && PlayerPrefs.GetInt("CoinValueCount") != 0)
            {
                coinsValue = PlayerPrefs.GetInt("CoinValueLevel") + 1;

                PlayerPrefs.SetInt("CoinValueCount", PlayerPrefs.GetInt("CoinValueCount") - 1);
            }
            else
            {
                coinsValue = 1;
            }
        }
        else
        {
            coinsValue = 1;
        }
        // A magnet use is spent only when the level is also nonzero. If the level is 0, the run
        // gets magnetLevel 0 and the count is kept.
        if (selectedAbility == SelectedAbility.MAGNET && PlayerPrefs.HasKey("MagnetCount") && PlayerPrefs.GetInt("MagnetCount") != 0)
        {
            if (PlayerPrefs.HasKey("MagnetLevel") && PlayerPrefs.GetInt("MagnetLevel") != 0)
            {
                magnetLevel = PlayerPrefs.GetInt("MagnetLevel");

                PlayerPrefs.SetInt("MagnetCount", PlayerPrefs.GetInt("MagnetCount") - 1);
            }
            else
            {
                magnetLevel = 0;
            }
        }
        else
        {
            magnetLevel = 0;
        }

        // Same pattern as magnet: DecreaseDamageLevel goes straight into player.decreaseDamage and
        // one use is spent; otherwise damage reduction is 0.
        if (selectedAbility == SelectedAbility.DECREASE_DAMAGE && PlayerPrefs.HasKey("DecreaseDamageCount") && PlayerPrefs.GetInt("DecreaseDamageCount") != 0)
        {
            if (PlayerPrefs.HasKey("DecreaseDamageLevel") && PlayerPrefs.GetInt("DecreaseDamageLevel") != 0)
            {
                player.decreaseDamage = PlayerPrefs.GetInt("DecreaseDamageLevel");

                PlayerPrefs.SetInt("DecreaseDamageCount", PlayerPrefs.GetInt("DecreaseDamageCount") - 1);
            }
            else
            {
                player.decreaseDamage = 0;
            }
        }
        else
        {
            player.decreaseDamage = 0;
        }

        // Each powerup branch needs that powerup selected and its count nonzero, and the count is
        // only checked here, not decremented. The duration is level times 5, so SlowmoLevel 3
        // gives 15. isUsed is cleared, and the chosen script is left as the only one of the four
        // enabled.
        if (selectedPowerup == SelectedPowerup.SLOWMO && PlayerPrefs.HasKey("SlowmoCount") && PlayerPrefs.GetInt("SlowmoCount") != 0)
        {
            if (PlayerPrefs.HasKey("SlowmoLevel") && PlayerPrefs.GetInt("SlowmoLevel") != 0)
            {
                slowMoScript.slowDuration = PlayerPrefs.GetInt("SlowmoLevel") * 5;
                slowMoScript.isUsed = false;
                slowMoScript.Reset();
            }
            else
            {
                slowMoScript.slowDuration = 0f;
                slowMoScript.isUsed = false;
            }
            slowMoScript.enabled = true;
            invisibleScript.enabled = false;
            airBreakScript.enabled = false;
            xrayScript.enabled = false;
        }
        // Invisibility, X-ray and air brakes follow the slow motion pattern, each with its own
        // Count and Level keys.
        if (selectedPowerup == SelectedPowerup.INVISIBLE && PlayerPrefs.HasKey("InvisibleCount") && PlayerPrefs.GetInt("InvisibleCount") != 0)
        {
            if (PlayerPrefs.HasKey("InvisibleLevel") && PlayerPrefs.GetInt("InvisibleLevel") != 0)
            {
                invisibleScript.invisibleDuration = PlayerPrefs.GetInt("InvisibleLevel") * 5;
                invisibleScript.isUsed = false;

                invisibleScript.Reset();
            }
            else
            {
                invisibleScript.invisibleDuration = 0f;
                invisibleScript.isUsed = false;
            }
            slowMoScript.enabled = false;
            invisibleScript.enabled = true;
            airBreakScript.enabled = false;
            xrayScript.enabled = false;
        }
        if (selectedPowerup == SelectedPowerup.XRAY && PlayerPrefs.HasKey("XrayCount") && PlayerPrefs.GetInt("XrayCount") != 0)
        {
            if (PlayerPrefs.HasKey("XrayLevel") && PlayerPrefs.GetInt("XrayLevel") != 0)
            {
                xrayScript.duration = PlayerPrefs.GetInt("XrayLevel") * 5;
                xrayScript.isUsed = false;
                xrayScript.Reset();
            }
            else
            {
                xrayScript.duration = 0f;
                xrayScript.isUsed = false;
            }
            slowMoScript.enabled = false;
            invisibleScript.enabled = false;
            airBreakScript.enabled = false;
            xrayScript.enabled = true;
        }
        if (selectedPowerup == SelectedPowerup.AIR_BREAKS && PlayerPrefs.HasKey("AirBreaksCount") && PlayerPrefs.GetInt("AirBreaksCount") != 0)
        {
            if (PlayerPrefs.HasKey("AirBreaksLevel") && PlayerPrefs.GetInt("AirBreaksLevel") != 0)
            {
                airBreakScript.duration = PlayerPrefs.GetInt("AirBreaksLevel") * 5;
                airBreakScript.isUsed = false;
                airBreakScript.Reset();
            }
            else
            {
                airBreakScript.duration = 0f;
                airBreakScript.isUsed = false;
            }
            slowMoScript.enabled = false;
            invisibleScript.enabled = false;
            xrayScript.enabled = false;
            airBreakScript.enabled = true;
        }
        // With NONE, all four powerup scripts are turned off. If a powerup is selected but its
        // count is 0, none of these branches run, and the scripts keep whatever enabled state they
        // had.
        if (selectedPowerup == SelectedPowerup.NONE)
        {
            slowMoScript.enabled = false;
            invisibleScript.enabled = false;
            xrayScript.enabled = false;
            airBreakScript.enabled = false;
        }
        // The current choices are saved because Restart reads them back from PlayerPrefs instead
        // of using the fields.
        PlayerPrefs.SetInt("Powerup", (int)selectedPowerup);
        PlayerPrefs.SetInt("Ability", (int)selectedAbility);
        combo = 0;
    }

    public void PauseGame()
    {
        PauseStuff[0].SetActive(true);
        paused = true;
        // A time scale of 0 halts time-scaled movement and timers; Resume, Restart, Reset and
        // totorialTouchOff set it back to 1.
        Time.timeScale = 0.0f;
    }

    /// <summary>
    /// Switches to joystick steering, saves 1 under "Joystick" and swaps the highlighted button;
    /// ToggleTilt does the same for tilt with 0.
    /// </summary>
    public void ToggleJoystick()
    {
        joystick = true;

        if (joystick)
        {
            Debug.Log("joystick");
            PlayerPrefs.SetInt("Joystick", 1);
            SJoyStickBtnBg.SetActive(true);
            STiltBtnBg.SetActive(false);
        }
    }
    public void ToggleTilt()
    {
        joystick = false;

        if (!joystick)
        {
            PlayerPrefs.SetInt("Joystick", 0);
            SJoyStickBtnBg.SetActive(false);
            STiltBtnBg.SetActive(true);
        }
    }

    public void Resume()
    {
        Time.timeScale = 1f;
        PauseStuff[0].SetActive(false);
        paused = false;
    }

    /// <summary>
    /// Starts a new run straight from the dead or pause screen. It resets the player, roads, time
    /// scale, health and combo as Reset does, then reapplies the ability and powerup from the
    /// values PlayGame saved, spending ability uses again.
    /// </summary>
    public void Restart()
    {
        player.Restart();
        player.accelControll.SonicSpeed = 45f;
        player.accelControll.SonicSpeed1 = 55f;
        joyToggle.refresh();
        GameStuff[1].SetActive(true);
        coinsPickUp = 0;
        paused = false;
        PauseStuff[0].SetActive(false);
        game.totalRoadsCreated = 0;
        roads[0].collided = false;
        roads[1].collided = false;
        roads[2].collided = false;
        roads[3].collided = false;
        roads[4].collided = false;
        roads[5].collided = false;
        roads[6].collided = false;
        roads[7].collided = false;
        roads[8].collided = false;

        if (PlayerPrefs.HasKey("bestCombo"))
        {
            bestCombo = PlayerPrefs.GetInt("bestCombo");
        }
        else
        {
            bestCombo = 0;
        }
        Time.timeScale = 1f;


        cityCurrentHealth = cityMaxHealth;
        damageBar.value = 1;
        combo = 0;
        bestCombThisRun = 0;
        // The three dynamic road objects are destroyed and the main road is reactivated, so the
        // new run begins on Road_Main.
        Destroy(game.road_dynamic_1);
        Destroy(game.road_dynamic_2);
        Destroy(game.road_dynamic_3);
        game.Road_Main.SetActive(true);
        game.isMainRoad = true;
        DeadStuff[0].SetActive(false);

        player.accelControll.UnBreak();

        // Missing keys read as 0, so the enum member with value 0 is used if PlayGame never saved
        // a choice.
        selectedPowerup = (SelectedPowerup)PlayerPrefs.GetInt("Powerup");

        selectedAbility = (SelectedAbility)PlayerPrefs.GetInt("Ability");

        if (PlayerPrefs.HasKey("ReviveCount") && PlayerPrefs.GetInt("ReviveCount") != 0)
        {
            if (PlayerPrefs.GetInt("ReviveCount") >= 2)
            {
                player.revive = 2;
            }
            else if (PlayerPrefs.GetInt("ReviveCount") == 1)
            {
                player.revive = 1;
            }
        }
        else
        {
            player.revive = 0;
        }
        if (selectedAbility == SelectedAbility.COIN_VALUE && PlayerPrefs.HasKey("CoinValueCount") && PlayerPrefs.GetInt("CoinValueCount") != 0)
        {
            if (PlayerPrefs.HasKey("CoinValueLevel") && PlayerPrefs.GetInt("CoinValueLevel") != 0)
            {
                coinsValue = PlayerPrefs.GetInt("CoinValueLevel") + 1;

                PlayerPrefs.SetInt("CoinValueCount", PlayerPrefs.GetInt("CoinValueCount") - 1);
            }
            else
            {
                coinsValue = 1;
            }
        }
        else
        {
            coinsValue = 1;
        }
        if (selectedAbility == SelectedAbility.MAGNET && PlayerPrefs.HasKey("MagnetCount") && PlayerPrefs.GetInt("MagnetCount") != 0)
        {
            if (PlayerPrefs.HasKey("MagnetLevel") && PlayerPrefs.GetInt("MagnetLevel") != 0)
            {
                magnetLevel = PlayerPrefs.GetInt("MagnetLevel");

                PlayerPrefs.SetInt("MagnetCount", PlayerPrefs.GetInt("MagnetCount") - 1);
            }
            else
            {
                magnetLevel = 0;
            }
        }
        else
        {
            magnetLevel = 0;
        }

        if (selectedAbility == SelectedAbility.DECREASE_DAMAGE && PlayerPrefs.HasKey("DecreaseDamageCount") && PlayerPrefs.GetInt("DecreaseDamageCount") != 0)
        {
            if (PlayerPrefs.HasKey("DecreaseDamageLevel") && PlayerPrefs.GetInt("DecreaseDamageLevel") != 0)
            {
                player.decreaseDamage = PlayerPrefs.GetInt("DecreaseDamageLevel");

                PlayerPrefs.SetInt("DecreaseDamageCount", PlayerPrefs.GetInt("DecreaseDamageCount") - 1);
            }
            else
            {
                player.decreaseDamage = 0;
            }
        }
        else
        {
            player.decreaseDamage = 0;
        }

        if (selectedPowerup == SelectedPowerup.SLOWMO && PlayerPrefs.HasKey("SlowmoCount") && PlayerPrefs.GetInt("SlowmoCount") != 0)
        {
            if (PlayerPrefs.HasKey("SlowmoLevel") && PlayerPrefs.GetInt("SlowmoLevel") != 0)
            {
                slowMoScript.slowDuration = PlayerPrefs.GetInt("SlowmoLevel") * 5;
                slowMoScript.isUsed = false;
                slowMoScript.Reset();
            }
            else
            {
                slowMoScript.slowDuration = 0f;
                slowMoScript.isUsed = false;
            }
            slowMoScript.enabled = true;
            xrayScript.enabled = false;
            invisibleScript.enabled = false;
            airBreakScript.enabled = false;
        }
        else
        {
            // Here, unlike PlayGame, a powerup that is not active has its duration zeroed, and the
            // other three else branches do the same for theirs.
            slowMoScript.slowDuration = 0f;
        }
        if (selectedPowerup == SelectedPowerup.INVISIBLE && PlayerPrefs.HasKey("InvisibleCount") && PlayerPrefs.GetInt("InvisibleCount") != 0)
        {
            if (PlayerPrefs.HasKey("InvisibleLevel") && PlayerPrefs.GetInt("InvisibleLevel") != 0)
            {
                invisibleScript.invisibleDuration = PlayerPrefs.GetInt("InvisibleLevel") * 5;
                invisibleScript.isUsed = false;

                invisibleScript.Reset();
            }
            else
            {
                invisibleScript.invisibleDuration = 0f;
                invisibleScript.isUsed = false;
            }
            slowMoScript.enabled = false;
            invisibleScript.enabled = true;
            airBreakScript.enabled = false;
            xrayScript.enabled = false;
        }
        else
        {
            invisibleScript.invisibleDuration = 0f;
        }
        if (selectedPowerup == SelectedPowerup.XRAY && PlayerPrefs.HasKey("XrayCount") && PlayerPrefs.GetInt("XrayCount") != 0)
        {
            if (PlayerPrefs.HasKey("XrayLevel") && PlayerPrefs.GetInt("XrayLevel") != 0)
            {
                xrayScript.duration = PlayerPrefs.GetInt("XrayLevel") * 5;
                xrayScript.isUsed = false;
                xrayScript.Reset();
            }
            else
            {
                xrayScript.duration = 0f;
                xrayScript.isUsed = false;
            }
            slowMoScript.enabled = false;
            invisibleScript.enabled = false;
            airBreakScript.enabled = false;
            xrayScript.enabled = true;
        }
        else
        {
            xrayScript.duration = 0f;
        }
        if (selectedPowerup == SelectedPowerup.AIR_BREAKS && PlayerPrefs.HasKey("AirBreaksCount") && PlayerPrefs.GetInt("AirBreaksCount") != 0)
        {
            if (PlayerPrefs.HasKey("AirBreaksLevel") && PlayerPrefs.GetInt("AirBreaksLevel") != 0)
            {
                airBreakScript.duration = PlayerPrefs.GetInt("AirBreaksLevel") * 5;
                airBreakScript.isUsed = false;
                airBreakScript.Reset();
            }
            else
            {
                airBreakScript.duration = 0f;
                airBreakScript.isUsed = false;
            }
            slowMoScript.enabled = false;
            invisibleScript.enabled = false;
            xrayScript.enabled = false;
            airBreakScript.enabled = true;
        }
        else
        {
            airBreakScript.duration = 0f;
        }
        if (selectedPowerup == SelectedPowerup.NONE)
        {
            slowMoScript.enabled = false;
            invisibleScript.enabled = false;
            xrayScript.enabled = false;
            airBreakScript.enabled = false;
        }
        // Shows the zeroed coin count and plays the pickup sound.
        UpdateCoins();
    }

    /// <summary>
    /// Shared reset used by LaunchMenu. It restarts the player, clears pause, road state, coin
    /// count and combo, restores the time scale and returns to the main road, without touching
    /// powerups or abilities.
    /// </summary>
    public void Reset()
    {
        player.Restart();

        paused = false;
        PauseStuff[0].SetActive(false);
        game.totalRoadsCreated = 0;
        roads[0].collided = false;
        roads[1].collided = false;
        roads[2].collided = false;
        roads[3].collided = false;
        roads[4].collided = false;
        roads[5].collided = false;
        roads[6].collided = false;
        roads[7].collided = false;
        roads[8].collided = false;


        coinsPickUp = 0;
        Time.timeScale = 1f;
        player.accelControll.UnBreak();
        combo = 0;
        bestCombThisRun = 0;
        Destroy(game.road_dynamic_1);
        Destroy(game.road_dynamic_2);
        Destroy(game.road_dynamic_3);
        game.Road_Main.SetActive(true);
        game.isMainRoad = true;
        DeadStuff[0].SetActive(false);
    }

    public void Dead()
    {
        // Called first, so the distance and combo labels are filled before the dead panel appears.
        CheckHighScore();
        GameStuff[1].SetActive(false);


        // The cast applies to player.distance before the division, so this is integer division.
        // For example, distance 1234.7 with coinDistance 10 gives 123, and 15 pickups make
        // coinTotal 138.
        coinTotal = (int)player.distance / coinDistance;



        coinTotal += coinsPickUp;
        player.accelControll.UnBreak();

        // The coin counter receives the coins earned and the previous saved total, and the saved
        // total grows by coinTotal, starting from 0 when nothing is saved. If CoinsTotalLabel is
        // null, only the stored total changes.
        if (PlayerPrefs.HasKey("coins"))
        {

            if (CoinsTotalLabel != null) { CoinsTotalLabel.GetComponent<CoinCounter>().m_iCoinToAdd = coinTotal; CoinsTotalLabel.GetComponent<CoinCounter>().m_iCoinTotal = PlayerPrefs.GetInt("coins"); }
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + coinTotal);
        }
        else
        {
            if (CoinsTotalLabel != null) { CoinsTotalLabel.GetComponent<CoinCounter>().m_iCoinToAdd = coinTotal; CoinsTotalLabel.GetComponent<CoinCounter>().m_iCoinTotal = 0; }
            PlayerPrefs.SetInt("coins", coinTotal);
        }

        // These branches read keys without the Level suffix. When such a key is missing or 0, the
        // duration set at run start is kept, and the selected powerup's script is left enabled.
        if (selectedPowerup == SelectedPowerup.SLOWMO)
        {
            slowMoScript.enabled = true;
            if (PlayerPrefs.HasKey("Slowmo") && PlayerPrefs.GetInt("Slowmo") != 0)
            {
                slowMoScript.slowDuration = PlayerPrefs.GetInt("Slowmo") * 5;
            }
            invisibleScript.enabled = false;
            xrayScript.enabled = false;
            airBreakScript.enabled = false;
        }
        if (selectedPowerup == SelectedPowerup.INVISIBLE)
        {
            slowMoScript.enabled = false;
            invisibleScript.enabled = true;
            xrayScript.enabled = false;
            airBreakScript.enabled = false;
            if (PlayerPrefs.HasKey("Invisible") && PlayerPrefs.GetInt("Invisible") != 0)
            {
                invisibleScript.invisibleDuration = PlayerPrefs.GetInt("Invisible") * 5;
            }
        }
        if (selectedPowerup == SelectedPowerup.XRAY)
        {
            if (PlayerPrefs.HasKey("Xray") && PlayerPrefs.GetInt("Xray") != 0)
            {
                xrayScript.duration = PlayerPrefs.GetInt("Xray") * 5;
            }
            slowMoScript.enabled = false;
            invisibleScript.enabled = false;
            xrayScript.enabled = true;
            airBreakScript.enabled = false;
        }
        if (selectedPowerup == SelectedPowerup.AIR_BREAKS)
        {
            if (PlayerPrefs.HasKey("AirBreaks") && PlayerPrefs.GetInt("AirBreaks") != 0)
            {
                airBreakScript.duration = PlayerPrefs.GetInt("AirBreaks") * 5;
            }
            slowMoScript.enabled = false;
            invisibleScript.enabled = false;
            xrayScript.enabled = false;
            airBreakScript.enabled = true;
        }
        // Writes all PlayerPrefs changes, including coins and the high score, to disk.
        PlayerPrefs.Save();
        AccelControll.HeadStartEffect.SetActive(false);
        DeadStuff[0].SetActive(true);
    }

    /// <summary>
    /// Clears the brakes, hides the revive menu and hands the rest to player.Revive.
    /// </summary>
    public void Revive()
    {
        player.accelControll.UnBreak();
        ReviveMenu.SetActive(false);

        player.Revive();
    }

    /// <summary>
    /// Raises and saves the high score when this run went further, then fills the game-over labels.
    /// F1 formatting shows one decimal, so 1234.56 shows as 1234.6.
    /// </summary>
    public void CheckHighScore()
    {
        if (player.distance > highScore)
        {

            highScore = player.distance;
            PlayerPrefs.SetFloat("Player High Score", highScore);
        }
        BestCombos.text = "Best Combo: " + bestCombo.ToString();
        Combos.text = "Combos: " + bestCombThisRun.ToString();

        HighScoreLabel.text = "Best Distance: " + highScore.ToString("F1");
        gameOverDistanceLbl.text = "Distance: " + player.distance.ToString("F1");
    }

    public void ChangeOrientationP()
    {
        Screen.orientation = ScreenOrientation.Portrait;

        Debug.Log(Screen.orientation + " : " + ScreenOrientation.Portrait);

        // The value read back from Screen.orientation is saved, and Start restores it on the next
        // launch.
        PlayerPrefs.SetInt("ScreenOrientation", (int)Screen.orientation);

        OPortraitBtnBg.SetActive(true);
        OLandscapeBtnBg.SetActive(false);
    }

    public void ChangeOrientationL()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;

        Debug.Log(Screen.orientation + " : " + ScreenOrientation.LandscapeLeft);
        PlayerPrefs.SetInt("ScreenOrientation", (int)Screen.orientation);
        OLandscapeBtnBg.SetActive(true);
        OPortraitBtnBg.SetActive(false);
    }
    public void totorialTouchOn()
    {
        tutorialTouch.SetActive(true);
    }
    public void totorialTouchOff()
    {
        tutorialTouch.SetActive(false);
        // Restores normal time without touching paused or the pause panel.
        Time.timeScale = 1;
    }

}
