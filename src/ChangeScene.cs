using DG.Tweening;
using UnityEngine;

/// <summary>
/// Loads a scene after a delay and remembers the scene that was left.
/// </summary>
public static class ChangeScene
{
    public static string lastSceneName;

    public static void StartChange(string scene, float seconds)
    {
        lastSceneName = Application.loadedLevelName;
        DOVirtual.DelayedCall(seconds, () => { Application.LoadLevel(scene); });
    }
}
