// The game scene, built in code with the values a scene would hold: the player, the roads and
// their pool prefabs, the menus and labels, and the power-up controllers.
using System.Collections.Generic;
using UnityEngine;
using UniversalMobileJoystick;
using static Scenes.Make;

namespace Scenes
{
    public static partial class GameScene
    {
        /// <summary>
        /// Builds the game scene in three stages from Build, player, then UI, then roads, each
        /// reading what the earlier stages stored. The static gc, buildingMat, transparentMat and
        /// coinParticle are set at the top of Build and read by the later builders, including the
        /// menu code in the other part of this class, so no builder may run before Build has set
        /// them. Wiring goes both ways: the GameControll collects references to the player, UI,
        /// power-up controllers and road creators, while those components get gc back. The layer
        /// numbers decide what collides: layer 8 ignores layer 9, and layer 5 ignores layers 0 and
        /// 8.
        /// </summary>
        public const int UILayer = 5, NoCollisionLayer = 8, BuildingLayer = 9;
        /// <summary>
        /// Length of each of the eight pooled roads; Road_Main uses 6000 instead.
        /// </summary>
        const float RoadLength = 3461.245f;

        static GameControll gc;
        static Material buildingMat, transparentMat;
        static GameObject coinParticle;

        public static void Build()
        {
            // A player moved to layer 8, its noCollisionLayer, passes through buildings, which are
            // on layer 9.
            Physics.IgnoreLayerCollision(NoCollisionLayer, BuildingLayer);
            // UI objects on layer 5 ignore layer 0, the player's defaultLayer, and layer 8.
            Physics.IgnoreLayerCollision(UILayer, 0);
            Physics.IgnoreLayerCollision(UILayer, NoCollisionLayer);
            buildingMat = Mat("BuildingMaterial");
            transparentMat = Mat("TransparentMaterial");

            gc = Obj("GameControll").AddComponent<GameControll>();
            gc.coinDistance = 10;
            gc.coinsValue = 1;
            gc.magnetSpeed = 3;
            gc.magnetDistance = 200;
            gc.cityMaxHealth = 100;
            gc.cityCurrentHealth = 100;
            gc.cityPlayerDamage = 40;
            gc.cityPlayerReducedDamage = 25;
            gc.comboValue = 10;
            gc.comboDuration = 3;

            // With the player at y 303.8, the camera at y 329, z -135 is 25.2 above and 135 behind
            // it.
            GameObject cam = Obj("Main Camera", null, 0, 329, -135);
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            gc.camTrans = cam.transform;

            // A single half-second, non-looping particle prefab with CFX_AutoDestructShuriken,
            // shared by every coin on every road.
            coinParticle = Obj("CoinParticle");
            Particles(coinParticle, 0.5f, false);
            coinParticle.AddComponent<CFX_AutoDestructShuriken>();
            Engine.MakePrefab(coinParticle);

            // The order matters: BuildUI reads player.accelControll and other fields set in
            // BuildPlayer, and BuildRoads reads player.accelControll, the player object and
            // coinParticle.
            Player player = BuildPlayer(cam.transform);
            BuildUI(player);
            BuildRoads(player);
        }

