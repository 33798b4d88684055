/*
 * Drives the title screen. Start fills the unlock-star counters, shows the unlock badge when
 * treasure-hunt mode is already unlocked or can auto-unlock, and syncs the sound and music
 * toggles. Buttons set the game mode before loading a scene. The treasure-hunt button either
 * enters, unlocking on enough stars, or opens the purchase window. A purchase goes through
 * SDKManager with this component, and BuySucceeded unlocks the mode and closes the window.
 */
using UnityEngine;

public class Cover : SDKComponent
{
    public GameObject nomalFreeModeButton;
    public UnityEngine.UI.Toggle music, sound;
    private bool isSettingOpen;
    public GameObject UnlockWindow;
    public GameObject unlockimage;
    public UnityEngine.UI.Text[] nowStars;
    public UnityEngine.UI.Text[] needStars;
    public string BuyKey;

    void Start()
    {

        InitModeData();
        ModeInfo modeInfo = ModeInfo.GetSington();

        if (GameConfiguration.GetModeUnlockState() || GameConfiguration.CanAutoUnlockMode())
        {
            unlockimage.SetActive(true);
        }
        else
        {
            unlockimage.SetActive(false);
        }
        UITween.ShowTween("Cover");
        // Each toggle shows on as the inverse of its muted flag, and OnSound and OnMusic write the
        // inverse back.
        sound.isOn = !SoundSetting.MixerMuted;
        music.isOn = !SoundSetting.MusicMuted;
    }

    public void OnSound(bool ison)
    {
        SoundSetting.MixerMuted = !ison;
    }

    public void OnMusic(bool ison)
    {
        SoundSetting.MusicMuted = !ison;
    }

    /// <summary>
    /// Flips the settings panel between shown and hidden, with isSettingOpen tracking which tween
    /// ran last.
    /// </summary>
    public void OnSetting()
    {
        if (!isSettingOpen)
        {
            isSettingOpen = true;
            UITween.ShowTween("Setting");
        }
        else
        {
            isSettingOpen = false;
            UITween.HideTween("Setting");
        }
    }

    public void OnCloseSetting()
    {
        isSettingOpen = false;
        UITween.HideTween("Setting");
    }

    public void OnHelp()
    {
        ChangeScene.StartChange("Help", 2);
    }



    /// <summary>
    /// The very first play goes straight to the ingame scene and records firstEnter, so later plays
    /// go to the garage.
    /// </summary>
    public void OnPlayer()
    {
        GameConfiguration.ChangeGameMode(GameMode.Normal);
        if (PlayerPrefs.GetInt("firstEnter", 0) == 0)
        {
            Loading.LoadScene("ingame", "Loading");
            PlayerPrefs.SetInt("firstEnter", 1);
        }
        else
        {
            Loading.LoadScene("Garage", "Loading");
        }
    }

    /// <summary>
    /// Enters when the mode is already unlocked or enough stars are collected, saving the unlock
    /// the first time. Otherwise the purchase window opens.
    /// </summary>
    public void OnTreasue()
    {
        if (GameConfiguration.GetModeUnlockState() || GameConfiguration.GetNowUnLockStar() >= GameConfiguration.NeedUnlockStar)
        {
            if (!GameConfiguration.GetModeUnlockState())
            {
                GameConfiguration.SetUnlockMode();
            }
            OnTreasueWithoutCheck();
        }
        else
        {
            OpenBuyWindow();
        }
    }

    public void OnTreasueWithoutCheck()
    {
        GameConfiguration.ChangeGameMode(GameMode.Treasure_hunt);
        Loading.LoadScene("Garage", "Loading");
    }

    void InitModeData()
    {
        for (int index = 0; index < nowStars.Length; index++)
        {
            nowStars[index].text = "" + GameConfiguration.GetNowUnLockStar();
        }

        for (int index = 0; index < needStars.Length; index++)
        {
            needStars[index].text = "" + GameConfiguration.NeedUnlockStar;
        }

    }

    void OpenBuyWindow()
    {
        UnlockWindow.SetActive(true);
        UnlockWindow.GetComponentInChildren<UITween>().SetShow();
        UnlockWindow.GetComponentInChildren<UITween>().Show();
    }

    public void CloseWindow()
    {
        UnlockWindow.SetActive(false);
    }

    public void OnRealMoneyBuy()
    {
        SDKManager.Instance().BillItem(this, BuyKey);
    }

    /// <summary>
    /// Overrides the SDKComponent hook. It calls CloseAdMobeInterstitialAllTheTime, plays the buy
    /// sound, saves the unlock, shows the badge and closes the window.
    /// </summary>
    public override void BuySucceeded()
    {
        SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        MasterAudio.PlaySound("Buy");
        GameConfiguration.SetUnlockMode();
        unlockimage.SetActive(true);
        CloseWindow();
    }
}
