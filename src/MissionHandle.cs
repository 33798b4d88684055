using UnityEngine;

/// <summary>
/// Sits on a level's root: inits every MissionNode under it, then starts the first. nowTarget is
/// the node running now.
/// </summary>
public class MissionHandle : MonoBehaviour
{
    public static MissionHandle instance;
    public MissionNode nowTarget;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        MissionNode[] nodes = GetComponentsInChildren<MissionNode>(true);
        for (int i = 0; i < nodes.Length; i++)
        {
            nodes[i].missionHandle = this;
            nodes[i].MissionInit();
        }
        if (nodes.Length > 0)
            nodes[0].MissionStart();
    }
}
