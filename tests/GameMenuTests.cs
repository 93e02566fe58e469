/*
 * Drives the game scene's menus through SceneRun.Game with preset PlayerPrefs, then reads labels,
 * colours, textures, active states and prefs dumps from the output. The tests cover the upgrade
 * popup, buying revives, power-up and ability selection, settings, menu colliders, the on-screen
 * joystick and the debug reset flags. One test builds the scene in-process instead and captures
 * Console output, so it can call InputManager directly.
 */
using System.Linq;
using UnityEngine;
using UniversalMobileJoystick;
using Xunit;
using static SceneRun;

/// <summary>The menu screens of the game scene: shop, selection, settings, menus, joystick, prefs reset.</summary>
public class GameMenuTests
{
    [Fact]
    public void UpgradePopupShowsTheNextCostUpgradeSpendsRaisesAndTintsAndTheNextItemOpensAfterClosing()
    {
        // The run starts with 20000 coins; three upgrades leave 6000 and take MagnetLevel to 4.
        string o = Game("send Shop Toggle; send UpgradeMagnet OnClick; frames 1; show; show UpgradeTexture; send UpgradePopup Upgrade; frames 1; show; show Level2; show Level3; "
            + "send UpgradePopup Upgrade; send UpgradePopup Upgrade; frames 1; send UpgradePopup Toggle; send UpgradeMagnet OnClick; frames 1; show; prefs; "
            + "send UpgradePopup Toggle; send Shop Toggle; send UpgradeInvisible OnClick; frames 1; show; show UpgradeTexture; show Shop",
            ("coins", 20000));
        // Distinct keeps the order of first appearance: the cost before an upgrade, after one,
        // after the last level, then the Invisible item's cost.
        Assert.Equal(new[] { "2000", "4000", "N/A", "1500" }, Label(o, "CostLabel").Distinct().ToArray());
        Assert.Equal(new[] { "Draws coins in", "Flies through buildings" }, Label(o, "DescriptionLabel").Distinct().ToArray());
        Assert.Equal(new[] { "MagnetPicture", "InvisiblePicture" }, Values(o, "mainTexture"));
        // The first colour is skipped; the next two are Level2 and Level3 after one upgrade, the
        // bought level green and the next still gray.
        Assert.Equal(new[] { "RGBA(0.000, 1.000, 0.000, 1.000)", "RGBA(0.500, 0.500, 0.500, 1.000)" }, Values(o, "color").Skip(1).Take(2).ToArray());
        Assert.Equal("4", Last(o, "MagnetLevel"));
        Assert.Equal("6000", Last(o, "coins"));
        Assert.Equal("6000", Label(o, "CoinDisplay").Last());
        Assert.Contains("Shop (inactive)", o);
    }

    [Fact]
    public void RevivesAreBoughtAndShown()
    {
        // Two purchases from 1200 coins leave 200, so each revive costs 500 and the count goes
        // from 1 to 3.
        string o = Game("send Shop Toggle; send BuyRevives buyRevivess; send BuyRevives buyRevivess; frames 1; send ReviveCountDisplay OnEnable; show; prefs", ("coins", 1200), ("ReviveCount", 1));
        Assert.Equal("3", Last(o, "ReviveCount"));
        Assert.Equal("200", Last(o, "coins"));
        Assert.Equal("3", Label(o, "ReviveCountLabel").Last());
        Assert.Equal("3", Label(o, "ReviveCountDisplay").Last());
    }

