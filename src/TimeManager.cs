using UnityEngine;

/// <summary>
/// The game's time scale.
/// </summary>
public static class TimeManager
{
    public static float scale
    {
        get { return Time.timeScale; }
        set { Time.timeScale = value; }
    }
}
