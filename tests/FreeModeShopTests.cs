/*
 * Drives the game through free mode, the oil meter, the coin shop, paid unlocks, reward-ad skips,
 * the animated money label and interstitial counts, asserting on scene objects found by name.
 * Ingame and Fail put a level into a known state, and the other tests build on them or assemble
 * the components they need by hand. Many checks read two times that straddle a threshold, so the
 * expected delay lies between them. User data, the SDK stub's paid and reward-ready flags, and the
 * ad counter carry over between scene loads within one test. So the order of steps inside a test
 * matters.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class FreeModeShopTests : GameTest
{
    static SDKManager Sdk { get { return SDKManager.Instance(); } }
    /// <summary>
    /// Creates a named GameObject with one component. When a parent component is given, the new
    /// object goes under that parent's transform, keeping its local position. Tests use this to
    /// build UI hierarchies whose children can later be found by name.
    /// </summary>
    static T Add<T>(string n, Component p = null) where T : Component
    {
        GameObject g = new GameObject(n);
        if (p) g.transform.SetParent(p.transform, false);
        return g.AddComponent<T>();
    }
    static string Txt(string n) { return Named(n).GetComponent<Text>().text; }
    static bool On(string n) { return Named(n).activeSelf; }
    static void Click(string n) { Named(n).GetComponent<Button>().onClick.Invoke(); }
    /// <summary>
    /// Reads the isunlcok flag of a level's data, with the field name as it stands.
    /// </summary>
    static bool Unlocked(int l) { return global::Main.Sington().GetNowLevelData(l).isunlcok; }

    /// <summary>
    /// Loads the ingame scene in either mode, runs half a second and returns the scene's rule. It
    /// can be called again within the same test.
    /// </summary>
    CarParkGameRule Ingame(bool free)
    {
        // The singleton is created and stepped one frame before the mode flag is set. The first
        // test shows that a flag set before that frame is reset to false, so without this step
        // every level would start in normal mode.
        ModeInfo.GetSington();
        // Win, fail and pause screens leave timeScale at 0 or 0.5. Resetting it here keeps a
        // second Ingame call in the same test from running frozen or slowed.
        Time.timeScale = 1;
        Engine.Step(0.02f);
        ModeInfo.GetSington().SetIsInFreeMode(free);
        Load("ingame");
        Run(0.5f);
        return Find<CarParkGameRule>();
    }

    /// <summary>
    /// Runs a normal-mode level into a time-out. With 0.01 s left, the clock runs out at once and
    /// the fail screen follows about two seconds later, so 2.3 s is enough. The check confirms the
    /// screen is up before callers click its buttons.
    /// </summary>
    CarParkGameRule Fail()
    {
        CarParkGameRule r = Ingame(false);
        r.time = 0.01f;
        Run(2.3f);
        Assert.True(r.uiCtrl.fail.activeSelf);
        return r;
    }

    [Fact]
    public void ModeInfoSetsFirstRunDefaultsOnceAndReadsBackModePoseAndStars()
    {
        ModeInfo m = ModeInfo.GetSington();
        m.SetIsInFreeMode(true);
        // A single frame after creation resets the free-mode flag to false. Once GameStartSet has
        // run, the flag set after it is kept.
        Engine.Step(0.02f);
        Assert.False(m.IsInFreeMode());
        m.SetIsInFreeMode(true);
        m.GameStartSet();
        Assert.True(m.IsInFreeMode());
        Assert.Equal(Vector3.zero, m.oldCarPosition());
        m.StoreCarPosition(new Vector3(1, 2, 3), new Vector3(0, 90, 0));
        Assert.Equal(new Vector3(1, 2, 3), m.oldCarPosition());
        Assert.Equal(new Vector3(0, 90, 0), m.oldCarAngle());
        // Stars are added up over every level: 3 on level 1 plus 2 on level 64 gives 5.
        global::Main.Sington().GetNowLevelData(1).nowStars = 3;
        global::Main.Sington().GetNowLevelData(64).nowStars = 2;
        Assert.Equal(5, m.NowStarNumber());
    }

    [Fact]
    public void ModeUiAndLevelLabelFollowTheModeAndOnlyFreeModeBurnsOil()
    {
        Ingame(true);
        Assert.False(On("NormalMode"));
        Assert.True(On("FreeMode"));
        // The level label is left empty in free mode and reads "level 1" in normal mode.
        Assert.Equal("", Txt("Level"));
        AxisTouchButton t = Named("Throttle").GetComponent<AxisTouchButton>();
        t.pressed = true;
        Run(1);
        t.pressed = false;
        Run(0.1f);
        // The precision argument compares to one decimal. One second of throttle in free mode
        // takes the tank from 100 to 99, which is one unit per second.
        Assert.Equal(99, User.gameOil, 1);
        Ingame(false);
        Assert.True(On("NormalMode"));
        Assert.False(On("FreeMode"));
        Assert.Equal("level 1", Txt("Level"));
        Named("Throttle").GetComponent<AxisTouchButton>().pressed = true;
        Run(1);
        // The oil is not reset between the two loads. It staying at 99 after a second of throttle
        // shows that normal mode burns nothing.
        Assert.Equal(99, User.gameOil, 1);
    }

    [Fact]
    public void FreeModeRunPaysCheckpointsAndQuitOpensTheWinScreen()
    {
        CarParkGameRule r = Ingame(true);
        Assert.False(r.missionArrow.gameObject.activeSelf);
        Assert.True(GameConfiguration.HaveEnteredFreeMode);
        // After loading plus the half-second run, the free-mode clock is expected between 1.4 and
        // 1.6.
        Assert.InRange(r.time, 1.4f, 1.6f);
        Collider c = r.userCar.transform.Find("ParkCube").GetComponent<Collider>();
        // Every guide point is triggered with the car's ParkCube collider, as if the car drove
        // through all of them. Together they pay 1200.
        foreach (GuidePointNode p in Object.FindObjectsOfType<GuidePointNode>())
            p.SendMessage("OnTriggerEnter", c);
        Assert.Equal(1200, User.money);
        Assert.False(On("FreeModeTip"));
        // The tip is expected to appear between 0 and 1.6 s after the checkpoints and to be gone
        // 4.2 s later.
        Run(1.6f);
        Assert.True(On("FreeModeTip"));
        Run(4.2f);
        Assert.False(On("FreeModeTip"));
        // Quit shows the win screen between 0.4 and 0.6 s after the click. The reward text "x3
        // x400" matches the 1200 paid: 3 × 400.
        Click("Quit");
        Run(0.4f);
        Assert.False(r.uiCtrl.win.activeSelf);
        Run(0.2f);
        Assert.True(r.uiCtrl.win.activeSelf);
        Assert.Equal("1200", r.uiCtrl.starMoneyText.text);
        Assert.Equal("x3    x400", r.uiCtrl.starText.text);
        // By now two interstitials have been counted during this free-mode run.
        Assert.Equal(2, Sdk.interstitialsShown);

        // Second run: no checkpoints, and Quit from the pause screen. Pause closes at once, the
        // win screen comes between 0.9 and 1.1 s later, and the money shown is 0.
        r = Ingame(true);
        r.ShowPause();
        Click("Quit");
        Assert.False(r.uiCtrl.pause.activeSelf);
        Run(0.9f);
        Assert.False(r.uiCtrl.win.activeSelf);
        Run(0.2f);
        Assert.True(r.uiCtrl.win.activeSelf);
        Assert.Equal("0", r.uiCtrl.starMoneyText.text);
    }

    [Fact]
    public void ThrottleBurnsOilWarnsWhenLowAndEmptyTakesControlUntilRefilled()
    {
        CarParkGameRule r = Ingame(true);
        Assert.Equal("100%", Txt("Percent"));
        AxisTouchButton t = Named("Throttle").GetComponent<AxisTouchButton>();
        // With 5.6 oil, 0.2 s of throttle leaves 5.4 with no warning. At 0.7 s the tank holds 4.9,
        // which the label truncates to "4%" and the fill bar shows as 0.049, and the warning with
        // its sound is on.
        User.gameOil = 5.6f;
        t.pressed = true;
        Run(0.2f);
        Assert.False(On("Warning"));
        Run(0.5f);
        Assert.True(On("Warning"));
        Assert.True(Named("OilWarning").GetComponent<AudioSource>().isPlaying);
        Assert.Equal("4%", Txt("Percent"));
        Assert.Equal(0.049f, Named("Fill").GetComponent<Image>().fillAmount, 3);
        // Five more seconds empty the tank, and it is held at 0 rather than going negative.
        // Emptying blanks the throttle's axis name and takes control from the car.
        Run(5);
        Assert.Equal(0, User.gameOil);
        Assert.Equal(" ", t.axisName);
        Assert.False(r.userCar.canControl);
        t.pressed = false;
        // The steps are 0.1 s. "0:29" about 30.6 s after the tank emptied, and the refill 30 s
        // later, fit a countdown of about one minute. The refill restores 10 oil, the "Vertical"
        // axis and control.
        Run(30.5f, 0.1f);
        Assert.False(On("Warning"));
        Assert.Equal("0:29", Txt("Remain"));
        Assert.False(r.userCar.canControl);
        Run(30, 0.1f);
        Assert.Equal(10, User.gameOil);
        Assert.Equal("Vertical", t.axisName);
        Assert.True(r.userCar.canControl);
        // BuyOil instantiates the oil-purchase canvas prefab.
        Click("BuyOil");
        Assert.True(GameObject.Find("OilAddCanvas(Clone)"));
    }

    [Fact]
    public void FreeModePopPanelShowsTheLockAndUnlocksOnlyWhenPaid()
    {
        // The panel is assembled by hand. Its UITween key and the Lock and Open children are the
        // only parts the test relies on.
        FreeModePopPanel p = Add<FreeModePopPanel>("FreeModePanel");
        p.gameObject.AddComponent<UITween>().key = "FreeModePanel";
        p.LockFreemodeImage = Add<Image>("Lock", p).gameObject;
        p.nomalFreemodeImage = Add<Image>("Open", p).gameObject;
        // One frame lets the panel's start-up run, which shows the lock image because the mode is
        // not yet bought.
        Engine.Step(0.02f);
        Assert.True(On("Lock"));
        Assert.False(On("Open"));
        // Unpaid, the real-money buy changes nothing: the lock stays, the panel stays open and the
        // mode stays locked.
        p.OnRealMoneyBuy();
        Run(0.3f);
        Assert.True(On("Lock"));
        Assert.True(On("FreeModePanel"));
        Assert.False(GameConfiguration.GetModeUnlockState());
        // Paid, the lock swaps to the open image, the panel closes within 0.3 s and the unlock is
        // stored.
        Sdk.paid = true;
        p.OnRealMoneyBuy();
        Run(0.3f);
        Assert.False(On("Lock"));
        Assert.True(On("Open"));
        Assert.False(On("FreeModePanel"));
        Assert.True(GameConfiguration.GetModeUnlockState());
        // After the purchase, loading a level counts no interstitial.
        Load("ingame");
        Assert.Equal(0, Sdk.interstitialsShown);
    }

    [Fact]
    public void ShopAddsCoinsFillsItsButtonsInOrderAndGoesBack()
    {
        Load("Garage");
        Shop s = Add<Shop>("Shop");
        s.animoney = Add<UITween>("animoney", s).gameObject;
        s.animoney.GetComponent<UITween>().key = "animoney";
        s.animoney.SetActive(false);
        // Four cash buttons are built in the order they are added, with matching purchase keys,
        // prices, coin counts and icons. For i = 1 the price is 1.5 × 2 = 3.0, shown as "$3.00",
        // and the coins are 100 × 2 = 200, shown as "200".
        for (int i = 0; i < 4; i++)
        {
            BuyCashButton b = Add<BuyCashButton>("Cash" + i, s);
            b.addText = Add<Text>("Add", b);
            b.priceText = Add<Text>("Price", b);
            b.icon = Add<Image>("Icon", b);
            b.hotImage = Add<Image>("Hot", b);
            s.itemsPurchaseKey.Add("coin" + i);
            s.itemsPurchasePrice.Add(1.5f * (i + 1));
            s.itemsAddCoinCount.Add(100 * (i + 1));
            s.itemsTempAddCoinCount.Add(0);
            s.cashButtonsIcons.Add(new Sprite());
        }
        // GetCashButtons has to run before FillInfos, because FillInfos writes into the button
        // list it collects. The list keeps the child order Cash0 to Cash3.
        s.GetCashButtons();
        s.FillInfos();
        Assert.Equal(new[] { "Cash0", "Cash1", "Cash2", "Cash3" }, s.cashButtons.Select(b => b.name));
        Assert.Equal("$3.00", s.cashButtons[1].priceText.text);
        Assert.Equal("200", s.cashButtons[1].addText.text);
        Assert.Same(s.cashButtonsIcons[1], s.cashButtons[1].icon.sprite);
        // Only the first button's hot badge is hidden. The other three show it.
        Assert.Equal(new[] { false, true, true, true }, s.cashButtons.Select(b => b.hotImage.gameObject.activeSelf));

        // Both calls add coins, 50 + 5 = 55, and each plays the "Buy" sound. The coin animation
        // stays up past 0.4 s and is gone by 0.6 s.
        s.GainCount(50);
        s.ChangeCoin(5);
        Assert.Equal(55, User.money);
        Assert.Equal(new[] { "Buy", "Buy" }, MasterAudio.playedSounds);
        Assert.True(s.animoney.activeSelf);
        Run(0.4f);
        Assert.True(s.animoney.activeSelf);
        Run(0.2f);
        Assert.False(s.animoney.activeSelf);

        // loaded lists every scene load since the test began, including the Load("Garage") at its
        // start. Back with Garage as the last scene adds Loading and Garage.
        ChangeScene.lastSceneName = "Garage";
        s.Back();
        Run(0.1f);
        Assert.Equal(new[] { "Garage", "Loading", "Garage" }, loaded);
        // With Cover as the last scene, the switch happens between 1.9 and 2.1 s after Back.
        ChangeScene.lastSceneName = "Cover";
        Add<Shop>("Shop").Back();
        Run(1.9f);
        Assert.Equal("Garage", Application.loadedLevelName);
        Run(0.2f);
        Assert.Equal("Cover", Application.loadedLevelName);
    }

    [Fact]
    public void PurchasesAreRefusedUnpaidAndFirstPurchaseHidesBuyForUnlockedCars()
    {
        Load("Garage");
        int got = 0;
        FirstPurchaseItem[] items = new FirstPurchaseItem[2];
        // Two first-purchase items, numbered 0 and 1, are built by hand. Each click that is
        // granted adds one to got.
        for (int i = 0; i < 2; i++)
        {
            FirstPurchaseItem f = items[i] = Add<FirstPurchaseItem>("First" + i);
            f.gameObject.AddComponent<Button>();
            f.number = i;
            f.buyButton = Add<Image>("Buy", f).transform;
            f.mask = Add<Image>("Mask", f).transform;
            f.purchaseReward.AddListener(() => got++);
        }
        BuyCashButton c = Add<BuyCashButton>("Cash");
        c.AddCoin = 500;
        // After one frame, item 0 shows its mask and hides its buy button. Item 1 shows the
        // reverse.
        Engine.Step(0.02f);
        Assert.False(items[0].buyButton.gameObject.activeSelf);
        Assert.True(items[0].mask.gameObject.activeSelf);
        Assert.True(items[1].buyButton.gameObject.activeSelf);
        Assert.False(items[1].mask.gameObject.activeSelf);
        // First pass unpaid: clicking both items and the 500-coin button grants nothing. Second
        // pass paid: exactly one item reward and 500 coins. The totals are cumulative, so they
        // equal the pass index.
        for (int paid = 0; paid < 2; paid++)
        {
            Sdk.paid = paid == 1;
            foreach (FirstPurchaseItem f in items)
                f.GetComponent<Button>().onClick.Invoke();
            c.ClickBuy();
            Assert.Equal(paid, got);
            Assert.Equal(500 * paid, User.money);
        }
        // After a paid purchase, loading a level counts no interstitial.
        Load("ingame");
        Assert.Equal(0, Sdk.interstitialsShown);
    }

    [Fact]
    public void FailScreenAdButtonFollowsReadinessAndSkipsToTheNextLevel()
    {
        Fail();
        // At the last level, 64, the ad skip leads to Cover instead of a next level, and time runs
        // at normal speed again.
        User.nowlevel = 64;
        Click("WatchAdSkip");
        Run(0.1f);
        Assert.Equal("Cover", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
        User.nowlevel = 1;
        Fail();
        RewardWatchAdButton b = Find<RewardWatchAdButton>();
        int none = 0;
        // noAvailableAction is replaced so the test can count calls made while no rewarded ad is
        // ready.
        b.noAvailableAction = () => none++;
        Assert.True(On("AdReady"));
        Assert.False(On("NoAd"));
        // The button switches between AdReady and NoAd within 0.1 s of the SDK flag changing.
        Sdk.rewardAdReady = false;
        Run(0.1f);
        Assert.False(On("AdReady"));
        Assert.True(On("NoAd"));
        // With no ad ready, the click only calls the no-ad action and the level stays at 1.
        b.OnClickWatchVideo();
        Assert.Equal(1, none);
        Assert.Equal(1, User.nowlevel);
        Sdk.rewardAdReady = true;
        Run(0.1f);
        // With an ad ready, the click advances to level 2, unlocks it, and reloads ingame through
        // Loading, spawning the Level2 prefab with a controllable vehicle.
        b.OnClickWatchVideo();
        Assert.Equal(2, User.nowlevel);
        Assert.True(Unlocked(2));
        Assert.Equal(1, Time.timeScale);
        Run(0.5f);
        Assert.Equal(new[] { "Loading", "ingame" }, loaded.Skip(loaded.Count - 2));
        Assert.NotNull(GameObject.Find("Level2(Clone)"));
        Assert.True(Find<CarParkGameRule>().currentVehicleType.canControl);
    }

    [Fact]
    public void SkipLevelControlTellsWhenNoAdAndSkipsOncePerReward()
    {
        Fail();
        // Without a ready ad, the info window shows the shared no-ads message and the level does
        // not change.
        Sdk.rewardAdReady = false;
        Click("SkipButton");
        Assert.Equal(WatchAdToUnlockItem.noAdsAvailable, Named("InfoWindow").GetComponent<Text>().text);
        Assert.Equal(1, User.nowlevel);
        Sdk.rewardAdReady = true;
        // Two clicks while an ad is ready advance only one level: 2 becomes unlocked and 3 stays
        // locked.
        Click("SkipButton");
        Click("SkipButton");
        Assert.Equal(2, User.nowlevel);
        Assert.True(Unlocked(2));
        Assert.False(Unlocked(3));
        Run(0.04f);
        Assert.Equal(new[] { "Loading", "ingame" }, loaded.Skip(loaded.Count - 2));
    }

    [Fact]
    public void SkipButtonHidesInFreeModeAtTheLastLevelOrWithTheNextLevelUnlocked()
    {
        // Each pass fails a level under one condition and expects the skip button to be hidden.
        // Pass 0: free mode switched on after loading. Pass 1: the last level, 64. Pass 2: level 2
        // already unlocked.
        for (int c = 0; c < 3; c++)
        {
            User.nowlevel = 1;
            CarParkGameRule r = Ingame(false);
            if (c == 0) ModeInfo.GetSington().SetIsInFreeMode(true);
            if (c == 1) User.nowlevel = 64;
            if (c == 2) global::Main.Sington().GetNowLevelData(2).isunlcok = true;
            r.time = 0.01f;
            Run(2.3f);
            Assert.True(r.uiCtrl.fail.activeSelf);
            Assert.False(On("SkipButton"));
        }
    }

    [Fact]
    public void RewardNoWaitShowsTheButtonByReadinessAndRewardsOncePerHalfSecond()
    {
        // The reward component is assembled by hand with one button for each ad state.
        WatchADsGetRewardNoWait w = Add<WatchADsGetRewardNoWait>("Reward");
        w.watchAdButton = Add<Button>("Watch", w);
        w.noAdButton = Add<Button>("NoAd", w);
        int n = 0;
        w.OnReward.AddListener(() => n++);
        Engine.Step(0.02f);
        Assert.True(On("Watch"));
        Assert.False(On("NoAd"));
        // Two clicks in the same frame give one reward.
        w.watchAdButton.onClick.Invoke();
        w.watchAdButton.onClick.Invoke();
        Assert.Equal(1, n);
        // With timeScale at 0, the ad-completed callback 0.4 s later still gives nothing. A click
        // at 0.6 s does, so the half-second wait also passes while the game is paused.
        Time.timeScale = 0;
        Run(0.4f);
        w.OnRewardAdCompleted();
        Assert.Equal(1, n);
        Run(0.2f);
        w.watchAdButton.onClick.Invoke();
        Assert.Equal(2, n);
        // Losing readiness swaps the buttons within 0.1 s.
        Sdk.rewardAdReady = false;
        Run(0.1f);
        Assert.False(On("Watch"));
        Assert.True(On("NoAd"));
    }

    [Fact]
    public void MoneyShowCountsToNewValuesAlsoWhilePaused()
    {
        // The label starts at the stored 70. It counts up to new values: 100 to 140 a second after
        // the jump to 170, and 170 exactly by 1.6 s.
        User.money = 70;
        CarParkGameRule r = Ingame(false);
        Assert.Equal("70", Txt("MoneyText"));
        User.money = 170;
        Run(1);
        Assert.InRange(int.Parse(Txt("MoneyText")), 100, 140);
        Run(0.6f);
        Assert.Equal("170", Txt("MoneyText"));
        // Pausing sets timeScale to 0, yet the label still reaches 300 within 1.6 s.
        r.ShowPause();
        User.money = 300;
        Run(1.6f);
        Assert.Equal("300", Txt("MoneyText"));
        User.money = 400;
        Run(0.8f);
        // A change made while the display is inactive appears within 0.1 s of reactivating it.
        GameObject display = Find<moneyShow>().gameObject;
        display.SetActive(false);
        User.money = 500;
        display.SetActive(true);
        Run(0.1f);
        Assert.Equal("500", Txt("MoneyText"));
    }

    [Fact]
    public void InterstitialsShowAtStartPauseAndFailUntilClosed()
    {
        // A failed level counts two interstitials. Loading another level and pausing it brings the
        // total to 4.
        CarParkGameRule r = Fail();
        Assert.Equal(2, Sdk.interstitialsShown);
        r = Ingame(false);
        r.ShowPause();
        Assert.Equal(4, Sdk.interstitialsShown);
        // After the paid Buy on Cover, loading a level adds no interstitial.
        Sdk.paid = true;
        Load("Cover");
        Click("Buy");
        Load("ingame");
        Assert.Equal(4, Sdk.interstitialsShown);
    }
}
