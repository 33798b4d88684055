using UnityEngine;

/// <summary>
/// The middle of a ParkArea; target is the ParkCube that parked there.
/// </summary>
public class ParkAreaCenter : MonoBehaviour
{
    public GameObject target;
}
