/*
 * Plays the game scene as a separate process through SceneRun.Game and checks runs frame by frame:
 * start-up defaults, road spawning, steering, coins, combos, damage, crashes, revives, pause and
 * power-ups. Each test presets PlayerPrefs, sends commands to GameControll, the Player and other
 * objects, then reads positions, member values, labels and prefs dumps from the output. Power-up
 * and ability effects are enabled through the Powerup or Ability pref plus a charge count, and
 * most tests check that the charge is spent. Some tests run several shorter games to compare an
 * effect with its absence.
 */
using System.Linq;
using Xunit;
using static SceneRun;

/// <summary>The jobs of a run in the game scene, driven through the start's commands.</summary>
public class GameRunTests
{
    [Fact]
    public void MenuAtStartWritesLevelDefaultsRestoresTheSavedChoicesAndWaits()
    {
        // Without PlayGame the run stays in the menu for 600 frames, so the player stays inactive,
        // the camera holds its menu pose, and no coins or high score get written.
        string o = Game("show GameControll; show PortraitBtnBg; show JoystickBtnBg; frames 600; show Player; show Main Camera; show GameOverMenu; prefs",
            ("Powerup", 2), ("Ability", 1), ("Joystick", 1), ("ScreenOrientation", 1), ("SlowmoLevel", 3));
        Assert.Equal("XRAY", Last(o, "selectedPowerup"));
        Assert.Equal("COIN_VALUE", Last(o, "selectedAbility"));
        Assert.Equal("True", Last(o, "joystick"));
        Assert.Contains("PortraitBtnBg (active, parent inactive)", o);
        Assert.Contains("JoystickBtnBg (active, parent inactive)", o);
        Assert.Contains("Player (inactive) position (0.0, 303.8, 0.0)", o);
        Assert.Contains("Main Camera (active) position (0.0, 329.0, -135.0) rotation (24.0, 0.0, 0.0)", o);
        Assert.Contains("GameOverMenu (inactive)", o);
        Assert.Null(Last(o, "coins"));
        Assert.Null(Last(o, "Player High Score"));
        Assert.Equal("3", Last(o, "SlowmoLevel"));
        Assert.Equal("1", Last(o, "MagnetLevel"));
    }

    [Fact]
    public void RunFliesForwardAndSpawnsTheNextRoadFromThePool()
    {
        string o = Game("send GameControll PlayGame; frames 50; show; frames 250; show; show Road_1; show Player; show Game; "
            + "send Game cleanUpQueue; show Road_Main; show Game");
        string[] distance = Label(o, "DistanceLabel");
        // The distance label reads "Distance: x"; the second word is the number, which must be
        // positive after 50 frames and larger after 250 more.
        Assert.True(Number(distance[0].Split(' ')[1]) > 0);
        Assert.True(Number(distance[1].Split(' ')[1]) > Number(distance[0].Split(' ')[1]));
        Assert.Contains("Road_1 (active) position (0.0, 8.8, 5996.2)", o);
        Assert.Equal("30.8", Last(o, "NormallSpeed"));
        Assert.Equal("45.8", Last(o, "SonicSpeed"));
        Assert.Equal("Road_1", Values(o, "road_dynamic_1")[0]);
        Assert.Contains("Road_Main (inactive)", o);
        // One road has been created from the pool by then, and cleanUpQueue brings the count back
        // to 0 and deactivates Road_Main.
        Assert.Equal(new[] { "1", "0" }, Values(o, "totalRoadsCreated"));
    }

    [Fact]
    public void ArrowKeysSteerTiltAndBoost()
    {
        string o = Game("send GameControll PlayGame; frames 5; key left down; frames 10; show Player; key left up; key right down; frames 40; show Player; "
            + "key right up; key up down; frames 2; show Player; show BoostEffect; key up up; frames 2; show Player; show BoostEffect");
        // Each Player line gives two values, position x then rotation x, so even indexes are
        // positions and odd ones rotations.
        string[] rotations = Regex(o, @"Player \(active\) position \(([-\d.]+),.*rotation \(([-\d.]+)");
        Assert.True(Number(rotations[0]) < -5, "left moves to -x");
        // While left is held the player tilts by 20 to 40 degrees on x.
        Assert.InRange(Number(rotations[1]), 20, 40);
        Assert.True(Number(rotations[2]) > Number(rotations[0]) + 5, "right moves to +x");
        // Rotation x is printed between 0 and 360, so 310 to 330 is a tilt of 30 to 50 degrees the
        // other way while right is held.
        Assert.InRange(Number(rotations[3]), 310, 330);
        // Every second boost value after the first should read False while steering, True while up
        // is held and False after it is released.
        Assert.Equal(new[] { "False", "True", "False" }, Values(o, "boost").Where((v, i) => i % 2 == 1).Skip(1).ToArray());
        Assert.Contains("BoostEffect (active)", o);
        Assert.Contains("BoostEffect (inactive)", o);
    }

