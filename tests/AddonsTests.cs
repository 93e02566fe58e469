/*
 * Runs the addons scene as a separate process through SceneRun, feeds it mouse, key, gui, send and
 * set commands, and checks the printed output of each add-on script. Each test sends one command
 * string and asserts on the lines that its show commands produce. The pool test also builds the
 * same scene in-process through Engine to read AudioSource fields that the output does not print.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static SceneRun;

/// <summary>The add-on scripts' jobs in the addons scene, driven through the start's commands.</summary>
public class AddonsTests
{
    /// <summary>
    /// Every addons run starts with two frames so the scene's start-up work is done before the
    /// test's own commands; Run turns each "; " into a newline.
    /// </summary>
    static string Addons(string commands) => Run("addons", "frames 2; " + commands);

    /// <summary>
    /// Collects six numbers from each active line of the object, three for position and three for
    /// rotation, in output order. Index 3 is the first show's rotation x, and indexes 6 to 8 are
    /// the second show's position.
    /// </summary>
    static float[] At(string o, string name) =>
        System.Text.RegularExpressions.Regex.Matches(o, name + @" \(active\) position \(([-\d.]+), ([-\d.]+), ([-\d.]+)\) rotation \(([-\d.]+), ([-\d.]+), ([-\d.]+)")
            .SelectMany(m => m.Groups.Values.Skip(1).Select(g => Number(g.Value))).ToArray();

    [Fact]
    public void MoveRotateDemoFollowsItsDynamicAndTouchpadSticks()
    {
        string o = Addons("mouse 600 100 down; frames 1; mouse 600 140 move; frames 1; show DynamicInfo; show Me; mouse 600 140 up; frames 1; "
            + "mouse 400 350 down; frames 1; mouse 402 350 move; frames 1; show TouchpadInfo; mouse 420 350 move; frames 1; mouse 440 350 move; frames 1; mouse 460 350 move; frames 1; show You; mouse 460 350 up");
        // The first text value comes from show DynamicInfo and the second from show TouchpadInfo,
        // in the order they were shown.
        Assert.Contains("Vertical: 0.62", Values(o, "text")[0]);
        Assert.Contains("Horizontal : 0.25", Values(o, "text")[1]);
        float[] me = At(o, "Me"), you = At(o, "You");
        // Precision 1 compares after rounding to one decimal, so Me's x rotation must read 90.0.
        Assert.Equal(90, me[3], 1);
        Assert.True(you[0] > 3, "the touchpad moves You to +x");
    }

    [Fact]
    public void ApiDemoWindowSetsTheJoysticksAndTogglesTheTouchManager()
    {
        string o = Addons("gui Switch API Window; frames 1; gui Offset X -20; frames 1; mouse 240 120 down; frames 1; mouse 272 120 move; frames 1; "
            + "show StaticInfo; mouse 272 120 up; frames 1; gui Touchpad; frames 1; show; gui Switch Touch Zones; frames 1; show DynamicJoystick; show TouchpadJoystick; "
            + "gui Enable/Disable Touch Manager; frames 1; show TouchManager; show StaticJoystick");
        Assert.StartsWith("\"Static: \\nHorizontal: 0.50", Values(o, "text")[0]);
        Assert.Contains("gui: Toolbar [Static|Dynamic|Touchpad] = Touchpad", o);
        Assert.Contains("gui: Label \"TouchZone Width\"", o);
        // Only the output after the toolbar switched to Touchpad is searched, so the Border Size
        // label must be gone from that tab.
        Assert.DoesNotContain("gui: Label \"Border Size\"", o.Substring(o.IndexOf("= Touchpad")));
        Assert.Equal(new[] { "True", "True" }, Values(o, "ShowTouchZone").Take(2).ToArray());
        Assert.Contains("TouchManager: enabled=False", o);
    }

    [Fact]
    public void PoolExamplesSpawnWaitDespawnAndRunTheCreatedDelegate()
    {
        string o = Addons("frames 300; show AudioSpawner");
        Assert.StartsWith("Delegate ran for pool Audio", o);
        // Sparkle spawns are counted line by line; the range of 6 to 7 allows for one spawn
        // falling on either side of the 300th frame.
        int sparkles = o.Split('\n').Count(l => l.StartsWith("OnSpawnedExample | OnSpawned running for 'Sparkle(Clone)' in pool 'Particles'"));
        Assert.InRange(sparkles, 6, 7);
        Assert.Contains("OnSpawnedExample | OnSpawned running for 'Burst(Clone)' in pool 'Particles'.", o);
        Assert.Contains("OnSpawnedExample | OnDespawned unning for 'Burst(Clone)' in pool 'Particles'.", o);

        // Builds and steps the same scene in this process for the same 300 frames, because pitch
        // and isPlaying are read straight from the AudioSource components.
        Engine.BeginScene();
        Scenes.AddonsScene.Build();
        Engine.EndScene();
        for (int i = 0; i < 300; i++) Engine.Frame();
        AudioSource[] blips = Engine.AllObjects().Where(g => g.name == "Blip(Clone)").Select(g => g.GetComponent<AudioSource>()).ToArray();
        Assert.True(blips.Length >= 3);
        Assert.All(blips, b => Assert.InRange(b.pitch, 0.7f, 1.4f));
        Assert.True(blips.Select(b => b.pitch).Distinct().Count() > 1, "each spawn is pitched anew");
        Assert.All(blips, b => Assert.True(b.isPlaying));
    }

    [Fact]
    public void ParticleEffectsDestructStopRestartRotateAndUnlock()
    {
        string o = Addons("frames 60; show AutoDestruct; show AutoDeactivate; show LoopedEffect; set ThreadFix CFX_ShurikenThreadFix.enabled true; "
            + "show ThreadFixChild; frames 1; show ThreadFixChild; show RotateCamera; frames 50; show RotateCamera; send Help Unlock; show Help");
        Assert.Contains("error: no object named AutoDestruct", o);
        Assert.Contains("AutoDeactivate (inactive)", o);
        // The line right after the LoopedEffect header holds its component values, which must show
        // the effect stopped.
        Assert.Contains("isPlaying=False", o.Split('\n').SkipWhile(l => !l.StartsWith("LoopedEffect")).ElementAt(1));
        Assert.Contains("  CFX3_Demo_Translate: enabled=False", o);
        // The last two enableEmission values come from the two ThreadFixChild shows, before and
        // after one frame with the thread fix enabled.
        Assert.Equal(new[] { "False", "True" }, Values(o, "enableEmission").Skip(Values(o, "enableEmission").Length - 2).ToArray());
        float[] rot = At(o, "RotateCamera");
        // rot[6] and rot[8] are RotateCamera's x and z after 50 more frames; their distance from
        // the y axis stays near 10 while z differs from the first reading at rot[2], so the camera
        // has circled.
        Assert.InRange(System.MathF.Sqrt(rot[6] * rot[6] + rot[8] * rot[8]), 9.9f, 10.1f);
        Assert.NotEqual(rot[8], rot[2]);
        Assert.Equal("False", Last(o, "Locked"));
    }

    [Fact]
    public void MeshBakerCombinesItsObjectsAndTheMoverSwings()
    {
        string o = Addons("gui Combine textures & build combined mesh; frames 1; show; show Crate1; frames 20; show Mover");
        Assert.Contains("MeshRenderer: enabled=False", o);
        Assert.Contains("gui: Label \"Time to bake textures:", o);
        float[] mover = At(o, "Mover");
        // The expected height 5·sin(0.02·23) counts the 23 frames run so far: 2 from Addons, 1
        // after the gui command, then 20.
        Assert.Equal(5 * System.MathF.Sin(0.02f * 23), mover[1], 1);
    }

    [Fact]
    public void ImageEffectsPassTheirValuesThroughBlitOrSwitchOffWithoutAShader()
    {
        string o = Addons("show Main Camera; show NoShaderCamera");
        string blits = Values(o, "lastBlits")[0];
        Assert.Contains("GrayscaleEffect: Hidden/Grayscale Effect {_RampOffset=0.1, _RampTex=GrayscaleRamp}", blits);
        Assert.Contains("SepiaToneEffect: Hidden/Sepiatone Effect {}", blits);
        Assert.Contains("ColorCorrectionEffect: Hidden/Color Correction Effect {_RampTex=ColorRamp}", blits);
        Assert.Contains("TwirlEffect: Hidden/Twirt Effect Shader {_Angle=50, _Center=(0.5, 0.5, 0.0), _Radius=(0.3, 0.3, 0.0)}", blits);
        Assert.Contains("VortexEffect: Hidden/Twist Effect {_Angle=90, _Center=(0.5, 0.5, 0.0), _Radius=(0.4, 0.4, 0.0)}", blits);
        Assert.Contains("GrayscaleEffect: enabled=False", o);
    }

    [Fact]
    public void CameraAndSurfaceScriptsFollowMouseKeysAndTime()
    {
        string o = Addons("mouse 0 0 move; frames 1; mouse 100 500 move; frames 1; show LookXY; show LookX; show LookY; key right down; key up down; "
            + "mouse 100 500 down; frames 50; show FlyCamera; show ViewportCamera; show Water; show Clouds; show EngineLid; send FireButton OnMouseDown; "
            + "frames 19; show Explosion(Clone); frames 2; show Explosion(Clone)");
        float[] xy = At(o, "LookXY"), x = At(o, "LookX"), y = At(o, "LookY");
        // Indexes 3 and 4 are rotation x and y; LookX leaves y at 0 and LookY leaves x at 0.
        Assert.Equal(new float[] { 300, 150 }, new[] { xy[3], xy[4] });
        Assert.Equal(new float[] { 0, 150 }, new[] { x[3], x[4] });
        Assert.Equal(new float[] { 300, 0 }, new[] { y[3], y[4] });
        Assert.Equal(new float[] { -3, 3, 3 }, At(o, "FlyCamera").Take(3).ToArray());
        Assert.Equal("(x:0.396, y:0.413, width:0.208, height:0.173)", Values(o, "rect")[0]);
        Assert.Contains("WaterMaterial {_MainTex_Offset=(0.00, 0.22)}", o);
        Assert.Contains("CloudsMaterial {_MainTex_Offset=(0.11, 0.05)}", o);
        // At 19 frames after the click the explosion does not exist yet, and two frames later it
        // does.
        Assert.Contains("error: no object named Explosion(Clone)", o);
        Assert.Contains("Explosion(Clone) (active) position (0.0, 1.0, 5.0) rotation (30.0, 0.0, 0.0)", o);
    }
}
