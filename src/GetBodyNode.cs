/*
 * Mission step that waits for the player to park in an area. The area stays hidden until start,
 * and Update polls its succeed flag while the node is active. Completion sets the first camera
 * name of the first camera entry to "Camera3" and switches the follow camera to it. It plays
 * "BodyConnect" unless skipParkCar is set, then hides the area and starts the next nodes.
 */
using UnityEngine;

public class GetBodyNode : MissionNode
{
    public ParkArea parkAre;
    public bool skipParkCar;
    public override void MissionInit()
    {
        base.MissionInit();
        parkAre.gameObject.SetActive(false);
        // Random cargo is made at init from the node's ruinCarCount and cargoCount, and only when
        // a randomizer exists among the children.
        CargoZoneInVehicleRandom random = base.gameObject.GetComponentInChildren<CargoZoneInVehicleRandom>();
        if (random != null)
        {
            random.CreateRandomCargo(ruinCarCount, cargoCount);
        }
    }

    public override void MissionStart()
    {
        base.MissionStart();
        parkAre.gameObject.SetActive(true);

    }
    void Update()
    {
        if (isActive == false)
            return;

        if (parkAre.succeed == true)
            MissionComplete();


    }
    public override void MissionComplete()
    {
        CarParkGameRule rule = CarParkGameRule.Instance;
        rule.cameraList.dataList[0].cameraName[0] = "Camera3";
        if (!skipParkCar)
            MasterAudio.PlaySound("BodyConnect");
        rule.followCamera.ChangeCameraByName(rule.cameraList.GetCameraNameWithIndex(0),true);
        parkAre.gameObject.SetActive(false);
        base.MissionComplete();
        base.StartNextNodes();
    }
}