    /// <summary>
    /// Flattens the first two capture groups of every match into one array in match order.
    /// </summary>
    static string[] Regex(string o, string pattern) =>
        System.Text.RegularExpressions.Regex.Matches(o, pattern).SelectMany(m => new[] { m.Groups[1].Value, m.Groups[2].Value }).ToArray();
}

/// <summary>
/// Checks the coins picked up in a run, the coin-value and magnet abilities, combos, damage and the
/// game-over count-up.
/// </summary>
public class GameScoreTests
{
    [Fact]
    public void CoinsArePickedUpAndCountedWithCoinValue()
    {
        // The baseline: a plain run picks up 5 coins in 300 frames.
        Assert.Equal("Coins: 5", Label(Game("send GameControll PlayGame; frames 300; show"), "CoinsPickupLabel").Last());
        // Ability 1 with one CoinValue charge doubles the same 5 coins to 10 and spends the
        // charge.
        string o = Game("send GameControll PlayGame; frames 300; show; prefs", ("Ability", 1), ("CoinValueCount", 1));
        Assert.Equal("Coins: 10", Label(o, "CoinsPickupLabel").Last());
        Assert.Equal("0", Last(o, "CoinValueCount"));
        // With the charge spent, a restart or a new run with another ability counts each coin as 1 again.
        Assert.Equal("Coins: 5", Label(Game("send GameControll PlayGame; frames 1; send GameControll Restart; frames 300; show", ("Ability", 1), ("CoinValueCount", 1)), "CoinsPickupLabel").Last());
        // A long run spends the charge; selecting the magnet and playing again sets the coin value
        // back to 1.
        Assert.Equal("1", Last(Game("send GameControll PlayGame; frames 1100; send SelectMagnet OnClick; send GameControll PlayGame; show GameControll", ("Ability", 1), ("CoinValueCount", 1)), "coinsValue"));
    }

    [Fact]
    public void MagnetDrawsCoinsSidewaysToThePlayer()
    {
        // Moving the player to x 15 takes it out of the coins' lane, so only the magnet can pull
        // them in.
        const string offLane = "set Player Transform.position 15,303.8,0; frames 300; show";
        Assert.Equal("Coins: 0", Label(Game("send GameControll PlayGame; " + offLane), "CoinsPickupLabel").Last());
        Assert.Equal("Coins: 5", Label(Game("send GameControll PlayGame; " + offLane, ("Ability", 2), ("MagnetCount", 1)), "CoinsPickupLabel").Last());
        // With the charge spent, a restart or a new run has no magnet.
        Assert.Equal("Coins: 0", Label(Game("send GameControll PlayGame; frames 1; send GameControll Restart; " + offLane, ("Ability", 2), ("MagnetCount", 1)), "CoinsPickupLabel").Last());
        Assert.Equal("0", Last(Game("send GameControll PlayGame; frames 1100; send GameControll PlayGame; show GameControll", ("Ability", 2), ("MagnetCount", 1)), "magnetLevel"));
    }

    [Fact]
    public void NearMissesWhileBoostingMakeCombosWithBonusCoins()
    {
        string o = Game("send GameControll PlayGame; key up down; frames 150; show; prefs");
        int combo = int.Parse(Label(o, "ComboLabel").Last().Split('x')[1]);
        Assert.True(combo >= 2);
        // Expected bonus is 10 plus 10c+5 for each combo level c from 2; for a combo of 3 that is
        // 10+25+35=70, and the rest of the coins are the up to 5 ordinary pickups.
        int bonus = 10 + Enumerable.Range(2, combo - 1).Sum(c => 10 * c + 5);
        int coins = int.Parse(Label(o, "CoinsPickupLabel").Last().Split(' ')[1]);
        Assert.InRange(coins - bonus, 0, 5);
        Assert.Equal(combo.ToString(), Last(o, "bestCombo"));
    }