        static Player BuildPlayer(Transform cam)
        {
            // GameStuff[0]: hidden at the menu, first shown (Awake, OnEnable, Start) by PlayGame.
            GameObject p = Obj("Player", null, 0, 303.8f, 0, active: false);
            Rigidbody rb = p.AddComponent<Rigidbody>();
            rb.mass = 0.3f;
            rb.drag = 2f;
            // Freezing rotation and y position keeps the body upright at its start height of
            // 303.8, so physics moves it only on x and z.
            rb.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY;
            // A solid 6 by 6 by 10 box; the side triggers and NearMiss below are sized against its
            // 6-unit width.
            Box(p, 6, 6, 10);
            Player player = p.AddComponent<Player>();
            AccelerometerControl accel = p.AddComponent<AccelerometerControl>();

            GameObject model = Obj("Model", p);
            SkinnedMeshRenderer mesh = model.AddComponent<SkinnedMeshRenderer>();
            // The chained assignment gives the mesh and defaultMaterial the same Material object.
            player.defaultMaterial = mesh.material = Mat("PlayerMaterial");
            player.ReviveMaterial = Mat("ReviveMaterial");
            player.InvisibleMaterial = Mat("InvisibleMaterial");
            // One Animator shared by player and accel.
            player.zMan = accel.zMan = model.AddComponent<Animator>();

            // Each sound is a child with playOnAwake off, so none plays when the player object is
            // first activated.
            AudioSource Sound(string name)
            {
                AudioSource sound = Obj(name, p).AddComponent<AudioSource>();
                sound.playOnAwake = false;
                return sound;
            }
            player.crashSound = Sound("CrashSound");
            player.pickup = Sound("PickupSound");
            player.sonic = Sound("SonicSound");
            player.fly = Sound("FlySound");
            player.swoosh = Sound("SwooshSound");

            // Effects start inactive and loop one-second particles; HeadStartEffect is the same
            // object for accel and player.
            GameObject Effect(string name) { GameObject e = Obj(name, p, active: false); Particles(e, 1, true); return e; }
            accel.boostEffect = Effect("BoostEffect");
            accel.HeadStartEffect = player.headStartEffect = Effect("HeadStartEffect");
            player.hitParticle = Obj("HitParticle", p, active: false);
            Particles(player.hitParticle, 0.5f, false);
            // Unlike the looped effects, the hit particle is half a second, non-looping, and has
            // OnlyDeactivate set.
            player.hitParticle.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;

            player.accelControll = accel;
            player.gameControll = gc;
            // Layers 0 and 8 are the two that IgnoreLayerCollision in Build refers to.
            player.defaultLayer = 0;
            player.noCollisionLayer = NoCollisionLayer;
            player.boostSlowDistance = 20;
            player.ReviveFlashTick = 0.2f;
            player.BoostFlashTick = 0.15f;

            accel.gameControll = gc;
            // player and spaceshipTransform both point at the player's own transform.
            accel.player = accel.spaceshipTransform = p.transform;
            accel.playerR = rb;
            accel.player1 = player;
            accel.spaceshipCameraTransform = cam;

            NearMiss nearMiss = Obj("NearMiss", p).AddComponent<NearMiss>();
            // The 70-wide NearMiss trigger reaches 35 on each side, far past the 6-wide body.
            Box(nearMiss.gameObject, 70, 6, 10, true);
            nearMiss.gameControll = gc;
            nearMiss.player2 = accel;
            nearMiss.cooldown = 0.5f;

            PlayerSideCollider Side(string name, float x, bool left)
            {
                PlayerSideCollider side = Obj(name, p, x).AddComponent<PlayerSideCollider>();
                // Each side trigger is 7 wide, so at x -6.5 it spans -10 to -3 and at 6.5 it spans
                // 3 to 10, starting right at the body's edge of 3.
                Box(side.gameObject, 7, 6, 10, true);
                side.gameControll = gc;
                side.nearMiss = nearMiss;
                side.damageCooldown = 2;
                side.bounceForce = 100;
                side.leftCollider = left;
                return side;
            }
            // A hit on the right bounces the player to the left, and the other way round.
            PlayerSideCollider l = Side("LeftSideCollider", -6.5f, false), r = Side("RightSideCollider", 6.5f, true);
            // Each side holds the other.
            l.otherCollider = r;
            r.otherCollider = l;

            gc.player = player;
            gc.AccelControll = accel;
            return player;
        }

