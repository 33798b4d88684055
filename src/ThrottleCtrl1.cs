using UnityEngine;

/// <summary>
/// The d-pad throttle control; OilUseCheck only looks for it.
/// </summary>
public class ThrottleCtrl1 : MonoBehaviour
{
}
