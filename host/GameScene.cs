/*
 * Builds the loading scene and the game scene entirely in code, creating GameObjects and
 * components and filling their fields as a scene file would. Go, Add, Ui and Btn create the
 * objects. Go makes a child of a prefab through MakePrefab rather than as a scene object, and Btn
 * chains any number of click listeners. Set writes serialized fields through Player.SetField from
 * name-value pairs. Pools are registered on the ObjectPoolManager under string names, and Connect
 * and the street crossing's PoolName find them only by those same strings. Menu buttons and popups
 * are parked at the Hidden offset, and several popups start inactive.
 */
using System.Linq;
using System.Reflection;
using Cinemachine;
using Coffee.UIExtensions;
using DG.Tweening;
using DigitalRuby.ThunderAndLightning;
using MisaTia;
using RootMotion.Demos;
using RootMotion.FinalIK;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using VolumetricLines;

namespace Host
{
    /// <summary>
    /// The loading scene and the game scene, wired as their scene files would be; blank placeholders for art.
    /// </summary>
    public static partial class Scenes
    {
        // Where the menu's sliding buttons and popups wait, off screen, until the menu moves them in.
        const float Hidden = -3840f;

        /// <summary>
        /// LoadingSceneLogic gets the root object, a Text and the scene name "game". The loader
        /// animates an Image on its own object and that same Text, with 0.01-second image and text
        /// timings, and flips the image at the end.
        /// </summary>
        static void BuildLoading()
        {
            var root = new GameObject("Loading");
            var logic = root.AddComponent<LoadingSceneLogic>();
            (logic.RootSceneObject, logic.LoadingText, logic.MenuSceneName) = (root, Ui<Text>("LoadingText", root.transform), "game");
            var loader = Ui<Image>("Loader", root.transform).gameObject.AddComponent<LoaderAnimationScript>();
            (loader.AnimateImage, loader.LoaderImage, loader.ImageAnimSeconds, loader.FlipAtTheEnd) = (true, loader.GetComponent<Image>(), 0.01f, true);
            (loader.AnimateText, loader.LoaderText, loader.TextAnimSeconds) = (true, logic.LoadingText, 0.01f);
        }

