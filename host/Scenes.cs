// The scenes, built in code when SceneManager loads them: plain objects, blank placeholders for art,
// the tags the scripts look for, and every inspector field filled before the scene's Awake calls.
using System.Linq;
using bl_SceneLoadStatesManager;
using ChartboostSDK;
using GoogleMobileAds.Api;
using Heyzap;
using StartApp;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>A fresh game: no objects, empty PlayerPrefs, ad networks unfilled; then the splash.</summary>
    public static void NewGame()
    {
        PlayerLoop.Reset();
        Advertisement.Reset();
        Chartboost.Reset();
        HeyzapAds.Reset();
        StartAppWrapper.Reset();
        RewardBasedVideoAd.Reset();
        // Removing before adding keeps exactly one Build handler when NewGame runs again; removing
        // a handler that was never added does nothing.
        SceneManager.sceneLoaded -= Build;
        SceneManager.sceneLoaded += Build;
        // LoadScene only records the name. The frame run next ends in LoadPending, which clears
        // the old roots and raises sceneLoaded, so Build runs inside that frame.
        SceneManager.LoadScene("Splash");
        PlayerLoop.Run(1);
    }

    /// <summary>
    /// The tag is set before activation, and the parent is set before the position, so `at` is a
    /// world position. Only (0,0,0) is used when `at` is omitted, not the parent's position. A new
    /// object starts with just its Transform, so SetActive(false) straight after construction wakes
    /// nothing.
    /// </summary>
    static GameObject Make(string name, GameObject parent, bool active = true, string tag = "Untagged", Vector3 at = default)
    {
        var made = new GameObject(name) { tag = tag };
        made.SetActive(active);
        made.transform.parent = parent?.transform;
        made.transform.position = at;
        return made;
    }

    static T Make<T>(string name, GameObject parent, bool active = true, string tag = "Untagged", Vector3 at = default) where T : Component, new()
    {
        return Make(name, parent, active, tag, at).AddComponent<T>();
    }

    static AudioSource Sound(string name, GameObject parent)
    {
        var source = Make<AudioSource>(name, parent);
        // Each sound gets a blank clip that carries only the source's name.
        source.clip = new AudioClip { name = name };
        return source;
    }

    static void Build(Scene scene, LoadSceneMode mode)
    {
        // The root starts inactive, so every component added below stays asleep: Attach wakes a
        // component only on an object active in the hierarchy. Each inspector field is therefore
        // set before any Awake reads it.
        var root = Make(scene.name, null, false);
        if (scene.name == "Splash")
            BuildSplash(root);
        else if (scene.name == "MainMenu")
            BuildMainMenu(root);
        else if (scene.name == "GamePlay")
            BuildGamePlay(root);
        // Activating the root wakes it first, then each child whose own flag is on, depth first.
        // Children made inactive, such as LevelSelection, stay asleep until something shows them.
        root.SetActive(true);
    }

    static void BuildSplash(GameObject root)
    {
        Make<LoadingScene>("LoadingScene", root);
        // Ads is a root of its own, not a child of the scene root. A DontDestroyOnLoad on it can
        // then keep it through the next load, which kills every root not kept, together with the
        // root's children. It stays inactive until 177, so both ad scripts wake with their IDs
        // filled in.
        var ads = Make("Ads", null, false);
        var google = ads.AddComponent<GoogleMobileAdsDemoScript>();
        google.BannerID = "banner-unit";
        google.InterstitialID = "interstitial-unit";
        google.RewardedVideoID = "rewarded-unit";
        var manager = ads.AddComponent<AdsManager>();
        manager.UnityGameID = "unity-game";
        manager.HeyzApPublisherID = "heyzap-publisher";
        // Both panels start hidden, under Ads.
        manager.videoNotReadyPanel = Make("videoNotReadyPanel", ads, false);
        manager.wantToSeeVideoAD = Make("wantToSeeVideoAD", ads, false);
        ads.SetActive(true);
    }

    static void BuildMainMenu(GameObject root)
    {
        var menu = Make<MenuManager>("MenuManager", root);
        menu.MainMenu = Make("MainMenu", root);
        // The three panels start hidden; only MainMenu is shown when the menu wakes.
        menu.LevelSelection = Make("LevelSelection", root, false);
        menu.SettingPanel = Make("SettingPanel", root, false);
        menu.ExitMenu = Make("ExitMenu", root, false);
        menu.BtnExitYes = Make<Button>("BtnExitYes", menu.ExitMenu);
        menu.BtnExitNo = Make<Button>("BtnExitNo", menu.ExitMenu);
        menu.Sound = Make<Toggle>("Sound", menu.SettingPanel);
        menu.Music = Make<Toggle>("Music", menu.SettingPanel);
        menu.MainMenuSound = Sound("MainMenuSound", root);
        menu.ClickSound = Sound("ClickSound", root);

        // LevelLoader sits on the hidden LevelSelection panel, so its Awake and OnEnable wait
        // until that panel is shown. By then the buttons and scroll fields below are set.
        var loader = menu.LevelSelection.AddComponent<LevelLoader>();
        menu.LevelSelection.AddComponent<AudioSource>();
        loader.ClickSound = menu.ClickSound;
        // Ten buttons, Level1 to Level10, all locked at build time. The state command shows which
        // ones the game has since made interactable.
        loader.Levels = Enumerable.Range(1, 10).Select(i => Make<Button>("Level" + i, menu.LevelSelection)).ToArray();
        foreach (var level in loader.Levels)
            level.interactable = false;
        loader.ScrolViewBg = Make("ScrolViewBg", menu.LevelSelection);
        // The RectTransform has to come through the GameObject constructor: an object's Transform
        // is made there, and AddComponent would only add a second one.
        loader.ScrolImage = (RectTransform)new GameObject("ScrolImage", typeof(RectTransform)).transform;
        loader.ScrolImage.parent = loader.ScrolViewBg.transform;
        loader.PositivePositionChangeSpeed = 300;
        // SceneLoader carries the "Loading" tag the scripts search for.
        Make<bl_SceneLoader>("SceneLoader", root, tag: "Loading");
    }

    static void BuildGamePlay(GameObject root)
    {
        var game = Make<GameManager>("GameManager", root);
        // GameManager gets an AudioSource that is present but disabled.
        game.gameObject.AddComponent<AudioSource>().enabled = false;
        // Robot, Car and Horse all carry the "Player" tag, but only Robot starts active.
        // FindWithTag("Player"), as used by RobotMovementController, returns the first active one:
        // Robot until a form switch hides it.
        var robot = Make("Robot", root, tag: "Player");
        robot.AddComponent<Animator>();
        robot.AddComponent<Animation>();
        robot.AddComponent<DamageController>();
        // Player index 0 is Robot, 1 is Car and 2 is Horse.
        game.Player = new[] { robot, Make("Car", root, false, "Player"), Make("Horse", root, false, "Player") };
        game.RobotCanvas = Make("RobotCanvas", root);
        game.CarCanvas = Make("CarCanvas", root, false);
        game.CarCamera = Make("CarCamera", root, false);
        game.Hud = Make("Hud", root);
        // Level n starts at (1000 (n - 1), 0, 0) and its goal is 200 ahead.
        game.PlayerPostion = Enumerable.Range(0, 10).Select(i => Make("Spawn" + (i + 1), root, at: new Vector3(1000 * i, 0, 0))).ToArray();
        // Every goal starts hidden.
        game.DestinationPoints = Enumerable.Range(0, 10).Select(i => Make("Goal" + (i + 1), root, false, at: new Vector3(1000 * i, 0, 200))).ToArray();
        // Panels are indexed in this order, from 0 (CompletePanel) to 5 (NextLevelPanel), and all
        // start hidden.
        game.Panels = new[] { "CompletePanel", "FailPanel", "PausePanel", "Panel3", "ObjectivePanel", "NextLevelPanel" }.Select(name => Make(name, root, false)).ToArray();
        // Level1 to Level10 start hidden. Everything built below under Levels[0] wakes only when
        // that object is activated.
        game.Levels = Enumerable.Range(1, 10).Select(i => Make("Level" + i, root, false)).ToArray();
        // The slider carries the "Slider" tag and starts at 100 before anything wakes.
        game.HealthSlider = Make<Slider>("HealthSlider", root, tag: "Slider");
        game.HealthSlider.value = 100;
        game.RobotToCar = Make<Button>("RobotToCar", root);
        game.CarToHorse = Make<Button>("CarToHorse", root, false);
        game.HorseToRobot = Make<Button>("HorseToRobot", root, false);
        game.Timer = Make<Text>("Timer", root);
        game.distanceMeter = Make<Text>("DistanceMeter", root);
        game.ClickSound = Sound("ClickSound", root);
        game.minimape = Make("Minimap", root);
        game.canvesJoystic = Make("Joystick", root);
        game.RobotShootBtn = Make("RobotShootBtn", root);
        game.CarShootBtn = Make("CarShootBtn", root, false);
        game.HorseShootBtn = Make("HorseShootBtn", root, false);
        game.RobotJumpBtn = Make("RobotJumpBtn", root);
        game.isNec = Make("isNec", root);
        // Beam is placed 500 behind the origin.
        Make("Beam", root, tag: "Beam", at: new Vector3(0, 0, -500));

        // Prefabs stays inactive, so its templates never wake. Explosion and Spark are active
        // themselves, though, so Instantiate gives each unparented copy an active flag and the
        // copy wakes at once.
        var prefabs = Make("Prefabs", root, false);
        var explosion = new[] { Make("Explosion", prefabs) };
        var level = game.Levels[0];
        // The enemy starts on its first waypoint and patrols between x = 40 and x = -40 at z =
        // 100.
        var enemy = Make("Enemy", level, at: new Vector3(40, 0, 100));
        var patrol = enemy.AddComponent<MovetoWayPoint>();
        patrol.wayPoints = new[] { Make("EnemyWaypoint1", level, at: new Vector3(40, 0, 100)), Make("EnemyWaypoint2", level, at: new Vector3(-40, 0, 100)) };
        // The patrol gets the transforms of all three player forms, in Player order.
        patrol.PlayerTransform = game.Player.Select(form => form.transform).ToArray();
        patrol.Stop = 1;
        // Components wake in the order they were added, so MovetoWayPoint's Awake runs before the
        // agent's. Both are attached before the level is shown.
        enemy.AddComponent<NavMeshAgent>();
        // The enemy and marine2 share one explosion array.
        enemy.AddComponent<CollisionController>().explosion = explosion;
        var marine = Make<RobotMovementController>("marine2", level, at: new Vector3(60, 0, 60)).gameObject;
        marine.AddComponent<Animation>();
        marine.AddComponent<NavMeshAgent>();
        marine.AddComponent<CollisionController>().explosion = explosion;
        var traffic = Make<CarMovement>("TrafficCar", level, at: new Vector3(-100, 0, 0));
        // Three CarWaypoint objects are made from these positions, in order. The car starts on
        // CarWaypoint1.
        traffic.wayPoints = new[] { new Vector3(-100, 0, 0), new Vector3(-100, 0, 20), new Vector3(-80, 0, 20) }.Select((at, i) => Make("CarWaypoint" + (i + 1), level, at: at)).ToArray();
        traffic.Stop = 1;
        traffic.gameObject.AddComponent<NavMeshAgent>();

        var light = Make<Light>("Light", root);
        light.intensity = 2;
        // The light control is handed the Light on its own object.
        light.gameObject.AddComponent<csLightIntancityControl>()._light = light;
        // The spawner sits 50 behind the origin. Its template, Spark, lies inside the inactive
        // Prefabs.
        var spawner = Make<csPrefebMake>("Spawner", root, at: new Vector3(0, 0, -50));
        spawner.MakePrefeb = Make("Spark", prefabs).transform;
        spawner.DeadTime = 3;
    }
}
