/*
 * Builds the City scene in code: an event system and the canvas, a camera rig, a ground collider,
 * the prefabs the buildings share, one GameObject for each entry of Buildings, then the alert
 * windows, the top bar, the panels and the state machine that opens them. Every builder in the
 * partial class parents its UI to sCanvas, so Build sets it first. InitGame is created disabled
 * and handed to each window that needs it. It is enabled only after all the fields it reads are
 * wired. The task points are then resumed or reset depending on whether a save exists.
 */
using System;
using Assets;
using Assets.Scripts.GameGUI.Tasks;
using GameGUI;
using I2.Loc;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;
using static Build;

/// <summary>
/// The City scene: the camera rig, the ground, a small city with a building of every kind and the
/// five special buildings, and the game's windows and panels, wired as the scripts look them up.
/// </summary>
public static partial class CityScene
{
    /// <summary>Each building: its kind, its number of levels, its name, and where it stands (x, z).</summary>
    public static readonly (Type type, int levels, string name, float x, float z)[] Buildings =
    {
        (typeof(HouseBlockAsset), 3, "HouseBlock", -70, -60),
        (typeof(HouseSarpantaAsset), 3, "HouseSarpanta", -50, -60),
        (typeof(HouseMediumAsset), 3, "HouseMedium", -30, -60),
        (typeof(HouseMediumAsset), 3, "HouseMedium2", -10, -60),
        (typeof(HouseMediumAsset), 3, "HouseMedium3", 10, -60),
        (typeof(HouseMediumAsset), 3, "HouseMedium4", 30, -60),
        (typeof(HouseMediumAsset), 3, "HouseMedium5", 50, -60),
        (typeof(HouseMediumAsset), 3, "HouseMedium6", 70, -60),
        (typeof(HouseMediumAsset), 3, "HouseMedium7", -70, -40),
        (typeof(HouseMediumAsset), 3, "HouseMedium8", -50, -40),
        (typeof(HouseMediumAsset), 3, "HouseMedium9", -30, -40),
        (typeof(HouseMediumAsset), 3, "HouseMedium10", -10, -40),
        (typeof(HouseMediumAsset), 3, "HouseMedium11", 10, -40),
        (typeof(HouseMediumAsset), 3, "HouseMedium12", 30, -40),
        (typeof(HouseMediumAsset), 3, "HouseMedium13", 50, -40),
        (typeof(HouseMediumAsset), 3, "HouseMedium14", 70, -40),
        (typeof(HospitalAsset), 3, "Hospital", -70, -20),
        (typeof(SchoolAsset), 3, "School", -50, -20),
        (typeof(CultureAsset), 3, "Culture", -30, -20),
        (typeof(BankAssest), 3, "Bank", -10, -20),
        (typeof(EnergyAsset), 2, "Energy", 10, -20),
        (typeof(FactoryAsset), 3, "Factory", 30, -20),
        (typeof(GasStationAsset), 3, "GasStation", 50, -20),
        (typeof(MarketPlaceAsset), 3, "MarketPlace", 70, -20),
        (typeof(OfficeAsset), 3, "Office", -70, 0),
        (typeof(ShopAsset), 3, "Shop", -50, 0),
        (typeof(SupermarketAsset), 3, "Supermarket", -30, 0),
        (typeof(AdministrationBuildingAsset), 3, "Administration", -10, 0),
        (typeof(CityHallAsset), 3, "CityHall", 10, 0),
        (typeof(PoliceAsset), 3, "Police", 30, 0),
        (typeof(FireHouseAsset), 3, "FireHouse", 50, 0),
        (typeof(MonumentAsset), 2, "Monument", 70, 0),
        (typeof(ParkAsset), 2, "Park", -70, 20),
        (typeof(TreeAsset), 2, "Tree", -50, 20),
        (typeof(HotelAsset), 2, "Hotel", -30, 20),
        (typeof(StadiumAsset), 2, "Stadium", -10, 20),
        (typeof(StationAsset), 2, "Station", 10, 20),
        (typeof(AirportAsset), 2, "Airport", 30, 20),
        (typeof(BarrageAsset), 2, "Barrage", 530, -530),
    };

    /// <summary>
    /// The scene's canvas, set by Build before any other builder runs. The other builders find
    /// objects under it by path, such as "Panels/MapPanel/Map" or "TopBar", so those names and that
    /// nesting must stay.
    /// </summary>
    static Transform sCanvas;

