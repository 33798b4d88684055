/*
 * Checks the menu scenes: the Cover's play and treasure-hunt paths, the star or purchase unlock of
 * that mode, sound and music settings and their persistence, the playlist on Cover, the
 * control-type pickers, level-page paging, map locks, and two text and logo fades. Scene flows are
 * driven by clicking buttons found by name and compared against the shared list of loaded scenes.
 * The smaller components are built directly with Make, with only the fields each test reads.
 * Billing results depend on the SDK stub's paid flag, which is left unset unless a test sets it.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using States = PlaylistController.PlaylistStates;

public class MenuTests : GameTest
{
    static void Click(string button)
    {
        Named(button).GetComponent<Button>().onClick.Invoke();
    }

    static T Make<T>(string name = "Part") where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    [Fact]
    public void PlayGoesToIngameThenThroughTheGarageToTheNextLevelAndFreeMode()
    {
        Load("Cover");
        // Choosing treasure hunt while it is still locked does not start free mode.
        GameConfiguration.ChangeGameMode(GameMode.Treasure_hunt);
        Click("Play");
        Run(0.5f);
        Assert.False(ModeInfo.GetSington().IsInFreeMode());
        // Moving the bus onto the finish wins level 1 within the 6 s run, so Next leads, through
        // the scenes listed below, to level 2 with a fresh 120 s clock.
        Find<CarParkGameRule>().userCar.transform.position = new Vector3(0, 1, 60);
        Run(6);
        Click("Next");
        Run(0.1f);
        Click("Play");
        Run(0.5f);
        Assert.Equal(new[] { "Cover", "Loading", "ingame", "CraneCity", "Loading", "Garage", "Loading", "ingame" }, loaded);
        CarParkGameRule rule = Find<CarParkGameRule>();
        Assert.NotNull(GameObject.Find("Level2(Clone)"));
        Assert.True(rule.currentVehicleType.canControl);
        Assert.InRange(rule.time, 119, 120);
        Assert.Equal("1:30", rule.uiCtrl.bestTime.text);

        // From Cover, two Play clicks reach level 2 again, because the progress persists.
        Load("Cover");
        Click("Play");
        Run(0.1f);
        Click("Play");
        Run(0.5f);
        Assert.NotNull(GameObject.Find("Level2(Clone)"));

        // Once unlocked, treasure hunt loads the LevelMode prefab, with a clock near 1.4 s after
        // half a second.
        GameConfiguration.SetUnlockMode();
        Load("Cover");
        Click("TreasureHunt");
        Run(0.1f);
        Click("Play");
        Run(0.5f);
        rule = Find<CarParkGameRule>();
        Assert.NotNull(GameObject.Find("LevelMode(Clone)"));
        Assert.InRange(rule.time, 1.3f, 1.5f);
    }

    [Fact]
    public void TreasureHuntOpensTheUnlockWindowUntilStarsUnlockIt()
    {
        Load("Cover");
        Cover cover = Find<Cover>();
        // The unlock needs 30 stars. With 0 stars, treasure hunt only opens the unlock window, and
        // closing it loads nothing.
        Assert.Equal("0", cover.nowStars[0].text);
        Assert.Equal("30", cover.needStars[0].text);
        Assert.False(cover.unlockimage.activeSelf);
        Click("TreasureHunt");
        Assert.True(cover.UnlockWindow.activeSelf);
        Click("Close");
        Run(0.1f);
        Assert.False(cover.UnlockWindow.activeSelf);
        Assert.Equal(new[] { "Cover" }, loaded);

        // Three stars on each of levels 1 to 10 gives 30. That shows the unlock image, and the
        // click then stores the unlock, sets free mode and opens Garage.
        for (int i = 1; i <= 10; i++)
            global::Main.Sington().GetNowLevelData(i).nowStars = 3;
        Load("Cover");
        cover = Find<Cover>();
        Assert.Equal("30", cover.nowStars[0].text);
        Assert.True(cover.unlockimage.activeSelf);
        Assert.False(GameConfiguration.GetModeUnlockState());
        Click("TreasureHunt");
        Run(0.1f);
        Assert.True(GameConfiguration.GetModeUnlockState());
        Assert.True(ModeInfo.GetSington().IsInFreeMode());
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    [Fact]
    public void BuyingTheModeIsRefusedByBillingUnlessPaid()
    {
        SDKManager sdk = SDKManager.Instance();
        Load("Cover");
        Cover cover = Find<Cover>();
        Click("TreasureHunt");
        // Unpaid, Buy keeps the window open, leaves the mode locked and plays no sound.
        Click("Buy");
        Assert.True(cover.UnlockWindow.activeSelf);
        Assert.False(cover.unlockimage.activeSelf);
        Assert.False(GameConfiguration.GetModeUnlockState());
        Assert.Empty(MasterAudio.playedSounds);

        // Paid, Buy unlocks at once with a "Buy" sound and stays on Cover. The unlock survives a
        // reload, and the level starts without an interstitial.
        sdk.paid = true;
        Click("Buy");
        Assert.False(cover.UnlockWindow.activeSelf);
        Assert.True(cover.unlockimage.activeSelf);
        Assert.Equal(new[] { "Buy" }, MasterAudio.playedSounds);
        Run(0.1f);
        Assert.Equal("Cover", Application.loadedLevelName);
        Click("TreasureHunt");
        Run(0.1f);
        Click("Play");
        Run(0.1f);
        Assert.Equal("ingame", Application.loadedLevelName);
        Assert.Equal(0, sdk.interstitialsShown);
        Load("Cover");
        Assert.True(Find<Cover>().unlockimage.activeSelf);
    }

    [Fact]
    public void SoundMusicSettingAndHelp()
    {
        Load("Cover");
        Run(0.2f);
        Cover cover = Find<Cover>();
        // Turning the toggles off zeroes both volumes and pauses the playlist. A reload shows them
        // still off.
        cover.sound.isOn = false;
        cover.music.isOn = false;
        Assert.Equal(0, PersistentAudioSettings.MixerVolume);
        Assert.Equal(0, PersistentAudioSettings.MusicVolume);
        Assert.Equal(States.Paused, MasterAudio.OnlyPlaylistController.PlaylistState);
        Load("Cover");
        cover = Find<Cover>();
        Assert.False(cover.sound.isOn || cover.music.isOn);
        cover.sound.isOn = cover.music.isOn = true;
        Assert.False(SoundSetting.MixerMuted || SoundSetting.MusicMuted);
        Assert.Equal(States.Playing, MasterAudio.OnlyPlaylistController.PlaylistState);

        GameObject setting = Named("Setting");
        // open is computed before the click: SettingButton flips the panel and CloseSetting always
        // closes it. Starting closed, the sequence goes open, closed, open, closed.
        foreach (string button in new[] { "SettingButton", "CloseSetting", "SettingButton", "SettingButton" })
        {
            bool open = !setting.activeSelf;
            Click(button);
            Run(0.3f);
            Assert.Equal(open && button != "CloseSetting", setting.activeSelf);
        }
        // Help loads between 1.9 and 2.1 s after the click.
        Click("Help");
        Run(1.9f);
        Assert.Equal("Cover", Application.loadedLevelName);
        Run(0.2f);
        Assert.Equal("Help", Application.loadedLevelName);
    }

    [Fact]
    public void SoundSettingSyncsTogglesAndRegisteredSources()
    {
        // Muting is set before the scene loads, so Init must read it into the sound toggle while
        // music stays on.
        SoundSetting.MixerMuted = true;
        Load("Cover");
        SoundSetting settings = Make<SoundSetting>();
        settings.sound = Make<Toggle>();
        settings.music = Make<Toggle>();
        settings.Init();
        Run(0.1f);
        Assert.False(settings.sound.isOn);
        Assert.True(settings.music.isOn);
        AudioSource sound = Make<AudioSource>(), frozen = Make<AudioSource>(), music = Make<AudioSource>();
        // Sources are muted to match the current state when they are registered. The true flag
        // marks frozen, which is also muted while timeScale is 0, even with sound on.
        SoundSetting.AdditionSoundAudio(sound, false);
        SoundSetting.AdditionSoundAudio(frozen, true);
        SoundSetting.AdditionMusicAudio(music);
        Assert.True(sound.mute && frozen.mute && !music.mute);

        settings.sound.isOn = true;
        settings.music.isOn = false;
        Assert.False(SoundSetting.MixerMuted || sound.mute || frozen.mute);
        Assert.True(SoundSetting.MusicMuted && music.mute);
        Time.timeScale = 0;
        Run(0.02f);
        Assert.True(frozen.mute);
        Assert.False(sound.mute);
        Time.timeScale = 1;
        Run(0.02f);
        Assert.False(frozen.mute);

        // A destroyed source is no longer touched when the toggle changes, and the base class
        // fails the test if any exception was logged.
        Object.DestroyImmediate(sound.gameObject);
        settings.sound.isOn = false;
        Assert.True(frozen.mute);
        Assert.False(sound.mute);

        GameObject panel = Named("Setting");
        // OnSetting opens and closes the same Setting panel as the Cover buttons, each within 0.3
        // s.
        settings.OnSetting();
        Run(0.3f);
        Assert.True(panel.activeSelf);
        settings.OnSetting();
        Run(0.3f);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void CoverMusicStartsWhenNoneOrAnotherPlays()
    {
        PlaylistController playlist = MasterAudio.OnlyPlaylistController;
        Load("Cover");
        // The Cover playlist is stopped on the loading frame and playing by 0.2 s. A different
        // playlist that is playing is replaced by Cover.
        Assert.Equal(States.Stopped, playlist.PlaylistState);
        Run(0.2f);
        Assert.Equal(States.Playing, playlist.PlaylistState);
        Assert.Equal("Cover", playlist.PlaylistName);
        MasterAudio.StartPlaylist("InGame");
        Load("Cover");
        Run(0.2f);
        Assert.Equal("Cover", playlist.PlaylistName);
    }

    /// <summary>
    /// Builds a picker with three Yes objects and three images for the given prefs key.
    /// </summary>
    static CtrlChoose Picker(string key)
    {
        CtrlChoose picker = null;
        Engine.Build(() =>
        {
            picker = Make<CtrlChoose>("Picker");
            picker.keyId = key;
            picker.yess = new GameObject[3];
            picker.images = new Image[3];
            for (int i = 0; i < 3; i++)
            {
                picker.yess[i] = new GameObject("Yes");
                picker.images[i] = Make<Image>();
            }
        });
        return picker;
    }

    [Fact]
    public void ChoosingAControlTypeRefreshesEveryPicker()
    {
        CtrlChoose a = Picker("vehicle"), b = Picker("vehicle"), crane = Picker("crane");
        Run(0.02f);
        // Choose3 stores the zero-based 2 under vehicleCtrlType. Choose2 on another vehicle picker
        // then updates both vehicle pickers to 1. The crane picker keeps 0.
        a.Choose3();
        Assert.Equal(2, PlayerPrefs.GetInt("vehicleCtrlType"));
        b.Choose2();
        foreach (CtrlChoose picker in new[] { a, b, crane })
        {
            int chosen = picker == crane ? 0 : 1;
            Assert.Equal(chosen, picker.nowChoose);
            // The chosen slot shows its Yes object and disables its image. Every other slot does
            // the opposite.
            Assert.Equal(new[] { 0, 1, 2 }.Select(i => i == chosen), picker.yess.Select(y => y.activeSelf));
            Assert.Equal(new[] { 0, 1, 2 }.Select(i => i != chosen), picker.images.Select(i => i.enabled));
        }
    }

    [Fact]
    public void LevelPagesStayInRangeAndMapsShowTheirLock()
    {
        levelSelect2 select = Make<levelSelect2>();
        select.selectType1 = select.gameObject.AddComponent<SelectType1>();
        // With 2 pages, the index stays within 0 to 1 however far it is paged, and the label shows
        // it one-based.
        select.selectType1.maxPage = 2;
        select.nowPage = Make<Text>();
        Run(0.02f);
        Assert.Equal("1", select.nowPage.text);
        select.OnLeft();
        Assert.Equal(0, select.selectType1.nowPage);
        select.OnRight();
        select.OnRight();
        Assert.Equal("2", select.nowPage.text);
        Assert.Equal(1, select.selectType1.nowPage);
        select.OnLeft();
        Assert.Equal("1", select.nowPage.text);

        MapViewInfo map = Make<MapViewInfo>();
        map.name = Make<Text>();
        map.view = Make<Image>();
        map.lockImage = Make<Image>();
        Sprite city = new Sprite();
        // A locked map greys the view to 0.5 and shows the lock. Unlocked, it is white with no
        // lock.
        map.Show(city, "City", true);
        Assert.Equal("City", map.name.text);
        Assert.Same(city, map.view.sprite);
        Assert.True(map.lockImage.enabled);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), map.view.color);
        map.Show(city, "City", false);
        Assert.False(map.lockImage.enabled);
        Assert.Equal(Color.white, map.view.color);
    }

    [Fact]
    public void ChangeTextFadesInTheNextTextInTurn()
    {
        Text text = Make<Text>();
        ChangeText change = text.gameObject.AddComponent<ChangeText>();
        change.strs = new[] { "a", "b", "c" };
        Run(0.2f);
        // The starting index is read rather than assumed. Each 2 s cycle shows the next string,
        // wrapping after "c", faded below half and fully opaque by 0.6 s.
        int first = change.nowIndex;
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(change.strs[(first + i) % 3], text.text);
            Assert.True(text.color.a < 0.5f);
            Run(0.6f);
            Assert.Equal(1, text.color.a, 2);
            Run(1.4f);
        }
    }

    [Fact]
    public void HideLastLogoFadesTheLastLogoOnce()
    {
        Load("Splash");
        Run(2.1f);
        SplashScreen splash = Find<SplashScreen>();
        Image[] logos = Resources.FindObjectsOfTypeAll<Image>().Where(i => i.gameObject.activeSelf).ToArray();
        int done = 0;
        // Two calls run the callback once. Within 0.3 s one logo is fully faded and the other is
        // part way, and the callback runs by 0.5 s.
        splash.HideLastLogo(() => done++);
        splash.HideLastLogo(() => done++);
        Run(0.3f);
        Assert.Equal(0, logos[0].color.a, 2);
        Assert.InRange(logos[1].color.a, 0.3f, 0.6f);
        Run(0.2f);
        Assert.Equal(1, done);
    }
}
