/*
 * Tip step. After delayTime it moves the tip under the root's parent, shows it, and pauses the
 * game with timeScale 0. One second later the tip counts as read; the delayed call ignores
 * timeScale, so the pause does not stop it. The next left click then completes the node: the tip
 * returns under this node, timeScale goes back to 1, and next nodes start only if startNextMission
 * is set.
 */
using UnityEngine;
using DG.Tweening;

public class TipNode : MissionNode
{
    public bool readOver;
    public bool startNextMission;
    public GameObject tip;
    public float delayTime = 1;
    public override void MissionInit()
    {
        base.MissionInit();
        tip.SetActive(false);
    }

    public override void MissionStart()
    {
        isActive = true;
        name = nodeName + "--Running...";
        if (missionHandle == null)
            missionHandle = transform.parent.GetComponent<MissionHandle>();
        // Invoke runs on scaled time, so this delay passes while the game is still running.
        Invoke("ShowTip", delayTime);
    }
    void ShowTip()
    {
        Debug.Log("Show Tip :" + this.gameObject.name);
        tip.transform.SetParent(transform.root.parent,true);
        tip.SetActive(true);
        Time.timeScale = 0;
        DOVirtual.DelayedCall(1, () => { ReadOver(); }, true);
    }
    void ReadOver()
    {
        readOver = true;
    }
    void Update()
    {
        if (readOver == false)
            return;
        if (Input.GetMouseButtonDown(0) == true)
            MissionComplete();


    }
    public override void MissionComplete()
    {
        readOver = false;
        base.MissionComplete();
        tip.SetActive(false);
        tip.transform.SetParent(transform,true);
        Time.timeScale = 1;

        if (startNextMission)
            base.StartNextNodes();
    }
}
