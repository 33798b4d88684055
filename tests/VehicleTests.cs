/*
 * Exercises the vehicle gameplay through the GameTest harness. Each fact either loads the ingame
 * scene with Ingame, which caches the CarParkGameRule and the user's bus, or builds bare
 * GameObjects with New and Obj. It then injects input through CrossPlatformInput or ETCInput axes
 * and buttons, advances time with Run or single 0.02 s Frame steps, and asserts on the resulting
 * state. Several facts read state through short local helpers that join a few flags into one
 * string, so a single Assert.Equal checks them in a fixed order.
 */
using System.Linq;
using FluffyUnderware.Curvy;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using CPI = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager;

public class VehicleTests : GameTest
{
    /// <summary>
    /// Observer whose method names match the two notification names registered in the first fact,
    /// so each delivered notification leaves one letter in got.
    /// </summary>
    class Water : MonoBehaviour
    {
        /// <summary>
        /// Grows by one letter per notification: H for a hide, S for a show, in arrival order.
        /// </summary>
        public string got = "";
        void HideCityWaterSroundCollider() { got += "H"; }
        void ShowCityWaterSroundCollider() { got += "S"; }
    }

    /// <summary>
    /// Set only by Ingame, so facts that never call Ingame must not touch rule or bus.
    /// </summary>
    CarParkGameRule rule;
    VehicleType bus;

    /// <summary>
    /// Sets the mode flags before Load so they are in place when the scene starts, then runs half a
    /// second of play before looking up the rule and the bus it spawned.
    /// </summary>
    void Ingame(bool free = false)
    {
        ModeInfo.GetSington().GameStartSet();
        ModeInfo.GetSington().SetIsInFreeMode(free);
        Load("ingame");
        Run(0.5f);
        rule = Find<CarParkGameRule>();
        bus = rule.userCar.GetComponent<VehicleType>();
    }

    /// <summary>
    /// Each call makes a fresh GameObject, so repeated calls with the default name give distinct
    /// objects that share the name "o".
    /// </summary>
    static T New<T>(string name = "o") where T : Component { return new GameObject(name).AddComponent<T>(); }
    static Transform Obj(string name = "o") { return new GameObject(name).transform; }
    /// <summary>
    /// One fixed physics-sized step, for checks that must see exactly one update rather than a
    /// stretch of time from Run.
    /// </summary>
    static void Frame() { Engine.Step(0.02f); }

    /// <summary>
    /// Checks that the rule, the follow camera's target object and the active camera name all agree
    /// on one view.
    /// </summary>
    void View(VehicleType v, string target, string cam)
    {
        Assert.Same(v, rule.currentVehicleType);
        Assert.Equal(target, rule.followCamera.target.name);
        Assert.Equal(cam, rule.followCamera.cameraName);
    }

    [Fact]
    public void ChangeVehicleSwitchesBusAndCraneTruck()
    {
        // Free mode is needed here because the switching below goes through changeVehicleButton.
        Ingame(true);
        var water = New<Water>();
        foreach (string n in new[] { "Hide", "Show" })
            NotificationCenter.DefaultCenter.AddObserver(water, n + "CityWaterSroundCollider");
        View(bus, "CityBus(Clone)", "Camera1");
        Assert.Equal(200, rule.followCamera.GetComponent<Camera>().layerCullDistances[0]);
        // The truck is reached through its CraneControl child, walking up to the owning
        // VehicleType.
        var truck = Find<CraneControl>().GetComponentInParent<VehicleType>();

        // Jump is held before the switch so the next assertion can show the switch releases it.
        CPI.SetButtonDown("Jump");
        rule.changeVehicleButton.isOn = false;
        View(truck, "CraneTruck(Clone)", "Camera1");
        Assert.True(!bus.canControl && !truck.targetCrane.canControl && !CPI.GetButton("Jump") && truck.targetVehicle.canControl);

        // Entering crane mode hands control to the crane at once, but the camera keeps the truck
        // as its target until somewhere between 0.9 s and 1.1 s later.
        rule.ChangeVehicle(Host.craneType, true, 1);
        Assert.True(truck.targetCrane.canControl && !truck.targetVehicle.canControl);
        Run(0.9f);
        Assert.Equal("CraneTruck(Clone)", rule.followCamera.target.name);
        Run(0.2f);
        View(truck, "CraneCameraTarget", "CraneCamera1");
        rule.ChangeVehicle(Host.craneType, false, 0);
        View(truck, "CraneTruck(Clone)", "Camera1");
        Assert.True(truck.targetVehicle.canControl && !truck.targetCrane.canControl);

        rule.changeVehicleButton.isOn = true;
        View(bus, "CityBus(Clone)", "Camera1");
        Assert.True(bus.canControl && !truck.canControl);
        // The bus is first stripped of control, so the ChangeVehicle call that follows must
        // restore it.
        bus.ToggleVehicleType(false, false);
        rule.ChangeVehicle(Host.busType, false, 0);
        Assert.True(bus.canControl);
        // Shows and hides from every switch above, in the order they happened.
        Assert.Equal("SHSSS", water.got);

        // craneDriveType has no vehicle to resolve to, so the rule only logs an error.
        rule.ChangeVehicle(Host.craneDriveType, false, 0);
        Assert.Contains("Error: Can not find Target Vehicle", Engine.log);
    }

