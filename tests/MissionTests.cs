/*
 * Tests how the mission chain of a level runs. Most tests use Play to register a builder for the
 * Level/Level2 prefab, load the ingame scene, then step time and check sounds, camera names, money
 * and which objects are active. The helpers share the level and last fields: N appends every new
 * node to the previous node's nextNodes, so nodes built in order form one chain, and setting last
 * to null starts a node that nothing links to. After loading, nodes holds the nodes in hierarchy
 * order, which is build order, with SetCar and Drive first when the bus is requested.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using Object = UnityEngine.Object;

// Mission steps under a level's MissionHandle.
public class MissionTests : GameTest
{
    /// <summary>
    /// Parent for every node and body the helpers create; it is assigned only inside the prefab
    /// builder, so it is set once the scene has instantiated the level.
    /// </summary>
    Transform level;
    /// <summary>
    /// Filled by Play after loading, with inactive nodes included, so indices stay valid after a
    /// node switches its own GameObject off.
    /// </summary>
    MissionNode[] nodes;
    /// <summary>
    /// Tail of the chain being built; N links the next node from here.
    /// </summary>
    MissionNode last;
    /// <summary>
    /// Names of the sounds played during the test, checked with Contains rather than by position.
    /// </summary>
    static List<string> Sounds => MasterAudio.playedSounds;

    /// <summary>
    /// SetParent with false keeps the local values, so z is measured from the parent; the level
    /// root sits at the origin, so a node at z 30 is at world z 30.
    /// </summary>
    static GameObject Obj(string name, Transform parent, float z = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(0, 0, z);
        return go;
    }

    /// <summary>
    /// Creates the node, gives it its name and links it after the previous node, so call order
    /// decides mission order.
    /// </summary>
    T N<T>(string name, float z = 0) where T : MissionNode
    {
        T n = Obj(name, level, z).AddComponent<T>();
        n.nodeName = name;
        if (last != null)
            last.nextNodes.Add(n);
        last = n;
        return n;
    }

    /// <summary>
    /// The placed vehicle is expected at the node's z and y 1, as the asserts in
    /// SetCarPlacesEachKindOfVehicle show.
    /// </summary>
    SetCarPositionNode Set(string name, float z, CarType type)
    {
        SetCarPositionNode n = N<SetCarPositionNode>(name, z);
        n.view = Obj("View", n.transform);
        n.nowCarType = type;
        return n;
    }

    /// <summary>
    /// Puts the park area at z from its node and gives it a Center child holding ParkAreaCenter,
    /// which the park checks read through area.center.
    /// </summary>
    ParkArea Area(Transform node, float z)
    {
        ParkArea area = Obj("ParkArea", node, z).AddComponent<ParkArea>();
        area.center = Obj("Center", area.transform).AddComponent<ParkAreaCenter>();
        return area;
    }

    // Level/Level2 as the game makes it: bus placed and driven, then the nodes built.
    CarParkGameRule Play(Action build, bool bus = true)
    {
        // The builder runs later, when the scene instantiates the prefab, so level is still unset
        // when Play returns to the caller before Load.
        Engine.RegisterPrefab("Level/Level2", () =>
        {
            level = new GameObject("Level2").transform;
            level.gameObject.AddComponent<MissionHandle>();
            if (bus)
            {
                Set("SetCar", 0, CarType.Bus);
                // When bus is true, the level starts by placing the bus at z 0 and handing control
                // to it, and nodes from build are chained after Drive.
                N<ChangeVehicleNode>("Drive").targetVehicleType = Host.busType;
            }
            build();
            return level.gameObject;
        });
        // Level 2 is selected before loading so that the ingame scene builds the Level/Level2
        // prefab registered above.
        User.nowlevel = 2;
        Load("ingame");
        nodes = MissionHandle.instance.GetComponentsInChildren<MissionNode>(true);
        return CarParkGameRule.Instance;
    }

    /// <summary>
    /// The user car's transform; tests move it by hand to reach trigger areas.
    /// </summary>
    static Transform Bus => CarParkGameRule.Instance.userCar.transform;
    /// <summary>
    /// Collider of the bus's ParkCube child, the collider that checkpoints pay for.
    /// </summary>
    static Collider Cube => Bus.Find("ParkCube").GetComponent<Collider>();

    /// <summary>
    /// One frame of 0.02 is stepped after the click so click handlers have run before the asserts.
    /// </summary>
    static void Click()
    {
        Engine.ClickMouse();
        Engine.Step(0.02f);
    }

    [Fact]
    public void HandleStartsTheChainAndEachNodePassesOn()
    {
        // Without the bus the chain is Pass, Open, Success; last is cleared first, so Close is
        // unlinked and only runs when started by hand.
        Play(() =>
        {
            N<NoUseNode>("Pass");
            N<DoorNode>("Open");
            N<SuccessNode>("Success");
            last = null;
            N<DoorNode>("Close").isOpen = false;
        }, false);
        GameObject door = Named("Door");
        Assert.True(door.activeSelf);
        Assert.Contains("Door_Open", Sounds);
        Assert.Contains("LevelComplete", Sounds);
        // Success ends up inactive but stays the handle's current target, so the chain stops
        // there.
        Assert.False(nodes[2].gameObject.activeSelf);
        Assert.Same(nodes[2], MissionHandle.instance.nowTarget);
        // Starting the closing door node directly hides the door within 0.5 seconds.
        nodes[3].MissionStart();
        Run(0.5f);
        Assert.False(door.activeSelf);
    }

    [Fact]
    public void SetCarPlacesEachKindOfVehicle()
    {
        GameObject trailer = null;
        // Trailer prefab: its VehicleType points at a second VehicleType, and a random cargo zone
        // lists one Box to place into the Zone child.
        Engine.RegisterPrefab("Trailer", () =>
        {
            trailer = new GameObject("Trailer");
            trailer.AddComponent<VehicleType>().vehicleTypeId = new GameObject("Type").AddComponent<VehicleType>();
            trailer.AddComponent<CargoZoneInVehicleRandom>().cargos = new[] { new GameObject("Box") };
            Obj("Zone", trailer.transform).AddComponent<CargoZoneInVehicle>();
            return trailer;
        });
        CarParkGameRule rule = Play(() =>
        {
            // Chain after the bus: the bus again at z 30 lifted by vehicleMinUpOffset 2, a crane
            // at 40, the trailer at 50 with one cargo, and the crane truck again at 60 chosen
            // through Other.
            Set("Again", 30, CarType.Bus).vehicleMinUpOffset = 2;
            Set("Crane", 40, CarType.Crane);
            SetCarPositionNode other = Set("Trailer", 50, CarType.Other);
            other.targetVehicle = trailer.GetComponent<VehicleType>();
            other.cargoCount = 1;
            Set("CraneAgain", 60, CarType.Other).targetVehicle = ((GameObject)Resources.Load("Bus/CraneTruck")).GetComponent<VehicleType>();
        });
        Assert.Null(rule.userCar);
        // No car exists before the first frames; after 0.12 seconds the bus stands at z 0, y 1.
        Run(0.12f);
        Assert.Equal(new Vector3(0, 1, 0), Bus.position);
        Run(0.5f);
        // Placing the bus twice leaves a single PartyBus, raised to y 2 by the offset of 2.
        Assert.Single(Object.FindObjectsOfType<PartyBus>());
        Assert.Equal(new Vector3(0, 2, 30), Bus.position);
        // Only one CraneControl exists and it stands at z 60, so the second placement did not
        // leave a second crane.
        CraneControl crane = Assert.Single(Object.FindObjectsOfType<CraneControl>());
        Assert.Equal(new Vector3(0, 1, 60), crane.transform.root.position);
        // The trailer is cloned at z 50 and its Zone child received one cloned Box, matching
        // cargoCount 1.
        Transform copy = GameObject.Find("Trailer(Clone)").transform;
        Assert.Equal(new Vector3(0, 1, 50), copy.position);
        Assert.Equal("Box(Clone)", copy.Find("Zone").GetChild(0).name);
    }

    [Fact]
    public void ParkNodeCompletesWhenTheParkCubeStandsInItsArea()
    {
        // Uses the level the scene loads without Play; its third node is a ParkCarNode.
        Load("ingame");
        CarParkGameRule rule = CarParkGameRule.Instance;
        nodes = MissionHandle.instance.GetComponentsInChildren<MissionNode>(true);
        ParkArea area = ((ParkCarNode)nodes[2]).parckAre;
        // The set-car view is hidden and the park area stays hidden until the chain reaches the
        // park node, about 0.2 seconds in.
        Assert.False(((SetCarPositionNode)nodes[0]).view.activeSelf);
        Assert.False(area.gameObject.activeSelf);
        Run(0.2f);
        Assert.True(area.gameObject.activeSelf);
        // At z 58.4 the cube is not yet counted inside the area; at (1, 1, 59) the level
        // completes.
        Bus.position = new Vector3(0, 1, 58.4f);
        Run(0.1f);
        Assert.False(area.succeed);
        Bus.position = new Vector3(1, 1, 59);
        Run(0.1f);
        // On success the area centre targets the bus's ParkCube, the camera switches, vehicle
        // control is removed and the area hides.
        Assert.Same(Bus.Find("ParkCube").gameObject, area.center.target);
        Assert.Equal("Camera2", rule.followCamera.cameraName);
        Assert.False(rule.currentVehicleType.canControl);
        Assert.False(area.gameObject.activeSelf);
        Assert.Contains("LevelComplete", Sounds);
    }

    [Fact]
    public void ChangeVehicleNodeHandsControlToTheCraneThenGoesOn()
    {
        // Chain after the bus: a crane at z 40, then a switch to the crane type with crane control
        // and a one second camera delay, then Next.
        CarParkGameRule rule = Play(() =>
        {
            Set("Crane", 40, CarType.Crane);
            ChangeVehicleNode change = N<ChangeVehicleNode>("ToCrane");
            change.targetVehicleType = Host.craneType;
            change.isCraneControl = true;
            change.cameraDelay = 1;
            N<NoUseNode>("Next");
        });
        // After 0.3 seconds control has passed to the crane and Next is current, but the camera
        // still follows the bus because of cameraDelay.
        Run(0.3f);
        VehicleType crane = rule.currentVehicleType;
        Assert.Equal("CraneTruck(Clone)", crane.name);
        Assert.True(crane.targetCrane.canControl);
        Assert.Same(nodes[4], MissionHandle.instance.nowTarget);
        Assert.Same(Bus, rule.followCamera.target);
        // Once the one second delay has passed the camera follows the crane's camera target.
        Run(1);
        Assert.Same(crane.targetCrane.craneCameraTarget, rule.followCamera.target);
        Assert.Equal("CraneCamera1", rule.followCamera.cameraName);
    }

    [Fact]
    public void BodyIsCoupledAtOneAreaAndLeftAtTheNext()
    {
        CarParkGameRule rule = Play(() =>
        {
            // The body stands at z 10 turned 20 degrees on y with twist limits of -30 and 30; the
            // coupling area is 20 along z from its node, the unlock area 40.
            GetBodyNode get = N<GetBodyNode>("GetBody");
            get.parkAre = Area(get.transform, 20);
            GameObject b = Obj("Body", level, 10);
            b.transform.eulerAngles = new Vector3(0, 20, 0);
            CharacterJoint j = b.AddComponent<CharacterJoint>();
            j.lowTwistLimit.limit = -30;
            j.highTwistLimit.limit = 30;
            b.AddComponent<Rigidbody>().isKinematic = true;
            b.AddComponent<RCCTruckTrailer>();
            b.AddComponent<VehicleSignalManager>().signalFlags = new[] { Obj("BodyBrake", b.transform).AddComponent<VehicleSignalFlag>() };
            get.parkAre.gameObject.AddComponent<ConnectBodyToTruck>().body = b;
            UnlockBodyNode unlock = N<UnlockBodyNode>("Unlock");
            unlock.parckAre = Area(unlock.transform, 40);
        });
        Run(0.2f);
        GameObject body = MissionHandle.instance.transform.Find("Body").gameObject;
        GameObject light = body.transform.Find("BodyBrake").gameObject;
        CharacterJoint joint = body.GetComponent<CharacterJoint>();
        // Driving into the first area couples the body to the bus at its Connect point.
        Bus.position = new Vector3(0, 1, 20);
        Run(0.1f);
        Assert.Equal(Bus.Find("Connect").position, body.transform.position);
        Assert.Same(Bus.GetComponent<Rigidbody>(), joint.connectedBody);
        // Both twist limits are shifted by the body's 20 degree yaw: -30 becomes -10 and 30
        // becomes 50.
        Assert.Equal(-10, joint.lowTwistLimit.limit, 3);
        Assert.Equal(50, joint.highTwistLimit.limit, 3);
        Assert.Same(body, Bus.GetComponent<PartyBus>().nowConnetBody);
        Assert.False(body.GetComponent<Rigidbody>().isKinematic);
        Assert.True(body.GetComponent<RCCTruckTrailer>().AddForce);
        Assert.Contains("BodyConnect", Sounds);
        Assert.Equal("Camera3", rule.followCamera.cameraName);
        // Control is given back by hand before Jump is pressed; the body's brake flag then lights.
        rule.currentVehicleType.ToggleVehicleControl(true);
        CrossPlatformInputManager.SetButtonDown("Jump");
        Run(0.1f);
        Assert.True(light.activeSelf);

        // At the unlock area the body is released and made kinematic again, the camera names
        // change, and braking lights the bus's own brake light instead of the body's.
        Bus.position = new Vector3(0, 1, 40);
        Run(0.1f);
        Assert.Equal("CarBack", rule.followCamera.cameraName);
        Assert.Equal("Camera1", rule.cameraList.dataList[0].cameraName[0]);
        Assert.Null(joint.connectedBody);
        Assert.True(body.GetComponent<Rigidbody>().isKinematic);
        rule.currentVehicleType.ToggleVehicleControl(true);
        Run(0.1f);
        Assert.True(Bus.Find("BrakeLight").gameObject.activeSelf);
        Assert.False(light.activeSelf);
    }

    [Fact]
    public void TipsStopTimeUntilClickedAfterASecond()
    {
        // TipA waits 0.5 seconds and starts the next node; TipB also waits 0.5 seconds and is
        // followed by After.
        Play(() =>
        {
            TipNode a = N<TipNode>("TipA");
            a.tip = Obj("TipViewA", a.transform);
            a.delayTime = 0.5f;
            a.startNextMission = true;
            TipNode b = N<TipNode>("TipB");
            b.tip = Obj("TipViewB", b.transform);
            b.delayTime = 0.5f;
            N<NoUseNode>("After");
        }, false);
        GameObject tipA = ((TipNode)nodes[0]).tip, tipB = ((TipNode)nodes[1]).tip;
        // TipA appears at 0.5 seconds and sets timeScale to 0.
        Run(0.4f);
        Assert.False(tipA.activeSelf);
        Run(0.1f);
        Assert.True(tipA.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // A click 0.5 seconds after the tip shows is ignored; a click after a full second closes
        // it and restores timeScale 1.
        Run(0.5f);
        Click();
        Assert.True(tipA.activeSelf);
        Run(0.5f);
        Click();
        Assert.False(tipA.activeSelf);
        Assert.Equal(1, Time.timeScale);
        // TipB is not shown yet when TipA closes; it appears within the next 0.6 seconds.
        Assert.False(tipB.activeSelf);
        Run(0.6f);
        Assert.True(tipB.activeSelf);
        Run(1);
        Click();
        Assert.False(tipB.activeSelf);
        Assert.Equal(1, Time.timeScale);
        // Confirms the third node is After, so the indices used above point at the tips.
        Assert.Equal("After", nodes[2].name);

        // A standalone Tip component follows the same rule: time stops, an early click is ignored,
        // and a later click destroys it and restores time.
        Tip tip = null;
        Engine.Build(() => tip = new GameObject("Tip").AddComponent<Tip>());
        Run(0.5f);
        Click();
        Assert.Equal(0, Time.timeScale);
        Run(0.5f);
        Click();
        Assert.False(tip);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CheckpointPaysOnceWhileActiveAndReturnsInFreeMode()
    {
        Play(() =>
        {
            // The checkpoint sits at z 50, third in the chain after the two bus nodes.
            GuidePointNode g = N<GuidePointNode>("Point", 50);
            g.view = Obj("View", g.transform);
            g.eatEffect = (GameObject)Resources.Load("Effect/Checkpoint");
        });
        GuidePointNode point = (GuidePointNode)nodes[2];
        // A foreign collider named ParkCube entering before the checkpoint is reached is sent
        // before the chain gets there; the view shows after 0.2 seconds.
        point.SendMessage("OnTriggerEnter", new GameObject("ParkCube").AddComponent<Collider>());
        Run(0.2f);
        Assert.True(point.view.activeSelf);
        // The bus's own collider pays nothing; only its ParkCube does, and entering twice pays 200
        // once and deactivates the point.
        point.SendMessage("OnTriggerEnter", Bus.GetComponent<Collider>());
        Assert.Equal(0, User.money);
        point.SendMessage("OnTriggerEnter", Cube);
        point.SendMessage("OnTriggerEnter", Cube);
        Assert.Equal(200, User.money);
        Assert.NotNull(GameObject.Find("CheckpointEffect(Clone)"));
        Assert.Contains("Checkpoint", Sounds);
        Assert.False(point.isActive);
        Assert.False(point.view.activeSelf);

        // In free mode the checkpoint pays 400 here, hides, shows again within 101 seconds, pays
        // 400 more and counts two checkpoints.
        ModeInfo.GetSington().SetIsInFreeMode(true);
        Load("ingame");
        Run(0.2f);
        point = Object.FindObjectOfType<GuidePointNode>();
        point.SendMessage("OnTriggerEnter", Cube);
        Assert.Equal(600, User.money);
        Assert.False(point.view.activeSelf);
        Run(101, 0.5f);
        Assert.True(point.view.activeSelf);
        point.SendMessage("OnTriggerEnter", Cube);
        Assert.Equal(1000, User.money);
        Assert.Equal(2, CarParkGameRule.Instance.freeModeCheckPointCount);
    }

    [Fact]
    public void EndAndOutSideTriggersAnswerThePlayerOnly()
    {
        // A foreign collider triggers neither the end nor OutSide; the player's collider fails the
        // level through OutSide and completes it through the end trigger.
        Load("ingame");
        Run(0.2f);
        CarParkGameRule rule = CarParkGameRule.Instance;
        EndTriger end = null;
        Engine.Build(() => end = new GameObject("End").AddComponent<EndTriger>());
        GameObject outSide = GameObject.Find("OutSide");
        Collider rock = new GameObject("Rock").AddComponent<Collider>();
        end.SendMessage("OnTriggerEnter", rock);
        outSide.SendMessage("OnTriggerEnter", rock);
        Assert.DoesNotContain("LevelComplete", Sounds);
        Assert.False(rule.isFail);
        Collider player = Bus.GetComponent<Collider>();
        outSide.SendMessage("OnTriggerEnter", player);
        Assert.True(rule.isFail);
        Assert.Equal("Dead", rule.followCamera.cameraName);
        end.SendMessage("OnTriggerEnter", player);
        Assert.Contains("LevelComplete", Sounds);
    }
}
