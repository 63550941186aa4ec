/*
 * Builds each City window and panel with the child names, order and positions its script looks
 * them up by. Most private fields are filled by name through Player.Game.Set, and some public ones
 * directly. Small helpers make silent audio sources, plain image windows and the two-part alert
 * window whose message Message finds by child index. MapWindow and TasksWindow also rely on child
 * order. NextYearActionObject builds the end-of-year windows and the storm. It then wires
 * NextYearAction to panels made elsewhere and finds TopBar on sCanvas, so it must run after Build
 * has made the top bar.
 */
using Assets.Scripts.GameGUI.Tasks;
using GameGUI;
using I2.Loc;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>The City scene's windows and panels, each with the children its script looks up.</summary>
public static partial class CityScene
{
    /// <summary>
    /// Both the statistics alert labels and the balance sliders follow this order. Field names are
    /// built from these words, e.g. "mHealthAlertNo" and "mHealth", so any entry must match a field
    /// of the same name.
    /// </summary>
    static readonly string[] Domains = { "Health", "Education", "Culture", "Business", "Administration", "Tourism" };

    /// <summary>An AudioSource with a blank clip of that many seconds.</summary>
    static AudioSource Audio(GameObject _go, string _clip, float _seconds, bool _loop = false)
    {
        AudioSource source = _go.AddComponent<AudioSource>();
        // The sample count is seconds × 44100, in mono at 44100 Hz, truncated by the cast. For
        // example, 0.2 s gives 8820 samples and 60 s gives 2,646,000.
        source.clip = AudioClip.Create(_clip, (int)(_seconds * 44100), 1, 44100, false);
        source.loop = _loop;
        return source;
    }

    static GameObject Window(string _name, Transform _parent, float _w = 1000, float _h = 600)
    {
        // A window is an image centred on its parent, 1000×600 unless another size is given.
        return Ui(_name, _parent, 0, 0, _w, _h, typeof(Image));
    }

    /// <summary>An alert window: Pay (with its Text) and Skip, and the message at GetChild(0).GetChild(1).</summary>
    static GameObject AlertWindow(string _name, string _term)
    {
        // Creation order sets the indices Message depends on: Panel is child 0 of the window,
        // Title is child 0 of Panel and Message is child 1.
        GameObject w = Window(_name, sCanvas, 500, 300);
        GameObject panel = Ui("Panel", w.transform, 0, 50, 480, 180);
        Term("Title", panel.transform, 0, 60, "alert_title", 400);
        Term("Message", panel.transform, 0, 0, _term, 400);
        // Pay starts with an empty label and Skip shows its own name. Neither gets a click handler
        // here.
        Button("Pay", w.transform, -100, -100, null, "");
        Button("Skip", w.transform, 100, -100, null);
        w.SetActive(false);
        return w;
    }

    static Localize Message(GameObject _alertWindow)
    {
        // This depends on the creation order in AlertWindow; adding a child before Panel or before
        // Title would return the wrong object.
        return _alertWindow.transform.GetChild(0).GetChild(1).GetComponent<Localize>();
    }

    static SettingsPanel SettingsWindow()
    {
        GameObject w = Window("SettingsPanel", sCanvas, 600, 400);
        // The sounds sit under their own root, not under the window. Hiding the settings window in
        // Build therefore does not deactivate their AudioSources.
        GameObject sounds = new GameObject("Sounds");
        SettingsPanel settings = w.AddComponent<SettingsPanel>();
        settings.backgroundSound = Audio(Obj("BackgroundMusic", sounds.transform, Vector3.zero), "Music", 60, true);
        settings.btnClick = Audio(Obj("ButtonClick", sounds.transform, Vector3.zero), "Click", 0.2f);
        // This starts as a one-element array; Extras later replaces it with this entry plus the
        // airport's sound.
        settings.airplanes = new[] { Audio(Obj("Airplane", sounds.transform, Vector3.zero), "Airplane", 5, true) };
        settings.alerts = Audio(Obj("AlertSound", sounds.transform, Vector3.zero), "Alert", 1);
        // Background music starts at once and loops its 60-second clip.
        settings.backgroundSound.Play();

        (settings.musicToggle, settings.musicSlider, settings.musicTextOn, settings.musicTextOff) =
            VolumeControls("Music", w.transform, 100, settings.OnMusicToggle, settings.OnMusicSlider);
        (settings.soundToggle, settings.soundSlider, settings.soundTextOn, settings.soundTextOff) =
            VolumeControls("Sound", w.transform, 0, settings.OnSoundToggle, settings.OnSoundSlider);

        Button("Resume", w.transform, -100, -120, settings.OnResumeBtn);
        Button("MainMenu", w.transform, 100, -120, settings.OnMainMenuBtn);
        return settings;
    }