    [Fact]
    public void CameraNextChangeWrapsAndHidesTheDriverInCamera4()
    {
        Ingame();
        var next = Named("CameraNext").GetComponent<Button>().onClick;
        var driver = bus.transform.Find("Chassis/StrongerMan3").gameObject;
        // Clicks the button once and reports the new camera name joined with whether the driver is
        // visible.
        string Next() { next.Invoke(); return rule.followCamera.cameraName + driver.activeSelf; }
        // Four clicks go from Camera1 round to Camera1 again, and the driver is hidden only while
        // Camera4 is active.
        Assert.Equal(new[] { "Camera2True", "Camera3True", "Camera4False", "Camera1True" }, new[] { Next(), Next(), Next(), Next() });
        bus.ToggleVehicleType(false, false);
        // With the bus out of control, a click leaves the camera on Camera1.
        Assert.Equal("Camera1True", Next());
        // A negative index still resolves to a name: -5 gives Camera4.
        Assert.Equal("Camera4", rule.cameraList.dataList[0].GetCameraNameWithIndex(-5));
        // Camera data with no entries gives an empty name instead of throwing.
        Assert.Equal("", new VehicleTypeCameraData().GetCameraName(1));
    }

    [Fact]
    public void CameraTouchCtrlOrbitsByTouchAndResets()
    {
        // Screen width is fixed so the angle produced by a given touch axis value stays the same
        // on every run.
        Screen.width = 640;
        var cam = New<CameraTouchCtrl>();
        cam.angle = new Vector3(30, 0, 0);
        ETCInput.SetAxis("TX", 10);
        Frame();
        Run(1);
        Assert.Equal(new Vector3(30, 7.14f, 0), cam.angle);
        ETCInput.SetAxis("TY", 100);
        Run(0.4f);
        // A positive TY drives the pitch down to a floor of 2 degrees, and a large negative TY
        // drives it up to a ceiling of 89.
        Assert.Equal(2, cam.angle.x, 2);
        ETCInput.SetAxis("TY", -1000);
        Run(1);
        Assert.Equal(89, cam.angle.x, 2);
        Assert.Equal(cam.nowAngle.y, cam.transform.eulerAngles.y, 1);
        // ResetCamera puts nowAngle back to the angle set at the start.
        NotificationCenter.DefaultCenter.PostNotification(cam, "ResetCamera");
        Assert.Equal(new Vector3(30, 0, 0), cam.nowAngle);
    }

    [Fact]
    public void MissionArrowPointsAtTheNowTargetAndHides()
    {
        Ingame();
        Run(2);
        var arrow = rule.missionArrow;
        // With the bus moved straight along +z, the arrow faces yaw 0 at full scale.
        bus.transform.position = new Vector3(0, 1, 30);
        Run(3);
        Assert.Equal(0, arrow.transform.eulerAngles.y, 1);
        Assert.Equal(1, arrow.transform.localScale.x);
        var goal = MissionHandle.instance.nowTarget.transform;
        // Puts the goal at a horizontal offset (x, z) from the arrow's target, 5 units higher, and
        // returns the arrow's x scale: 1 when shown, 0 when hidden.
        float Place(float x, float z)
        {
            goal.position = arrow.target.position + new Vector3(x, 5, z);
            Run(0.06f);
            return arrow.transform.localScale.x;
        }
        Assert.Equal(1, Place(30, 30));
        Assert.Equal(arrow.target.position, arrow.transform.position);
        // Equal x and z offsets of 30 give atan2(30, 30), a yaw of 45 degrees.
        Assert.Equal(45, arrow.transform.eulerAngles.y, 1);
        Assert.Equal(new Vector3(7.5f, 0, 10), arrow.angleOffset);
        // A goal this close hides the arrow, while one 200 away still shows it because
        // alwayShowInFarState is on.
        Assert.Equal(new float[] { 0, 1 }, new[] { Place(6, 6), Place(200, 0) });
        arrow.alwayShowInFarState = false;
        // With alwayShowInFarState off, a goal 200 away hides the arrow, but one 100 away shows
        // it.
        Assert.Equal(new float[] { 0, 1 }, new[] { Place(200, 0), Place(0, 100) });
        arrow.show = false;
        Assert.Equal(0, Place(0, 100));
        arrow.show = true;
        goal.gameObject.SetActive(false);
        Assert.Equal(0, Place(0, 100));
        goal.gameObject.SetActive(true);
        // Once MissionHandle.instance is destroyed, the arrow stays hidden.
        Object.Destroy(MissionHandle.instance.gameObject);
        Assert.Equal(0, Place(0, 100));
    }

