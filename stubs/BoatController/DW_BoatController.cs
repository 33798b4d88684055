// Stand-in for the boat controller asset: control flag and body only, no water physics.
using UnityEngine;

public class DW_BoatController : MonoBehaviour
{
    public bool canControl = true;

    public Rigidbody Rigid { get { return GetComponent<Rigidbody>(); } }
}