    [Fact]
    public void SelectionStoresTheChoiceShowsItsChargesAndPictureOrTheUnavailablePopup()
    {
        string o = Game("send SupersDropdown Toggle; frames 1; show SupersDropdownBtn; send SelectXray OnClick; frames 2; show; show SelectedPowerupTexture; "
            + "send AbilitiesDropdown Toggle; frames 1; show SupersDropdown; show AbilitiesDropdown; mouse 700 50 down; frames 2; mouse 700 50 up; show AbilitiesDropdown; "
            + "send AbilitiesDropdown Toggle; send SelectMagnet OnClick; show GameControll; set Debug ClearPlayerPrefs.clear true; frames 1; "
            + "send SelectDecreaseDamage OnClick; send SelectNoPowerup OnClick; frames 1; show UnavailableAbilityPopup; show GameControll; prefs", ("XrayCount", 3), ("Ability", 1));
        Assert.Equal("RGBA(1.000, 0.920, 0.016, 1.000)", Values(o, "color")[0]);
        // The first SupersCount lines may be empty, so the first non-empty one is taken, which
        // should show the 3 preset Xray charges.
        Assert.Equal("3", Label(o, "SupersCount").First(t => t != ""));
        Assert.Equal("XrayPicture", Values(o, "mainTexture")[0]);
        Assert.Contains("SupersDropdown (inactive)", o);
        // Reads the state in parentheses from each AbilitiesDropdown line: open after the toggle,
        // closed after a click outside it at 700,50.
        Assert.Equal(new[] { "active", "inactive" }, o.Split('\n').Where(l => l.StartsWith("AbilitiesDropdown (")).Select(l => l.Split('(', ')')[1]).ToArray());
        Assert.Contains("UnavailableAbilityPopup (active)", o);
        // Both GameControll shows read MAGNET, so selecting the unavailable DecreaseDamage ability
        // after the prefs were cleared leaves the choice unchanged and only opens the popup.
        Assert.Equal(new[] { "MAGNET", "MAGNET" }, Values(o, "selectedAbility"));
        Assert.Equal("NONE", Last(o, "selectedPowerup"));
        Assert.Equal("-1", Last(o, "Powerup"));
    }

    [Fact]
    public void SettingsAreStoredAndTheSlidersRestored()
    {
        string o = Game("send GameControll OpenSettings; frames 1; send GameControll ChangeOrientationP; send GameControll ToggleJoystick; "
            + "set MusicSlider UISlider.value 0.3; set SensitivitySlider UISlider.value 0.1; show SettingsTween; prefs; "
            + "send GameControll ToggleTilt; send GameControll ChangeOrientationL; prefs");
        // The first and second prefs dumps, taken after the portrait and landscape choices.
        Assert.Equal(new[] { "1", "3" }, Values(o, "ScreenOrientation"));
        Assert.Equal(new[] { "1", "0" }, Values(o, "Joystick"));
        Assert.Equal("0.3", Last(o, "MusicVolume"));
        // The sensitivity slider was set to 0.1 but the stored value reads 0.26, and handling and
        // roll are derived along with it.
        Assert.Equal("0.26", Last(o, "Sensitivity"));
        Assert.Equal("58.5", Last(o, "handling"));
        Assert.Equal("7.8", Last(o, "roll"));
        Assert.Equal("True", Last(o, "resetIfDisabled"));

        // A fresh run with these prefs checks that opening settings puts both stored values back
        // on the sliders.
        string again = Game("send GameControll OpenSettings; frames 1; show MusicSlider; show SensitivitySlider", ("MusicVolume", 0.3f), ("Sensitivity", 0.4f));
        Assert.Equal(new[] { "0.3", "0.4" }, Values(again, "value"));
    }

    [Fact]
    public void MenusOpenAndCloseWithTheButtonCollidersAndQuitEndsTheRun()
    {
        string o = Game("send GameControll infoMenuShow; frames 1; show UpgradeBtn; show InfoLine2; send GameControll infoMenuOff; send GameControll HTPMenuOn; "
            + "show HowToPlay; show SupersDropdownBtn; send GameControll HTPMenuOff; send GameControll totorialTouchOn; show TutorialTouch; "
            + "send GameControll totorialTouchOff; show TutorialTouch; show AbilitiesDropdownBtn; key escape down; frames 1; show ExitMenu; "
            + "send GameControll ExitMenuclose; show ExitMenu; send GameControll Quit_; show ExitMenu");
        // The three colliders are UpgradeBtn, SupersDropdownBtn and AbilitiesDropdownBtn: the
        // first two are off while the info and how-to-play menus are open, and the last is on
        // again once the tutorial is closed.
        Assert.Equal(new[] { "False", "False", "True" },
            System.Text.RegularExpressions.Regex.Matches(o, @"BoxCollider: size=[^\n]*enabled=(\w+)").Select(m => m.Groups[1].Value).ToArray());
        Assert.Contains("InfoLine2 (active) position (0.0, -90.0, 0.0)", o);
        Assert.Contains("HowToPlay (active)", o);
        Assert.Contains("TutorialTouch (active)", o);
        Assert.Contains("TutorialTouch (inactive)", o);
        Assert.Equal(2, o.Split('\n').Count(l => l.StartsWith("ExitMenu (")));
        Assert.Contains("ExitMenu (active)", o);
        Assert.Contains("ExitMenu (inactive)", o);
    }

