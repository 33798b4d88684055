using UnityEngine;

/// <summary>
/// A vehicle's point on the mini map, shown while enabled.
/// </summary>
public class MiniMapPoint : MonoBehaviour
{
}