    /// <summary>A toggle and a slider (both at full) that call the settings, and the On/Off texts beside them.</summary>
    static (Toggle, Slider, GameObject, GameObject) VolumeControls(string _name, Transform _window, float _y,
        UnityEngine.Events.UnityAction<bool> _onToggle, UnityEngine.Events.UnityAction<float> _onSlider)
    {
        Toggle toggle = Ui(_name + "Toggle", _window, -200, _y, 40, 40, typeof(Image), typeof(Toggle)).GetComponent<Toggle>();
        Slider slider = Slider(_name + "Slider", _window, 50, _y);
        // The slider's default range is 0 to 1, so 1 is full. It is set before any listener is
        // added, so it calls no settings handler.
        slider.value = 1;
        GameObject on = Label(_name + "On", _window, -140, _y, "On", 60).gameObject;
        // "On" and "Off" share a position, and only "On" starts visible.
        GameObject off = Label(_name + "Off", _window, -140, _y, "Off", 60).gameObject;
        off.SetActive(false);
        UnityEventTools.AddPersistentListener(toggle.onValueChanged, _onToggle);
        UnityEventTools.AddPersistentListener(slider.onValueChanged, _onSlider);
        return (toggle, slider, on, off);
    }

    static StatisticsPanel StatisticsWindow(Transform _parent, InitGame _initGame, Text _year, Text _score, out Text _yearStats)
    {
        GameObject w = Window("StatisticsPanel", _parent);
        StatisticsPanel panel = w.AddComponent<StatisticsPanel>();
        Player.Game.Set(panel, "mInitGame", _initGame);
        for (int i = 0; i < Domains.Length; i++)
            Player.Game.Set(panel, "m" + Domains[i] + "AlertNo", Label(Domains[i] + "Alerts", w.transform, 400, 200 - i * 40, "", 60));
        // The tax slider runs from 0 to 0.25.
        Player.Game.Set(panel, "mTaxSlider", Slider("TaxSlider", w.transform, -200, 250, 0, 0.25f));
        Player.Game.Set(panel, "mTotalTaxPercentage", Label("TaxPercent", w.transform, 0, 250));
        Player.Game.Set(panel, "mTotalBudget", Label("TotalBudget", w.transform, 200, 250));
        // The rows are the six domains plus Reserve, each filling a field named like
        // "mReservePanel". Their three stat labels sit at x = 10, 120 and 230 (-100 + j×110).
        string[] panels = { "Health", "Education", "Culture", "Business", "Administration", "Tourism", "Reserve" };
        for (int i = 0; i < panels.Length; i++)
        {
            GameObject row = Ui(panels[i], w.transform, -150, 200 - i * 40, 500, 30);
            Label("Name", row.transform, -200, 0, panels[i], 100);
            for (int j = 1; j <= 3; j++) Label("labelStat" + j, row.transform, -100 + j * 110, 0, "", 100);
            Player.Game.Set(panel, "m" + panels[i] + "Panel", row);
        }
        Player.Game.Set(panel, "mTotalIncome", Label("TotalIncome", w.transform, -40, -100, "", 100));
        Player.Game.Set(panel, "mTotalExpenses", Label("TotalExpenses", w.transform, 70, -100, "", 100));
        Player.Game.Set(panel, "mTotalOverall", Label("TotalOverall", w.transform, 180, -100, "", 100));
        // The panel writes to the top bar's score text.
        Player.Game.Set(panel, "mPanelScoreBudget", _score);
        // This year label is passed back out, not set on the panel; Build gives it to
        // NextYearAction as mYearTextStats.
        _yearStats = Label("Year", w.transform, -400, 250, "", 80);
        return panel;
    }

