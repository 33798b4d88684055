using UnityEngine;

/// <summary>
/// Path points passed to each passenger's WalkToTarget when the bus parks here.
/// </summary>
public class BusRoadInfo : MonoBehaviour {

    public Transform[] list;
	// Use this for initialization
	void Start () {
	
	}
}