    [Fact]
    public void VehicleTypeTogglesControlAndHoldsUncontrolledBodies()
    {
        VehicleType truck = ((GameObject)Object.Instantiate(Resources.Load("Bus/CraneTruck"))).GetComponent<VehicleType>();
        // Both map points are added because ToggleVehicleType switches their enabled state along
        // with control.
        truck.mapPoint = truck.gameObject.AddComponent<MiniMapPoint>();
        truck.craneMapPoint = truck.targetCrane.gameObject.AddComponent<MiniMapPoint>();
        var ship = New<VehicleType>("Ship");
        ship.gameObject.AddComponent<Rigidbody>();
        ship.gameObject.AddComponent<DW_BoatController>();
        ship.Reset();
        // GetVehicle finds the truck by the crane type alone.
        Assert.Same(truck, VehicleType.GetVehicle(Host.craneType));

        string State() { return "" + truck.targetCrane.canControl + truck.craneMapPoint.enabled + truck.targetVehicle.canControl + truck.mapPoint.enabled; }
        truck.ToggleVehicleType(false, true);
        Assert.Equal("TrueTrueFalseFalse", State());
        truck.ToggleVehicleType(true, false);
        Assert.Equal("FalseFalseTrueTrue", State());

        var body = truck.Rigid;
        body.velocity = new Vector3(3, -2, 4);
        ship.transform.eulerAngles = new Vector3(20, 30, 10);
        // While the truck is controlled, one frame leaves its velocity alone, but the ship's roll
        // and pitch are zeroed and its yaw of 30 is kept.
        Frame();
        Assert.Equal(new Vector3(3, -2, 4), body.velocity);
        Assert.Equal(new Vector3(0, 30, 0), ship.transform.eulerAngles);
        VehicleType.ClosedAllVehicle();
        Assert.False(truck.canControl || ship.canControl);
        // The chained assignment gives both the truck's angular velocity and the ship's velocity
        // (1, 1, 1).
        body.angularVelocity = ship.Rigid.velocity = new Vector3(1, 1, 1);
        Frame();
        // Once out of control, the horizontal velocity and spin are cleared and only the vertical
        // part is kept, so the bodies can still fall.
        Assert.Equal(new Vector3(0, -2, 0), body.velocity);
        Assert.Equal(Vector3.zero, body.angularVelocity);
        Assert.Equal(new Vector3(0, 1, 0), ship.Rigid.velocity);
    }