    public static void Build()
    {
        // Unity's UI receives no pointer events without an EventSystem, so none of the buttons
        // below would react to clicks.
        new GameObject("EventSystem", typeof(EventSystem));
        // The canvas is a 1280x720 root UI object centred at (640, 360), so its children's
        // positions count from the screen centre.
        sCanvas = Canvas("Canvas");

        // The camera rig and its main camera, looking down on the city's centre.
        GameObject rig = new GameObject("CameraRig");
        // The camera sits 82 units out on x and -82 on z, and 200 up. It is yawed -45° so it faces
        // back along that diagonal, and pitched 60° down. The horizontal distance is √(82²+82²) ≈
        // 116, and 116 × tan 60° ≈ 201, so its view centre lands close to the origin.
        GameObject cam = Obj("Main Camera", rig.transform, new Vector3(82, 200, -82), typeof(Camera));
        // Camera.main returns only a camera carrying this tag.
        cam.tag = "MainCamera";
        cam.transform.localEulerAngles = new Vector3(60, -45, 0);
        // GoToAction goes on the rig, not on the camera; CameraParts later wires it to the minimap
        // and the two pins.
        GoToAction goTo = rig.AddComponent<GoToAction>();

        GameObject ground = Obj("Ground", null, Vector3.zero, typeof(BoxCollider));
        // NameToLayer returns -1 when the project defines no "NavMesh" layer, so that layer must
        // exist.
        ground.layer = LayerMask.NameToLayer("NavMesh");
        // The collider is 2000×1×2000 and centred half a unit down, so its top face lies at y = 0,
        // where every building is placed.
        Set(ground.GetComponent<BoxCollider>(), new Vector3(0, -0.5f, 0), new Vector3(2000, 1, 2000));

        // The prefabs the buildings instantiate: the alert marker, the build animation and movie.
        GameObject alertPrefab = Player.Game.Prefab("AlertMarker", typeof(BoxCollider));
        // The marker floats 20 units above whatever it is instantiated under, and gets an 8-unit
        // cube collider so it can be hit.
        alertPrefab.tag = "AssetAlert";
        alertPrefab.transform.localPosition = new Vector3(0, 20, 0);
        Set(alertPrefab.GetComponent<BoxCollider>(), Vector3.zero, new Vector3(8, 8, 8));
        GameObject buildAnimation = Player.Game.Prefab("BuildAnimation", typeof(Animation));
        // The clip is both registered and made the default clip, so a Play() call with no name
        // plays "Build".
        AnimationClip build = new AnimationClip { name = "Build", length = 14 };
        buildAnimation.GetComponent<Animation>().AddClip(build, "Build");
        buildAnimation.GetComponent<Animation>().clip = build;
        GameObject buildMovie = Player.Game.Prefab("BuildMovie", typeof(VideoPlayer));
        buildMovie.transform.localPosition = new Vector3(0, -1, 0);
        buildMovie.GetComponent<VideoPlayer>().clip = new VideoClip("BuildMovie", 14);

        // specials is filled by slot rather than in building order: the slot is the type's index
        // in the list at 311.
        GameObject city = new GameObject("City");
        GameObject[] specials = new GameObject[5];
        foreach (var b in Buildings)
        {
            // Each building is tagged, given a 10-unit cube collider centred 5 up so it rests on
            // the ground, and gets the component of its tuple's type.
            GameObject go = Obj(b.name, city.transform, new Vector3(b.x, 0, b.z), typeof(BoxCollider));
            go.tag = GameAsset.TAG;
            Set(go.GetComponent<BoxCollider>(), new Vector3(0, 5, 0), new Vector3(10, 10, 10));
            // The cast throws if a type listed in Buildings does not derive from GameAsset.
            GameAsset asset = (GameAsset)go.AddComponent(b.type);
            GameObject[] levels = new GameObject[b.levels];
            // There is one empty Level child per level, e.g. Energy with 2 levels gets Level0 and
            // Level1, and they become mUpgrades.
            for (int i = 0; i < levels.Length; i++) levels[i] = Obj("Level" + i, go.transform, Vector3.zero, typeof(MeshRenderer));
            asset.mUpgrades = levels;
            // Every building shares the same three prefab objects.
            Player.Game.Set(asset, "mBuildAnimation", buildAnimation);
            Player.Game.Set(asset, "mBuildMovie", buildMovie);
            Player.Game.Set(asset, "mAlertPrefab", alertPrefab);
            // IndexOf gives 0 to 4 for the five special types, e.g. Barrage → 0 and Airport → 4,
            // and -1 for every other type. Each special type appears exactly once in Buildings, so
            // each slot is filled once.
            int special = Array.IndexOf(new[] { typeof(BarrageAsset), typeof(HotelAsset), typeof(StadiumAsset), typeof(StationAsset), typeof(AirportAsset) }, b.type);
            if (special >= 0)
            {
                specials[special] = go;
                // Index 1 picks the second entry of canvasAlerts set at 327, the special-offer
                // window. Other buildings keep the field's default.
                asset.mCanvasAlertIndex = 1;
            }
        }

        // The alert windows: maintenance (0) and special offer (1), each with Pay, Skip and the
        // message's Localize at GetChild(0).GetChild(1); and the no-funds window.
        GameObject alertWindow = AlertWindow("AlertWindow", "alert_maintenance");
        GameObject specialWindow = AlertWindow("SpecialWindow", "alert_special");
        GameObject noFunds = Ui("NoFundsWindow", sCanvas, 0, 0, 500, 300, typeof(Image));
        Term("Message", noFunds.transform, 0, 50, "alert_no_funds", 400);
        Button("OK", noFunds.transform, 0, -80, () => noFunds.SetActive(false));
        noFunds.SetActive(false);
        // The order of canvasAlerts must match mCanvasAlertIndex: 0 is maintenance and 1 is the
        // special offer.
        Add<AlertServiceLocator>(new GameObject("AlertServiceLocator"), "canvasAlerts", new[] { alertWindow, specialWindow }, "noFundsAlert", noFunds);

        // The top bar: population, the indicators, the year, and the buttons that open windows.
        GameObject top = Ui("TopBar", sCanvas, 0, 330, 1280, 60, typeof(Image));
        Text population = Label("Population", top.transform, -560, 0);
        GameObject[] indicators = new GameObject[5];
        string[] indicatorNames = { "Happiness", "Employment", "Pollution", "Criminality", "Traffic" };
        for (int i = 0; i < 5; i++)
        {
            // The indicators sit at x = -420 + i×120, that is -420, -300, -180, -60 and 60. Their
            // index order is the order InitGame's fields are wired in at the end of Build.
            indicators[i] = Ui(indicatorNames[i], top.transform, -420 + i * 120, 0, 110, 50);
            // Each indicator's slider runs from 0 to 1 and is not interactable, so it only
            // displays a value.
            Slider("Slider", indicators[i].transform, 0, -10, 0, 1, 100).interactable = false;
            Label("ProcentTxt", indicators[i].transform, 0, 10, "", 100);
        }
        Text year = Label("Year", top.transform, 200, 0, "", 80);
        // The year text goes to both the statistics window and NextYear; the score text goes only
        // to the statistics window.
        Text score = Label("ScoreBudget", top.transform, 290, 0, "", 100);

        // The settings: the sound slider that the notifications and the storm follow.
        SettingsPanel settings = SettingsWindow();

        // The windows that UI_Main's state machine opens by name, and goes Back from.
        GameObject panels = Ui("Panels", sCanvas, 0, 0, 1280, 720);
        // InitGame stays disabled until every field it reads is set; the statistics, asset-info
        // and balance windows receive the reference meanwhile.
        InitGame initGame = new GameObject("InitGame").AddComponent<InitGame>();
        initGame.enabled = false;
        StatisticsPanel statistics = StatisticsWindow(panels.transform, initGame, year, score, out Text yearStats);
        AssetInfo assetInfo = AssetInfoWindow(panels.transform, initGame);
        BalancePanel balance = BalanceWindow(panels.transform, initGame);
        GameObject map = MapWindow(panels.transform);

        // UI_Main shares this object with the state machine it drives.
        GameObject ui = new GameObject("UI", typeof(PlayMakerFSM));
        UI_Main uiMain = ui.AddComponent<UI_Main>();
        TasksPointsManagement tasks = TasksWindow(panels.transform, uiMain);
        PlayMakerFSM fsm = ui.GetComponent<PlayMakerFSM>();
        fsm.Fsm.AddState("Main");
        // Main is the start state. Each window gets a state named after its GameObject, a global
        // transition with that same name, and a "Back" transition to Main. LaunchWindow is called
        // with those names or with "Back".
        fsm.Fsm.StartState = "Main";
        foreach (GameObject window in new[] { statistics.gameObject, balance.gameObject, map, tasks.gameObject, settings.gameObject })
        {
            // Each window is hidden before it is registered, so only the state machine brings it
            // up.
            window.SetActive(false);
            fsm.Fsm.AddState(window.name, window);
            fsm.Fsm.AddGlobalTransition(window.name, window.name);
            fsm.Fsm.AddTransition(window.name, "Back", "Main");
            // Every registered window gets an X button at its top right that sends "Back".
            Button("Close", window.transform, 560, 300, () => uiMain.LaunchWindow("Back"), "X", 40, 40);
        }
        // These strings must equal the windows' GameObject names registered above. The buttons
        // read the first three letters ("Sta", "Bal", "Map", "Tas", "Set") and sit at x = 380,
        // 440, 500, 560, 620.
        string[] opens = { "StatisticsPanel", "BalancePanel", "MapPanel", "TasksPanel", "SettingsPanel" };
        for (int i = 0; i < opens.Length; i++)
        {
            // A copy per iteration is needed: a lambda that captured the for loop's i would read
            // its final value, 5, on every click.
            string window = opens[i];
            Button(window + "Btn", top.transform, 380 + i * 60, 0, () => uiMain.LaunchWindow(window), window.Substring(0, 3), 50, 40);
        }

        // The year: the next-year button, the congratulations, failure and game-won windows, the storm.
        NextYearAction nextYear = NextYearActionObject(initGame, settings, statistics, balance, year, yearStats, cam.transform, city.transform, specials);
        // The button is made with no click handler, so DoNextYearAction is its first listener.
        UnityEventTools.AddPersistentListener(Button("NextYearBtn", top.transform, 100, 0, null, "Next year", 100, 40).onClick, nextYear.DoNextYearAction);
        // tasks.OnNextYear is added second, so it runs after the year action.
        UnityEventTools.AddPersistentListener(top.transform.Find("NextYearBtn").GetComponent<Button>().onClick, tasks.OnNextYear);

        NewsReels news = NewsReel();
        CustomizeModelSub avatar = Avatar();

        GameObject actions = new GameObject("AssetActions");
        // AssetActions gets the settings, the asset-info window and its own one-second
        // Notification sound.
        Add<AssetActions>(actions, "mSettings", settings, "mAssetInfo", assetInfo.gameObject, "mNotification", Audio(actions, "Notification", 1));

        // "#,0" groups thousands and drops decimals, e.g. 1234567.8 shows as "1,234,568" under a
        // culture that uses commas.
        Add<DebugBudgetProps>(new GameObject("DebugBudgetProps")).floatFormat = "#,0";
        GameObject debug = Ui("GlobalParamsDebug", sCanvas, -500, -250, 260, 200);
        Debugging.GlobalParamsDebug globals = debug.AddComponent<Debugging.GlobalParamsDebug>();
        string[] globalNames = { "TotalPopulation", "TotalPollution", "TotalPopulationReduction", "TotalHappiness", "TotalUnhappiness",
            "TotalCriminality", "CurrentCriminality", "TotalEmployment", "CurrentEmployment" };
        // Each name is used both for the label and for the field it fills. The labels step down 22
        // units from y = 90 to 90 − 8×22 = -86, inside the 200-unit panel.
        for (int i = 0; i < globalNames.Length; i++) Player.Game.Set(globals, globalNames[i], Label(globalNames[i], debug.transform, 0, 90 - i * 22, "", 260));

        // CameraParts looks up Panels/MapPanel/Map, and Extras looks up the alert, no-funds,
        // year-end and asset-info windows. Both calls must therefore follow the building of those
        // windows.
        CameraParts(cam, goTo, city.transform);
        Extras(settings, city.transform);

        // InitGame comes last: its OnEnable sets up the city from the save, or from the start layout.
        Wire(initGame, "mPopulation", population, "mHappiness", indicators[0], "mEmployment", indicators[1],
            "mPolution", indicators[2], "mCriminality", indicators[3], "mTraffic", indicators[4]);
        // These three follow the same order as canvasAlerts, with the no-funds message last.
        // Message finds each alert's text by child position.
        initGame.mLocalizationAlerts = new[] { Message(alertWindow), Message(specialWindow), noFunds.transform.Find("Message").GetComponent<Localize>() };
        initGame.mNewsReels = news;
        Wire(initGame, "mCustomizeModelSub", avatar, "mStatisticiPanelRef", statistics);
        // Enabling InitGame is the last step of the wiring, after all the fields above are set.
        initGame.enabled = true;

        // A new game starts the task points at 0; a continued one gets them back.
        if (LoadManager.HasSavedData()) tasks.ResumeTasksPoints();
        else tasks.ResetTasksPointsNo();
    }

    /// <summary>
    /// This sets a box collider's centre and size in local units.
    /// </summary>
    static void Set(BoxCollider _box, Vector3 _center, Vector3 _size)
    {
        _box.center = _center;
        _box.size = _size;
    }
}
