/*
 * Each LateUpdate places the arrow at the target and turns it flat toward the mission handle's
 * current goal. The arrow is hidden by zero scale when close, when far with far display off, when
 * the goal is inactive, or when show is false. It then tilts by offsets that depend on how the
 * arrow's heading differs from the target's facing.
 */
using UnityEngine;

public class MissionArrow : MonoBehaviour
{
    public Transform target;
    public Vector3 angleOffset = new Vector3(0, 0, 0);
    public float value1 = 15;
    public float value2 = 20;
    public float minDistance = 10;
    public float maxDistance = 130;
    public bool show = true;
    private Vector3 point;
    private Vector3 point2;
    public bool alwayShowInFarState = true;
    MissionHandle mission;

    // Use this for initialization
    void Start()
    {

    }

    void LateUpdate()
    {
        if (!mission)
        {
            mission = MissionHandle.instance;
        }
        if (mission==null) {
			this.transform.localScale=Vector3.zero;
			return;
		}
		if(mission.nowTarget==null)
			return;

        if (!target || !mission)
        {
            Debug.Log("notargetorlevelsingle");
            Destroy(this.gameObject);
            return;
        }
        this.transform.position = target.position;
        this.transform.LookAt(mission.nowTarget.transform.position);
        this.transform.eulerAngles = new Vector3(0, this.transform.eulerAngles.y, 0);
        this.transform.Rotate(angleOffset);
        point = mission.nowTarget.transform.position;
        point.y = this.transform.position.y;
        // Distance is horizontal because point takes the arrow's height. With the defaults the
        // arrow shows between 10 and 130 units, and beyond 130 only when alwayShowInFarState is
        // set.
        if (Vector3.Distance(point, this.transform.position) < minDistance || (Vector3.Distance(point, this.transform.position) > maxDistance && !alwayShowInFarState) ||(mission.nowTarget.gameObject.activeSelf==false))
            this.transform.localScale = Vector3.zero;
        else
            this.transform.localScale = Vector3.one;

        if (!show)
            this.transform.localScale = Vector3.zero;

        point = target.forward;
        point.y = 0;
        point = point.normalized;
        point2 = this.transform.forward;
        point2.y = 0;
        point2 = point2.normalized;
        // angleValue is 1 when the arrow is parallel or opposite to the target's forward and 0
        // when perpendicular. At 45° it is 0.5, giving an x tilt of 7.5 and a z tilt of 10 with
        // the defaults; the tilt is used by Rotate on the next frame.
        float angleValue = Mathf.Abs(Vector3.Angle(point, point2) - 90) / 90;
        angleOffset.x = angleValue * value1;
        angleOffset.z = (1 - angleValue) * value2;
    }
}