    [Fact]
    public void OnScreenJoystickFollowsTheMouseOnlyWhenTheSettingIsOnAndResetsOnRevive()
    {
        // Drags 32 pixels right and 32 up from the press point after starting a run.
        const string drag = "send GameControll PlayGame; frames 2; mouse 160 120 down; frames 1; mouse 192 88 move; frames 1; show Joystick; ";
        string o = Game("send GameControll ToggleJoystick; " + drag + "mouse 192 88 up; frames 1; show Joystick; mouse 160 120 down; frames 1; mouse 80 120 move; frames 1; "
            + "show Joystick; frames 500; send GameControll Revive; show Joystick", ("ReviveCount", 1));
        // A 32-pixel drag reads 0.5 on each axis, release reads 0, an 80-pixel drag left is capped
        // at -1, and Revive sets the stick back to 0.
        Assert.Equal(new[] { "0.5", "0", "-1", "0" }, Values(o, "Horizontal"));
        Assert.Equal(new[] { "-0.5", "0", "0", "0" }, Values(o, "Vertical"));
        // Without ToggleJoystick the same drag leaves the stick at 0.
        Assert.Equal(new[] { "0" }, Values(Game(drag), "Horizontal"));
    }

    [Fact]
    public void InputManagerWarnsOfAnUnknownJoystickOrAxisNameAndReadsZero()
    {
        Engine.BeginScene();
        Scenes.GameScene.Build();
        Engine.EndScene();
        Engine.Find("GameControll").GetComponent<GameControll>().ToggleJoystick();
        Engine.Find("GameControll").GetComponent<GameControll>().PlayGame();
        Engine.Frame();
        var output = new System.IO.StringWriter();
        // Console output is captured here so the warnings can be compared, then pointed back at
        // standard output so later output is not lost.
        System.Console.SetOut(output);
        Assert.Equal(0, InputManager.GetAxis("Right", "Horizontal"));
        Assert.Equal(0, InputManager.GetAxis("Joystick", "horizontal"));
        System.Console.SetOut(new System.IO.StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
        // Carriage returns are stripped so the expected text matches on any line-ending
        // convention.
        Assert.Equal("Warning: Joystick name: Right not found!\nWarning: Axis name: horizontal not found!\n", output.ToString().Replace("\r", ""));
    }

    [Fact]
    public void DebugFlagsResetThePrefsOnTheNextFrameAndClearThemselves()
    {
        // Each flag is set before a frame, then Debug and the prefs are shown to see the reset and
        // the flag cleared.
        string o = Game("set Debug ClearPlayerPrefs.resetRevives true; set Debug ClearPlayerPrefs.resetCoins true; frames 1; show Debug; prefs; "
            + "set Debug ClearPlayerPrefs.clear true; frames 1; show Debug; prefs", ("SlowmoCount", 4), ("MusicVolume", 0.5f));
        Assert.Equal(new[] { "False", "False" }, Values(o, "resetRevives"));
        Assert.Equal(new[] { "2" }, Values(o, "ReviveCount"));
        // resetCoins sets 10000 coins; clear wipes the prefs and the later dump reads 1000 coins,
        // with SlowmoCount and MusicVolume listed only in the first dump.
        Assert.Equal(new[] { "10000", "1000" }, Values(o, "coins"));
        Assert.Single(Values(o, "SlowmoCount"));
        Assert.Single(Values(o, "MusicVolume"));
        Assert.Equal("False", Last(o, "clear"));
    }
}
