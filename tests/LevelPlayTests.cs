/*
 * Plays the ingame scene in normal mode and checks the countdown clock, the star thresholds, win
 * pay-outs, the three fail paths (time-out, crash, lost cargo), pause and the end-of-level
 * buttons, and a bus-stop boarding mission. Play resets the time scale, loads the level and keeps
 * its rule in a field that the ui and Bus shortcuts read. Park, Crash and Goods stand in for
 * physics by moving the bus or sending trigger messages directly. Timings are checked by reading
 * just before and just after the expected moment.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelPlayTests : GameTest
{
    CarParkGameRule rule;
    CarParkUICtrl ui { get { return rule.uiCtrl; } }
    GameObject Bus { get { return rule.userCar.gameObject; } }

    /// <summary>
    /// timeScale is reset because win, fail and pause leave it at 0 or 0.5, and some tests play
    /// twice.
    /// </summary>
    void Play()
    {
        Time.timeScale = 1;
        Load("ingame");
        Run(0.5f);
        rule = Find<CarParkGameRule>();
    }

    /// <summary>
    /// The default z of 60 puts the bus on the level's finish. The bus-stop test passes 30 to reach
    /// its stop instead.
    /// </summary>
    void Park(float z = 60) { Bus.transform.position = new Vector3(0, 1, z); }

    static GameDataEditor.GDELevelDataData Level(int n) { return global::Main.Sington().GetNowLevelData(n); }

    static bool Shown(string name) { return Named(name).activeSelf; }

    static int Sounds(string name) { return MasterAudio.playedSounds.Count(s => s == name); }

    /// <summary>
    /// Several buttons can share a name, so i picks among them in the order FindObjectsOfTypeAll
    /// returns them.
    /// </summary>
    static void Click(string name, int i = 0)
    {
        Resources.FindObjectsOfTypeAll<Button>().Where(b => b.name == name).ElementAt(i).onClick.Invoke();
    }

    void Crash()
    {
        // The level's OutSide trigger ends the run as a crash when the bus collider enters it.
        GameObject.Find("OutSide").SendMessage("OnTriggerEnter", Bus.GetComponent<Collider>());
    }

    [Fact]
    public void StartMakesTheLevelAndMovesTheBestTimeAsTimeFalls()
    {
        Load("ingame");
        rule = Find<CarParkGameRule>();
        Assert.NotNull(GameObject.Find("Level1(Clone)"));
        // The clock starts at 120 s and counts down, with star marks at 90, 60 and 30 s remaining.
        // After 30.1 s, at about 89.9 s left, the first best-star appears and the best time moves
        // to "1:00".
        Assert.Equal("1:30", ui.bestTime.text);
        // The in-game playlist starts only after the first 0.12 s.
        Assert.Equal("", MasterAudio.OnlyPlaylistController.PlaylistName);
        Run(0.12f);
        Assert.Equal("InGame", MasterAudio.OnlyPlaylistController.PlaylistName);
        Assert.InRange(rule.time, 119.8f, 120);
        Run(29.8f, 0.1f);
        Assert.False(Shown("BestStar1"));
        Run(0.3f, 0.1f);
        Assert.True(Shown("BestStar1"));
        Assert.Equal("1:00", ui.bestTime.text);
        Run(30, 0.1f);
        Assert.True(Shown("BestStar2") && !Shown("BestStar3"));
        Assert.Equal("0:30", ui.bestTime.text);
        Run(30, 0.1f);
        Assert.True(Shown("BestStar3"));
    }

    [Fact]
    public void WinPaysNewStarsAndTheTimeBonusAndUnlocksTheNextLevel()
    {
        // With 1 star already earned and a third-star threshold of 70, parking at 70.75 s earns 3
        // stars, 2 of them new, at 100 each: 200. The time bonus is 70.75 × 2 = 141.5, cut to 141.
        // Together that makes 341, and the label shows the truncated "x70".
        Level(1).nowStars = 1;
        Level(1).g3st = 70;
        Play();
        GameConfiguration.SetUnlockMode();
        rule.time = 70.75f;
        Park();
        Run(0.04f);
        // The win first slows time to 0.5, plays LevelComplete once and takes control. The win
        // screen opens between 1.9 and 2.1 s later and sets timeScale to 0, freezing the clock
        // near 70.75.
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(1, Sounds("LevelComplete"));
        Assert.False(rule.currentVehicleType.canControl);
        Run(1.9f);
        Assert.False(ui.win.activeSelf);
        Run(0.2f);
        Assert.True(ui.win.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.InRange(rule.time, 70.5f, 71);
        Assert.Equal(341, User.money);
        Assert.Equal(3, Level(1).nowStars);
        Assert.True(Level(2).isunlcok);
        Assert.Equal(new[] { "200", "141", "x2    x100", "x70    x2" },
            new[] { ui.starMoneyText, ui.timeMoneyText, ui.starText, ui.timeText }.Select(t => t.text));
        Assert.True(Shown("Star1") && Shown("Star2") && Shown("Star3"));
        // The free-mode unlock tip shows because SetUnlockMode ran before the win.
        Assert.True(rule.freeModeUnLockTip.activeSelf);
        // The winOver panel and its button come up about 2 s after the win screen.
        Run(1.8f);
        Assert.False(Shown("winOver"));
        Run(0.2f);
        Assert.True(Shown("winOver") && Shown("winOverButton"));
    }

    [Fact]
    public void StarsCountTimeAboveEachThresholdPayOnlyNewOnesAndTheLastLevelWins()
    {
        // At level 64, 96.3 s left earns 2 stars. That is no more than the 3 already held, so no
        // star money is paid ("x0") and the best stays 3. Money is only 96.3 × 2 = 192.6, cut to
        // 192.
        Level(64).nowStars = 3;
        Play();
        User.nowlevel = 64;
        rule.time = 96.3f;
        Park();
        Run(2.1f);
        Assert.True(Shown("Star1") && Shown("Star2") && !Shown("Star3"));
        Assert.Equal(3, Level(64).nowStars);
        Assert.Equal(192, User.money);
        Assert.Equal("x0    x250", ui.starText.text);
        Assert.False(rule.freeModeUnLockTip.activeSelf);
        Run(1.6f);
        Assert.True(Shown("winOverButton"));
        // After unlock mode is set and free mode has been entered, FreshTip keeps the unlock tip
        // hidden.
        GameConfiguration.SetUnlockMode();
        GameConfiguration.HaveEnteredFreeMode = true;
        rule.FreshTip();
        Assert.False(rule.freeModeUnLockTip.activeSelf);
    }

    [Fact]
    public void TimeOutShowsTheInfoAndSoundThenTheFailScreenTwoRealSecondsLater()
    {
        Play();
        // The clock runs out within 0.6 s. The info text and one TimeOut sound come at normal
        // speed, and the fail screen follows between 1.8 and 2.0 s later, freezing time.
        rule.time = 0.5f;
        Run(0.6f);
        Assert.True(ui.infoText.gameObject.activeSelf);
        Assert.Equal("Time Out!", ui.infoText.text);
        Assert.Equal("Time Out!", ui.infoText2.text);
        Assert.Equal(1, Sounds("TimeOut"));
        Assert.Equal(1, Time.timeScale);
        Run(1.8f);
        Assert.False(ui.fail.activeSelf);
        Run(0.2f);
        Assert.True(ui.fail.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void CrashStopsTheVehicleThenFailsOnce()
    {
        Play();
        // A crash switches to the Dead camera, takes control, halves the time scale and raises the
        // centre of mass to (0, 5, 0).
        Crash();
        float time = rule.time;
        Assert.Equal("Dead", rule.followCamera.cameraName);
        Assert.False(rule.currentVehicleType.canControl);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(new Vector3(0, 5, 0), Bus.GetComponent<Rigidbody>().centerOfMass);
        Run(1);
        // A second crash a second later changes nothing. The crash message appears 2.9 to 3.1 s
        // after the first crash and the fail screen 2 s after that. Only one TimeOut sound plays,
        // and the clock stays frozen at the crash value.
        Crash();
        Run(1.9f);
        Assert.False(ui.infoText.gameObject.activeSelf);
        Run(0.2f);
        Assert.Equal("Your vehicle crashed!", ui.infoText.text);
        Assert.Equal("Your vehicle crashed!", ui.infoText2.text);
        Run(2);
        Assert.True(ui.fail.activeSelf);
        Run(4);
        Assert.Equal(1, Sounds("TimeOut"));
        Assert.Equal(time, rule.time);
    }

    GoodTriger zone;
    Collider[] goods;

    void Goods(string message, params int[] which)
    {
        foreach (int i in which)
            zone.SendMessage(message, goods[i]);
    }

    /// <summary>
    /// Sets up a cargo zone that tracks two goods. A third collider, named stone, also enters but
    /// is not in the goods list, so the count reads 2/2.
    /// </summary>
    void Cargo()
    {
        Play();
        zone = new GameObject("CargoZone").AddComponent<GoodTriger>();
        goods = new[] { "good", "good", "stone" }.Select(n => new GameObject(n).AddComponent<Collider>()).ToArray();
        zone.goods = goods.Take(2).Select(g => g.transform).ToArray();
        Run(0.04f);
        Goods("OnTriggerEnter", 0, 1, 2);
    }

    [Fact]
    public void GoodsAreCountedAndAllLostForOneSecondFails()
    {
        Cargo();
        Assert.Equal("2/2", ui.goodsText.text);
        // Losing every good fails only after a full second without any. Re-entering one good at
        // 0.5 s resets the wait. After the last exit, 0.9 s is not enough and 1.1 s is.
        Goods("OnTriggerExit", 0, 1);
        Assert.Equal("0/2", ui.goodsText.text);
        Run(0.5f);
        Goods("OnTriggerEnter", 1);
        Run(1);
        Goods("OnTriggerExit", 1);
        Run(0.9f);
        Assert.False(rule.isFail);
        Run(0.2f);
        Assert.Equal("All the goods lost!", ui.infoText2.text);
        Run(2);
        Assert.True(ui.fail.activeSelf);
    }

    [Fact]
    public void FailPathsFireOnceAndNotAfterAWin()
    {
        // All goods lost and a crash in the same frame report only the crash, since the goods wait
        // has not run out, with one sound.
        Cargo();
        Goods("OnTriggerExit", 0, 1);
        Crash();
        Run(6);
        Assert.Equal("Your vehicle crashed!", ui.infoText2.text);
        Assert.Equal(1, Sounds("TimeOut"));

        Play();
        // Parking while 0.5 s are left wins, and the later time-out never fails the level.
        rule.time = 0.5f;
        Park();
        Run(4);
        Assert.True(ui.win.activeSelf);
        Assert.False(rule.isFail || ui.fail.activeSelf);
    }

    [Fact]
    public void PauseOnlyWhileControllableAndResume()
    {
        Play();
        int ads = SDKManager.Instance().interstitialsShown;
        // The second Pause click changes nothing once paused: one pause screen and one extra
        // interstitial.
        Click("Pause");
        Click("Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(ui.pause.activeSelf);
        Assert.Equal(ads + 1, SDKManager.Instance().interstitialsShown);
        Click("Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(ui.pause.activeSelf);
        // With control removed, Pause is ignored.
        rule.currentVehicleType.ToggleVehicleControl(false);
        Click("Pause");
        Assert.False(ui.pause.activeSelf);
    }

    [Fact]
    public void MenuLevelSelectResetAndNextLevelLoadTheirScenes()
    {
        // Starts each button from level 1 and then sets the level under test. timeScale is set to
        // 0 as a pause would leave it, so each button must restore it to 1. loaded is cleared so
        // only that button's scene loads are compared.
        void Check(string button, string scene, int i = 0, int level = 1)
        {
            User.nowlevel = 1;
            Play();
            User.nowlevel = level;
            Time.timeScale = 0;
            loaded.Clear();
            Click(button, i);
            Run(0.1f);
            Assert.Equal(new[] { "Loading", scene }, loaded);
            Assert.Equal(1, Time.timeScale);
        }
        Check("Menu", "Cover");
        Check("LevelSelect", "Garage");
        Check("Reset", "ingame");
        // Next from level 64 returns to Cover. When the next level belongs to the CraneCity scene
        // it opens SceneSelect, and the current level stays at 1.
        Check("Next", "Cover", 0, 64);
        Level(2).belongscene = "CraneCity";
        Check("Next", "SceneSelect");
        Assert.Equal(1, User.nowlevel);
    }

    [Fact]
    public void BusStopDropsPassengersWhoBoardThenControlReturns()
    {
        Play();
        // One mission is pending, so completing the stop brings the count to 0 and shows the final
        // point.
        rule.missionCount = 1;
        Transform stop = new GameObject("BusStop").transform;
        GameObject area = new GameObject("StopArea");
        area.transform.SetParent(stop);
        area.transform.position = new Vector3(0, 0, 30);
        ParkArea park = area.AddComponent<ParkArea>();
        park.center = new GameObject("Center").AddComponent<ParkAreaCenter>();
        park.center.transform.SetParent(area.transform, false);
        BusParkMission mission = area.AddComponent<BusParkMission>();
        mission.list = new List<DancePeople>();
        // Six passengers are added, but only 2 or 3 remain after the first frames, and no other
        // DancePeople exist. The first is playing its dance state.
        for (int i = 0; i < 6; i++)
        {
            GameObject man = new GameObject("Man" + i);
            man.transform.SetParent(stop);
            man.transform.position = new Vector3(4, 0, 30 + i * 0.5f);
            man.AddComponent<Animator>();
            mission.list.Add(man.AddComponent<DancePeople>());
        }
        Run(0.04f);
        DancePeople[] men = mission.list.ToArray();
        Assert.InRange(men.Length, 2, 3);
        Assert.Equal(men.Length, Resources.FindObjectsOfTypeAll<DancePeople>().Length);
        Assert.True(men[0].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("dance"));
        // Parking at z 30 opens the door, switches to Camera2 and takes control. Passengers walk
        // one at a time: the second starts within 2 s.
        Park(30);
        Run(0.04f);
        Assert.True(Shown("OpenBusDoor"));
        Assert.Equal("Camera2", rule.followCamera.cameraName);
        Assert.False(rule.currentVehicleType.canControl);
        Assert.True(men[0].walkToTarget && !men[1].walkToTarget);
        Run(2);
        Assert.True(men[1].walkToTarget);
        Run(20);
        // Unity's overloaded bool is false for destroyed objects, so this checks that the stop and
        // every passenger were destroyed and the door sign hidden.
        Assert.False(stop || Shown("OpenBusDoor"));
        Assert.All(men, m => Assert.False(m));
        Assert.True(rule.currentVehicleType.canControl);
        Assert.Equal("Camera1", rule.followCamera.cameraName);
        Assert.Equal(0, rule.missionCount);
        Assert.True(rule.finalPoint.activeSelf);
    }
}
