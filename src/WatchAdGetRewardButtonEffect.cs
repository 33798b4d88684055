using UnityEngine;

/// <summary>
/// The effect on a watch-ad button; IsAnimate turns its animation on.
/// </summary>
public class WatchAdGetRewardButtonEffect : MonoBehaviour
{
    public bool IsAnimate = true;
}
