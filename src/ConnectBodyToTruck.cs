/*
 * Hitches a trailer body to a vehicle when ParkOK is given any object under that vehicle's root.
 * The body is snapped to the root's Connect child, jointed to the root's Rigidbody, recorded as
 * the vehicle's connected body and signal manager addition, then released to physics.
 */
using UnityEngine;

public class ConnectBodyToTruck : MonoBehaviour
{

    public GameObject body;
    public bool reCaculateTwistLimit = true;
    void Start()
    {

    }

    public void ParkOK(GameObject target)
    {

        // FindChild looks only at direct children of the root, so Connect must sit one level below
        // it.
        var con = target.transform.root.FindChild("Connect");
        body.transform.position = con.position;
        CharacterJoint characterjoint = body.GetComponent<CharacterJoint>();
        characterjoint.connectedBody = target.transform.root.GetComponent<Rigidbody>();
        target.transform.root.GetComponent<PartyBus>().nowConnetBody = body;
        if (reCaculateTwistLimit)
            CaculateTwistLimit(characterjoint);
        var mainSignalManager = target.transform.root.GetComponent<VehicleSignalManager>();
        var current = body.GetComponent<VehicleSignalManager>();
        if (mainSignalManager != null)
        {
            mainSignalManager.AddAdditionSignalManager(current);
        }
        body.GetComponent<Rigidbody>().isKinematic = false;
        if (body.GetComponent<RCCTruckTrailer>() != null)
            body.GetComponent<RCCTruckTrailer>().AddForce = true;
    }




    /// <summary>
    /// 将连接图标旋转到能够旋转到目标角度
    /// </summary>
    /// <param name="characterJoint"></param>
    static void CaculateTwistLimit(CharacterJoint characterJoint)
    {
        SoftJointLimit lowSoftJointLimit = characterJoint.lowTwistLimit;
        SoftJointLimit highSoftJointLimit = characterJoint.highTwistLimit;

        Vector3 targetDir = characterJoint.connectedBody.transform.forward;
        targetDir.y = 0;
        Vector3 currentDir = characterJoint.transform.forward;
		Vector3 currentRightDir = characterJoint.transform.right;
        currentDir.y = 0;
		// Signed yaw offset: the angle between the flattened forward vectors, negated when the
		// target forward lies less than 90 degrees from this body's right, e.g. 30 degrees toward
		// the right gives -30.
		float twistOffset = ((Vector3.Angle(targetDir,currentRightDir)<90)?-1:1)*Vector3.Angle(currentDir, targetDir);
        float totalMaxAngle = Mathf.Abs(lowSoftJointLimit.limit) + Mathf.Abs(highSoftJointLimit.limit);
                Debug.Log("Joint Twist Offset " + twistOffset + " --> Total Max Angle " + totalMaxAngle);
        // Keeps the total span but centres it on the offset: limits -45 and 45 with offset -30
        // become -75 and 15.
        lowSoftJointLimit.limit = -totalMaxAngle / 2 + twistOffset;
        highSoftJointLimit.limit = totalMaxAngle / 2 + twistOffset;
        characterJoint.lowTwistLimit = lowSoftJointLimit;
        characterJoint.highTwistLimit = highSoftJointLimit;
    }
}
