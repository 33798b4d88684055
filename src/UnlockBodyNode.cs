/*
 * Detach step that shows the park area on start. Once the area succeeds, the node completes, finds
 * the body connected to the parked vehicle, unlinks the body's signal manager from the vehicle's,
 * clears its joint and makes it kinematic. Completion plays a sound, resets the first camera entry
 * to "Camera1" and switches the follow camera to Camera1 then CarBack.
 */
using UnityEngine;

public class UnlockBodyNode : MissionNode
{
    public ParkArea parckAre;
    public override void MissionInit()
    {
        base.MissionInit();
        parckAre.gameObject.SetActive(false);
    }

    public override void MissionStart()
    {
        base.MissionStart();
        parckAre.gameObject.SetActive(true);
    }
    void Update()
    {
        if (isActive == false)
            return;

        if (parckAre.succeed == true)
        {
            // Completion runs before the detach, which then reads the area's center target. The
            // vehicle root needs a PartyBus, and the body needs a CharacterJoint and a Rigidbody.
            MissionComplete();
            GameObject body = parckAre.center.target.transform.root.gameObject.GetComponent<PartyBus>().nowConnetBody;
            VehicleSignalManager mainSignalManager = parckAre.center.target.transform.root.GetComponent<VehicleSignalManager>();
            VehicleSignalManager bodySignal = body.GetComponent<VehicleSignalManager>();
            if (mainSignalManager != null)
            {
                mainSignalManager.RemoveAdditionSignalManager(bodySignal);
            }
            body.GetComponent<CharacterJoint>().connectedBody = null;
            body.GetComponent<Rigidbody>().isKinematic = true;
        }


    }
    public override void MissionComplete()
    {
        MasterAudio.PlaySound("BodyConnect");
        CarParkGameRule.Instance.cameraList.dataList[0].cameraName[0] = "Camera1";
        CarParkGameRule.Instance.nowCameraIndex = 0;
        CarParkGameRule.Instance.followCamera.ChangeCameraByName("Camera1", true);
        CarParkGameRule.Instance.followCamera.ChangeCameraByName("CarBack", true);
        parckAre.gameObject.SetActive(false);
        base.MissionComplete();
        base.StartNextNodes();
    }
}
