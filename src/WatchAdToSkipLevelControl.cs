/*
 * Lets the player watch a rewarded ad to skip to the next level. Start wires each
 * WatchAdButtonWithTwoStates child to a no-ad message and a skip handler, or hides them all when
 * skipping is not allowed. A reward unlocks the next level and reloads the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DarkTonic.MasterAudio;

public class WatchAdToSkipLevelControl : MonoBehaviour {

    public WatchAdButtonWithTwoStates[] skipButtons;
	/// <summary>
	/// Unity calls Reset when the component is added or reset in the editor, filling skipButtons
	/// with matching children, inactive ones included.
	/// </summary>
	public void Reset () 
    {
        GetSkipButtons();
	}
	[ContextMenu("GetSkipButtons")]
	public void GetSkipButtons () {
		skipButtons = gameObject.GetComponentsInChildren<WatchAdButtonWithTwoStates> (true);
	}

    void Start()
    {
        if (skipButtons.Length == 0)
        {
            GetSkipButtons();
        }
        if (CanShowSkipButton())
        {
            for (int i = 0; i < skipButtons.Length; i++)
            {
                skipButtons[i].onNoAvailable.AddListener(OnAdNoAvailable);
                skipButtons[i].OnReward.AddListener(OnSkipLevel);
            }
        }
        else
        {
            for (int i = 0; i < skipButtons.Length; i++)
            {
                skipButtons[i].gameObject.SetActive(false);
            }
        }
    }

    void OnAdNoAvailable()
    {
        InfoWindowsCtrl.AddInfo(gameObject, WatchAdToUnlockItem.noAdsAvailable, string.Empty, true,string.Empty);
    }

    void OnSkipLevel()
    {
        if (CanShowSkipButton())
        {
            // Disabling the component marks the skip as used, so CanShowSkipButton returns false
            // for a second reward.
            enabled = false;
            Main.Sington().GetUserData().nowlevel++;
            // nowlevel is advanced first, so this unlocks the level just moved to.
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).isunlcok = true;
            MasterAudio.StopEverything();
            Time.timeScale = 1;
            Loading.LoadScene(Application.loadedLevelName, "Loading");
        }
    }

    bool CanShowSkipButton()
    {
        bool canShow = true;
        // Skipping is refused when there is no next level, its Time is 0 or less, or free mode is
        // on.
        if (canShow&&Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel +1) == null
            ||Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).Time <= 0 ||
            ModeInfo.GetSington().IsInFreeMode())
        {
            Debug.Log(" Last Level");
            canShow = false;
        }
        else
        {
            Debug.Log(Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).Key);
        }
        if (canShow&&Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).isunlcok==true)
        {
            Debug.Log("Next Level unlocked");
            canShow = false;
        }
        if (canShow&&!enabled)
        {
            Debug.Log("Has Skip Level");
            canShow = false;
        }
        Debug.Log("Can Show Skip Button : " + Main.Sington().GetUserData().nowlevel + " --> " + canShow);
        return canShow;
    }
}
