/*
 * Copies target's position and facing each LateUpdate, which runs after every Update.
 */
using UnityEngine;

public class FixToTarget : MonoBehaviour 
{
    public Transform target;
	void Start () {
	
	}

	void LateUpdate () {
        transform.position = target.position;
        transform.forward = target.forward;
	}
}
