using System.Collections.Generic;
using System.Linq;
using FluffyUnderware.Curvy;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using CPI = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager;

public class VehicleTests : GameTest
{
    class Water : MonoBehaviour
    {
        public List<string> got = new List<string>();
        void HideCityWaterSroundCollider() { got.Add("Hide"); }
        void ShowCityWaterSroundCollider() { got.Add("Show"); }
    }

    CarParkGameRule rule;
    VehicleType bus;

    void Ingame(bool free = false)
    {
        ModeInfo.GetSington().GameStartSet();
        ModeInfo.GetSington().SetIsInFreeMode(free);
        Load("ingame");
        Run(0.5f);
        rule = Find<CarParkGameRule>();
        bus = rule.userCar.GetComponent<VehicleType>();
    }

    static T New<T>(string name = "o") where T : Component { return new GameObject(name).AddComponent<T>(); }

    void View(VehicleType v, string target, string cam)
    {
        Assert.Same(v, rule.currentVehicleType);
        Assert.Equal(target, rule.followCamera.target.name);
        Assert.Equal(cam, rule.followCamera.cameraName);
    }

    [Fact]
    public void ChangeVehicleHandsControlAndCameraBetweenBusAndCraneTruck()
    {
        Ingame(true);
        Water water = New<Water>();
        NotificationCenter.DefaultCenter.AddObserver(water, "HideCityWaterSroundCollider");
        NotificationCenter.DefaultCenter.AddObserver(water, "ShowCityWaterSroundCollider");
        View(bus, "CityBus(Clone)", "Camera1");
        Assert.Equal(200, rule.followCameraCull.cullDistance);
        VehicleType truck = Find<CraneControl>().GetComponentInParent<VehicleType>();

        CPI.SetButtonDown("Jump");
        rule.changeVehicleButton.isOn = false;
        View(truck, "CraneTruck(Clone)", "Camera1");
        Assert.False(bus.canControl || truck.targetCrane.canControl || CPI.GetButton("Jump"));
        Assert.True(truck.targetVehicle.canControl);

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
        bus.ToggleVehicleType(false, false);
        rule.ChangeVehicle(Host.busType, false, 0);
        Assert.True(bus.canControl);
        Assert.Equal(new[] { "Show", "Hide", "Show", "Show", "Show" }, water.got);

        rule.ChangeVehicle(Host.craneDriveType, false, 0);
        Assert.Contains("Error: Can not find Target Vehicle", Engine.log);
        Assert.Same(bus, rule.currentVehicleType);
    }

    [Fact]
    public void CameraNextChangeWrapsTheViewsAndHidesTheDriverInCamera4()
    {
        Ingame();
        Button next = Named("CameraNext").GetComponent<Button>();
        GameObject driver = bus.transform.Find("Chassis/StrongerMan3").gameObject;
        List<string> seen = new List<string>();
        for (int i = 0; i < 4; i++)
        {
            next.onClick.Invoke();
            seen.Add(rule.followCamera.cameraName + driver.activeSelf);
        }
        Assert.Equal(new[] { "Camera2True", "Camera3True", "Camera4False", "Camera1True" }, seen);
        bus.ToggleVehicleType(false, false);
        next.onClick.Invoke();
        Assert.Equal("Camera1", rule.followCamera.cameraName);
    }

    [Fact]
    public void CameraIndexWrapsBothWays()
    {
        VehicleTypeCameraData data = new VehicleTypeCameraData();
        Assert.Equal("", data.GetCameraName(1));
        data.cameraName.AddRange(new[] { "a", "b", "c" });
        Assert.Equal("c", data.GetCameraNameWithIndex(-1));
        Assert.Equal("b", data.GetCameraName(2));
        Assert.Equal(1, data.currentViewIndex);
    }

    [Fact]
    public void CameraTouchCtrlOrbitsByTouchAndResets()
    {
        Screen.width = 640;
        CameraTouchCtrl cam = New<CameraTouchCtrl>();
        cam.angle = new Vector3(30, 0, 0);
        ETCInput.SetAxis("TX", 10);
        Engine.Step(0.02f);
        Run(1);
        Assert.Equal(1, cam.speed, 3);
        Assert.Equal(7.14f, cam.angle.y, 2);
        Assert.Equal(30, cam.angle.x, 2);
        ETCInput.SetAxis("TY", 100);
        Run(0.4f);
        Assert.Equal(2, cam.angle.x, 2);
        ETCInput.SetAxis("TY", -1000);
        Run(1);
        Assert.Equal(89, cam.angle.x, 2);
        Assert.Equal(cam.nowAngle.y, cam.transform.eulerAngles.y, 1);
        NotificationCenter.DefaultCenter.PostNotification(cam, "ResetCamera");
        Assert.Equal(new Vector3(30, 0, 0), cam.nowAngle);
    }

    [Fact]
    public void MissionArrowPointsAtTheNowTargetAndHides()
    {
        Ingame();
        Run(2);
        MissionArrow arrow = rule.missionArrow;
        Transform goal = MissionHandle.instance.nowTarget.transform;
        Vector3 Place(float x, float z)
        {
            goal.position = arrow.target.position + new Vector3(x, 5, z);
            Run(0.06f);
            return arrow.transform.localScale;
        }
        Assert.Equal(Vector3.one, Place(30, 30));
        Assert.Equal(arrow.target.position, arrow.transform.position);
        Assert.Equal(45, arrow.transform.eulerAngles.y, 1);
        Assert.Equal(new Vector3(7.5f, 0, 10), arrow.angleOffset);
        Assert.Equal(Vector3.zero, Place(6, 6));
        Assert.Equal(Vector3.one, Place(200, 0));
        arrow.alwayShowInFarState = false;
        Assert.Equal(Vector3.zero, Place(200, 0));
        Assert.Equal(Vector3.one, Place(0, 100));
        arrow.show = false;
        Assert.Equal(Vector3.zero, Place(0, 100));
        arrow.show = true;
        goal.gameObject.SetActive(false);
        Assert.Equal(Vector3.zero, Place(0, 100));
        goal.gameObject.SetActive(true);
        Object.Destroy(MissionHandle.instance.gameObject);
        Assert.Equal(Vector3.zero, Place(0, 100));
    }
}