    static Assets.AssetInfo AssetInfoWindow(Transform _parent, InitGame _initGame)
    {
        GameObject w = Window("AssetInfo", _parent, 700, 500);
        // Unity calls Awake on a component added to an inactive object only once the object is
        // activated. So AssetInfo's fields below are all in place before it first runs.
        w.SetActive(false);
        Assets.AssetInfo info = w.AddComponent<Assets.AssetInfo>();
        info.redArrow = new Sprite { name = "RedArrow" };
        info.greenArrow = new Sprite { name = "GreenArrow" };
        info.initRef = _initGame;
        Player.Game.Set(info, "mAssetName", Label("Name", w.transform, 0, 220, "", 400));
        // Each row fills a field like "mLevel" or "mPolution" with a two-element array of its
        // current and next texts. Each row's arrow image goes into mArrows at the same index.
        string[] rows = { "Level", "Income", "Maintenance", "Population", "Happiness", "Polution", "Criminality" };
        Image[] arrows = new Image[rows.Length];
        for (int i = 0; i < rows.Length; i++)
        {
            GameObject row = Ui(rows[i], w.transform, 0, 160 - i * 40, 600, 30);
            Label("Name", row.transform, -200, 0, rows[i], 120);
            Text current = Label("Current", row.transform, -50, 0, "", 120);
            Text next = Label("Next", row.transform, 150, 0, "", 120);
            arrows[i] = Image("Arrow", row.transform, 250, 0, 20, 20);
            Player.Game.Set(info, "m" + rows[i], new[] { current, next });
        }
        Player.Game.Set(info, "mArrows", arrows);
        Player.Game.Set(info, "mPayButton", Button("Pay", w.transform, -100, -200, info.UpgradeInfo, "").gameObject);
        // Cancel and OK both close the window; Extras binds Escape to Cancel.
        Player.Game.Set(info, "mCancelButton", Button("Cancel", w.transform, 100, -200, info.CloseAssetInfo).gameObject);
        Player.Game.Set(info, "mOkButton", Button("OK", w.transform, 0, -200, info.CloseAssetInfo).gameObject);
        // This panel carries the max-level message.
        GameObject reached = Ui("LevelReached", w.transform, 0, -140, 400, 40);
        Term("Text", reached.transform, 0, 0, "asset_max_level", 400);
        Player.Game.Set(info, "mPanelLevelReached", reached);
        return info;
    }

    static BalancePanel BalanceWindow(Transform _parent, InitGame _initGame)
    {
        GameObject w = Window("BalancePanel", _parent);
        BalancePanel panel = w.AddComponent<BalancePanel>();
        // The balance alert is a child of the balance window, hidden at first and closed by its
        // own OK button.
        GameObject alert = Window("BalanceAlert", w.transform, 400, 200);
        Term("Message", alert.transform, 0, 30, "alert_balance", 360);
        Button("OK", alert.transform, 0, -60, () => alert.SetActive(false));
        alert.SetActive(false);
        Player.Game.Set(panel, "mAlert", alert);
        Player.Game.Set(panel, "mInitGame", _initGame);
        Player.Game.Set(panel, "mTaxRevenue", Label("TaxRevenue", w.transform, -200, 250));
        Player.Game.Set(panel, "mReserveBudget", Label("ReserveBudget", w.transform, 200, 250));
        Player.Game.Set(panel, "mGreenSliderImage", new Sprite { name = "GreenHandle" });
        Player.Game.Set(panel, "mRedSliderImage", new Sprite { name = "RedHandle" });
        for (int i = 0; i < Domains.Length; i++)
        {
            // The domain groups step down from y = 180 to -120 in 60-unit steps. Each slider, with
            // a "Handle Slide Area" and "Handle" beneath it, fills a field named after its domain.
            GameObject group = Ui(Domains[i], w.transform, 0, 180 - i * 60, 800, 50);
            Label("Name", group.transform, -330, 0, Domains[i], 120);
            Slider slider = Slider("Slider", group.transform, -50, 0, 0, 1, 400);
            Image("Handle", Ui("Handle Slide Area", slider.transform, 0, 0, 400, 20).transform, 0, 0, 20, 20);
            Label("TxtProcent", group.transform, 230, 0, "", 80);
            // TxtProcent and TxtSuma sit in the group beside the slider.
            Label("TxtSuma", group.transform, 340, 0, "", 140);
            Player.Game.Set(panel, "m" + Domains[i], slider);
        }
        return panel;
    }

