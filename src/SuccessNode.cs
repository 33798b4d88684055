/*
 * Final step. Starting it posts a "MissionComplete" notification, completes, starts any following
 * nodes and then deactivates its own GameObject.
 */
using UnityEngine;

public class SuccessNode : MissionNode
{
    public override void MissionInit()
    {
        base.MissionInit();
    }

    public override void MissionStart()
    {
        base.MissionStart();
        NotificationCenter.DefaultCenter.PostNotification(this,"MissionComplete");
        MissionComplete();
    }
    public override void MissionComplete()
    {
        base.MissionComplete();
        base.StartNextNodes();
        this.gameObject.SetActive(false);
    }
}