    [Fact]
    public void SignalsAndLightsFollowTheBusInput()
    {
        Ingame();
        var sig = bus.GetComponent<VehicleSignalManager>();
        var lights = bus.GetComponent<CarLightsCtrl>();
        // Bare transforms stand in for the dashboard needles so their rotations can be read back
        // below.
        lights.insideWaterArrow = Obj();
        lights.insideRpmArrow = Obj();
        lights.insideSpeedArrow = Obj();
        // The first signal flag is read as the brake lamp and the second as the reverse lamp,
        // while lamp belongs to the extra manager added next.
        GameObject brake = sig.signalFlags[0].gameObject, rev = sig.signalFlags[1].gameObject, lamp = Obj().gameObject;
        var body = New<VehicleSignalManager>("Body");
        var flag = New<VehicleSignalFlag>();
        body.signalFlags = new[] { flag };
        flag.signalType = VehicleSignalFlag.SignalType.ReverseLight;
        flag.flagItems.Add(lamp);
        // The extra manager's reverse-light flag should follow the bus's reverse state through
        // lamp.
        sig.AddAdditionSignalManager(body);
        var rb = bus.Rigid;
        string State() { return "" + brake.activeSelf + rev.activeSelf + lamp.activeSelf + flag.gameObject.activeSelf; }
        Frame();
        Assert.Equal("FalseFalseFalseTrue", State());

        CPI.SetAxis("Vertical", -1);
        rb.velocity = new Vector3(0, 0, -3);
        Run(1.2f);
        // Reverse throttle with backward motion turns on the bus's reverse lamp and the extra
        // lamp.
        Assert.Equal("FalseTrueTrueTrue", State());
        CPI.SetAxis("Vertical", 1);
        Run(1.2f);
        // Forward throttle while still rolling backward adds the brake lamp and leaves reverse on.
        Assert.Equal("TrueTrueTrueTrue", State());
        Assert.Equal(2, MasterAudio.playedSounds.Count(n => n == "CarBackSound"));
        sig.RemoveAdditionSignalManager(body);
        // Detaching the extra manager switches its lamp off at once.
        Assert.False(lamp.activeSelf);
        // 100 / 3.6 is 100 km/h in m/s, so the bus is moving forward fast with its RPM set by
        // hand.
        rb.velocity = new Vector3(0, 0, 100 / 3.6f);
        bus.targetVehicle.EngineRPM = 3600;
        Frame();
        // The first ten characters are the brake and reverse flags, both now off.
        Assert.Equal("FalseFalse", State().Substring(0, 10));

        CPI.SetAxis("Horizontal", 1);
        CPI.SetButtonDown("Jump");
        Run(1);
        Assert.True(sig.inTurnRightIndicator && sig.inBraking && lights.rightLight[0].activeSelf && lights.breakLight[0].activeSelf && !lights.leftLight[0].activeSelf);
        // The needle angles below come from the steering, speed, RPM and temperature state reached
        // after one second.
        Assert.Equal(300, lights.steeringWheel.localEulerAngles.z, 1);
        Assert.Equal(183.2f, lights.insideSpeedArrow.localEulerAngles.z, 1);
        Assert.Equal(260.1f, lights.insideRpmArrow.localEulerAngles.z, 1);
        Assert.Equal(356.6f, lights.insideWaterArrow.localEulerAngles.z, 1);
        bus.ToggleVehicleType(false, false);
        Frame();
        // Losing control switches off the indicator and brake lights.
        Assert.False(lights.rightLight[0].activeSelf || lights.breakLight[0].activeSelf);
    }

