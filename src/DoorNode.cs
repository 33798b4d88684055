/*
 * Mission step that shows the UI tween named "Door" and plays the open sound when isOpen is set,
 * or hides that tween otherwise. It then completes immediately and starts the following nodes.
 */
using UnityEngine;

public class DoorNode : MissionNode
{
    public bool isOpen = true;
    public override void MissionInit()
    {
        base.MissionInit();
    }

    public override void MissionStart()
    {
        base.MissionStart();
        if (isOpen)
        {
            UITween.ShowTween("Door");
            MasterAudio.PlaySound("Door_Open");
        }
        else
            UITween.HideTween("Door");
        MissionComplete();
    }
    public override void MissionComplete()
    {
        base.MissionComplete();
        base.StartNextNodes();
    }
}
