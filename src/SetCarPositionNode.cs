/*
 * Mission step that places a vehicle at this node's pose about 0.1 s after start, then completes.
 * Bus mode reuses the rule's user car, or spawns the user's chosen bus and registers it as the
 * user car. Crane mode always spawns the user's loader. Other modes look up an existing vehicle by
 * id and spawn one if none is found. Every vehicle spawned here starts with control turned off.
 */
using ExtensityMethodLibrary;
using UnityEngine;

public class SetCarPositionNode : MissionNode
{
    /// <summary>
    /// 目标车辆类型
    /// </summary>
    public CarType nowCarType;
    public GameObject view;
    public VehicleType targetVehicle;
    public float vehicleMinUpOffset = 1;
    public override void MissionInit()
    {
        view.SetActive(false);
        base.MissionInit();
    }

    public override void MissionStart()
    {
        base.MissionStart();
        Invoke("SetCarPosition", 0.1f);
    }
    void SetCarPosition()
    {
        // The node is moved to height vehicleMinUpOffset first, so every spawn and placement below
        // uses that height.
        transform.position = transform.position.CreateWithNewY(vehicleMinUpOffset);
        GameObject newBus = null;
        VehicleType bus = null;
        if (nowCarType == CarType.Bus)
        {
            if (CarParkGameRule.Instance.userCar == null)
            {
                newBus = (GameObject)Instantiate(Resources.Load("Bus/" + Main.Sington().GetUserData().nowCar), transform.position, transform.rotation);
                CarParkGameRule.Instance.userCar = newBus.GetComponent<RCCCarControllerV2>();
                bus = newBus.GetComponent<VehicleType>();
                bus.ToggleVehicleType(false, false);
            }
            else
            {
                newBus = CarParkGameRule.Instance.userCar.gameObject;
            }
        }
        else if (nowCarType == CarType.Crane)
        {
            newBus = (GameObject)Instantiate(Resources.Load("Bus/" + Main.Sington().GetUserData().nowLoader), transform.position, transform.rotation);
            bus = newBus.GetComponent<VehicleType>();
            bus.ToggleVehicleType(false, false);
        }
        else
        {
            // Passing true rebuilds the vehicle cache from the scene, so vehicles added since the
            // last lookup are found.
            bus = VehicleType.GetVehicle(targetVehicle.vehicleTypeId,true);
            if (bus != null)
            {
                newBus = bus.gameObject;
            }
            if (newBus == null)
            {
                newBus = (GameObject)Instantiate(targetVehicle.gameObject, transform.position, transform.rotation);
                VehicleType vehicle = newBus.GetComponent<VehicleType>();
                vehicle.ToggleVehicleType(false, false);
                CargoZoneInVehicleRandom random = newBus.GetComponentInChildren<CargoZoneInVehicleRandom>();
                if (random != null)
                {
                    random.CreateRandomCargo(ruinCarCount, cargoCount);
                }
                // A freshly spawned target vehicle already has the node's pose from Instantiate
                // and gets random cargo. Clearing newBus skips the repositioning below.
                newBus = null;
            }
        }
        // Only the bus, the loader or a found existing vehicle reaches this point; it is moved and
        // turned to match the node.
        if (newBus != null)
        {
            newBus.transform.position = this.transform.position;
            newBus.transform.eulerAngles = this.transform.eulerAngles;
        }
        MissionComplete();
    }
    public override void MissionComplete()
    {
        base.MissionComplete();

        base.StartNextNodes();
    }
}