        static void BuildGame()
        {
            // Wake order matters where an Awake reads another's instance: sounds and music before settings,
            // the game controller before the counters.
            var game = new GameObject(TagsAndNamesHolder.THE_GAME).transform;
            new GameObject("UserData").AddComponent<UserData>();
            new GameObject("QualityManager").AddComponent<QualityManager>();
            new GameObject("EventSystem").AddComponent<EventSystem>();
            new GameObject("Ads").AddComponent<Ads>();
            var sound = new GameObject("Sounds").AddComponent<PlaySound>();
            // Each call adds another AudioSource to the Sounds object with a new, empty AudioClip,
            // so every sound field gets its own source.
            AudioSource Source() { var s = sound.gameObject.AddComponent<AudioSource>(); s.clip = new AudioClip(); return s; } // a blank clip
            // Fills every public instance field of PlaySound by reflection. An array field gets a
            // one-element AudioSource array and any other field gets a single AudioSource, so each
            // such field must accept one of those or SetValue throws.
            foreach (var f in typeof(PlaySound).GetFields(BindingFlags.Public | BindingFlags.Instance))
                f.SetValue(sound, f.FieldType.IsArray ? new[] { Source() } : Source());
            var music = new GameObject("Music").AddComponent<BackgroundMusicManager>();
            // BackgroundMusic gets a source with no clip assigned.
            music.BackgroundMusic = music.gameObject.AddComponent<AudioSource>();

            // The MainCamera tag is what Camera.main looks up; the camera sits 6 up and 12 back,
            // tilted 15 degrees down.
            var camera = Go("Main Camera", null, V(0, 6, -12), "MainCamera");
            camera.transform.rotation = Quaternion.Euler(15, 0, 0);
            camera.AddComponent<Camera>();
            // The brain is present but disabled, so the virtual cameras created next do not drive
            // this camera while it stays off.
            camera.AddComponent<CinemachineBrain>().enabled = false;
            var cameras = camera.AddComponent<CameraManager>();
            (cameras.VCamBehindRobotLandscape, cameras.VCamBehindRobotPortrait) = (Add<CinemachineVirtualCamera>("VCamBehindRobotLandscape"), Add<CinemachineVirtualCamera>("VCamBehindRobotPortrait"));
            (cameras.VCamRobotChooser, cameras.VCamMainMenu) = (Add<CinemachineVirtualCamera>("VCamRobotChooser"), Add<CinemachineVirtualCamera>("VCamMainMenu"));

            // Both hold targets sit 1 unit up under THE_GAME, the edge points mark x = 3 and x =
            // -3, and the spawn point is at the origin.
            var line = Add<PeopleLineController>("PeopleLine");
            (line.RightTarget, line.LeftTarget, line.SpawnPointTransform) = (Go("RightTarget", game, V(0, 1, 0)).transform, Go("LeftTarget", game, V(0, 1, 0)).transform, Go("SpawnPoint").transform);
            Set(line, "edgePointRight", Go("EdgePointRight", null, V(3, 0, 0)).transform, "edgePointLeft", Go("EdgePointLeft", null, V(-3, 0, 0)).transform);
            (line.FirstObjectMoreImportant, line.CenterLineAfterObjectsAreRemoved, line.GapBetweenObjects, line.MoveLineDistance) = (true, true, V(1, 0, 0), V(1, 0, 0));
            (line.moveLineObjectLerpValue, line.multiplier, line.holdTargetEffectorDelay, line.holdHandsDelay) = (0.1f, 0.05f, 0.3f, 0.3f);
            // The camera manager and the game controller hold this same line controller.
            cameras.peopleLineController = line;

            var controller = Add<GameController>("GameController");
            // The six weapon objects created next are children of this Weapons object, which the
            // game controller receives as WeaponsGameObject.
            var weapons = Go("Weapons", game, default, TagsAndNamesHolder.WEAPONS).transform;
            (controller.LineObjectsCount, controller.peopleLineController, controller.WeaponsGameObject) = (3, line, weapons.gameObject);

            // The last Weapon argument sets allowActivateWithoutLockedTarget. It is false for
            // lightning, rocket and laser, and true for force field, shield and multi-rocket.
            var lightning = Weapon<LighteningWeapon>("Lightning", weapons, false);
            lightning.gameObject.AddComponent<LightningBoltPrefabScript>();
            Set(lightning, "lightening", Add<ParticleSystem>("Bolt", lightning.transform), "demostrationLightenings", new[] { Add<ParticleSystem>("DemoBolt", lightning.transform) });
            // One rocket prefab serves three places: the launcher's rocketPrefab field, the Rocket
            // pool and the MultiRocket pool.
            var rocketPrefab = Prefab("Rocket", typeof(RocketAutoAim));
            var rocket = Weapon<RocketLauncher>("Rocket", weapons, false);
            // DemoExplode and DisableDemoRocket are both registered on the demo path's completion
            // event.
            var demoRocket = DemoPath("DemoRocket", rocket.transform, rocket.DemoExplode, rocket.DisableDemoRocket);
            // rocketPool is a ConnectPools on a "Rockets" child that draws from the pool named
            // "Rocket" with a 3-second rent, matching the Rocket pool registered below.
            Set(rocket, "rocketPrefab", rocketPrefab, "speed", 30f, "rocketPool", Connect(Go("Rockets", rocket.transform), "Rocket", 3f), "demonstrationRocket", demoRocket, "yOffset", 1f);
            var force = Weapon<ForceField>("ForceField", weapons, true);
            Add<ParticleSystem>("Impact", force.transform);
            Set(force, "forceMultipler", 600f, "slowMotionTimeInSeconds", 1f, "demonstrationImpact", Add<ParticleSystem>("DemoImpact", force.transform));
            var shield = Weapon<ShieldWeapon>("Shield", weapons, true);
            var bubble = Add<SphereCollider>("Bubble", shield.transform); // the first child: the shield itself
            (bubble.isTrigger, bubble.radius, shield.UnloadInterval) = (true, 2.5f, 3f);
            // The trigger bubble carries the Shield component and its own particle system.
            bubble.gameObject.AddComponent<ParticleSystem>();
            bubble.gameObject.AddComponent<Shield>();
            Set(shield, "demonstartionShield", Add<ParticleSystem>("DemoShield", shield.transform), "yOffset", 1f);
            var multi = Weapon<MultiRocketLauncher>("MultiRocket", weapons, true);
            // Two fake strike points 25 units ahead, at x = -3 and x = 3.
            var strikes = new[] { Go("StrikePoint0", multi.transform, V(-3, 0, 25)).transform, Go("StrikePoint1", multi.transform, V(3, 0, 25)).transform };
            Set(multi, "fakeStrikePoints", strikes, "speed", 30f, "rocketPool", Connect(Go("Rockets", multi.transform), "MultiRocket", 3f), "yOffset", 3f);
            var laser = Weapon<LaserLauncher>("Laser", weapons, false);
            var demoRay = DemoPath("DemoRay", laser.transform, laser.DisableDemoRay);
            // LaserAutoAim sits on its own LaserRay child, whose transform becomes laserRayMaker.
            Set(laser, "objectsToDestroy", 3, "speed", 40f, "laserRayMaker", Add<LaserAutoAim>("LaserRay", laser.transform).transform, "demonstrationRay", demoRay, "yOffset", 1f);

            // A 100 by 100 trigger slab 10 units behind the origin; its GameObject is handed to
            // the grandma pool as DeathWall.
            var deathWall = Add<BoxCollider>("DeathWall", null, V(0, 0, -10));
            (deathWall.isTrigger, deathWall.size) = (true, V(100, 100, 1));
            deathWall.gameObject.AddComponent<ObstacleDeathWall>();
            // Pools live under ObjectPoolManager inside THE_GAME. The names given here are the
            // keys that Connect calls and the crossing's PoolName refer to, so renaming a pool
            // means renaming those strings too.
            var pools = Add<ObjectPoolManager>("ObjectPoolManager", game).transform;
            // The grandma pool uses the line-object pool type and holds 10 copies of the kid
            // prefab.
            Pool<ObjectPoolLineObjects>(pools, TagsAndNamesHolder.GRANDMA, Kid(), 10).DeathWall = deathWall.gameObject;
            Pool<ObjectPool>(pools, TagsAndNamesHolder.HANDS, Prefab("Hands", typeof(HoldingHands)), 10);
            // The rent flag is true for the Obstacle, Coin, Explosion, Rocket and MultiRocket
            // pools, and false for the grandma, Hands and CrossingStreet pools.
            Pool<ObjectPool>(pools, "Obstacle", Prefab("Obstacle", typeof(Rigidbody), typeof(BoxCollider)), 10, true);
            Pool<ObjectPool>(pools, "Coin", Coin(), 5, true);
            Pool<ObjectPool>(pools, "Explosion", Prefab("Explosion", typeof(ParticleSystem)), 5, true);
            // Rocket (2 copies) and MultiRocket (4 copies) share the rocket prefab and take their
            // launcher's transform as parent.
            Pool<ObjectPool>(pools, "Rocket", rocketPrefab, 2, true, rocket.transform);
            Pool<ObjectPool>(pools, "MultiRocket", rocketPrefab, 4, true, multi.transform);
            Pool<ObjectPool>(pools, "CrossingStreet", Car(), 6);

            var robots = new GameObject[6];
            // Robot(0) to Robot(5) are built as prefabs through Character, and the spawner
            // receives all six.
            for (int i = 0; i < robots.Length; i++) robots[i] = Robot(i);
            Add<RobotSpawner>("RobotSpawner").RobotList = robots;
            var chooser = Add<RobotChooser>("RobotChooser", null, V(0, 0, -3));
            // The chooser's list is a separate set of scene copies, index-aligned with the
            // spawner's prefabs.
            chooser.RobotList = new GameObject[robots.Length];
            for (int i = 0; i < robots.Length; i++)
            {
                // Instantiate appends "(Clone)" to the name, so the prefab's name is restored
                // next. Only these copies get RotateOnTouch, and each starts inactive.
                var shown = chooser.RobotList[i] = Object.Instantiate(robots[i], chooser.transform);
                shown.name = robots[i].name;
                shown.AddComponent<RotateOnTouch>();
                shown.SetActive(false);
            }

            // Shooting times shared by the three shooters.
            object[] timing = { "ShootInterval", 2f, "MinShootInterval", 1f, "HowMuchIncreaseInterval", -0.1f, "SecondsBetweenIncrease", 5f, "IntervalRandomChange", new Vector2(-0.2f, 0.2f) };
            // The obstacle shooter sits 40 ahead and draws from the Obstacle pool, rented for 6
            // seconds.
            var shooter = Add<Shooter>("Shooter", null, V(0, 1, 40));
            Connect(shooter.gameObject, "Obstacle", 6);
            // The same timing array is applied to all three shooters.
            Set(shooter, timing);
            (shooter.ObstaclePrefabs, shooter.particleOnDeploy, shooter.ForceShoot, shooter.MaxRandomShoot) = (new GameObject[0], Add<ParticleSystem>("ShooterParticle"), V(0, 10, -20), V(1, 1, 1));
            (shooter.HitForce, shooter.HitForceRandom, shooter.MaxLeftOrRight) = (V(0, 250, 500), V(100, 50, 100), 3f);
            var ground = Add<GroundShooter>("GroundShooter", null, V(0, 0.5f, 20));
            Connect(ground.gameObject, "Obstacle", 6);
            Set(ground, timing);
            // Runs after Set(ground, timing), so a ShootInterval of 4 replaces the shared 2 for
            // this shooter only.
            Set(ground, "lineController", line, "ShootInterval", 4f, "ForceShoot", V(0, 4.9f, -20), "particleOnDeploy", Add<ParticleSystem>("GroundShooterParticle"));
            var coins = Add<CoinShooter>("CoinShooter");
            // Coins come from the Coin pool, rented for 10 seconds, and spawn between the borders
            // at x = -3 and x = 3 with SpawnChance 50.
            Connect(coins.gameObject, "Coin", 10);
            Set(coins, timing);
            (coins.BorderLeft, coins.BorderRight, coins.SpawnChance) = (Go("CoinBorderLeft", null, V(-3, 0.5f, 40)).transform, Go("CoinBorderRight", null, V(3, 0.5f, 40)).transform, 50);
            Set(coins, "particleOnCoinDeploy", Add<ParticleSystem>("CoinParticle"));
            // Kids spawn between x = -2 and x = 2 at z = 30, with a 3-second interval and chance
            // 50.
            var kids = Add<KidsShooter>("KidsShooter");
            (kids.interval, kids.chance, kids.Rotate) = (3f, 50, V(0, 180, 0));
            (kids.BorderLeft, kids.BorderRight) = (Go("KidBorderLeft", null, V(-2, 0, 30)).transform, Go("KidBorderRight", null, V(2, 0, 30)).transform);
            Set(kids, "particleOnKidDeploy", Add<ParticleSystem>("KidParticle"));

            var roads = Add<MultipleRoadsController>("Roads");
            (roads.Roads, roads.Movement) = (new Transform[4], V(0, 0, -0.2f));
            // Roads are laid end to end along z using the component's own RoadLength. With a
            // RoadLength of 10, Road0 to Road3 would sit at 0, 10, 20 and 30.
            for (int i = 0; i < roads.Roads.Length; i++) roads.Roads[i] = Go("Road" + i, roads.transform, V(0, 0, roads.RoadLength * i)).transform;
            // The speed changer is wired to the roads and the obstacle shooter, with delayTime 2,
            // increasePercent 10 and maxTotalSpeedFactor 2.
            Set(Add<GameSpeedChanger>("GameSpeedChanger"), "roadsManager", roads, "obstacleShooter", shooter, "delayTime", 2f, "increasePercent", 10f, "maxTotalSpeedFactor", 2f);

            // The scenery: a street crossing and props that run on their own.
            var crossing = Add<ManageOneLineOfCrossingStreetObjects>("StreetCrossing", null, V(-12, 0, 25));
            (crossing.PoolName, crossing.LifeObjectsInterval, crossing.ChanceToSpawnObject, crossing.RotateObject) = ("CrossingStreet", 3, 50, V(0, 90, 0));
            Add<Rotate>("Windmill", null, V(8, 0, 30)).rotation = V(0, 0, 90);
            Add<Movement>("Cloud", null, V(-20, 15, 60)).MovementVector = V(0.02f, 0, 0);
            var sidewalks = Add<RoadsManager>("Sidewalks");
            (sidewalks.Road1, sidewalks.Road2, sidewalks.Movment) = (Go("Sidewalk1", sidewalks.transform).transform, Go("Sidewalk2", sidewalks.transform, V(0, 0, 40)).transform, V(0, 0, -0.15f));
            new GameObject("FPS").AddComponent<FPSDisplay>();

            // Every UI object created from here on is parented under this one Canvas.
            var canvas = Ui<Canvas>("Canvas", null).transform;
            var menu = canvas.gameObject.AddComponent<MenuManager>();
            // Parks a RectTransform at the Hidden y offset so the menu can tween it in later.
            RectTransform Slide(RectTransform ui) { ui.anchoredPosition = new Vector2(0, Hidden); return ui; }
            // Buttons made through this helper start off screen. Exit is made with Btn directly
            // and stays at its anchored position.
            RectTransform Button(string name, params UnityAction[] onClick) => Slide(Btn(name, canvas, onClick));
            var (pause, resume, exit) = (Button("Pause", menu.OnPauseClicked), Button("Continue", menu.OnContinueClicked), Btn("Exit", canvas, menu.OnExitClicked));
            // One click on Play triggers both menu.OnPlayClicked and controller.StartGame.
            var play = Button("Play", menu.OnPlayClicked, controller.StartGame);
            Set(play.gameObject.AddComponent<ScaleInAndOut>(), "duration", 0.5f, "multipler", 1.1f);
            var vfx = Ui<UIHsvModifier>("ChooseRobotVFX", canvas).gameObject;
            Set(vfx.AddComponent<ColorChanger>(), "duration", 1f);
            // Buy calls the chooser's BuyRobot and plays the buy sound. UseThis and GoToShop
            // follow the same pattern.
            var buy = Button("Buy", chooser.BuyRobot, sound.PlayButtonBuyRobotSound);
            buy.gameObject.AddComponent<UIShiny>();
            Ui<TextMeshProUGUI>("Price", buy);
            var (useThis, shop) = (Button("UseThis", chooser.ChooseRobot, sound.PlayButtonAcceptSound), Button("GoToShop", menu.OnIAPClicked));
            // The upper border is not parked. Its BorderText typer is shared with the menu and the
            // chooser as textTyper.
            var upper = Ui("UpperBorder", canvas);
            var typer = Ui<Text>("BorderText", upper).gameObject.AddComponent<BorderTextTyper>();
            var currency = Slide(Ui("CurrencyField", canvas));
            // CurrencyUpdater sits on the Currency text inside the parked currency field.
            Ui<TextMeshProUGUI>("Currency", currency).gameObject.AddComponent<CurrencyUpdater>();
            var stats = Ui("GameStatistics", canvas);

            var settingsPopup = Slide(Ui("PopupSettings", canvas));
            var settings = settingsPopup.gameObject.AddComponent<SettingsManager>();
            (settings.VideoQuality, settings.AudioVolume) = (Ui<Slider>("VideoQuality", settingsPopup), Ui<Slider>("AudioVolume", settingsPopup));
            // The slider value is ignored; SetAudio is called on every change.
            settings.AudioVolume.onValueChanged.AddListener(_ => settings.SetAudio());
            // Video quality can go up to 5 on the slider.
            settings.VideoQuality.maxValue = 5f;
            (settings.MusicOn, settings.MusicOff) = (Ui("MusicOn", settingsPopup).gameObject, Ui("MusicOff", settingsPopup).gameObject);
            (settings.MusicEffectsOn, settings.MusicEffectsOff) = (Ui("MusicEffectsOn", settingsPopup).gameObject, Ui("MusicEffectsOff", settingsPopup).gameObject);
            // Each Switch toggle calls the on or off method and shows the matching icon.
            settings.BackgroundMusic = Switch("BackgroundMusic", settingsPopup, settings.MusicOn, settings.MusicOff, settings.SetBackgroundMusicOn, settings.SetBackgroundMusicOff);
            settings.SoundEffects = Switch("SoundEffects", settingsPopup, settings.MusicEffectsOn, settings.MusicEffectsOff, settings.SetMusicEffectOn, settings.SetMusicEffectOff);
            Ui<Toggle>("Tutorial", settingsPopup).gameObject.AddComponent<TutorialToggleHandler>();
            // Apply calls settings.Apply and then closes the popup through the menu.
            Btn("Apply", settingsPopup, settings.Apply, menu.OnSettingsClosed);
            var link = Btn("PrivacyPolicy", settingsPopup).gameObject.AddComponent<OpenLink>();
            link.URL = "https://example.com/privacy";
            // OpenURL is wired by hand to the PrivacyPolicy button, which Btn created without
            // listeners.
            link.GetComponent<Button>().onClick.AddListener(link.OpenURL);
            var iap = Slide(Ui("PopupIAP", canvas));
            Btn("CloseIAP", iap, menu.OnIAPClosed);
            var leaderboard = Slide(Ui("PopupLeaderboard", canvas));
            Btn("CloseLeaderboard", leaderboard, menu.OnLeaderboardClose);
            // The exit popup itself is not parked; only its ExitWindow child is, and the popup
            // starts inactive.
            var exitPopup = Ui<Image>("PopupExit", canvas).transform;
            var exitWindow = Slide(Ui("ExitWindow", exitPopup));
            Btn("Quit", exitWindow, menu.ExitGame);
            Btn("CloseExit", exitWindow, menu.OnExitClose);
            // The info popup's confirm button calls the popup's own HidePopUp, and the popup
            // starts inactive.
            var info = Ui<PopUpInfoScript>("PopupInfo", canvas);
            (info.LoaderPanel, info.ConfirmAndCloseButton, info.InfoText) = (Ui("LoaderPanel", info.transform).gameObject, Btn("ConfirmAndClose", info.transform, info.HidePopUp).gameObject, Ui<Text>("InfoText", info.transform));
            info.gameObject.SetActive(false);
            exitPopup.gameObject.SetActive(false);

            // ButtonChooseRobot's click activates the chooser object, calls InitChooser and
            // switches to the chooser camera. Back calls Deactivate and returns to the main-menu
            // camera. The moveTo values and tween times are the menu's slide offsets and
            // durations.
            Set(menu, "upperBorder", upper, "lowerBorder", Ui("LowerBorder", canvas), "ButtonPause", pause, "ButtonContinue", resume,
                "ButtonReload", Button("Reload", menu.OnReloadClicked), "ButtonLeaderboard", Button("Leaderboard", menu.OnLeaderboardClicked),
                "ButtonChooseRobot", Button("ChooseRobot", menu.OnChooseRobotClicked, () => chooser.gameObject.SetActive(true), chooser.InitChooser, cameras.ActivateRobotChooserCamera),
                "ButtonChooseRobotVFX", vfx, "ButtonPlay", play, "ButtonSettings", Button("Settings", menu.OnSettingsClicked),
                "ButtonSettingsDuringGame", Button("SettingsDuringGame", menu.OnSettingsClicked), "ButtonBuy", buy, "ButtonGoToShop", shop, "ButtonUseThis", useThis,
                "ButtonBack", Button("Back", menu.OnBackClicked, chooser.Deactivate, cameras.ActivateMainMenuCamera),
                "ButtonLeft", Button("Left", chooser.PreviousRobot, sound.PlayButtonSwitchRobotChooseSound),
                "ButtonRight", Button("Right", chooser.NextRobot, sound.PlayButtonSwitchRobotChooseSound),
                "PopupSettings", settingsPopup, "PopupIAP", iap, "PopupLeaderboard", leaderboard, "PopupExit", exitPopup, "CurrencyField", currency,
                "darkBackground", Ui<Image>("DarkBackground", canvas), "darkBackgroundInGame", Ui<Image>("DarkBackgroundInGame", canvas), "GameStatistics", stats,
                "moveToBottom", -800f, "moveToMiddle", 0f, "moveToTop", 850f, "moveToPopup", 0f, "tweenTimeShort", 0.2f, "tweenTimeMid", 0.4f,
                "tweenTimeLong", 0.8f, "delayShort", 0.2f, "delayLong", 0.5f, "textTyper", typer, "mainMenuCamera", cameras.VCamMainMenu);
            // robotNames and robotPrices each have six entries, one per robot in list order, so
            // robot 0 costs 0.
            Set(chooser, "weaponDemonstrationDelay", 1f, "robotNames", new[] { "Lightning", "Rocket", "Force Field", "Shield", "Multi Rocket", "Laser" },
                "textTyper", typer, "robotPrices", new[] { 0, 500, 1000, 1500, 2000, 2500 }, "useThisButton", useThis.GetComponent<Button>(),
                "buyButton", buy.GetComponent<Button>(), "goToShopButton", shop.GetComponent<Button>());
            // Within this builder, the Exit button is referenced only here, by the back-button
            // handler.
            Set(Add<AndroidBackButtonHandler>("BackButtonHandler"), "pauseButton", pause.GetComponent<Button>(), "exitButton", exit.GetComponent<Button>(), "continueButton", resume.GetComponent<Button>());

            var counters = Add<Counters>("Counters");
            (counters.metersText, counters.pointsText, counters.kidsText) = (Ui<TextMeshProUGUI>("Meters", stats), Ui<TextMeshProUGUI>("Points", stats), Ui<TextMeshProUGUI>("Kids", stats));
            Set(counters, "menuManager", menu);
            var endPanel = Ui("PanelEndGame", canvas);
            var window = Ui("Window", endPanel);
            // Each result is a "Value" text inside its own named container under Window. The
            // containers are recovered later through transform.parent.
            TextMeshProUGUI Result(string name) => Ui<TextMeshProUGUI>("Value", Ui(name, window));
            var (meters, kidsCount, points) = (Result("MetersResult"), Result("KidsResult"), Result("PointsResult"));
            var end = Add<PanelEndGameManager>("EndGame");
            var x2 = Btn("X2", window, end.OnX2Clicked);
            x2.gameObject.AddComponent<UIShiny>();
            // Play Again reuses the menu's reload handler.
            Btn("PlayAgain", window, menu.OnReloadClicked);
            Set(end, "EndGamePanel", endPanel.gameObject, "EndGamePanelWindow", window.gameObject, "CoinFountain", Add<ParticleSystem>("CoinFountain", window), "counters", counters,
                "metersTM", meters, "kidsTM", kidsCount, "pointsTM", points, "metersContainer", meters.transform.parent.gameObject,
                "kidsContainer", kidsCount.transform.parent.gameObject, "pointsContainer", points.transform.parent.gameObject, "ButtonX2", x2.GetComponent<Button>());
            // The end panel's fields are filled first, and then the panel starts inactive.
            endPanel.gameObject.SetActive(false);
            var coinsContainer = Ui("CoinsContainer", canvas);
            // ScreenCoin's flying coin is a ParticleSystem under the canvas, and CoinAnchor serves
            // as its end anchor.
            Set(Add<ScreenCoin>("ScreenCoin"), "counters", counters, "coinsContainer", coinsContainer, "coinCounter", Ui<TextMeshProUGUI>("CoinCounter", coinsContainer),
                "coinImageInContainer", Ui("CoinIcon", coinsContainer).gameObject, "coinImage", Ui<ParticleSystem>("FlyingCoin", canvas), "containerAnchorXPos", 100f,
                "coinImageEndAnchor", Ui("CoinAnchor", canvas));
            var bam = Ui<ParticleSystem>("Bam", canvas).gameObject.AddComponent<ScreenParticle>();
            bam.Name = "Bam";
            // The manager holds one screen particle, named "Bam".
            Set(Add<ScreenParticlesManager>("ScreenParticles"), "screenParticles", new[] { bam });

            // The swipe step expects left and right slides, while the attack and charging steps
            // each expect a tap.
            var tutorial = Add<TutorialManager>("Tutorial");
            Set(tutorial, "peopleController", line, "startDelay", 1f, "delayBetweenEachTutorial", 1f, "uncheckTutorialToggleWhenCompleted", true,
                "swipeTutorial", Step(tutorial, TutorialSceneType.SwipeTutorial, Direction.slideLeft, Direction.slideRight),
                "attackTutorial", Step(tutorial, TutorialSceneType.AttackTutorial, Direction.tap),
                "weaponChargingTutorial", Step(tutorial, TutorialSceneType.WeaponChargingTutorial, Direction.tap));
        }