    /// <summary>The map: children 2, 3 and 4 hold the revenue, reserve and to-distribute texts.</summary>
    static GameObject MapWindow(Transform _parent)
    {
        GameObject w = Window("MapPanel", _parent);
        // The children are created in the order Map (0), Regions (1), TaxRevenue (2), Reserve (3)
        // and ToDistribute (4). Any object made before ToDistribute would shift the indices the
        // panel reads.
        Image mapImage = Image("Map", w.transform, 0, 0, 500, 500);
        GameObject regions = Ui("Regions", w.transform, 0, 0, 500, 500);
        string[] figures = { "TaxRevenue", "Reserve" };
        for (int i = 0; i < 2; i++)
        {
            // The two figures stand at x = 380, y = 150 and 70, each with an icon, a caption and a
            // value text.
            GameObject figure = Ui(figures[i], w.transform, 380, 150 - i * 80, 200, 60);
            Image("Icon", figure.transform, -80, 0, 30, 30);
            Label("Label", figure.transform, 0, 15, figures[i], 120);
            Label("Value", figure.transform, 0, -15, "", 120);
        }
        GameObject distribute = Ui("ToDistribute", w.transform, 380, -10, 200, 60);
        // ToDistribute has an extra Box level that the two figures above don't have.
        GameObject box = Ui("Box", distribute.transform, 0, 0, 200, 60);
        Label("Label", box.transform, 0, 15, "ToDistribute", 120);
        Label("Value", box.transform, 0, -15, "", 120);

        MapPanel map = w.AddComponent<MapPanel>();
        CardinalPointsClick cardinal = w.AddComponent<CardinalPointsClick>();
        map.mapRef = mapImage;
        map.clearMap = new Sprite { name = "ClearMap" };
        // The map starts out showing the clear sprite.
        mapImage.sprite = map.clearMap;
        cardinal.ImgBudget = Image("ImgBudget", w.transform, -380, 150, 150, 100).gameObject;
        cardinal.ImgReserve = Image("ImgReserve", w.transform, -380, -10, 150, 100).gameObject;
        string[] names = { "North", "South", "West", "East" };
        string[] codes = { GlobalParameters.NorthRegion, GlobalParameters.SouthRegion, GlobalParameters.WestRegion, GlobalParameters.EastRegion };
        // These are the positions of North, South, West and East, (0,200), (0,-200), (-200,0) and
        // (200,0). Both the overlay and the region button use them.
        float[,] at = { { 0, 200 }, { 0, -200 }, { -200, 0 }, { 200, 0 } };
        for (int i = 0; i < 4; i++)
        {
            // A per-iteration copy, so each region button's lambda keeps its own code rather than
            // the loop's last one.
            string code = codes[i];
            Sprite sprite = new Sprite { name = "Map" + names[i] };
            GameObject popUp = Window("PopUp" + names[i], w.transform, 200, 100);
            GameObject overlay = Image("Overlay" + names[i], w.transform, at[i, 0], at[i, 1], 200, 200).gameObject;
            GameObject preview = Image("Preview" + names[i], w.transform, -380, -200, 150, 100).gameObject;
            popUp.SetActive(false);
            overlay.SetActive(false);
            // Each region's pop-up, overlay and preview start hidden. They fill fields such as
            // "popUpNorth" and "overlayNorth", and on the click script "Preview" followed by the
            // region code.
            preview.SetActive(false);
            Player.Game.Set(map, "map" + names[i], sprite);
            Player.Game.Set(map, "popUp" + names[i], popUp);
            Player.Game.Set(map, "overlay" + names[i], overlay);
            Player.Game.Set(cardinal, "Preview" + code, preview);
            // The button is named and labelled with the region code. SetClickedRegion is added
            // with the button, so it runs before the click handler added next.
            Button region = Button(code, regions.transform, at[i, 0], at[i, 1], () => map.SetClickedRegion(code), code, 60, 60);
            // i follows the order of names, so 0 to 3 pick N, S, W and E. The cast gives the
            // conditional expression a delegate type for its method groups.
            UnityEventTools.AddPersistentListener(region.onClick, i == 0 ? cardinal.N_Click : i == 1 ? cardinal.S_Click : i == 2 ? (UnityEngine.Events.UnityAction)cardinal.W_Click : cardinal.E_Click);
        }
        return w;
    }