    [Fact]
    public void SideHitsDamageBounceAndCrashAtZeroHealth()
    {
        // Puts the player at x -24 against a building at the given z, shows the health bar and
        // player 20 frames later, then again after 100 more frames.
        const string hit = "set Player Transform.position -24,303.8,{0}; frames 20; show DamageBar; show Player; frames 100; show Player; ";
        string o = Game("send GameControll PlayGame; frames 50; " + string.Format(hit, 400) + string.Format(hit, 900) + string.Format(hit, 1400) + "show");
        // Hits at z 400, 900 and 1400 take the bar from 1 to 0.6, 0.2 and 0, 0.4 each, and the
        // third one crashes the run.
        Assert.Equal(new[] { "0.6", "0.2", "0" }, Values(o, "value"));
        Assert.Equal("True", Values(o, "Invinicible")[0]);
        Assert.True(Number(Values(o, "velocity")[0].Trim('(').Split(',')[0]) > 50, "bounced away from the building");
        Assert.EndsWith("layer 8", o.Split('\n').First(l => l.StartsWith("Player (")));
        Assert.StartsWith("Best Distance:", Label(o, "BestDistanceLabel").Last());

        // With the DecreaseDamage charge one hit takes only 0.25, leaving 0.75.
        string reduced = Game("send GameControll PlayGame; frames 50; " + string.Format(hit, 400), ("Ability", 3), ("DecreaseDamageCount", 1));
        Assert.Equal("0.75", Values(reduced, "value")[0]);
    }

    [Fact]
    public void CrashShowsGameOverSavesCoinsCountsThemUpAndReturnsToTheMenu()
    {
        // A run from 100 coins crashes and picks up 6; the output is shown at the crash, 60 frames
        // later, and after returning to the menu.
        string o = Game("send GameControll PlayGame; frames 500; show; prefs; frames 60; show; frames 500; show Menu; show GameOverMenu", ("coins", 100));
        Assert.Equal("Best Distance: 16.3", Label(o, "BestDistanceLabel")[0]);
        Assert.Equal("Distance: 16.3", Label(o, "GameOverDistanceLabel")[0]);
        Assert.Equal("106", Last(o, "coins"));
        int[] counted = Label(o, "CoinsTotalLabel").Select(int.Parse).ToArray();
        // The total is still counting up at the first show and reaches 106 by the second, with
        // nothing left to add.
        Assert.InRange(counted[0], 100, 105);
        Assert.Equal(106, counted[1]);
        Assert.Equal("0", Label(o, "CoinsToAddLabel")[1]);
        Assert.InRange(Number(Last(o, "Player High Score")), 16.2f, 16.4f);
        Assert.Contains("Menu (active)", o);
        Assert.Contains("GameOverMenu (inactive)", o);
    }
}

/// <summary>
/// Checks revives with their invincibility window, restart, and pause and resume.
/// </summary>
public class GameStateTests
{
    [Fact]
    public void ReviveTwiceAGameWithThreeSecondsOfInvincibilityThenRestart()
    {
        // Each step waits 500 frames for the crash, revives, then shows the player straight away
        // and again 150 frames later.
        const string crashAndRevive = "frames 500; send GameControll Revive; frames 1; show Player; prefs; frames 150; show Player; ";
        string o = Game("send GameControll PlayGame; " + crashAndRevive + "set Player Transform.position 0,303.8,0; " + crashAndRevive
            + "set Player Transform.position 0,303.8,0; frames 500; send GameControll Revive; frames 1; show Player; prefs; "
            + "send GameControll Restart; frames 1; show Player; show", ("ReviveCount", 5));
        // Five revives preset: two are used, and the third Revive in the same game leaves the
        // count at 3.
        Assert.Equal(new[] { "4", "3", "3" }, Values(o, "ReviveCount"));
        Assert.Equal(new[] { "True", "False", "True", "False", "False" }, Values(o, "Invinicible").Take(5).ToArray());
        Assert.Equal("2.98", Values(o, "InvincibleTimer")[0]);
        // Every second dead value is taken; the fifth one, after the third crash, is True because
        // no revive was left.
        Assert.Equal(new[] { "False", "False", "False", "False", "True" }, Values(o, "dead").Where((v, i) => i % 2 == 0).Take(5).ToArray());
        Assert.Equal("False", Values(o, "dead").Last());
        Assert.Equal("Distance: 0.0", Label(o, "DistanceLabel").Last());
    }