        // A kid or a robot: a body holding hands.
        static GameObject Character(string name)
        {
            // The body comes from MakePrefab. The hands sit 1 up, at x = -0.4 and x = 0.4.
            var body = Player.MakePrefab(name);
            Go("L Hand", body.transform, V(-0.4f, 1, 0));
            Go("R Hand", body.transform, V(0.4f, 1, 0));
            body.AddComponent<FullBodyBipedIK>();
            // Gravity is off. The 0.8 by 2 by 0.8 box centred 1 up spans y = 0 to y = 2.
            body.AddComponent<Rigidbody>().useGravity = false;
            var box = body.AddComponent<BoxCollider>();
            (box.center, box.size) = (V(0, 1, 0), V(0.8f, 2, 0.8f));
            body.AddComponent<Animator>();
            body.AddComponent<AnimationSpeedUpdater>();
            body.AddComponent<CinemachineImpulseSource>();
            return body;
        }

        // A kid is knocked out of the line when hit (RobotDetection).
        static GameObject Kid()
        {
            // Kids are named by the GRANDMA constant, the same name as the pool that holds them.
            var kid = Character(TagsAndNamesHolder.GRANDMA);
            // MinimumSpeed is -5 along z.
            kid.AddComponent<ConstantSpeed>().MinimumSpeed = V(0, 0, -5);
            var detection = kid.AddComponent<RobotDetection>();
            (detection.forceBackPowerMinimum, detection.forceBackPowerMaximum) = (V(-2, 3, -4), V(2, 5, -2));
            (detection.torqueBackPowerMinimum, detection.torqueBackPowerMaximum) = (V(-1, -1, -1), V(1, 1, 1));
            Player.SetField(detection, "launchScreenParticleOnHit", true);
            return kid;
        }

