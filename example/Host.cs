// The host: does what Unity would for this game. It registers the scenes the code loads (in build
// order) and the prefabs the main flow loads through Resources, each built from the game's classes
// with its Inspector wiring. Art is blank placeholders.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Register fills the engine's scene and prefab tables with builder callbacks. The helpers below
/// build each object graph by hand, linking components together in the same way Inspector fields
/// would.
/// </summary>
public static class Host
{
    /// <summary>
    /// These are set by the VehicleType prefab builders, not by Register. They stay null until
    /// those builders run. BuildIngame, StartNodes and Vehicle read them at build time, so those
    /// prefabs must be built first for the links to be filled.
    /// </summary>
    public static VehicleType busType, craneType, craneDriveType;

    /// <summary>
    /// Help and SceneSelect are registered with empty builders, so loading either gives a scene
    /// with nothing in it.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Splash", BuildSplash);
        Engine.RegisterScene("Cover", BuildCover);
        Engine.RegisterScene("Loading", () => Add<Loading>(Obj("Loading")));
        Engine.RegisterScene("Garage", BuildGarage);
        Engine.RegisterScene("ingame", BuildIngame);
        // CityScene's dontDestoy field is set true as part of the scene build.
        Engine.RegisterScene("CraneCity", () => Add<CityScene>(Obj("CraneCity")).dontDestoy = true);
        Engine.RegisterScene("Help", () => { });
        Engine.RegisterScene("SceneSelect", () => { });

