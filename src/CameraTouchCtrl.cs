/*
 * Orbits the camera from touch axes, with a slow automatic yaw drift and smoothed motion; a
 * ResetCamera notification restores the start angle.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CameraTouchCtrl : MonoBehaviour {
    public Vector3 angle = Vector3.zero;
    public Vector3 nowAngle;
    float scale;
    public float speed = 0.5f;
    Vector3 oldAngle;
    // Use this for initialization
    void Start () {
        oldAngle = angle;
        NotificationCenter.DefaultCenter.AddObserver(this, "ResetCamera");
        // Scales speed to screen width; at 640 pixels wide 0.5 becomes 1.0, so a swipe across the
        // screen turns about the same amount.
        speed = 1280.0f / Screen.width * speed;
    }

    void ResetCamera(NotificationCenter.Notification note)
    {
        nowAngle.y = nowAngle.y-(int)(nowAngle.y / 360) * 360;
        angle = oldAngle;
        nowAngle = angle;
    }

	// Update is called once per frame
	void Update () {
        // The constant -3 degrees per second keeps the camera slowly turning with no input.
        angle.y += ETCInput.GetAxis("TX") * speed * Time.deltaTime - 3 * Time.deltaTime;
        angle.x -= ETCInput.GetAxis("TY") * speed * Time.deltaTime;
        // Pitch is held between 2 and 89 degrees.
        if(angle.x > 89)
        {
            angle.x = 89;
        }
        if (angle.x < 2)
        {
            angle.x = 2;
        }
        // Eases the shown angle toward the target.
        nowAngle = Vector3.Lerp(nowAngle,angle,5*Time.deltaTime);
        transform.eulerAngles = nowAngle;
    }
}