        // Robot i carries weapon i + 1.
        static GameObject Robot(int i)
        {
            var robot = Character("Robot" + i);
            // Kinematic, so forces from collisions do not push the robot.
            robot.GetComponent<Rigidbody>().isKinematic = true;
            robot.AddComponent<RobotCollision>(); // takes in free kids and coins; obstacles do not knock it out
            Go("Head", robot.transform, V(0, 2, 0), TagsAndNamesHolder.HEAD);
            Go("Ankle", robot.transform, V(0, 0.1f, 0), TagsAndNamesHolder.ANKLE);
            var slider = Go("ReloadSlider", robot.transform, V(0.5f, 2, 0), TagsAndNamesHolder.RELOAD_SLIDER);
            slider.AddComponent<VolumetricLineBehavior>().EndPos = V(0, 1, 0);
            slider.AddComponent<ChargeLine>();
            var skin = Go("Body", robot.transform);
            skin.AddComponent<MeshRenderer>();
            skin.AddComponent<AnimateDissolve>();
            // Robot 0 gets weapon ID 1, and robot 5 gets weapon ID 6.
            Player.SetField(robot.AddComponent<RobotWeapon>(), "weaponID", i + 1);
            robot.AddComponent<EndGameAnimationDisabler>();
            return robot;
        }

