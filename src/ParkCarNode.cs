/*
 * Parking step. The park area is hidden until start, and Update polls its succeed flag while the
 * node is active. Completion hides the area again and starts the next nodes.
 */
using UnityEngine;


public class ParkCarNode : MissionNode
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
            MissionComplete();


    }
    public override void MissionComplete()
    {
        parckAre.gameObject.SetActive(false);
        base.MissionComplete();
        base.StartNextNodes();
    }
}
