using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the mission steps: a step is inited by its MissionHandle, started, and on completion
/// starts its next nodes.
/// </summary>
public class MissionNode : MonoBehaviour
{
    public string nodeName;
    public bool isActive;
    public MissionHandle missionHandle;
    public int ruinCarCount;
    public int cargoCount;
    public List<MissionNode> nextNodes = new List<MissionNode>();

    public virtual void MissionInit()
    {
        isActive = false;
    }

    public virtual void MissionStart()
    {
        isActive = true;
        name = nodeName + "--Running...";
        if (missionHandle == null)
            missionHandle = transform.parent.GetComponent<MissionHandle>();
        missionHandle.nowTarget = this;
    }

    public virtual void MissionComplete()
    {
        isActive = false;
    }

    public void StartNextNodes()
    {
        for (int i = 0; i < nextNodes.Count; i++)
        {
            nextNodes[i].MissionStart();
        }
    }
}
