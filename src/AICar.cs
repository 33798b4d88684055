/*
 * Steers the car along a chain of RoadPoint objects, turning only around the vertical axis and
 * switching to the next point within 3 units, while physics drives it forward at a fixed speed.
 */
using UnityEngine;

public class AICar : MonoBehaviour {


    public RoadPoint point;

    Vector3 oldRotation;
    Vector3 saveangle;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if(point == null)
        {
            return;
        }
        // LookAt only computes the target heading; restoring the old rotation lets RotateTowards
        // cap turning at 100 degrees per second.
        oldRotation = transform.eulerAngles;
        transform.LookAt(point.transform);
        saveangle = transform.eulerAngles;
        transform.eulerAngles = oldRotation;
        // Zeroing pitch and roll keeps the car level, so only yaw follows the point.
        saveangle.x = 0;
        saveangle.z = 0;
        transform.rotation = Quaternion.RotateTowards(transform.rotation,Quaternion.Euler(saveangle),100*Time.deltaTime);
        if(Vector3.Distance(transform.position, point.transform.position) < 3)
        {
            point = point.next;
        }
    }

    void FixedUpdate()
    {
        // Velocity is set every physics step, and the large downward force keeps the car pressed
        // to the road.
        GetComponent<Rigidbody>().velocity = transform.forward * 10;
        GetComponent<Rigidbody>().AddForce(-transform.up * 10000);
    }
}