        static void BuildUI(Player player)
        {
            GameObject ui = Obj("UI Root");
            // Set before any child is made, because Obj copies the parent's layer at creation;
            // every UI object built below lands on layer 5.
            ui.layer = UILayer;

            GameObject menu = Obj("Menu", ui);
            gc.MenuStuff = new[] { menu };
            gc.upgradeBtn = Obj("UpgradeBtn", menu);
            gc.supersDropdownBtn = Obj("SupersDropdownBtn", menu);
            gc.abilitiesDropDownBtn = Obj("AbilitiesDropdownBtn", menu);
            // Each menu button gets a 120 by 40 box, one deep.
            foreach (GameObject b in new[] { gc.upgradeBtn, gc.supersDropdownBtn, gc.abilitiesDropDownBtn }) Box(b, 120, 40, 1);
            gc.HTP = Obj("HowToPlay", menu);
            gc.InfoMenu = Obj("InfoMenu", menu);
            gc.ExitMenu = Obj("ExitMenu", ui);
            gc.tutorialTouch = Obj("TutorialTouch", menu, active: false);
            gc.tutorialTilt = Obj("TutorialTilt", menu, active: false);

            // Settings starts inactive, and its children with it.
            GameObject settings = gc.SettingsMenu = Obj("Settings", menu, active: false);
            gc.OPortraitBtnBg = Obj("PortraitBtnBg", settings);
            gc.OLandscapeBtnBg = Obj("LandscapeBtnBg", settings);
            gc.STiltBtnBg = Obj("TiltBtnBg", settings);
            gc.SJoyStickBtnBg = Obj("JoystickBtnBg", settings);
            RemeberVolume Volume(string name, string key)
            {
                RemeberVolume v = Obj(name, settings).AddComponent<RemeberVolume>();
                v.slider = v.gameObject.AddComponent<UISlider>();
                // The slider names RemeberVal as a string, so a rename of that method must be
                // matched here; SaveKey gives each slider its own key.
                v.slider.onChange.Add(new EventDelegate(v, "RemeberVal"));
                v.SaveKey = key;
                return v;
            }
            gc.music = Volume("MusicSlider", "MusicVolume");
            gc.SFX = Volume("SFXSlider", "SFXvolume");
            GameObject sensitivity = Obj("SensitivitySlider", settings);
            UISlider slider = player.accelControll.sensitivitySlider = sensitivity.AddComponent<UISlider>();
            remberSensitivity remember = sensitivity.AddComponent<remberSensitivity>();
            remember.slider = slider;
            slider.onChange.Add(new EventDelegate(remember, "UpdateValue"));
            // One slider feeds two delegates added in this order, remberSensitivity.UpdateValue
            // first and then accelControll.updateSensitivity, both named by string.
            slider.onChange.Add(new EventDelegate(player.accelControll, "updateSensitivity"));

            GameObject gameUI = Obj("GameUI", ui);
            GameObject hud = Obj("HUD", gameUI);
            player.distanceLabel = Label("DistanceLabel", hud, "Distance: 0.0");
            gc.CoinsPicupLabel = Label("CoinsPickupLabel", hud, "Coins: 0");
            gc.ComboLabel = Label("ComboLabel", hud, "Combo: 0");
            gc.damageBar = Obj("DamageBar", hud).AddComponent<UIProgressBar>();
            GameObject buttons = Obj("GameButtons", gameUI);
            Obj("PauseButton", buttons);
            player.boostButton = Obj("BoostButton", buttons);
            // The player object comes first, since BuildPlayer's comment relies on it being
            // GameStuff[0].
            gc.GameStuff = new[] { player.gameObject, gameUI };
            gc.PauseStuff = new[] { Obj("PauseMenu", ui) };

            GameObject dead = Obj("GameOverMenu", ui);
            gc.DeadStuff = new[] { dead };
            gc.HighScoreLabel = Label("BestDistanceLabel", dead);
            gc.gameOverDistanceLbl = Label("GameOverDistanceLabel", dead);
            gc.Combos = Label("CombosLabel", dead);
            gc.BestCombos = Label("BestCombosLabel", dead);
            gc.CoinsTotalLabel = Label("CoinsTotalLabel", dead);
            // CoinCounter rides on the total label and gets a second label for the coins to add, a
            // tick of 0.02 and a delay of 1.
            CoinCounter counter = gc.CoinsTotalLabel.gameObject.AddComponent<CoinCounter>();
            counter.m_kCoinsToAdd = Label("CoinsToAddLabel", dead);
            counter.m_fMinusTick = 0.02f;
            counter.m_fDelay = 1f;
            MenuTimer timer = dead.AddComponent<MenuTimer>();
            // The timer gets a length of 10 and the main menu as the object to activate.
            timer.m_fLength = 10;
            timer.m_oMenuToActivate = menu;
            timer.m_kGameControl = gc;
            timer.label = Label("MenuTimerLabel", dead);
            gc.ReviveMenu = Obj("ReviveMenu", dead);

            // Starts inactive; joyToggle holds it as Child.
            GameObject touch = Obj("TouchManager", ui, active: false);
            touch.AddComponent<TouchManager>();
            Obj("Joystick", touch).AddComponent<Joystick>().MyName = "Joystick";
            gc.joyToggle = Obj("JoystickToggle", ui).AddComponent<joystickToggle>();
            gc.joyToggle.gameControll = gc;
            gc.joyToggle.Child = touch;

            GameObject powerups = Obj("Powerups", ui);
            // Local generic helper: a button under Powerups with left and right sprites and an
            // empty duration label, all inactive, plus the controller component added in a
            // disabled state.
            T Controller<T>(string name, out GameObject left, out GameObject right, out UILabel duration) where T : MonoBehaviour
            {
                GameObject o = Obj(name + "Button", powerups);
                left = Sprite(name + "Left", o, false).gameObject;
                right = Sprite(name + "Right", o, false).gameObject;
                duration = Label(name + "Duration", o, "", false);
                T c = o.AddComponent<T>();
                c.enabled = false;
                return c;
            }
            // Each controller is stored in its gc field and takes its own three parts from the out
            // values.
            SlowMoControll slow = gc.slowMoScript = Controller<SlowMoControll>("Slowmo", out GameObject sl, out GameObject sr, out UILabel slowLabel);
            slow.leftButton = sl; slow.rightButton = sr; slow.durationLabel = slowLabel;
            slow.gameControll = gc; slow.player = player; slow.accel = player.accelControll;
            InvisibleControll inv = gc.invisibleScript = Controller<InvisibleControll>("Invisible", out GameObject il, out GameObject ir, out UILabel invLabel);
            inv.leftButton = il; inv.rightButton = ir; inv.durationLabel = invLabel;
            inv.gameControll = gc; inv.player = player.gameObject;
            // The invisible controller gets both materials from the player.
            inv.invisibleMaterial = player.InvisibleMaterial; inv.defaultMaterial = player.defaultMaterial;
            XrayController xray = gc.xrayScript = Controller<XrayController>("Xray", out GameObject xl, out GameObject xr, out UILabel xrayLabel);
            xray.leftButton = xl; xray.rightButton = xr; xray.durationLabel = xrayLabel;
            xray.gameControll = gc; xray.player = player;
            AirBreakController air = gc.airBreakScript = Controller<AirBreakController>("AirBreaks", out GameObject al, out GameObject ar, out UILabel airLabel);
            air.leftButton = al; air.rightButton = ar; air.durationLabel = airLabel;
            air.gameControll = gc; air.player = player.gameObject;
            // includeInactive true is needed because the player object is still inactive, so
            // without it no side collider would be found; this has to come after inv is made.
            foreach (PlayerSideCollider side in player.GetComponentsInChildren<PlayerSideCollider>(true)) side.invisible = inv;
            // Last, because the menu code reads gc.upgradeBtn, the dropdown buttons, SettingsMenu
            // and InfoMenu set above.
            BuildMenuScreens(ui, menu);
        }

