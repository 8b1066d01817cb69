// The game's three scenes as the Unity player loads them: each builder makes the objects of one scene
// and wires their fields and buttons as the scene file does. Art is blank: sprites, materials and
// clips are named placeholders.
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Creates each scene's objects in code. Build picks a builder by scene name, and small helpers
/// make named objects carrying one component. Buttons and EventTriggers get persistent listeners
/// naming a target and method, which the host fires later by object name, so object names form the
/// command vocabulary. Splash makes the sound controller and start button. MainMenu makes the
/// integration manager, the menu canvas with its panels, popups registered through Player.Prefab,
/// vehicle selection and ten level buttons. GamePlay makes the level manager, the HUD and result
/// panels, three player cars, thirty levels built from LevelTasks, a screen fader and two traffic
/// cars.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Build compares against these same strings.
    /// </summary>
    public static readonly string[] Names = { "Splash", "MainMenu", "GamePlay" };

    // The rings of each level's four tasks, the same for the ten levels of every mission mode; levels
    // 1, 2, 3 and 6 carry one customer, the others two.
    static readonly string[][] LevelTasks =
    {
        new[] { "YellowRing_Paint", "YellowRing_Washing", "YellowRing_Lifter", "YellowRing_Oil" },
        new[] { "YellowRing_Paint", "YellowRing_Lifter", "YellowRing_Oil", "YellowRing_Engine" },
        new[] { "YellowRing_Paint", "YellowRing_Washing", "YellowRing_Oil", "YellowRing_Engine" },
        new[] { "YellowRing_Paint", "YellowRing", "YellowRing_Washing", "YellowRing_Lifter" },
        new[] { "YellowRing_Paint", "YellowRing", "YellowRing_Oil", "YellowRing_Engine" },
        new[] { "YellowRing_Paint", "YellowRing_Washing", "YellowRing_Lifter", "YellowRing_Engine" },
        new[] { "YellowRing_Paint", "YellowRing", "YellowRing_Lifter", "YellowRing_Oil" },
        new[] { "YellowRing_Paint", "YellowRing", "YellowRing_Washing", "YellowRing_Engine" },
        new[] { "YellowRing_Paint", "YellowRing", "YellowRing_Washing", "YellowRing_Oil" },
        new[] { "YellowRing_Paint", "YellowRing", "YellowRing_Lifter", "YellowRing_Engine" },
    };

    public static void Build(string scene)
    {
        // Any name other than Splash or MainMenu builds GamePlay.
        if (scene == "Splash")
            Splash();
        else if (scene == "MainMenu")
            MainMenu();
        else
            GamePlay();
    }

    /// <summary>
    /// Parenting passes false, so the child keeps its local transform rather than its world one.
    /// The active flag sets only activeSelf: an active child under an inactive parent is still
    /// inactive in the hierarchy.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The Collider is flagged as a trigger and placed relative to its parent. The tag is how
    /// several of these are told apart.
    /// </summary>
    static GameObject Trigger(string name, GameObject parent, Vector3 position, string tag = "Untagged")
    {
        GameObject go = Make(name, parent, true, tag);
        go.AddComponent<Collider>().isTrigger = true;
        go.transform.localPosition = position;
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Picture(string name, GameObject parent, float fill = 1f)
    {
        Image image = Make(name, parent).AddComponent<Image>();
        image.fillAmount = fill;
        return image;
    }

    /// <summary>
    /// Registers one persistent call of the named method on target, with an optional argument.
    /// Callers add further listeners to the returned button when one click must do two things.
    /// </summary>
    static Button Btn(string name, GameObject parent, Object target, string method, object argument = null, bool active = true)
    {
        Button button = Make(name, parent, active).AddComponent<Button>();
        button.onClick.AddPersistentListener(target, method, argument);
        return button;
    }

    /// <summary>
    /// Entry 0 is PointerDown and sends pressed. Entry 1 is PointerUp and sends 0. So "left" sends
    /// -1 on press and 0 on release, leaving the input cleared after every release.
    /// </summary>
    static void Control(string name, GameObject parent, Object target, string method, float pressed)
    {
        EventTrigger control = Make(name, parent).AddComponent<EventTrigger>();
        control.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.PointerDown });
        control.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.PointerUp });
        control.triggers[0].callback.AddPersistentListener(target, method, pressed);
        control.triggers[1].callback.AddPersistentListener(target, method, 0f);
    }

    /// <summary>
    /// One asset per name, in the given order.
    /// </summary>
    static Sprite[] Sprites(params string[] names)
    {
        return names.Select(n => new Sprite(n)).ToArray();
    }

    static Material[] Materials(params string[] names)
    {
        return names.Select(n => new Material(n)).ToArray();
    }

    static AudioClip[] Clips(params string[] names)
    {
        return names.Select(n => new AudioClip(n)).ToArray();
    }

    /// <summary>
    /// Vehicle selection and the level manager both get these four names in the same order. A
    /// colour index therefore picks the same material in both scenes, and the four entries line up
    /// with the four colour prices and buttons.
    /// </summary>
    static Material[] CarColors()
    {
        return Materials("White", "Red", "Blue", "Black");
    }

    static void Splash()
    {
        GameObject sound = Make("SoundController");
        sound.AddComponent<AudioSource>();
        SoundController sc = sound.AddComponent<SoundController>();
        sc.menu_music_clip = new AudioClip("MenuMusic");
        sc.ingame_music_clip = new AudioClip("IngameMusic");
        sc.btn_sound_clip = new AudioClip("ButtonClick");
        sc.level_complete = new AudioClip("LevelCompleteMusic");
        sc.game_over = new AudioClip("GameOverMusic");
        sc.greenRing = new AudioClip("GreenRing");
        sc.carCrash = new AudioClip("CarCrash");
        sc.starsCollect = new AudioClip("StarCollect");
        // Each list holds two clips.
        sc.GreetingSoundsList = Clips("Greeting1", "Greeting2");
        sc.CrashSoundsList = Clips("Crash1", "Crash2");
        sc.TrafficSoundsList = Clips("Horn1", "Horn2");

        GameObject canvas = Make("SplashCanvas");
        SplashUI splash = canvas.AddComponent<SplashUI>();
        // The Start button is also the only object in hideObj, and it calls SceneChange on the
        // same SplashUI.
        splash.hideObj = new[] { Btn("Start", canvas, splash, "SceneChange").gameObject };
        splash.Loading_txt = Label("LoadingText", canvas);
    }

    /// <summary>
    /// Used by both the menu's options panel and the gameplay control settings. The four toggle
    /// buttons also carry an Image, which the controller keeps so it can show the on, off, checked
    /// and unchecked sprites. Tilt and buttons call the same method and differ only in the string
    /// argument.
    /// </summary>
    static void Options(GameObject panel, string back)
    {
        OptionsUIController options = panel.AddComponent<OptionsUIController>();
        options.btnOn_Img = new Sprite("On");
        options.btnOff_Img = new Sprite("Off");
        options.checkboxOn = new Sprite("Checked");
        options.checkboxOff = new Sprite("Unchecked");
        options.music_Img = Btn("Music", panel, options, "MusicClicked").gameObject.AddComponent<Image>();
        options.sound_Img = Btn("Sound", panel, options, "SoundClicked").gameObject.AddComponent<Image>();
        options.tilt_Img = Btn("Tilt", panel, options, "CheckBoxClicked", "tilt").gameObject.AddComponent<Image>();
        options.button_Img = Btn("Buttons", panel, options, "CheckBoxClicked", "buttons").gameObject.AddComponent<Image>();
        // The back button has two listeners: BackPressed, then hiding the panel itself.
        Btn(back, panel, options, "BackPressed").onClick.AddPersistentListener(panel, "SetActive", false);
    }

    /// <summary>
    /// Sizes the price labels from the SKU array that Store holds as soon as it is added. Each pack
    /// button passes its SKU to CurrencyPack and carries its price label as a child. Callers choose
    /// the back method name, since the two uses differ.
    /// </summary>
    static GameObject StorePanel(string name, GameObject parent, bool active, string back)
    {
        GameObject panel = Make(name, parent, active);
        Store store = panel.AddComponent<Store>();
        store.tweenPos = panel.AddComponent<TweenPosition>();
        // The panel's tween starts 720 units below and is left disabled.
        store.tweenPos.from = new Vector3(0, -720, 0);
        store.tweenPos.enabled = false;
        store.goldPrices = new Text[store.SKU.Length];
        for (int i = 0; i < store.SKU.Length; i++)
            store.goldPrices[i] = Label("Price" + (i + 1), Btn("Pack" + (i + 1), panel, store, "CurrencyPack", store.SKU[i]).gameObject);
        Btn("StoreBack", panel, store, back);
        return panel;
    }

    static GameObject SpecialOffer(string name, GameObject parent)
    {
        GameObject offer = Make(name, parent, false);
        Label("OfferText", offer, "Special Offer: Unlock All Levels");
        // The close button deactivates its own offer object.
        Btn("OfferClose", offer, offer, "SetActive", false);
        return offer;
    }

    static void MainMenu()
    {
        IntegrationManager integration = Make("IntegrationManager").AddComponent<IntegrationManager>();
        integration.NeedPopup = true;
        // The popup canvas is a child of the integration manager's object.
        integration.CanvasObj = Make("PopUpCanvas", integration.gameObject);
        GameObject popUpPrefab = Make("PopUp");
        PopUp popUp = popUpPrefab.AddComponent<PopUp>();
        popUp.title_txt = Label("PopUpTitle", popUpPrefab);
        popUp.msg_txt = Label("PopUpMessage", popUpPrefab);
        popUp.btn_txt = Label("PopUpButton", Btn("PopUpOk", popUpPrefab, popUp, "BackBtn").gameObject);
        // The popup is a top-level object registered as a prefab, and PopUpObj refers to that same
        // object.
        Player.Prefab(popUpPrefab);
        integration.PopUpObj = popUpPrefab;
        integration.Settings = new[]
        {
            new IntegrationManager.myPlatform { AdmobBannerID = "admob-banner", AdmobInterstetialID = "admob-interstitial", AdmobRewardedVideoID = "admob-rewarded" }
        };
        integration.UnityAds_AndroidID = "unity-ads-game";
        integration.UnityAds_zoneID = "rewardedVideo";
        integration.HeyzappID = "heyzap-publisher";
        integration.AnalyticsID = "analytics-tracking";
        integration.Description = "Drive customers and service their cars!";
        integration.ShareType = IntegrationManager.typeOfSharing.Native_Text;
        // Delays are in seconds: 3600 is one hour, 86400 is one day.
        integration.notificationmanager = new[]
        {
            new IntegrationManager.NotificationManager { Description = "Your energy is full again, come back and drive!", Seconds = 3600 },
            new IntegrationManager.NotificationManager { Description = "Customers are waiting at the bus stop.", Seconds = 86400 }
        };

        GameObject canvas = Make("Canvas");
        UIController ui = canvas.AddComponent<UIController>();
        ui.totalCash = Label("Cash", canvas);
        ui.totalScore = Label("Score", canvas);
        ui.SKU = "unlock_all";
        // The button passes the same "unlock_all" string that ui.SKU holds, and its price label is
        // a child of the button.
        ui.unlockAll_txt = Label("UnlockAllPrice", Btn("UnlockAll", canvas, ui, "UnlockAll", "unlock_all").gameObject);
        GameObject modes = Make("ModeButtons", canvas);
        TweenPosition modeTween = modes.AddComponent<TweenPosition>();
        // Mode buttons slide in from 1280 units to the left. The tween starts disabled.
        modeTween.from = new Vector3(-1280, 0, 0);
        modeTween.enabled = false;
        ui.missionModeAnim = new[] { modeTween };
        for (int i = 1; i <= 3; i++)
            Btn("Mode" + i, modes, ui, "PressedMissionMode", i);
        Btn("RateUs", canvas, ui, "Rateus");
        Btn("DailyBonus", canvas, ui, "DailyBonusBtnClicked");
        // The listener target is read from IntegrationManager.Instance when this line runs, not
        // when the button is clicked.
        Btn("Share", canvas, IntegrationManager.Instance, "Share");
        ui.moreGames = Make("MoreGamesPanel", canvas, false);
        Btn("MoreGames", canvas, ui, "MoreGameBtnClicked");
        Btn("ShowMoreGames", ui.moreGames, IntegrationManager.Instance, "ShowMoreGames");
        Btn("MoreGamesClose", ui.moreGames, ui.moreGames, "SetActive", false);

        GameObject optionsPanel = Make("OptionsPanel", canvas, false);
        Options(optionsPanel, "OptionsBack");
        // One click calls SettingBtnClicked and also shows the options panel.
        Btn("Options", canvas, ui, "SettingBtnClicked").onClick.AddPersistentListener(optionsPanel, "SetActive", true);
        GameObject quit = Make("QuitPanel", canvas, false);
        QuitUIController quitUI = quit.AddComponent<QuitUIController>();
        Btn("QuitYes", quit, quitUI, "YesPressed");
        // QuitNo calls NoPressed and then hides the quit panel, while Quit opens it.
        Btn("QuitNo", quit, quitUI, "NoPressed").onClick.AddPersistentListener(quit, "SetActive", false);
        Btn("Quit", canvas, ui, "ExitBtnClicked").onClick.AddPersistentListener(quit, "SetActive", true);

        // A top-level, active store registered as a prefab. It is separate from the inactive
        // StorePanel inside the purchasing popup.
        ui.storeUI = StorePanel("StorePopUp", null, true, "BackBtnClicked");
        Player.Prefab(ui.storeUI);
        Btn("Store", canvas, ui, "StoreBtnClicked");
        // A top-level object, registered as a prefab below.
        ui.freeCash = Make("FreeCashPopUp");
        PopUp freeCash = ui.freeCash.AddComponent<PopUp>();
        freeCash.title_txt = Label("FreeCashTitle", ui.freeCash, "Free Cash");
        freeCash.msg_txt = Label("FreeCashMessage", ui.freeCash, "Watch A Video To Get 100 Gold");
        freeCash.btn_txt = Label("FreeCashButton", Btn("WatchVideo", ui.freeCash, ui, "FreeCashVideoClicked").gameObject, "Watch");
        Btn("FreeCashClose", ui.freeCash, freeCash, "BackBtn");
        Player.Prefab(ui.freeCash);
        Btn("FreeCash", canvas, ui, "FreeCashBtnClicked");

        GameObject loadingPanel = Make("LoadingPanel", canvas, false);
        Loading loading = loadingPanel.AddComponent<Loading>();
        loading.ProgressBarPanel = Make("LoadingBar", loadingPanel);
        loading.ProgressBarSlider = Picture("LoadingFill", loading.ProgressBarPanel, 0f);
        // Continue starts inactive, and the loading fill starts empty.
        loading.continueBtn = Btn("Continue", loadingPanel, loading, "ContinueBtnClicked", null, false).gameObject;
        loading.levelNo = Label("LevelNumber", loadingPanel);

        // The cars panel starts hidden, while VehicleSelection lives on its own active object and
        // holds the panel and the loading panel.
        GameObject cars = Make("CarsPanel", canvas, false);
        VehicleSelection vs = Make("VehicleSelection", canvas).AddComponent<VehicleSelection>();
        vs.carsPanel = cars;
        vs.loadingPanel = loadingPanel;
        vs.energySystem = cars.AddComponent<EnergySystem>();
        vs.energySystem.filler = Picture("EnergyBar", cars);
        GameObject showcase = Make("ShowcaseCar", cars);
        // The showcase rotates itself.
        showcase.AddComponent<CharacterRotation>().target = showcase.transform;
        Stickers stickers = showcase.AddComponent<Stickers>();
        stickers.matList = Materials("Flames", "Stripes", "Stars");
        stickers.stickersList = new[] { Make("StickerLeft", showcase).AddComponent<MeshRenderer>(), Make("StickerRight", showcase).AddComponent<MeshRenderer>() };
        vs.vehicles = new GameObject[3];
        vs.vehicleBodies = new MeshRenderer[3];
        // Prices are indexed like vehicles. Vehicle1 passes 0 and costs 0; Vehicle3 passes 2 and
        // costs 1000.
        vs.vehiclePrices = new[] { 0, 500, 1000 };
        vs.colors = CarColors();
        vs.colorPrices = new[] { 0, 100, 100, 200 };
        for (int i = 0; i < 3; i++)
        {
            vs.vehicles[i] = Make("Vehicle" + (i + 1) + "Model", showcase);
            vs.vehicleBodies[i] = vs.vehicles[i].AddComponent<MeshRenderer>();
            Btn("Vehicle" + (i + 1), cars, vs, "VehicleClicked", i);
            // Sticker buttons pass 0 to 2, matching the three sticker materials.
            Btn("Sticker" + (i + 1), cars, stickers, "StickersTexturesChange", i);
        }
        // Button count follows the colour list, so four buttons pass 0 to 3.
        for (int i = 0; i < vs.colors.Length; i++)
            Btn("Color" + (i + 1), cars, vs, "ColorClicked", i);
        Btn("EnergyVideo", cars, vs, "WatchVideoForEnergy");
        // Unlimited energy goes through UIController.UnlockAll with its own SKU string.
        Btn("UnlimitedEnergy", cars, ui, "UnlockAll", "energy_unlimited");
        Btn("CarPlay", cars, vs, "PlayBtnClicked");
        Btn("CarBack", cars, cars, "SetActive", false);

        GameObject purchasing = Make("PurchasingPopUp", canvas, false);
        PurchasingPopUp purchase = purchasing.AddComponent<PurchasingPopUp>();
        purchase.title = Label("PurchaseTitle", purchasing);
        purchase.msg = Label("PurchaseMessage", purchasing);
        purchase.yesBtn = Btn("Yes", purchasing, purchase, "YesBtnClicked").gameObject;
        purchase.noBtn = Btn("No", purchasing, purchase, "NoBtnClicked").gameObject;
        purchase.backBtn = Btn("PurchaseBack", purchasing, purchase, "BackBtnClicked").gameObject;
        purchase.storeBtn = Btn("PurchaseStore", purchasing, purchase, "StoreBtnClicked").gameObject;
        // The store inside the purchasing popup starts inactive, and its back method is
        // Back_BtnClicked rather than BackBtnClicked.
        purchase.storePop = StorePanel("StorePanel", canvas, false, "Back_BtnClicked");
        vs.purchasingPopUp = purchase;

        // A top-level object, registered as a prefab once its parts are wired.
        vs.genericPopUp = Make("GenericPopUp");
        GenericPopUp generic = vs.genericPopUp.AddComponent<GenericPopUp>();
        generic.title = Label("GenericTitle", vs.genericPopUp);
        generic.msg = Label("GenericMessage", vs.genericPopUp);
        generic.btnText = Label("GenericButton", Btn("GenericOk", vs.genericPopUp, generic, "ButtonCLicked").gameObject);
        generic.backBtn = Btn("GenericBack", vs.genericPopUp, generic, "BackButtonCLicked").gameObject;
        Player.Prefab(vs.genericPopUp);

        GameObject levels = Make("LevelPanel", canvas);
        LevelSelection selection = levels.AddComponent<LevelSelection>();
        selection.LevelUIPanel = levels;
        selection.LevelImgList = Sprites("LevelGreen", "LevelBlue", "LevelOrange", "LevelLocked");
        selection.levelList = new GameObject[10];
        selection.levelwiseStars = new LevelSelection.Stars[10];
        for (int i = 0; i < 10; i++)
        {
            // Buttons Level1 to Level10 pass 1 to 10. Each also gets an Image for the level
            // sprites and three inactive star children named like Level1Star1.
            GameObject level = Btn("Level" + (i + 1), levels, selection, "LevelsClick", i + 1).gameObject;
            level.AddComponent<Image>();
            selection.levelList[i] = level;
            selection.levelwiseStars[i] = new LevelSelection.Stars { name = level.name, totalStar = new GameObject[3] };
            for (int j = 0; j < 3; j++)
                selection.levelwiseStars[i].totalStar[j] = Make(level.name + "Star" + (j + 1), level, false);
        }
        string[] objectives = { "Pick Up The Customer", "Take The Car Through The Service Bays", "Finish Each Task Before Time Runs Out", "Drop The Customer At The Destination" };
        // Four objective labels are made and then all deactivated.
        selection.totalObjectivesList = objectives.Select((o, i) => Label("Objective" + (i + 1), levels, o).gameObject).ToArray();
        foreach (GameObject objective in selection.totalObjectivesList)
            objective.SetActive(false);
        // Play starts inactive. One click calls PlayBtnClicked and then shows the cars panel.
        selection.playBtn = Btn("Play", levels, selection, "PlayBtnClicked", null, false).gameObject;
        selection.playBtn.GetComponent<Button>().onClick.AddPersistentListener(cars, "SetActive", true);
        Btn("LevelBack", levels, selection, "BackBtnClicked");
    }

    /// <summary>
    /// Levels 1 to 30 map onto the ten task sets by (number - 1) % 10, so level 14 uses index 3 and
    /// levels 1, 11 and 21 share a set. The root is top-level and inactive. All thirty levels share
    /// one time label and washing panel.
    /// </summary>
    static Level BuildLevel(int number, Text timeText, GameObject washingPanel)
    {
        string[] tasks = LevelTasks[(number - 1) % 10];
        GameObject root = Make("Level" + number, null, false);
        Level level = root.AddComponent<Level>();
        level.TotalNoTask = tasks.Length;
        level.time = 300;
        level.TimeText = timeText;
        level.washingPanel = washingPanel;
        level.TaskList = new GameObject[tasks.Length];
        GameObject[] rings = new GameObject[tasks.Length];
        for (int t = 0; t < tasks.Length; t++)
        {
            // Each task is an inactive holder whose ring sits 40 units further along z per step,
            // so task 3's ring is at z 120.
            level.TaskList[t] = Make("Task" + (t + 1), root, false);
            rings[t] = Trigger(tasks[t], level.TaskList[t], new Vector3(0, 0, 40 * (t + 1)));
        }
        level.FinalDestinationPanel = Make("DestinationPanel", root, false);
        GameObject destination = Trigger("FinalDestination", level.FinalDestinationPanel, new Vector3(0, 0, 220), "FinalDestination");
        level.customerr = Customer("Customer1", root);
        // A plain "YellowRing" in the set marks a two-customer level. Its arrow targets are then
        // the first two rings and the destination, otherwise the first ring and the destination.
        if (tasks.Contains("YellowRing"))
        {
            level.customer_2 = Customer("Customer2", root);
            level.arrowPointer = new[] { rings[0], rings[1], destination };
        }
        else
        {
            level.arrowPointer = new[] { rings[0], destination };
        }
        level.SmokeParticleObj = Make("PaintSmoke", root, false).AddComponent<ParticleSystem>();
        level.PaintDoorObj = Make("PaintDoor", root).AddComponent<TweenRotation>();
        level.PaintDoorObj.to = new Vector3(0, 90, 0);
        level.PaintDoorObj.enabled = false;
        // Only sets with a lifter ring get a lifter, which rises 2 units when its tween runs.
        if (tasks.Contains("YellowRing_Lifter"))
        {
            level.tweenLifter = Make("Lifter", root).AddComponent<TweenPosition>();
            level.tweenLifter.to = new Vector3(0, 2, 0);
            level.tweenLifter.enabled = false;
        }
        // Oil and engine bays are built for every level, even when the set lacks those tasks.
        level.carPos_Oil = Make("OilBay", root).transform;
        level.carPos_Oil.localPosition = new Vector3(6, 0, 120);
        level.carPos_Engine = Make("EngineBay", root).transform;
        level.carPos_Engine.localPosition = new Vector3(-6, 0, 160);
        Trigger("PaintGate", root, new Vector3(0, 0, 30), "PaintGate");
        Trigger("WashGate", root, new Vector3(0, 0, 70), "WashGate");
        for (int i = 1; i <= 3; i++)
            Trigger("GreenRing" + i, root, new Vector3(0, 0, 50 * i + 5), "GreenPointer");
        Trigger("Star", Make("StarHolder", root), new Vector3(0, 1, 100), "Star");
        Trigger("Hurdle", root, new Vector3(3, 0, 90), "Hurdles");
        return level;
    }

    static Transform Customer(string name, GameObject parent)
    {
        GameObject customer = Make(name, parent);
        customer.AddComponent<Animator>();
        customer.AddComponent<CharacterBehaviour>();
        // Both customers of a level stand at the same spot.
        customer.transform.localPosition = new Vector3(5, 0, 40);
        return customer.transform;
    }

    static void GamePlay()
    {
        LevelManager manager = Make("LevelManager").AddComponent<LevelManager>();
        GameObject cam = Make("Main Camera");
        VehicleCamera vehicleCamera = cam.AddComponent<VehicleCamera>();
        // Camera rotation is present but starts disabled.
        cam.AddComponent<CamRotation>().enabled = false;
        manager.mainCamSkybox = cam.AddComponent<Skybox>();
        manager.directionalLight = Make("Directional Light").AddComponent<Light>();
        // Sky, light colour, environment and ground lists each have three entries in the same
        // order.
        manager.skyList = Materials("SkyDay", "SkyEvening", "SkyNight");
        manager.lightColorList = new[] { Color.white, new Color(1f, 0.6f, 0.3f), new Color(0.4f, 0.5f, 1f) };
        manager.env = new[] { Make("Environment") };
        manager.envBase = new[] { Make("Ground") };
        manager.env[0].AddComponent<MeshRenderer>();
        manager.envBase[0].AddComponent<MeshRenderer>();
        manager.envMat = Materials("CityDay", "CityEvening", "CityNight");
        manager.envBaseMat = Materials("RoadDay", "RoadEvening", "RoadNight");
        manager.CarColorList = CarColors();
        // Ten start transforms, CarStart1 to CarStart10, all left at the origin.
        manager.CarInitPos = Enumerable.Range(1, 10).Select(i => Make("CarStart" + i).transform).ToArray();

        GameObject canvas = Make("GameCanvas");
        UIManager ui = canvas.AddComponent<UIManager>();
        ui.mainCam = cam;
        Text timeText = Label("TimeLeft", canvas);
        GameObject washingPanel = Make("WashingPanel", canvas, false);
        ui.gameTotalTask_txt = Label("Task", canvas);
        ui.taskTimerPanel = Make("TaskTimer", canvas, false);
        ui.eachTaskTimer_txt = Label("TaskTime", ui.taskTimerPanel);
        Btn("Skip", ui.taskTimerPanel, ui, "SkipToContinueClick");
        ui.VehicleControlsPanel = Make("Controls", canvas);
        // The controls panel also serves as the vehicle buttons object.
        ui.vehiclesBtn = ui.VehicleControlsPanel;
        // Controls call methods on VehicleCamera, not on the car. Left and right share CarSteer,
        // with -1 and 1.
        Control("accelerate", ui.VehicleControlsPanel, vehicleCamera, "CarAccelForward", 1f);
        Control("brake", ui.VehicleControlsPanel, vehicleCamera, "CarAccelBack", 1f);
        Control("left", ui.VehicleControlsPanel, vehicleCamera, "CarSteer", -1f);
        Control("right", ui.VehicleControlsPanel, vehicleCamera, "CarSteer", 1f);
        Btn("Pause", canvas, ui, "GamePause");
        ui.taskDesPanel = Make("TaskDescription", canvas).AddComponent<TweenPosition>();
        ui.taskDesPanel.from = new Vector3(0, 400, 0);
        ui.taskDesPanel.enabled = false;
        ui.msgTaskDoing = Label("TaskMessage", ui.taskDesPanel.gameObject);
        ui.crashedImg = Make("Crashed", canvas, false);
        ui.timesup = Make("TimesUp", canvas, false);
        GameObject progressBar = Make("ProgressBar", canvas, false);
        // The progress bar starts hidden with an empty fill, and all three cars share it.
        Image progressFill = Picture("ProgressFill", progressBar, 0f);

        ui.crashPopUp = Make("CrashPopUp", canvas, false);
        CrashPopUP crash = ui.crashPopUp.AddComponent<CrashPopUP>();
        crash.msg = Label("CrashMessage", ui.crashPopUp, "Watch A Video To Continue");
        Btn("WatchVideo", ui.crashPopUp, crash, "WatchVideoToContinue");
        Btn("CrashBack", ui.crashPopUp, crash, "BackBtn");

        ui.pause = Make("PausePanel", canvas, false);
        BaseUI pause = ui.pause.AddComponent<BaseUI>();
        Btn("Resume", ui.pause, pause, "Resume");
        Btn("Replay", ui.pause, pause, "Replay");
        Btn("Home", ui.pause, pause, "Home");
        Btn("VehicleSettings", ui.pause, pause, "VehicleSettingsClicked");
        Btn("PauseStore", ui.pause, pause, "StoreBtnClicked");

        ui.gameOver = Make("GameOverPanel", canvas, false);
        GameOverUI over = ui.gameOver.AddComponent<GameOverUI>();
        over.specialOfferPanel = SpecialOffer("GameOverOffer", ui.gameOver);
        Btn("Replay", ui.gameOver, over, "Replay");
        Btn("Home", ui.gameOver, over, "Home");

        ui.levelComplete = Make("LevelCompletePanel", canvas, false);
        LevelCompleteUI complete = ui.levelComplete.AddComponent<LevelCompleteUI>();
        complete.levelBonus_lbl = Label("LevelBonus", ui.levelComplete);
        complete.starCollectBonus_lbl = Label("StarBonus", ui.levelComplete);
        complete.ringBonus_lbl = Label("RingBonus", ui.levelComplete);
        complete.totalBonus_lbl = Label("TotalBonus", ui.levelComplete);
        complete.specialOfferPanel = SpecialOffer("LevelCompleteOffer", ui.levelComplete);
        complete.scoreCounter_Clip = new AudioClip("ScoreCounter");
        Btn("Next", ui.levelComplete, complete, "NextPressed");
        Btn("Replay", ui.levelComplete, complete, "Replay");
        // The bonus panel sits on the level-complete panel. Its bonus button has two listeners and
        // starts not interactable, with a locker image as its child.
        GameStatePanel state = ui.levelComplete.AddComponent<GameStatePanel>();
        state.isLevelClearState = true;
        state.luckyLevels = new[] { 2, 5, 8 };
        state.CoinSound = new AudioClip("Coins");
        state.ref_BonusText = Label("BonusLevel", ui.levelComplete);
        state.ref_Bonus_btn = Btn("Bonus", ui.levelComplete, state, "bonusClick");
        state.ref_Bonus_btn.onClick.AddPersistentListener(state, "showRewardPOP");
        state.ref_Bonus_btn.interactable = false;
        state.ref_Locker = Picture("Locker", state.ref_Bonus_btn.gameObject);
        state.ref_HandPointing = Make("HandPointing", ui.levelComplete, false);
        state.ref_congratsPanel = Make("CongratsPanel", ui.levelComplete, false);
        state.ref_bonusMsg = Label("BonusMessage", state.ref_congratsPanel);
        state.ref_inventory = Picture("Inventory", state.ref_congratsPanel);
        state.ref_inventorySprites = Sprites("Gold100", "Gold150", "Gold200", "Gold250");
        Btn("CongratsOk", state.ref_congratsPanel, state, "disableCongratsPanel");
        Btn("LevelCompleteStore", ui.levelComplete, state, "openStore");

        // The gameplay store is inactive and is not registered as a prefab.
        ui.storeUI = StorePanel("Store", canvas, false, "BackBtnClicked");
        ui.controlSettings = Make("ControlSettings", canvas, false);
        Options(ui.controlSettings, "SettingsBack");

        GameObject starParticles = Make("StarParticles");
        starParticles.AddComponent<ParticleSystem>();
        // One star particle prefab is shared by all three cars.
        Player.Prefab(starParticles);
        manager.CarsList = new GameObject[3];
        manager.CarsBodyList = new MeshRenderer[3];
        for (int i = 0; i < 3; i++)
        {
            // Cars are top-level, inactive and tagged Player. Each has a Body renderer, a
            // Rigidbody, a non-trigger Collider and the vehicle scripts.
            GameObject car = Make("PlayerCar" + (i + 1), null, false, "Player");
            manager.CarsList[i] = car;
            manager.CarsBodyList[i] = Make("Body", car).AddComponent<MeshRenderer>();
            car.AddComponent<Rigidbody>();
            car.AddComponent<Collider>();
            car.AddComponent<VehicleControl>();
            PlayerController player = car.AddComponent<PlayerController>();
            player.starParticlesEffect = starParticles;
            player.progressbarparent = progressBar;
            player.progressbarchild = progressFill;
            player.CustomerParent = Make("CustomerParent", car).transform;
            player.Pasnger1 = Make("Passenger1", car, false).transform;
            player.Pasnger2 = Make("Passenger2", car, false).transform;
            player.arrowPointer = Make("Arrow", car);
        }
        // Levels 1 to 30 are stored at indices 0 to 29.
        manager.LevelList = Enumerable.Range(1, 30).Select(n => BuildLevel(n, timeText, washingPanel).gameObject).ToArray();

        GameObject fader = Make("ScreenFader");
        fader.AddComponent<ScreenFaderSB>().FaderImage = Picture("FaderImage", fader);
        // The fader image starts fully transparent black.
        fader.GetComponent<ScreenFaderSB>().FaderImage.color = new Color(0, 0, 0, 0);
        Make("Sounds");

        for (int i = 1; i <= 2; i++)
        {
            // Traffic cars start at x 20 and 40, tagged TrafficVehicle. Each has two waypoints on
            // its own x line, from z 0 to z 200.
            GameObject traffic = Make("TrafficCar" + i, null, true, "TrafficVehicle");
            traffic.transform.position = new Vector3(20 * i, 0, 0);
            traffic.AddComponent<Collider>();
            hoMove mover = traffic.AddComponent<hoMove>();
            mover.waypoints = new[] { Make("Waypoint" + i + "A").transform, Make("Waypoint" + i + "B").transform };
            mover.waypoints[0].position = new Vector3(20 * i, 0, 0);
            mover.waypoints[1].position = new Vector3(20 * i, 0, 200);
            CarColorChange colors = traffic.AddComponent<CarColorChange>();
            colors.CarColorList = Materials("TrafficRed", "TrafficGreen", "TrafficYellow");
            colors.bodyMesh = Make("TrafficBody", traffic).AddComponent<MeshRenderer>();
            colors.DisableTime = 5;
            colors.tweenRotaionList = new[] { Make("FrontWheels", traffic).AddComponent<TweenRotation>(), Make("RearWheels", traffic).AddComponent<TweenRotation>() };
            foreach (TweenRotation wheel in colors.tweenRotaionList)
            {
                wheel.to = new Vector3(360, 0, 0);
                // Both wheel tweens turn a full 360 degrees about x with duration 30.
                wheel.duration = 30;
            }
            // Each traffic car carries a trigger 5 units ahead that holds a TrafficController.
            Trigger("TrafficTrigger" + i, traffic, new Vector3(0, 0, 5)).AddComponent<TrafficController>();
        }
    }
}
