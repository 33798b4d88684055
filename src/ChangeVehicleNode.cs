/*
 * Mission step that switches the player to another vehicle. Init hides the optional view object.
 * Start asks the game rule to change to the target vehicle and crane mode after the camera delay,
 * then completes at once and starts the following nodes.
 */
using UnityEngine;

public class ChangeVehicleNode : MissionNode
{
    public GameObject view;
    public VehicleType targetVehicleType;
    public bool isCraneControl;
    public float cameraDelay;

    public override void MissionInit()
    {
        if (view != null)
        {
            view.SetActive(false);
        }
        base.MissionInit();
    }

    public override void MissionStart()
    {
        base.MissionStart();
        CarParkGameRule.Instance.ChangeVehicle(targetVehicleType, isCraneControl,cameraDelay);
        MissionComplete();
    }
    public override void MissionComplete()
    {
        base.MissionComplete();
        base.StartNextNodes();
    }
}
