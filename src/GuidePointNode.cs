/*
 * Checkpoint step whose marker shows on start. The first entry of an object named "ParkCube" while
 * the node is active spawns an effect, notifies the game rule, plays a sound and completes. doOnce
 * blocks repeat entries until the node is restarted. In free mode, completion schedules a
 * coroutine that restarts the node after inovkeTime seconds and rearms doOnce.
 */
using UnityEngine;
using System.Collections;

public class GuidePointNode : MissionNode
{
    public GameObject view;
    public GameObject eatEffect;

    public string eatSound = "Checkpoint";

    public GameObject playerObj;
    public float inovkeTime = 100;
    public bool doOnce=true;
    public override void MissionInit()
    {
        base.MissionInit();
        view.SetActive(false);
    }

    public override void MissionStart()
    {
        base.MissionStart();
        view.SetActive(true);
    }
    public override void MissionComplete()
    {
        view.SetActive(false);
        if(ModeInfo.GetSington().IsInFreeMode())
            StartCoroutine("invokeNode");
        base.MissionComplete();
        base.StartNextNodes();
    }

    public void BusEnter(Collider other)
    {
        if (other.gameObject.name == "ParkCube" && doOnce)
        {
            doOnce = false;
            Instantiate(eatEffect, this.transform.position, this.transform.rotation);
            playerObj = other.transform.root.gameObject;
            CarParkGameRule.single.OnFreeModeCheckPointEnter();
            MasterAudio.PlaySound(eatSound);
            MissionComplete();
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (isActive == false)
            return;
        if (other.gameObject.name == "ParkCube")
        {
            BusEnter(other);
        }
    }
    void invokeSelf()
    {
        this.isActive = true;
        MissionStart();
        doOnce = true;
    }
    IEnumerator invokeNode()
    {
        yield return new WaitForSeconds(inovkeTime);
        invokeSelf();
    }
}