    [Fact]
    public void PauseStopsTheRunAndResumeGoesOn()
    {
        string o = Game("send GameControll PlayGame; frames 20; send GameControll PauseGame; frames 1; show Player; frames 30; show Player; show PauseMenu; "
            + "send GameControll Resume; frames 30; show Player; show PauseMenu");
        string[] at = System.Text.RegularExpressions.Regex.Matches(o, @"Player \(active\) position \(([^)]*)\)").Select(m => m.Groups[1].Value).ToArray();
        // The position must stay the same through 30 paused frames and change after Resume.
        Assert.Equal(at[0], at[1]);
        Assert.NotEqual(at[1], at[2]);
        Assert.Contains("PauseMenu (active)", o);
        Assert.Contains("PauseMenu (inactive)", o);
    }
}

/// <summary>
/// Checks each power-up from its key or button, and the head-start and catapult boosts.
/// </summary>
public class GamePowerupTests
{
    [Fact]
    public void EachPowerupRunsItsTimerFromSpaceOrItsButtonAndSpendsACharge()
    {
        string slow = Game("send GameControll PlayGame; frames 2; show; key space down; frames 50; show; show SlowmoRight; show Player; prefs; "
            + "frames 300; show SlowmoRight", ("Powerup", 0), ("SlowmoCount", 2));
        // The duration label goes from 5.0 to 4.0 seconds, so the fill around 0.8 is 4 out of 5.
        Assert.Equal(new[] { "5.0", "4.0" }, Label(slow, "SlowmoDuration"));
        Assert.InRange(Number(Values(slow, "fillAmount")[0]), 0.75f, 0.85f);
        Assert.Equal("True", Last(slow, "slow"));
        Assert.Equal("1", Last(slow, "SlowmoCount"));
        // After 300 more frames the slow-motion time has run out and its indicator is hidden.
        Assert.Contains("SlowmoRight (inactive)", slow);

        string invisible = Game("send GameControll PlayGame; frames 2; send InvisibleButton Activate; frames 10; show Player; show Model; show; prefs",
            ("Powerup", 1), ("InvisibleCount", 1));
        Assert.Contains("layer 8", invisible.Split('\n').First(l => l.StartsWith("Player (")));
        Assert.Equal("InvisibleMaterial", Last(invisible, "material"));
        Assert.Equal("0", Last(invisible, "InvisibleCount"));
        Assert.Equal("4.8", Label(invisible, "InvisibleDuration").Last());

        string xray = Game("send GameControll PlayGame; frames 2; key space down; frames 10; show Building; show Player; prefs; key space up; frames 2; show Building",
            ("Powerup", 2), ("XrayCount", 1));
        // While space is held the building turns transparent, and it returns to its own material
        // two frames after release.
        Assert.Equal(new[] { "TransparentMaterial", "BuildingMaterial" }, Values(xray, "material"));
        Assert.Equal("True", Values(xray, "xray")[0]);
        Assert.Equal("0", Last(xray, "XrayCount"));

        string air = Game("send GameControll PlayGame; frames 2; key space down; frames 10; show Player; show AirBreaksRight; prefs",
            ("Powerup", 3), ("AirBreaksCount", 1));
        Assert.Equal("True", Last(air, "airBreak"));
        Assert.Equal("15", Values(air, "speed")[0]);
        // Shown 10 frames after the air break starts, so the fill has dropped only a little below
        // 1.
        Assert.InRange(Number(Last(air, "fillAmount")), 0.9f, 0.99f);
        Assert.Equal("0", Last(air, "AirBreaksCount"));
    }

    [Fact]
    public void HeadStartBoostsThroughBuildingsToItsLevelAndTheCatapultLaunches()
    {
        string o = Game("send GameControll PlayGame; frames 2; show Player; show HeadStartEffect; prefs; frames 1300; show Player",
            ("Ability", 0), ("BoostCount", 1));
        // Every second boost value shows boost on at the start and off once the head start ends.
        Assert.Equal(new[] { "True", "False" }, Values(o, "boost").Where((v, i) => i % 2 == 0).ToArray());
        Assert.Contains("HeadStartEffect (active)", o);
        Assert.Equal("0", Last(o, "BoostCount"));
        Assert.True(Number(Values(o, "distance")[1]) >= 100, "flew through the buildings to distance 100");

        // Placing the player at x 70, z 950 puts it on the catapult pad, which launches a head
        // start at speed 55.
        string pad = Game("send GameControll PlayGame; frames 50; set Player Transform.position 70,303.8,950; frames 10; show Player");
        Assert.Equal("True", Last(pad, "catapault"));
        Assert.Equal("True", Last(pad, "headStart"));
        Assert.Equal("55", Values(pad, "speed")[0]);
    }
}