        // The shared type assets: each vehicle's copies keep pointing at them.
        Engine.RegisterPrefab("VehicleType/CityBus", () => (busType = TypeAsset("CityBusType", false)).gameObject);
        // Only the crane truck type gets a CraneControl on its type asset.
        Engine.RegisterPrefab("VehicleType/CraneTruck", () => (craneType = TypeAsset("CraneTruckType", true)).gameObject);
        Engine.RegisterPrefab("VehicleType/CraneTruckDrive", () =>
        {
            craneDriveType = TypeAsset("CraneTruckDriveType", false);
            // This reads craneType when the drive type is built. It is null if
            // VehicleType/CraneTruck has not been built yet.
            craneDriveType.vehicleTypeId = craneType;
            return craneDriveType.gameObject;
        });
        Engine.RegisterPrefab("Effect/Checkpoint", () => Obj("CheckpointEffect"));
        Engine.RegisterPrefab("Bus/CityBus", BuildBus);
        Engine.RegisterPrefab("Bus/CraneTruck", BuildCraneTruck);
        // A level prefab for every level of the level data, all of level 1's plain layout.
        foreach (string line in Resources.Load<TextAsset>("LevelData").text.Split('\n'))
        {
            // The key is the first comma field, so the header line and any line not starting with
            // "Level" get no prefab. Each foreach pass captures its own key, so every lambda
            // builds the level it was registered for.
            string key = line.Split(',')[0];
            if (key.StartsWith("Level"))
                Engine.RegisterPrefab("Level/" + key, () => BuildLevel(key));
        }
        Engine.RegisterPrefab("Level/LevelMode", BuildLevelMode);
        Engine.RegisterPrefab("OilAddCanvas", () => Obj("OilAddCanvas"));
        // Road tiles: the exits each entry can turn to.
        Engine.RegisterPrefab("RoadMapData/0Road", () => Roads("0Road", new Vector2(0, 1), new[] { 90f, 270f }, new Vector2(1, 0), new Vector2(-1, 0)));
        Engine.RegisterPrefab("RoadMapData/90Road", () => Roads("90Road", new Vector2(1, 0), new[] { 180f }, new Vector2(0, -1)));
        Engine.RegisterPrefab("Skin/Tree", BuildTreeSkins);
    }

    /// <summary>
    /// SetParent with false keeps the new object's local values, so positions set later are
    /// relative to the parent. The active state is applied last, after parenting.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The position is local to the parent. With a null parent it is a world position.
    /// </summary>
    static GameObject At(string name, Transform parent, float x, float y, float z)
    {
        GameObject go = Obj(name, parent);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component
    {
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Passing active false creates the Text on an inactive object, so it stays hidden until
    /// something activates it.
    /// </summary>
    static Text Label(string name, Transform parent, bool active = true)
    {
        return Add<Text>(Obj(name, parent, active));
    }

    static Button Button(string name, Transform parent, UnityAction onClick)
    {
        Button button = Add<Button>(Obj(name, parent));
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>A UI piece known by key, hidden unless shown.</summary>
    static GameObject Tween(string key, Transform parent, bool shown = false)
    {
        // The key doubles as the object's name. The scale is set to match the active state: shown
        // pieces start at full size and hidden ones at zero.
        GameObject go = Obj(key, parent, shown);
        Add<UITween>(go).key = key;
        go.transform.localScale = shown ? Vector3.one : Vector3.zero;
        return go;
    }

    static GameObject Roads(string name, Vector2 entry, float[] turns, params Vector2[] exits)
    {
        GameObject go = Obj(name);
        // Each road tile holds exactly one MapData.
        MapData data = new MapData { inMap = entry, outRotate = turns, outMap = exits };
        Add<Map>(go).mapDatas = new MapData[] { data };
        return go;
    }

    /// <summary>A skin set per map: a blank item and the chance to keep a placeholder.</summary>
    static GameObject BuildTreeSkins()
    {
        // Builds two members, each holding one child object (Tree0 or Tree1). The first has
        // density 1 and the second 0.6.
        ItemSkin set = Add<ItemSkin>(Obj("TreeSkins"));
        set.skinList = new ItemSkinMember[2];
        for (int i = 0; i < 2; i++)
        {
            set.skinList[i] = new ItemSkinMember();
            set.skinList[i].skinList = new GameObject[] { Obj("Tree" + i, set.transform) };
            set.skinList[i].density = i == 0 ? 1 : 0.6f;
        }
        return set.gameObject;
    }

    static VehicleType TypeAsset(string name, bool withCrane)
    {
        VehicleType type = Add<VehicleType>(Obj(name));
        // A type asset names itself as its own vehicleTypeId, while vehicle copies point at the
        // shared asset instead.
        type.vehicleTypeId = type;
        if (withCrane)
            type.targetCrane = Add<CraneControl>(type.gameObject);
        return type;
    }

    static void BuildSplash()
    {
        GameObject canvas = Obj("Canvas");
        SplashScreen splash = Add<SplashScreen>(Obj("SplashScreen"));
        // The splash image is created inactive under the canvas. The two entries carry sprites
        // named Logo1 and Logo2, which are the names the run loop prints once an Image shows a
        // sprite at full alpha.
        splash.splashImage = Add<Image>(Obj("SplashImage", canvas.transform, false));
        splash.splashAnims = new SplashScreen.SplashImage[2];
        for (int i = 0; i < 2; i++)
        {
            splash.splashAnims[i] = new SplashScreen.SplashImage();
            splash.splashAnims[i].splashSprite = new Sprite { name = "Logo" + (i + 1) };
            splash.splashAnims[i].useScale = true;
        }
    }

    static void BuildCover()
    {
        // The Cover tween is created shown and unparented, and every control below hangs from it.
        // The Cover component itself sits on a separate object.
        Transform ui = Tween("Cover", null, true).transform;
        Cover cover = Add<Cover>(Obj("Cover"));
        cover.BuyKey = "UnlockTreasureHunt";
        cover.music = Add<Toggle>(Obj("Music", ui));
        cover.sound = Add<Toggle>(Obj("Sound", ui));
        cover.music.onValueChanged.AddListener(cover.OnMusic);
        cover.sound.onValueChanged.AddListener(cover.OnSound);
        cover.nowStars = new Text[] { Label("NowStars", ui) };
        cover.needStars = new Text[] { Label("NeedStars", ui) };
        cover.unlockimage = Obj("UnlockImage", ui);
        Button("Play", ui, cover.OnPlayer);
        cover.nomalFreeModeButton = Button("TreasureHunt", ui, cover.OnTreasue).gameObject;
        Button("SettingButton", ui, cover.OnSetting);
        Button("Help", ui, cover.OnHelp);
        Transform setting = Tween("Setting", ui).transform;
        Button("CloseSetting", setting, cover.OnCloseSetting);
        // The unlock window starts inactive, but its inner panel tween is created shown.
        // Activating the window is therefore enough to show the Buy and Close buttons.
        cover.UnlockWindow = Obj("UnlockWindow", ui, false);
        Transform window = Tween("UnlockWindowPanel", cover.UnlockWindow.transform, true).transform;
        Button("Buy", window, cover.OnRealMoneyBuy);
        Button("Close", window, cover.CloseWindow);
        Add<BGMStayCtrl>(Obj("BGM"));
    }

    static void BuildGarage()
    {
        Garage garage = Add<Garage>(Obj("Garage"));
        // There are three cars, and only the first starts unlocked because of the i == 0 test.
        garage.cars_ALL = new Garage.CarInfo[3];
        for (int i = 0; i < 3; i++)
        {
            garage.cars_ALL[i] = new Garage.CarInfo();
            garage.cars_ALL[i].name = "Car" + i;
            garage.cars_ALL[i].isunlcok = i == 0;
        }
        Button("Play", garage.transform, garage.OnPlay);
        Transform trees = Obj("Trees").transform;
        // The two trees sit at x = 5 and x = -5. Their ItemSkin components get no skin list here.
        At("TreeA", trees, 5, 0, 2).AddComponent<ItemSkin>();
        At("TreeB", trees, -5, 0, 2).AddComponent<ItemSkin>();
    }

    static VehicleTypeCameraData CameraData(VehicleType type, params string[] names)
    {
        VehicleTypeCameraData data = new VehicleTypeCameraData();
        data.vehicleTypeId = type;
        data.cameraName.AddRange(names);
        return data;
    }

    static void BuildIngame()
    {
        CarParkGameRule rule = Add<CarParkGameRule>(Obj("GameRule"));
        // This reads craneType when the scene is built. The VehicleType prefabs must already exist
        // for this field and the camera list below to be filled.
        rule.craneTruckVehicleType = craneType;

        GameObject cameraObject = Obj("FollowCamera");
        Add<Camera>(cameraObject);
        rule.followCamera = Add<SmoothFollow>(cameraObject);
        rule.followCameraCull = Add<CameraCullByDistanceWithLayer>(cameraObject);
        rule.missionArrow = Add<MissionArrow>(Obj("MissionArrow"));
        // The arrow target is a child of the camera, 1 unit below and 4 ahead, so it moves with
        // the view.
        rule.missionArrow.target = At("ArrowPoint", cameraObject.transform, 0, -1, 4).transform;

        rule.cameraList = Add<VehicleTypeCameraList>(rule.gameObject);
        CameraCullByDistanceWithLayer cull = Add<CameraCullByDistanceWithLayer>(Obj("CityCull", rule.transform));
        cull.cullDistance = 200;
        // The add order fixes the indexes. Index 0 is the bus entry, so only the bus gets the
        // CityCull object with its 200-unit distance.
        rule.cameraList.dataList.Add(CameraData(busType, "Camera1", "Camera2", "Camera3", "Camera4"));
        rule.cameraList.dataList.Add(CameraData(craneDriveType, "Camera1", "Camera2"));
        rule.cameraList.dataList.Add(CameraData(craneType, "CraneCamera1"));
        rule.cameraList.dataList[0].targetCameraCullDistance = cull;

        Transform ui = Obj("Canvas").transform;
        CarParkUICtrl uiCtrl = rule.uiCtrl = Add<CarParkUICtrl>(ui.gameObject);
        uiCtrl.bestTime = Label("BestTime", ui);
        uiCtrl.infoText = Label("Info", ui, false);
        uiCtrl.goodsText = Label("Goods", ui);
        // BestStar1 to BestStar3 are created hidden, at zero scale.
        for (int i = 1; i <= 3; i++)
            Tween("BestStar" + i, ui);
        Tween("Door", ui);
        Tween("OpenBusDoor", ui);
        Tween("FreeModeTip", ui);
        Button("Pause", ui, rule.ShowPause);
        Button("CameraNext", ui, rule.CameraNextChange);
        rule.startBlackImage = Add<Image>(Obj("StartBlack", ui));
        rule.moneyFlyObj = Add<MoneyFlyAnimation>(Obj("MoneyFly", ui, false));
        rule.moneyFlyObj.moneyText = Label("Amount", rule.moneyFlyObj.transform);
        Add<moneyShow>(Obj("Money", ui)).text = Label("MoneyText", ui);
        // FinalPoint is created inactive and at the root, not under the canvas.
        rule.finalPoint = Obj("FinalPoint", null, false);
        rule.freeModeUnLockTip = Obj("FreeModeUnlockTip", ui, false);

        // Driving controls: the throttle button uses oil in free mode.
        AxisTouchButton throttle = Add<AxisTouchButton>(Obj("Throttle", ui));
        throttle.axisName = "Vertical";
        // OilUseCheck sits on the throttle object itself, with its isAxisTouchButton flag set.
        Add<OilUseCheck>(throttle.gameObject).isAxisTouchButton = true;
        DirCtrl dir = Add<DirCtrl>(Obj("Direction", ui));
        dir.button = throttle;
        // Starts forward (axis 1): the reverse image shows.
        dir.dButton = Add<Image>(Obj("DriveImage", ui, false));
        dir.dButton.enabled = false;
        dir.rButton = Add<Image>(Obj("ReverseImage", ui));
        // Clicking the drive image calls OnUp and clicking the reverse image calls OnDown. The
        // drive image starts both inactive and with its Image disabled.
        Add<Button>(dir.dButton.gameObject).onClick.AddListener(dir.OnUp);
        Add<Button>(dir.rButton.gameObject).onClick.AddListener(dir.OnDown);

        // Free-mode and normal-mode parts of the screen.
        FreeModeUI modeUI = Add<FreeModeUI>(ui.gameObject);
        Transform free = Obj("FreeMode", ui).transform;
        Transform normal = Obj("NormalMode", ui).transform;
        // Each mode has one root object. FreeModeUI gets both lists, and the level label lives
        // under the normal-mode root.
        modeUI.freeModeUI = new GameObject[] { free.gameObject };
        modeUI.nomalModeUI = new GameObject[] { normal.gameObject };
        Add<LevelShow>(normal.gameObject).levelText = Label("Level", normal);
        rule.changeVehicleButton = Add<Toggle>(Obj("ChangeVehicle", free));
        rule.changeVehicleButton.onValueChanged.AddListener(rule.ChangeFreeModeVehicle);
        Button("Quit", free, rule.QuitFreeModeWithoutDelay);
        OilShowPanel oil = Add<OilShowPanel>(Obj("OilPanel", free));
        oil.pesentText = Label("Percent", oil.transform);
        oil.pesentImage = Add<Image>(Obj("Fill", oil.transform));
        oil.remainText = Label("Remain", oil.transform);
        oil.warningFlag = Obj("Warning", oil.transform, false);
        // OilWarning is the sound name the panel is given for its warning.
        oil.warningSoundName = "OilWarning";
        Button("BuyOil", oil.transform, oil.OnBuyOil);

        uiCtrl.pause = Obj("PausePanel", ui, false);
        // Resume hides the pause panel through the rule. Reset and Menu share handlers with the
        // fail panel's Retry and Menu.
        Button("Resume", uiCtrl.pause.transform, rule.HidePause);
        Button("Menu", uiCtrl.pause.transform, rule.OnMenu);
        Button("Reset", uiCtrl.pause.transform, rule.OnReset);

        uiCtrl.win = Obj("WinPanel", ui, false);
        Transform win = uiCtrl.win.transform;
        for (int i = 1; i <= 3; i++)
            Tween("Star" + i, win);
        uiCtrl.starMoneyText = Label("StarMoney", win);
        uiCtrl.timeMoneyText = Label("TimeMoney", win);
        uiCtrl.starText = Label("StarInfo", win);
        uiCtrl.timeText = Label("TimeInfo", win);
        Transform winOver = Tween("winOver", win).transform;
        // The Next and LevelSelect buttons sit inside two hidden tweens, winOver and then
        // winOverButton, so activating the win panel alone does not show them.
        Transform winButtons = Tween("winOverButton", winOver).transform;
        Button("Next", winButtons, rule.OnNextLevel);
        Button("LevelSelect", winButtons, rule.OnLevelSelect);

        uiCtrl.fail = Obj("FailPanel", ui, false);
        Transform fail = uiCtrl.fail.transform;
        // The run loop prints this label's text when the fail panel opens.
        uiCtrl.infoText2 = Label("FailInfo", fail);
        Button("Retry", fail, rule.OnReset);
        Button("Menu", fail, rule.OnMenu);
        RewardWatchAdButton skipButton = Add<RewardWatchAdButton>(Obj("WatchAdSkip", fail));
        Add<Button>(skipButton.gameObject).onClick.AddListener(skipButton.OnClickWatchVideo);
        skipButton.adStateAvailableText = Label("AdReady", skipButton.transform);
        skipButton.adStateNoAvailableText = Label("NoAd", skipButton.transform);
        // The fail panel has two skip paths. This one gives the reward button to
        // WatchADsToSkipLevel on the panel. The other, below, puts a two-state button in
        // WatchAdToSkipLevelControl's list.
        Add<WatchADsToSkipLevel>(fail.gameObject).watchADToSkipLevel = skipButton;
        WatchAdButtonWithTwoStates skip = Add<WatchAdButtonWithTwoStates>(Obj("SkipButton", fail));
        Add<Button>(skip.gameObject).onClick.AddListener(skip.OnClick);
        Add<WatchAdToSkipLevelControl>(Obj("SkipLevel", fail)).skipButtons = new WatchAdButtonWithTwoStates[] { skip };
    }

    /// <summary>Camera view points around a vehicle, by the names the camera list and the game use.</summary>
    static void Views(Transform root)
    {
        // These offsets are local to the vehicle root. Camera1 to Camera4 match the bus camera
        // names in BuildIngame, and the crane drive type uses only Camera1 and Camera2.
        At("Camera1", root, 0, 3, -8);
        At("Camera2", root, 0, 10, -10);
        At("Camera3", root, 0, 4, -14);
        At("Camera4", root, 0, 1.5f, 1);
        At("Dead", root, 6, 6, -6);
        At("CarBack", root, 0, 3, -12);
    }

    static VehicleType Vehicle(string name, VehicleType type)
    {
        GameObject root = Obj(name);
        // Every vehicle root is tagged Player.
        root.tag = "Player";
        VehicleType vehicle = Add<VehicleType>(root);
        // The copy points at the shared type asset passed in. It is null if that type's prefab has
        // not been built yet.
        vehicle.vehicleTypeId = type;
        vehicle.targetVehicle = Add<RCCCarControllerV2>(root);
        Add<Rigidbody>(root);
        Add<Collider>(root);
        Views(root.transform);
        // ParkCube sits 1 unit up, with its own collider. BuildBus finds it by this name, so
        // renaming it here breaks that lookup.
        Add<Collider>(At("ParkCube", root.transform, 0, 1, 0));
        // Connect is placed 6 units behind the vehicle's center.
        At("Connect", root.transform, 0, 1, -6);
        return vehicle;
    }

    static GameObject BuildBus()
    {
        VehicleType bus = Vehicle("CityBus", busType);
        Transform root = bus.transform;
        Transform chassis = Obj("Chassis", root).transform;
        Add<DriverMan>(Obj("StrongerMan3", chassis)).gameObject.AddComponent<Animator>();
        // This relies on Vehicle having made a child named ParkCube. If it were missing, Find
        // would return null and this line would throw.
        BusRoadInfo road = Add<BusRoadInfo>(root.Find("ParkCube").gameObject);
        // The list order is door point first, then seat point.
        road.list = new Transform[] { At("DoorPoint", root, 2, 0, 3).transform, At("SeatPoint", root, 0, 0.5f, 0).transform };
        VehicleSignalManager signals = Add<VehicleSignalManager>(root.gameObject);
        signals.signalFlags = new VehicleSignalFlag[]
        {
            Add<VehicleSignalFlag>(Obj("BrakeLight", root)),
            Add<VehicleSignalFlag>(Obj("ReverseLight", root)),
        };
        // Only the second flag is set to reverse light. The brake light keeps the SignalType
        // default.
        signals.signalFlags[1].signalType = VehicleSignalFlag.SignalType.ReverseLight;
        CarLightsCtrl lights = Add<CarLightsCtrl>(root.gameObject);
        // The lamp objects start inactive.
        lights.breakLight = new GameObject[] { Obj("BrakeLamp", root, false) };
        lights.leftLight = new GameObject[] { Obj("LeftLamp", root, false) };
        lights.rightLight = new GameObject[] { Obj("RightLamp", root, false) };
        lights.steeringWheel = Obj("SteeringWheel", chassis).transform;
        Add<PartyBus>(root.gameObject);
        return root.gameObject;
    }

    static GameObject BuildCraneTruck()
    {
        VehicleType truck = Vehicle("CraneTruck", craneType);
        // This crane is a child of the truck. It is separate from the CraneControl on the shared
        // crane type asset.
        truck.targetCrane = Add<CraneControl>(Obj("Crane", truck.transform));
        truck.targetCrane.craneCameraTarget = At("CraneCameraTarget", truck.targetCrane.transform, 0, 6, 0).transform;
        // This name matches the single camera listed for craneType in BuildIngame. It sits 8 units
        // above and 10 behind the crane's camera target.
        At("CraneCamera1", truck.targetCrane.craneCameraTarget, 0, 8, -10);
        return truck.gameObject;
    }

    static T Node<T>(string name, Transform level, List<MissionNode> chain) where T : MissionNode
    {
        T node = Add<T>(Obj(name, level));
        node.nodeName = name;
        // Each new node is added to the previous node's nextNodes, so the chain links in creation
        // order. Only the first node has no predecessor.
        if (chain.Count > 0)
            chain[chain.Count - 1].nextNodes.Add(node);
        chain.Add(node);
        return node;
    }

    static void StartNodes(Transform level, List<MissionNode> chain)
    {
        // This makes chain[0] SetCar and chain[1] Drive. BuildLevelMode depends on that index.
        SetCarPositionNode setCar = Node<SetCarPositionNode>("SetCar", level, chain);
        setCar.nowCarType = CarType.Bus;
        setCar.view = Obj("View", setCar.transform);
        Node<ChangeVehicleNode>("Drive", level, chain).targetVehicleType = busType;
    }

    static GameObject BuildLevel(string name)
    {
        GameObject level = Obj(name);
        Add<MissionHandle>(level);
        List<MissionNode> chain = new List<MissionNode>();
        StartNodes(level.transform, chain);
        ParkCarNode park = Node<ParkCarNode>("Park", level.transform, chain);
        // The park node sits 60 units ahead of the level origin, with its area and that area's
        // center as children.
        park.transform.localPosition = new Vector3(0, 0, 60);
        park.parckAre = Add<ParkArea>(Obj("ParkArea", park.transform));
        park.parckAre.center = Add<ParkAreaCenter>(Obj("Center", park.parckAre.transform));
        Node<SuccessNode>("Success", level.transform, chain);
        // OutSide is created with Node-free calls, so it gets a trigger component and a collider
        // but no place in the chain.
        GameObject outSide = Obj("OutSide", level.transform);
        Add<OutSideTriger>(outSide);
        Add<Collider>(outSide);
        return level;
    }

    static GameObject BuildLevelMode()
    {
        GameObject level = Obj("LevelMode");
        Add<MissionHandle>(level);
        List<MissionNode> chain = new List<MissionNode>();
        StartNodes(level.transform, chain);
        // SetCrane is built without Node, so it is not appended to the chain. It branches off
        // Drive instead.
        SetCarPositionNode crane = Add<SetCarPositionNode>(At("SetCrane", level.transform, 10, 0, 0));
        crane.nodeName = "SetCrane";
        crane.nowCarType = CarType.Crane;
        crane.view = Obj("View", crane.transform);
        chain[1].nextNodes.Add(crane);
        for (int i = 1; i <= 3; i++)
        {
            // The checkpoints sit at z = 50, 100 and 150. Each one is also added to Drive's
            // nextNodes, so Drive gains the crane node and then the three checkpoints, in that
            // order.
            GuidePointNode point = Add<GuidePointNode>(At("Checkpoint" + i, level.transform, 0, 0, 50 * i));
            point.nodeName = "Checkpoint" + i;
            point.view = Obj("View", point.transform);
            // This loads the Effect/Checkpoint prefab registered above, once for each checkpoint.
            point.eatEffect = (GameObject)Resources.Load("Effect/Checkpoint");
            chain[1].nextNodes.Add(point);
        }
        return level;
    }
}