        static GameObject Coin()
        {
            var coin = Player.MakePrefab("Coin");
            Go("Body", coin.transform);
            Go("CollectParticle", coin.transform, default, TagsAndNamesHolder.COIN_PARTICLE).AddComponent<ParticleSystem>();
            coin.AddComponent<BoxCollider>().isTrigger = true;
            // Each coin awards between 1 and 5.
            Set(coin.AddComponent<Coin>(), "scaleDuration", 0.3f, "minAward", 1, "maxAward", 5);
            return coin;
        }

        static GameObject Car()
        {
            var car = Player.MakePrefab("Car");
            var wheels = new[] { Go("Wheel0", car.transform).transform, Go("Wheel1", car.transform).transform };
            car.AddComponent<MoveForward>().Speed = 4;
            var rotate = car.AddComponent<RotateWheels>();
            (rotate.Rotation, rotate.Wheels) = (V(360, 0, 0), wheels);
            return car;
        }

        static GameObject Prefab(string name, params System.Type[] components)
        {
            var prefab = Player.MakePrefab(name);
            // Components are added in the order given.
            foreach (var type in components) prefab.AddComponent(type);
            return prefab;
        }

        static T Pool<T>(Transform manager, string name, GameObject prefab, int count, bool rent = false, Transform parent = null) where T : ObjectPool
        {
            // The pool's object is named after the pool and parented under the manager.
            // prefabArray starts empty, and parent is written only when one is given.
            var pool = Add<T>(name, manager);
            (pool.Name, pool.prefab, pool.prefabArray, pool.count, pool.RentAvailable) = (name, prefab, new GameObject[0], count, rent);
            if (parent != null) Player.SetField(pool, "parent", parent);
            return pool;
        }