        static void BuildRoads(Player player)
        {
            Game game = Obj("Game").AddComponent<Game>();
            game.accelerometerControl = player.accelControll;
            game.spaceship = player.gameObject;
            // Collects the RoadCreator of every road, Road_Main included, so gc.roads ends with 9
            // entries.
            var creators = new List<RoadCreator>();

            // Road_Main is 6000 long with its obstacle at x 0, z 2500 and no catapult; it stays in
            // the scene and is not passed to MakePrefab.
            game.Road_Main = Road("Road_Main", 6000, 2500, 0, false, creators);
            game.Road_Main.transform.position = new Vector3(0, 8.84f, 0);
            game.Roads = new GameObject[8];
            for (int v = 0; v < 8; v++)
            {
                // For v 0 to 7 the obstacle z is 1000 + 250v (1000 to 2750) and the obstacle x is
                // (v % 3 - 1) * 20, giving -20, 0, 20, -20 and so on; the catapult goes on v 0 and
                // 4, Road1 and Road5.
                GameObject road = Road("Road" + (v + 1), RoadLength, 1000 + 250 * v, (v % 3 - 1) * 20, v % 4 == 0, creators);
                // The position is set before the road goes to Engine.MakePrefab.
                road.transform.position = new Vector3(0, 8.84f, 0);
                Engine.MakePrefab(road);
                game.Roads[v] = road;
            }
            gc.game = game;
            gc.roads = creators.ToArray();
        }

