using UnityEngine;

public enum GameMode
{
    Normal,
    Treasure_hunt,
}

/// <summary>
/// Free-mode settings kept in PlayerPrefs under ModeInfo's keys, and the star count that unlocks the
/// mode.
/// </summary>
public static class GameConfiguration
{
    public static int NeedUnlockStar = 30;

    public static bool HaveEnteredFreeMode
    {
        get { return PlayerPrefs.GetInt(ModeInfo.GetSington().HaveEnteredFreeMode, 0) == 1; }
        set { PlayerPrefs.SetInt(ModeInfo.GetSington().HaveEnteredFreeMode, value ? 1 : 0); }
    }

    public static bool GetModeUnlockState()
    {
        return PlayerPrefs.GetInt(ModeInfo.GetSington().FreeModeIsUnLock, 0) == 1;
    }

    public static void SetUnlockMode()
    {
        PlayerPrefs.SetInt(ModeInfo.GetSington().FreeModeIsUnLock, 1);
    }

    public static int GetNowUnLockStar()
    {
        return ModeInfo.GetSington().NowStarNumber();
    }

    public static bool CanAutoUnlockMode()
    {
        return GetNowUnLockStar() >= NeedUnlockStar;
    }

    /// <summary>
    /// Treasure_hunt is free mode; Normal is not.
    /// </summary>
    public static void ChangeGameMode(GameMode mode)
    {
        ModeInfo.GetSington().SetIsInFreeMode(mode == GameMode.Treasure_hunt);
    }
}