        // Takes objects from one pool, rented for rentTime seconds when that is above zero.
        static ConnectPools Connect(GameObject on, string pool, float rentTime = 0f)
        {
            var connect = on.AddComponent<ConnectPools>();
            // Renting is on only for a positive rentTime. Connect(x, "Obstacle", 6) rents for 6
            // seconds, while the default 0 turns renting off.
            connect.Rent = rentTime > 0f;
            // Holds exactly one pool entry, with ChanceToSpawn 1.
            connect.PoolsNames = new[] { new ConnectPools.Pool { PoolName = pool, ChanceToSpawn = 1, RentTime = rentTime } };
            return connect;
        }

        static T Weapon<T>(string name, Transform weapons, bool withoutTarget) where T : Weapon
        {
            // Every weapon rents explosions for 2 seconds and gets reload 2 and unload 0.5.
            var go = Go(name, weapons);
            Connect(go, "Explosion", 2f);
            go.AddComponent<CinemachineImpulseSource>();
            var weapon = go.AddComponent<T>();
            (weapon.ReloadInterval, weapon.UnloadInterval) = (2f, 0.5f);
            Player.SetField(weapon, "allowActivateWithoutLockedTarget", withoutTarget);
            return weapon;
        }

        static GameObject DemoPath(string name, Transform weapon, params UnityAction[] onComplete)
        {
            // The path starts 2 up from the weapon, then passes waypoints at z = 10 (4 up) and z =
            // 20 (1 up).
            var path = Add<DOTweenPath>(name, weapon, V(0, 2, 0));
            path.wps.AddRange(new[] { V(0, 4, 10), V(0, 1, 20) });
            foreach (var call in onComplete) path.onComplete.AddListener(call);
            return path.gameObject;
        }

