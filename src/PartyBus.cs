using UnityEngine;

/// <summary>
/// On a truck: the body now jointed to it.
/// </summary>
public class PartyBus : MonoBehaviour
{
    public GameObject nowConnetBody;
}
