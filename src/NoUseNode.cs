/*
 * Pass-through mission step: starting it completes it at once and starts the following nodes, with
 * no effect of its own.
 */
using UnityEngine;


public class NoUseNode : MissionNode
{

    public override void MissionInit()
    {
        base.MissionInit();
    }

    public override void MissionStart()
    {
        base.MissionStart();

        MissionComplete();
    }
    public override void MissionComplete()
    {
        base.MissionComplete();
        base.StartNextNodes();
    }
}