        static TutorialScene Step(TutorialManager manager, TutorialSceneType type, params Direction[] gestures)
        {
            // The step object is named after its TutorialSceneType and gets its own Canvas and
            // CanvasGroup.
            var go = Go(type.ToString(), manager.transform);
            go.AddComponent<Canvas>();
            go.AddComponent<CanvasGroup>();
            var scene = go.AddComponent<TutorialScene>();
            // Each step auto-disables after 5 seconds and stays visible for at least 0.5 seconds.
            Set(scene, "tutorialSceneType", type, "gestures", gestures, "fadeDuration", 0.3f, "tutorialManager", manager,
                "minimumTimeOfVisibility", 0.5f, "autoDisable", true, "autoDisableTime", 5f);
            return scene;
        }

        static Toggle Switch(string name, Transform parent, GameObject onIcon, GameObject offIcon, UnityAction on, UnityAction off)
        {
            var toggle = Ui<Toggle>(name, parent);
            // A value of true calls on and shows onIcon; false calls off and shows offIcon.
            toggle.onValueChanged.AddListener(value => { (value ? on : off)(); onIcon.SetActive(value); offIcon.SetActive(!value); });
            return toggle;
        }

        // An object in the scene, or a part of a prefab when its parent is one.
        static GameObject Go(string name, Transform parent = null, Vector3 at = default, string tag = "Untagged")
        {
            // When a parent is given and its root is not in Player.Objects, the object comes from
            // MakePrefab. With a null parent it is always a plain new GameObject.
            var go = parent != null && !Player.Objects.Contains(parent.root.gameObject) ? Player.MakePrefab(name) : new GameObject(name);
            // With worldPositionStays false, local values are kept; at then becomes the local
            // position, and the tag defaults to Untagged.
            go.transform.SetParent(parent, false);
            (go.transform.localPosition, go.tag) = (at, tag);
            return go;
        }

        static T Add<T>(string name, Transform parent = null, Vector3 at = default) where T : Component => Go(name, parent, at).AddComponent<T>();

        static RectTransform Ui(string name, Transform parent)
        {
            // Created with a RectTransform from the start, so the cast holds. Unlike Go, this
            // never calls MakePrefab.
            var ui = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
            ui.SetParent(parent, false);
            return ui;
        }

        static T Ui<T>(string name, Transform parent) where T : Component => Ui(name, parent).gameObject.AddComponent<T>();

        static RectTransform Btn(string name, Transform parent, params UnityAction[] onClick)
        {
            var button = Ui<Button>(name, parent);
            // Listeners are added in argument order.
            foreach (var call in onClick) button.onClick.AddListener(call);
            return (RectTransform)button.transform;
        }

        // Serialized fields by name, as the inspector sets them: name, value, name, value...
        static void Set(object target, params object[] fields)
        {
            // Walks the pairs, so Set(x, "a", 1, "b", 2) makes two SetField calls. Each name must
            // be a string. An odd count leaves the last name without a value, and reading fields[i
            // + 1] then throws.
            for (int i = 0; i < fields.Length; i += 2) Player.SetField(target, (string)fields[i], fields[i + 1]);
        }

        static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
    }
}