    /// <summary>The tasks window: the points total and the objectives, each with Tick and Points/PointsText.</summary>
    static TasksPointsManagement TasksWindow(Transform _parent, UI_Main _uiMain)
    {
        GameObject w = Window("TasksPanel", _parent);
        TasksPointsManagement tasks = w.AddComponent<TasksPointsManagement>();
        tasks.uiMainRef = _uiMain;
        // The points total starts as "0".
        tasks.displayPanel = Label("Points", w.transform, 0, 250, "0").gameObject;
        tasks.taskListParrent = Ui("Objectives", w.transform, 0, 0, 800, 400);
        string[] objectives = { "Happiness", "Employment", "Polution", "Criminality", "SpecialBuildings", "SolvedAlerts" };
        int[] bonus = { 100, 100, 100, 100, 50, 10 };
        for (int i = 0; i < objectives.Length; i++)
        {
            GameObject row = Ui(objectives[i], tasks.taskListParrent.transform, 0, 150 - i * 50, 800, 40);
            // Each objective's term is "task_" plus the lower-cased name, e.g.
            // "task_specialbuildings". The rows step down from y = 150 to -100.
            Term("Name", row.transform, -250, 0, "task_" + objectives[i].ToLowerInvariant(), 300);
            // The tick starts hidden.
            Image("Tick", row.transform, 300, 0, 30, 30).enabled = false;
            GameObject points = Ui("Points", row.transform, 150, 0, 100, 30);
            // The bonuses, in row order, are 100, 100, 100, 100, 50 and 10.
            Label("PointsText", points.transform, 0, 0, bonus[i].ToString(), 100);
            // The field, e.g. "displaySolvedAlertsPoints", gets the PointsText object, which is
            // child 0 of Points.
            Player.Game.Set(tasks, "display" + objectives[i] + "Points", points.transform.GetChild(0).gameObject);
        }
        Button("ResetList", w.transform, 0, -250, tasks.ResetObjectivesList, "OK");
        return tasks;
    }

    static NextYearAction NextYearActionObject(InitGame _initGame, SettingsPanel _settings, StatisticsPanel _statistics, BalancePanel _balance,
        Text _year, Text _yearStats, Transform _camera, Transform _city, GameObject[] _specials)
    {
        // The three year-end windows sit on sCanvas. Extras later finds their Continue and Restart
        // buttons by name.
        NextYearAction next = new GameObject("NextYear").AddComponent<NextYearAction>();
        GameObject congrats = Window("CongratsWindow", sCanvas, 500, 300);
        Term("Message", congrats.transform, 0, 60, "year_congrats", 400);
        Text congratsYear = Label("Year", congrats.transform, 0, 0, "", 100);
        // The next year starts from the save: InitGame is set up again, then the year's special offer shows.
        Button("Continue", congrats.transform, 0, -100, () =>
        {
            congrats.SetActive(false);
            _initGame.enabled = false;
            _initGame.enabled = true;
            next.ShowSpecialAlert();
        });
        GameObject failure = Window("FailureWindow", sCanvas, 500, 300);
        Term("Message", failure.transform, 0, 60, "year_failure", 400);
        Button("Restart", failure.transform, 0, -100, next.RestartGame);
        GameObject won = Window("GameWonWindow", sCanvas, 500, 300);
        Term("Message", won.transform, 0, 60, "year_game_won", 400);
        // Failure and game-won both restart through the same method.
        Button("Restart", won.transform, 0, -100, next.RestartGame);
        foreach (GameObject window in new[] { congrats, failure, won }) window.SetActive(false);

        GameObject storm = Player.Game.Prefab("Storm");
        // The storm's Clouds child sits 50 units up and plays a looping 8-second thunder clip.
        Audio(Obj("Clouds", storm.transform, new Vector3(0, 50, 0)), "Thunder", 8, true).Play();

        // mGUIMenu is found by path, so TopBar must already exist. mSpecialAssets holds the
        // specials in slot order: Barrage, Hotel, Stadium, Station, Airport.
        Wire(next,
            "mSettings", _settings, "mStatisticsPanel", _statistics, "mBalancePanel", _balance,
            "mYearText", _year, "mYearTextStats", _yearStats, "mCongratsYear", congratsYear,
            "mMainCamera", _camera, "mCity", _city, "mStormPrefab", storm,
            "mCongratsWindow", congrats, "mFailureWindow", failure, "mGameWonWindow", won,
            "mGUIMenu", sCanvas.Find("TopBar").gameObject, "mInitGame", _initGame, "mSpecialAssets", _specials);
        return next;
    }