        /// <summary>
        /// A road: buildings on both sides every 500, one building in the lanes at obstacleZ, a
        /// RoadCreator at 1400 that asks for the next road, a coin set and, on some, a catapult.
        /// </summary>
        static GameObject Road(string name, float length, float obstacleZ, float obstacleX, bool catapult, List<RoadCreator> creators)
        {
            GameObject road = Obj(name);
            // z starts at 500 and stays below length: 3461.245 gives rows at 500 to 3000 (six
            // pairs), 6000 gives 500 to 5500 (eleven pairs).
            for (float z = 500; z < length; z += 500)
            {
                Building(road, -40, z);
                Building(road, 40, z);
            }
            Building(road, obstacleX, obstacleZ);

            // A trigger 300 wide, 1000 tall and 20 deep at y 300, z 1400; each creator also goes
            // into the shared list.
            RoadCreator creator = Obj("RoadCreator", road, 0, 300, 1400).AddComponent<RoadCreator>();
            Box(creator.gameObject, 300, 1000, 20, true);
            creator.gameControll = gc;
            creators.Add(creator);

            // Three modules of five coins at y 295; module m places coin i at z 300(m + 1) + 60i,
            // so module 0 covers 300 to 540, module 1 600 to 840 and module 2 900 to 1140.
            coinRandomizer coins = Obj("Coins", road, 0, 295).AddComponent<coinRandomizer>();
            coins.Modules = new GameObject[3];
            for (int m = 0; m < 3; m++)
            {
                GameObject module = coins.Modules[m] = Obj("CoinModule" + m, coins.gameObject);
                module.AddComponent<coinModule>();
                for (int i = 0; i < 5; i++)
                {
                    CoinPickup coin = Obj("Coin", module, 0, 0, 300 * (m + 1) + 60 * i).AddComponent<CoinPickup>();
                    Box(coin.gameObject, 8, 8, 8, true);
                    coin.gameControll = gc;
                    coin.particle = coinParticle;
                }
            }

            // Every road gets a Catapault; without catapult it goes to x 70, z 1000, outside the
            // building rows, whose 20-wide boxes at x 40 reach only to 50.
            Catapault pad = Obj("Catapault", road, catapult ? 0 : 70, 295, catapult ? 200 : 1000).AddComponent<Catapault>();
            Box(pad.gameObject, 20, 100, 20, true);
            pad.gameControll = gc;
            return road;
        }

        static void Building(GameObject road, float x, float z)
        {
            // At y 400 the 800-tall box spans 0 to 800, and layer 9 is the one layer 8 passes
            // through.
            GameObject b = Obj("Building", road, x, 400, z);
            b.layer = BuildingLayer;
            Box(b, 20, 800, 100);
            // All buildings share buildingMat and transparentMat, set at the start of Build.
            b.AddComponent<MeshRenderer>().material = buildingMat;
            Building building = b.AddComponent<Building>();
            building.gameControl = gc;
            building.transparentMaterial = transparentMat;
        }
    }
}
