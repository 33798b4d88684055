/*
 * Animates a driver model from the horizontal input axis while its parent vehicle can be
 * controlled, cross-fading to turn-right, turn-left or idle states. When control is off, it
 * shrinks the model to 1% of its starting scale.
 */
using UnityEngine;

public class DriverMan : MonoBehaviour {
    RCCCarControllerV2 targetVehicle;
    
    public Vector3 oldScale;
    float oldAxis;
    Animator animator;

	void Start () {

		animator = GetComponent<Animator>();
        targetVehicle = gameObject.GetComponentInParent<RCCCarControllerV2>();
        oldScale = transform.localScale;
	}

    void Update()
    {
        if (targetVehicle.canControl)
        {
            transform.localScale = oldScale;
            if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal") > 0)
            {
                // The state check stops CrossFade from restarting a state that is already playing
                // on every frame.
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("DriveTurnRight"))
                {
                    animator.CrossFade("DriveTurnRight", 0.1f);
                }
            }
            if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal") < 0)
            {
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("DriveTurnLeft"))
                {
                    animator.CrossFade("DriveTurnLeft", 0.1f);
                }
            }

            if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal") == 0)
            {
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("IdleDrive"))
                {
					animator.CrossFade("IdleDrive",0.1f);
                }
            }
            oldAxis = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal");
        }
        else
        {
            // Scaling to 0.01 hides the model without disabling the component, and the next
            // controllable frame restores oldScale.
            gameObject.transform.localScale = oldScale * 0.01f;
        }
    }
}
