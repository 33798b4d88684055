/*
 * Wires a RewardWatchAdButton so that a click with an ad ready starts a rewarded ad through
 * SDKManager, and a finished ad skips the current level.
 */
using UnityEngine;
using UnityEngine.UI;

public class WatchADsToSkipLevel : MonoBehaviour
{
    public RewardWatchAdButton watchADToSkipLevel;

    private void Start()
    {
        if (watchADToSkipLevel != null)
        {
            // Plain assignment replaces any finish callback set earlier on the button.
            watchADToSkipLevel.finishWatchAdAction=SuccessSkipLevel;
            watchADToSkipLevel.availableActionButton = OnClickWatchVideo;
        }
    }

    private void OnClickWatchVideo(RewardWatchAdButton target)
    {
        SDKManager.Instance().WatchRewardAd(target);
    }

    public void SuccessSkipLevel()
    {
        // If the next level has no data, it returns to the Cover scene. Otherwise it unlocks the
        // next level, advances nowlevel and reloads the current scene. Both paths reset timeScale
        // first, since the game may be paused.
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) == null)
        {
            Time.timeScale = 1.0f;
            Loading.LoadScene("Cover", "Loading");
        }
        else
        {
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel+1).isunlcok=true;
            Main.Sington().GetUserData().nowlevel++;
            Time.timeScale = 1.0f;
            Loading.LoadScene(Application.loadedLevelName, "Loading");
        }
    }
}