    /// <summary>The news ticker: pooled story, pinpoint (with a location button) and bracket elements.</summary>
    static NewsReels NewsReel()
    {
        // The horizontal layout group positions its children, so the x and y given to each story
        // are overridden.
        GameObject reel = Ui("NewsReel", sCanvas, 0, -340, 1280, 30, typeof(HorizontalLayoutGroup), typeof(LanguageSource));
        NewsReels news = reel.AddComponent<NewsReels>();
        // The pools hold 4 text stories 200 wide, 4 pinpoint stories 240 wide and 6 brackets 20
        // wide.
        news.speed = 60;
        news.locSource = reel.GetComponent<LanguageSource>();
        news.textStories = new NewsReels_TextElem[4];
        news.pinpointStories = new NewsReels_TextElem[4];
        news.brackets = new NewsReels_TextElem[6];
        for (int i = 0; i < 4; i++)
        {
            news.textStories[i] = Story("Story" + i, reel.transform, 200, false);
            news.pinpointStories[i] = Story("PinStory" + i, reel.transform, 240, false);
            // The location button sits at x = 110 inside a 240-wide story, near its right edge.
            GameObject location = Ui("Location", news.pinpointStories[i].transform, 110, 0, 20, 20, typeof(Image), typeof(Button));
            news.pinpointStories[i].btnRef = location.GetComponent<Button>();
        }
        for (int i = 0; i < 6; i++)
        {
            news.brackets[i] = Story("Bracket" + i, reel.transform, 20, true);
            // Brackets show a fixed "|" and get no Localize.
            news.brackets[i].textRef.text = "|";
        }
        return news;
    }

    static NewsReels_TextElem Story(string _name, Transform _reel, float _width, bool _bracket)
    {
        Text text = Label(_name, _reel, 0, 0, "", _width);
        NewsReels_TextElem elem = text.gameObject.AddComponent<NewsReels_TextElem>();
        elem.isBracket = _bracket;
        elem.textRef = text;
        if (!_bracket) elem.locRef = text.gameObject.AddComponent<Localize>();
        // Every element starts inactive, so the reel begins with all of its pool unused.
        text.gameObject.SetActive(false);
        return elem;
    }

    /// <summary>The avatar's three materials and the arrows that cycle their colour variants.</summary>
    static CustomizeModelSub Avatar()
    {
        GameObject avatar = new GameObject("Avatar");
        CustomizeModelSub model = avatar.AddComponent<CustomizeModelSub>();
        model.hairMat = new Material("Hair");
        model.shirtMat = new Material("Shirt");
        model.pantsMat = new Material("Pants");
        // The arrow pairs sit at x = ±40, on rows y = 60, 0 and -60 for hair, shirt and pants.
        GameObject panel = Ui("AvatarPanel", sCanvas, 560, 0, 140, 200);
        string[] parts = { "Hair", "Shirt", "Pants" };
        for (int i = 0; i < 3; i++)
        {
            // The copy keeps each lambda's part. dir, as a foreach variable, is already fresh in
            // each iteration.
            int part = i;
            foreach (int dir in new[] { -1, 1 })
                Button(parts[i] + (dir < 0 ? "Left" : "Right"), panel.transform, dir * 40, 60 - i * 60, () =>
                {
                    // The left arrow passes -1 and the right arrow passes 1 to the change method
                    // for its part.
                    if (part == 0) model.OnHairChange(dir);
                    else if (part == 1) model.OnShirtChange(dir);
                    else model.OnPantsChange(dir);
                }, dir < 0 ? "<" : ">", 40, 40);
        }
        return model;
    }
}