    [Fact]
    public void DriverManTurnsWithTheSteeringWhileDriving()
    {
        Ingame();
        var man = bus.GetComponentInChildren<DriverMan>();
        // Each steering value is held for one frame and must leave the driver in the matching
        // animator state.
        foreach (var (axis, state) in new[] { (1f, "DriveTurnRight"), (-1f, "DriveTurnLeft"), (0f, "IdleDrive") })
        {
            CPI.SetAxis("Horizontal", axis);
            Frame();
            Assert.True(man.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state));
        }
        bus.ToggleVehicleType(false, false);
        Frame();
        // When the bus has no control, the driver is shrunk to 0.01 scale instead of being
        // deactivated, and is restored to 1 on regaining control.
        Assert.Equal(0.01f, man.transform.localScale.x);
        bus.ToggleVehicleType(true, false);
        Frame();
        Assert.Equal(1, man.transform.localScale.x);
    }

    [Fact]
    public void DirCtrlSetsTheThrottleDirection()
    {
        Ingame();
        var dir = Find<DirCtrl>();
        dir.button.pressed = true;
        Frame();
        Assert.Equal(1, bus.targetVehicle.motorInput);
        // Driving forward shows only the reverse button, and the buttons swap each time one is
        // clicked.
        Assert.True(!dir.dButton.gameObject.activeSelf && dir.rButton.gameObject.activeSelf);
        dir.rButton.GetComponent<Button>().onClick.Invoke();
        Frame();
        Assert.Equal(-1, bus.targetVehicle.motorInput);
        Assert.True(dir.dButton.gameObject.activeSelf && dir.dButton.enabled && !dir.rButton.gameObject.activeSelf);
        dir.dButton.GetComponent<Button>().onClick.Invoke();
        Frame();
        Assert.Equal(1, bus.targetVehicle.motorInput);
        Assert.True(!dir.dButton.gameObject.activeSelf && dir.rButton.gameObject.activeSelf && dir.rButton.enabled);
    }

    [Fact]
    public void AICarSteersAlongItsRoadPoints()
    {
        AICar car = New<AICar>("AI");
        var rb = car.gameObject.AddComponent<Rigidbody>();
        // The car starts at the origin facing +x, with both road points ahead along z = 20.
        car.transform.eulerAngles = new Vector3(0, 90, 0);
        RoadPoint Point(float x, RoadPoint next)
        {
            RoadPoint p = New<RoadPoint>();
            p.enabled = false;
            p.transform.position = new Vector3(x, 3, 20);
            p.next = next;
            return p;
        }
        RoadPoint p2 = Point(20, null);
        car.point = Point(0, p2);
        Run(0.5f);
        // After half a second the car has turned partway toward its point, reaching a yaw of 40.
        Assert.Equal(40, car.transform.eulerAngles.y, 1);
        Run(0.5f);
        Assert.Equal(new Vector3(0, 0, 10), rb.velocity);
        // Putting the car 2 units short of its current point makes it advance to p2.
        car.transform.position = new Vector3(0, 3, 18);
        Frame();
        Assert.Same(p2, car.point);
    }

    [Fact]
    public void RoadPointsMergeAndGoAndTrafficPicksANextSegment()
    {
        RoadPoint a = New<RoadPoint>(), b = New<RoadPoint>(), c = New<RoadPoint>();
        b.next = c;
        // When b touches a, a takes over b's successor c.
        a.SendMessage("OnTriggerEnter", b.gameObject.AddComponent<Collider>());
        Assert.Same(c, a.next);
        Frame();
        // The Unity object bool checks that all three points are destroyed one frame later.
        Assert.False(a || b || c);

        var info = New<TrafficPointInfo>();
        for (int i = 0; i < 3; i++)
            info.nextSegments.Add(New<CurvySplineSegment>());
        // Thirty picks are enough to see all three next segments returned.
        Assert.Equal(3, Enumerable.Range(0, 30).Select(i => info.GetNextTarget()).Distinct().Count());
    }

    [Fact]
    public void CargoIsLoadedOnTheDiscAndUnloadedAtTheArea()
    {
        var disc = New<DiscControl>("Disc");
        disc.cargoAreaTrigger = Obj("Trigger");
        disc.cargoRotationAdjustRoot = Obj("Adjust");
        disc.cargoConnectRoot = Obj("Hook");
        disc.cargoConnectRoot.SetParent(disc.cargoRotationAdjustRoot);
        // The disc expects a child named ParkCube.
        new GameObject("ParkCube").transform.SetParent(disc.transform);
        var cargo = New<Cargocontrol>("Cargo");
        cargo.height = 2;
        cargo.transform.eulerAngles = new Vector3(0, 70, 0);
        ConnectCargoToDisc Area(float x, bool unload)
        {
            var area = New<ParkArea>();
            area.center = New<ParkAreaCenter>();
            area.center.transform.position = new Vector3(x, 0, 0);
            var connect = area.gameObject.AddComponent<ConnectCargoToDisc>();
            connect.cargoAreaMission = area.gameObject.AddComponent<CargoAreaMissionNode>();
            connect.cargoAreaMission.unloadToCargoArea = unload;
            connect.cargoRoot = Obj("Ground");
            return connect;
        }
        // The area at x = 0 holds the cargo and loads it, while the area at x = 50 unloads.
        Area(0, false).targetCargo = cargo;
        var unload = Area(50, true);
        Frame();
        Assert.Same(cargo, disc.currentCargo);
        Assert.Same(disc.cargoConnectRoot, cargo.transform.parent);
        // The adjust root copies the cargo's yaw of 70, and the trigger drops by the cargo height
        // of 2.
        Assert.Equal(70, disc.cargoRotationAdjustRoot.eulerAngles.y, 1);
        Assert.Equal(-2, disc.cargoAreaTrigger.position.y);
        // Moving the disc onto the unload area's center drops the cargo at that area's ground root
        // and lifts the trigger back to 0.
        disc.transform.position = new Vector3(50, 0, 0);
        Frame();
        Assert.Null(disc.currentCargo);
        Assert.Same(unload.cargoRoot, cargo.transform.parent);
        Assert.Equal(Vector3.zero, cargo.transform.localPosition);
        Assert.Equal(0, disc.cargoAreaTrigger.position.y);
    }
}
