// The add-ons scene, built in code with the values their demo scenes would hold: the joystick
// demos, the pool examples, the particle effects, the mesh baker example, the image effects and
// the camera and surface scripts.
using PathologicalGames;
using UnityEngine;
using UniversalMobileJoystick;
using static Scenes.Make;

namespace Scenes
{
    /// <summary>
    /// Builds a demo scene for several add-on packages entirely in code by calling five builders in
    /// turn: joysticks, object pools, particle effects, mesh baking, and cameras with image effects
    /// and surface scripts. Each builder creates named objects through the shared Make helpers,
    /// adds a package component and fills its fields with fixed values. Objects that spawners copy
    /// are passed to Engine.MakePrefab, and the spawners then hold a component (ParticleSystem or
    /// AudioSource) of that prefab object rather than the object itself. Pool names are plain
    /// strings, so a pool and the spawners that use it must carry the same text.
    /// </summary>
    public static class AddonsScene
    {
        /// <summary>
        /// The builders run in a fixed order, but each one only uses objects it makes itself, so
        /// none depends on another.
        /// </summary>
        public static void Build()
        {
            BuildJoysticks();
            BuildPools();
            BuildParticles();
            BuildBaker();
            BuildCameras();
        }

        static void BuildJoysticks()
        {
            // All three joysticks are created as children of this TouchManager object.
            GameObject touch = Obj("TouchManager");
            touch.AddComponent<TouchManager>();
            // Local helper: the object gets a "Joystick" suffix while MyName gets the bare name,
            // so "Static" yields an object called "StaticJoystick" whose MyName is "Static".
            Joystick Stick(string name, JoystickModes mode, float x, float y)
            {
                Joystick j = Obj(name + "Joystick", touch).AddComponent<Joystick>();
                j.MyName = name;
                j.JoystickMode = mode;
                j.OffsetX = x;
                j.OffsetY = y;
                return j;
            }
            // Offsets are stored as given: the static stick at (-30, -25), the dynamic one
            // mirrored at (30, -25), and the touchpad centred at (0, 25) with a touch zone 30
            // wide.
            Stick("Static", JoystickModes.Static, -30, -25);
            Stick("Dynamic", JoystickModes.Dynamic, 30, -25);
            Stick("Touchpad", JoystickModes.Touchpad, 0, 25).TouchZoneWidth = 30;

            MoveRotateDEMO demo = Obj("Demo", null, 0.1f, 0.9f).AddComponent<MoveRotateDEMO>();
            // These three strings are the same as the MyName values Stick set above, so renaming
            // one side means renaming the other.
            demo.StaticJoyName = "Static";
            demo.DynamicJoyName = "Dynamic";
            demo.TouchpadName = "Touchpad";
            // Two marker objects 6 apart on the x axis, at -3 and 3.
            demo.myTransform = Obj("Me", null, -3).transform;
            demo.youTransform = Obj("You", null, 3).transform;
            // One GUIText per stick, each on its own root object.
            demo.joyStaticInfo = Obj("StaticInfo").AddComponent<GUIText>();
            demo.joyDynamicInfo = Obj("DynamicInfo").AddComponent<GUIText>();
            demo.joyTouchpadInfo = Obj("TouchpadInfo").AddComponent<GUIText>();

            // Gets the same three stick names as the demo.
            API_Demo api = Obj("API").AddComponent<API_Demo>();
            api.StaticJoyName = "Static";
            api.DynamicJoyName = "Dynamic";
            api.TouchpadName = "Touchpad";
        }

        static void BuildPools()
        {
            // Sparkle and Burst are built alike: one-second, non-looping particles plus
            // OnSpawnedExample, then passed to Engine.MakePrefab.
            GameObject sparkle = Obj("Sparkle");
            Particles(sparkle, 1, false);
            sparkle.AddComponent<OnSpawnedExample>();
            Engine.MakePrefab(sparkle);
            GameObject burst = Obj("Burst");
            Particles(burst, 1, false);
            burst.AddComponent<OnSpawnedExample>();
            Engine.MakePrefab(burst);
            // Blip carries only an AudioSource, the component the audio spawner keeps as its
            // prefab.
            GameObject blip = Obj("Blip");
            blip.AddComponent<AudioSource>();
            Engine.MakePrefab(blip);

            // The pool named "Particles" here is the one that ps and wait refer to by string
            // below.
            Obj("ParticlesPool").AddComponent<SpawnPool>().poolName = "Particles";
            ReallySimpleParticleSpawner ps = Obj("ParticleSpawner").AddComponent<ReallySimpleParticleSpawner>();
            ps.poolName = "Particles";
            // The field holds the ParticleSystem component of the Sparkle object, not the object.
            ps.prefab = sparkle.GetComponent<ParticleSystem>();
            ps.spawnInterval = 1;

            Obj("DelegateExample").AddComponent<OnCreatedDelegateExample>();
            // The audio pool and its spawner share one object.
            GameObject audio = Obj("AudioSpawner");
            audio.AddComponent<SpawnPool>().poolName = "Audio";
            ReallySimpleAudioSpawner au = audio.AddComponent<ReallySimpleAudioSpawner>();
            au.prefab = blip.GetComponent<AudioSource>();
            au.spawnInterval = 2;

            // Spawns Burst every 0.25 seconds from the same "Particles" pool that ParticleSpawner
            // uses every second.
            ParticleWaitTest wait = Obj("WaitTest").AddComponent<ParticleWaitTest>();
            wait.particlesPoolName = "Particles";
            wait.particleSystemPrefab = burst.GetComponent<ParticleSystem>();
            wait.spawnInterval = 0.25f;
        }

