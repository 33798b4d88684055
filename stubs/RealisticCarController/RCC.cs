// Stand-in for Realistic Car Controller: no driving physics. While canControl the car reads the
// CrossPlatformInputManager axes "Vertical" and "Horizontal" and the "Jump" button as its inputs.
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;
    public float speed, EngineRPM, motorInput, steerInput;
    public bool inHandbrakeInput;

    public Rigidbody Rigid { get { return GetComponent<Rigidbody>(); } }

    void Update()
    {
        motorInput = canControl ? CrossPlatformInputManager.GetAxis("Vertical") : 0;
        steerInput = canControl ? CrossPlatformInputManager.GetAxis("Horizontal") : 0;
        inHandbrakeInput = canControl && CrossPlatformInputManager.GetButton("Jump");
        speed = Rigid.velocity.magnitude * 3.6f;
    }
}

public class RCCTruckTrailer : MonoBehaviour
{
    public bool AddForce;
}