        static void BuildParticles()
        {
            // Two half-second, non-looping effects with CFX_AutoDestructShuriken; setting
            // OnlyDeactivate on the second is the only difference between them.
            GameObject destruct = Obj("AutoDestruct");
            Particles(destruct, 0.5f, false);
            destruct.AddComponent<CFX_AutoDestructShuriken>();
            GameObject deactivate = Obj("AutoDeactivate");
            Particles(deactivate, 0.5f, false);
            deactivate.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;

            // Unlike the others this effect loops, and CFX3_AutoStopLoopedEffect gets an
            // effectDuration of 1, the same as the cycle length set by Particles.
            GameObject looped = Obj("LoopedEffect");
            Particles(looped, 1, true);
            looped.AddComponent<CFX3_AutoStopLoopedEffect>().effectDuration = 1;
            looped.AddComponent<CFX3_Demo_Translate>();

            // Parent and child each carry a looping particle system; the CFX_ShurikenThreadFix on
            // the parent starts disabled.
            GameObject fix = Obj("ThreadFix");
            Particles(fix, 1, true);
            Particles(Obj("ThreadFixChild", fix), 1, true);
            fix.AddComponent<CFX_ShurikenThreadFix>().enabled = false;

            // The camera object sits 10 along x from Center, which stays at the origin.
            CFX_Demo_RotateCamera rotate = Obj("RotateCamera", null, 10).AddComponent<CFX_Demo_RotateCamera>();
            rotate.rotationCenter = Obj("Center").transform;
            CFX_InspectorHelp help = Obj("Help").AddComponent<CFX_InspectorHelp>();
            help.Locked = true;
            help.Title = "Effect";
            help.HelpText = "Locked for editing";
        }

        static void BuildBaker()
        {
            GameObject target = Obj("Baker");
            MB3_MeshBaker baker = target.AddComponent<MB3_MeshBaker>();
            MB3_TextureBaker textures = target.AddComponent<MB3_TextureBaker>();
            // i runs over 1 and 2, giving Crate1 at x 2 and Crate2 at x 4, each with its own named
            // material, and both go into the texture baker's objsToMesh.
            for (int i = 1; i <= 2; i++)
            {
                GameObject crate = Obj("Crate" + i, null, 2 * i);
                crate.AddComponent<MeshRenderer>().material = Mat("CrateMaterial" + i);
                textures.objsToMesh.Add(crate);
            }
            // target is the object that holds both bakers.
            Obj("BakeExample").AddComponent<BakeTexturesAtRuntime>().target = target;
            Obj("Mover").AddComponent<MB_ExampleMover>().axis = 1;
        }

        static void BuildCameras()
        {
            // Ten units back on z; the MainCamera tag is what Camera.main looks up.
            GameObject main = Obj("Main Camera", null, 0, 0, -10);
            main.tag = "MainCamera";
            main.AddComponent<Camera>();
            // Several image effects are stacked on one camera, and each gets its shader by name
            // through Shader.Find, which returns null for a name it does not find.
            GrayscaleEffect gray = main.AddComponent<GrayscaleEffect>();
            gray.shader = Shader.Find("Hidden/Grayscale Effect");
            gray.textureRamp = Tex("GrayscaleRamp");
            gray.rampOffset = 0.1f;
            main.AddComponent<SepiaToneEffect>().shader = Shader.Find("Hidden/Sepiatone Effect");
            ColorCorrectionEffect color = main.AddComponent<ColorCorrectionEffect>();
            color.shader = Shader.Find("Hidden/Color Correction Effect");
            color.textureRamp = Tex("ColorRamp");
            main.AddComponent<TwirlEffect>().shader = Shader.Find("Hidden/Twirt Effect Shader");
            VortexEffect vortex = main.AddComponent<VortexEffect>();
            vortex.shader = Shader.Find("Hidden/Twist Effect");
            vortex.angle = 90;
            Obj("NoShaderCamera").AddComponent<GrayscaleEffect>();

            // LookXY keeps the default axes, while LookX and LookY each pin one mouse axis.
            Obj("LookXY").AddComponent<MouseLook>();
            Obj("LookX").AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseX;
            Obj("LookY").AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseY;
            Obj("FlyCamera").AddComponent<MoveCamera>();

            UIViewport viewport = Obj("ViewportCamera").AddComponent<UIViewport>();
            viewport.GetComponent<Camera>().orthographic = true;
            // The two corners at (-2, 1) and (2, -1) span a 4 by 2 rectangle centred on the
            // origin.
            viewport.topLeft = Obj("TopLeft", null, -2, 1).transform;
            viewport.bottomRight = Obj("BottomRight", null, 2, -1).transform;

            GameObject water = Obj("Water");
            water.AddComponent<MeshRenderer>().material = Mat("WaterMaterial");
            water.AddComponent<AnimatedUVs>();
            GameObject clouds = Obj("Clouds");
            clouds.AddComponent<MeshRenderer>().material = Mat("CloudsMaterial");
            TextureRoll roll = clouds.AddComponent<TextureRoll>();
            // The clouds scroll twice as fast along x (0.1) as along y (0.05).
            roll.xScrollSpeed = 0.1f;
            roll.yScrollSpeed = 0.05f;

            // Explosion is a one-second, non-looping prefab; the button holds its transform and
            // gets a position of (0, 1, 5) and an angle of 30.
            GameObject explosion = Obj("Explosion");
            Particles(explosion, 1, false);
            Engine.MakePrefab(explosion);
            Button button = Obj("FireButton").AddComponent<Button>();
            button.effectToPlay = explosion.transform;
            button.effectPos = new Vector3(0, 1, 5);
            button.effectAngle = 30;
            Obj("EngineLid").AddComponent<EngineLid>();
        }
    }
}
