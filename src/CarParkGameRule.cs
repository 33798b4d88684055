/*
 * Runs one round of the car park game: Awake registers the shared instance and reads whether free
 * mode is on, Start spawns the level prefab, sets the clock and subscribes to gameplay
 * notifications, and Update drives the clock and the timeout failure. Notification handlers react
 * to parking, boarding, cargo loss, crashes and mission completion. Failure paths set isFail once,
 * then a delayed call opens the fail panel. The win path sets iswin and later opens the win panel,
 * with Time.timeScale frozen at 0. ChangeVehicle and FreshPlayerTarget move control and the follow
 * camera between the user's vehicles and the crane.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Random = UnityEngine.Random;

public class CarParkGameRule : MonoBehaviour
{
    public enum GameState
    {
        starting,
        running,
        pause,
        stop,
        over,
    }

    /// <summary>
    /// Set in Awake together with _instance, so both static accessors point at the same component
    /// once Awake has run.
    /// </summary>
    public static CarParkGameRule single;

    /// <summary>
    /// Read live from the user data on every access, so incrementing nowlevel in OnNextLevel
    /// changes it at once.
    /// </summary>
    public int level
    {
        get { return Main.Sington().GetUserData().nowlevel; }
    }

    public VehicleType currentVehicleType;
    public SmoothFollow followCamera;
    public MissionArrow missionArrow;
    public CameraCullByDistanceWithLayer followCameraCull;
    /// <summary>
    /// Seconds on the round clock. It counts down from the level's Time in normal levels and counts
    /// up from 1 in free mode and editor levels.
    /// </summary>
    public float time = 100;
    public float hp = 3;
    public GameObject player;

    public RCCCarControllerV2 userCar;

    public VehicleType craneTruckVehicleType;

    public RCCCarControllerV2 userCraneTruck;
    public CraneControl userCraneTruckCrane;
    public VehicleTypeCameraList cameraList;



    public CarParkUICtrl uiCtrl;

    public int nowCameraIndex;
    public bool loadExcelData = false; //是否导入数据库

    /// <summary>
    /// Set by whichever failure path fires first; the handlers check it so only one fail sequence
    /// is scheduled.
    /// </summary>
    public bool isFail = false;
    public bool iswin = false;

    /// <summary>
    /// Deliveries still outstanding; BusPeopleGoInOver decrements it and reveals finalPoint when it
    /// reaches zero.
    /// </summary>
    public int missionCount = 0;

    private static CarParkGameRule _instance;

    public GameObject finalPoint;

    public bool EditorLevel = false;


    public GameState gameState = GameState.starting;

    public List<CargoZoneInVehicle> truckCargoZoneList=new List<CargoZoneInVehicle>();
    public Image startBlackImage;
    public bool isFreeMode = false;

    /// <summary>
    /// Checkpoints passed in free mode; ShowWinUI pays 400 for each.
    /// </summary>
    public int freeModeCheckPointCount = 0;
    /// <summary>
    /// Remaining cargo count last reported by GoodChange; ShowGoodLoseOver checks it again after
    /// its delay.
    /// </summary>
    private int nowGoods = 0;

    public MoneyFlyAnimation moneyFlyObj;
    /// <summary>
    /// Star thresholds of the current level, copied in DetactTime.
    /// </summary>
    private float s1Time, s2Time, s3Time;

    public GameObject freeModeUnLockTip;
    /// <summary>
    /// Cleared when the round ends by timeout, win or free-mode quit.
    /// </summary>
    public bool notIngame = true;
    /// <summary>
    /// Returns the cached instance. If it is used before Awake, it searches the scene with
    /// FindObjectOfType and caches the result. When nothing is found, the next call searches again.
    /// </summary>
    public static CarParkGameRule Instance
    {
        get
        {
            if (_instance != null)
                return _instance;

            _instance = FindObjectOfType<CarParkGameRule>();
            return _instance;
        }
    }

    public CraneControl CurrentCraneControl()
    {
        return userCraneTruckCrane;
    }

    /// <summary>
    /// Guards ShowPause and HidePause against repeated calls, and stops the normal-mode countdown
    /// in Update.
    /// </summary>
    public bool isPause = false;

    public UnityEngine.UI.Toggle changeVehicleButton;
    /// <summary>
    /// Free-mode state is read here, before Start, because Start relies on isFreeMode to choose the
    /// level prefab and the clock. Free mode also hides the mission arrow.
    /// </summary>
    void Awake()
    {
        _instance = this;
        single = this;

        isFreeMode = ModeInfo.GetSington().IsInFreeMode();
        if (isFreeMode && !GameConfiguration.HaveEnteredFreeMode)
        {
            GameConfiguration.HaveEnteredFreeMode = true;
        }
        CityScene.CheckCityScene();

        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        if (isFreeMode)
        {
            missionArrow.gameObject.SetActive(false);
        }

    }

    void OnDestroy()
    {
        MasterAudio.StopAllOfSound("Slime_Flow_Loop");
    }
    void Start()
    {
        CityScene.CheckCityScene();
        UITween.SetTweenHide("Door");
        // Each name registered below matches a handler method in this class that takes a
        // Notification.
        NotificationCenter.DefaultCenter.AddObserver(this, "ParkComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "BusPeopleGoInOver");
        NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "OutSide");
        NotificationCenter.DefaultCenter.AddObserver(this, "GoodChange");
        Invoke("PlayMusic", 0.1f);

        // Editor levels load no level prefab and, like free mode, start the clock at 1 so that
        // Update counts it up.
        if (!EditorLevel)
        {
            if (isFreeMode)
            {
                UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<GameObject>("Level/LevelMode"));
                time = 1;
            }
            else
            {
                // The normal level prefab is loaded from Resources by level number, and the clock
                // starts at that level's Time limit.
                UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<GameObject>("Level/Level" + Main.Sington().GetUserData().nowlevel));
                time = Main.Sington().GetNowLevelData(level).Time;
            }
        }
        else
        {
            time = 1;
        }
        // Started after time is set, because the coroutine compares against it from its first
        // frame.
        StartCoroutine(DetactTime());

        if (isFreeMode)
        {
            Invoke("ShowFreeModeTip", 2);
        }
        GoogleAnalyticsV4.instance.LogEvent("Level :", Main.Sington().GetUserData().nowlevel.ToString(), " Level :", Main.Sington().GetUserData().nowlevel);
    }

    public void ShowFreeModeTip()
    {
        UITween.ShowTween("FreeModeTip");
        Invoke("HideFreeModeTip", 4);
    }

    public void HideFreeModeTip()
    {
        UITween.HideTween("FreeModeTip");
    }

    /// <summary>
    /// Pays 400 coins per checkpoint in free mode and 200 otherwise, animating the same amount that
    /// is added to the user's money.
    /// </summary>
    public void OnFreeModeCheckPointEnter()
    {
        if (isFreeMode)
        {
            freeModeCheckPointCount++;
            moneyFlyObj.startAnimation(400);
            Main.Sington().GetUserData().money += 400;
        }
        else
        {
            moneyFlyObj.startAnimation(200);
            Main.Sington().GetUserData().money += 200;
        }

    }

    /// <summary>
    /// Tracks which star rating the remaining time still allows; its waits step through in order
    /// only when g3st &gt;= g2st &gt;= g1st. The label first shows g3st, the time to keep for three
    /// stars. As the clock drops to each threshold, a BestStar tween plays and the label moves to
    /// the next lower one. Example: with 120 s and thresholds 90/60/30, BestStar1 plays at 90 s and
    /// the label shows 60. It polls time once per frame and ends after the third threshold.
    /// </summary>
    IEnumerator DetactTime()
    {
        GameDataEditor.GDELevelDataData levelData = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel);
        s1Time = levelData.g1st;
        s2Time = levelData.g2st;
        s3Time = levelData.g3st;
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s3Time);

        while (time > s3Time)
            yield return null;
        UITween.ShowTween("BestStar1");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s2Time);

        while (time > s2Time)
            yield return null;
        UITween.ShowTween("BestStar2");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s1Time);
        while (time > s1Time)
            yield return null;
        UITween.ShowTween("BestStar3");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s1Time);
    }

    void ShowTip1()
    {

    }

    void ShowTip2()
    {

    }

    public void PlayMusic()
    {
        MasterAudio.StartPlaylist("InGame");
    }

    // Update is called once per frame
    void Update()
    {
        truckCargoZoneList=CargoZoneInVehicle.truckCargoZoneList;
        if (isFreeMode)
        {
            // Free mode has no time limit: the clock only counts up. Driving is switched off while
            // gameOil is zero or below and switched back on once it is above zero.
            time += Time.deltaTime;
            if (currentVehicleType != null && currentVehicleType.targetVehicle != null)
            {
                if (Main.Sington().GetUserData().gameOil <= 0 && currentVehicleType.targetVehicle.canControl)
                {
                    currentVehicleType.targetVehicle.canControl = false;
                }
                else if (Main.Sington().GetUserData().gameOil > 0 && !currentVehicleType.targetVehicle.canControl)
                {
                    currentVehicleType.targetVehicle.canControl = true;
                }
            }
        }
        else
        {
            if (!EditorLevel)
            {
                // Stops the countdown while won, failed or paused. iswin is set on MissionComplete.
                if (time > 0 && !iswin && !isFail && !isPause)
                {
                    time -= Time.deltaTime;
                }
            }
            else
            {
                time += Time.deltaTime;
            }

            // Setting isFail here blocks both the countdown and any repeat trigger, so the timeout
            // sequence runs once. The fail panel follows 2 s later through DOTween, whose
            // DelayedCall ignores timeScale by default.
            if (time <= 0 && !isFail)
            {
                isFail = true;
                notIngame = false;
                uiCtrl.ShowInfo("Time Out!");
                uiCtrl.infoText2.text = "Time Out!";
                DOVirtual.DelayedCall(2, ShowFail);
                MasterAudio.PlaySound("TimeOut");
            }
        }

    }



    /// <summary>
    /// Normal mode freezes the game and opens the fail panel. In free mode a failure ends the
    /// session through the win screen, which reports the checkpoint earnings instead.
    /// </summary>
    void ShowFail()
    {
        if (!isFreeMode)
        {
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
            Time.timeScale = 0;
            uiCtrl.OpenFail();
        }
        else
        {
            QuitFreeModeWithoutDelay();
        }
    }

    /// <summary>
    /// Parking switches to the Camera2 view and takes control away from the vehicle.
    /// </summary>
    void ParkComplete(NotificationCenter.Notification note)
    {
        followCamera.ChangeCameraByName("Camera2");
        currentVehicleType.ToggleVehicleControl(false);
    }

    /// <summary>
    /// Shows the Dead camera, halves game speed and lifts the rigidbody's centre of mass 5 units,
    /// which makes the vehicle unstable. The crash message is scheduled only if no failure came
    /// first. Invoke runs on scaled time, so 1.5 s at half speed is about 3 s of real time.
    /// </summary>
    void OutSide(NotificationCenter.Notification note)
    {
        followCamera.ChangeCameraByName("Dead");
        currentVehicleType.ToggleVehicleControl(false);
        if (!isFail)
        {
            Invoke("ShowOutSideOver", 1.5f);
        }
        Time.timeScale = 0.5f;
        currentVehicleType.targetVehicle.GetComponent<Rigidbody>().centerOfMass = new Vector3(0, 5, 0);
        isFail = true;
    }

    /// <summary>
    /// The sender must be a GoodTriger, and the UI shows remaining over total, e.g. 2/5. Losing the
    /// last item schedules a check 1 s later instead of failing at once.
    /// </summary>
    void GoodChange(NotificationCenter.Notification note)
    {
        nowGoods = ((GoodTriger)note.sender).totleGoods;
        uiCtrl.FreashGoodData(((GoodTriger)note.sender).totleGoods + "/" + ((GoodTriger)note.sender).goods.Length);
        if (nowGoods == 0 && !isFail)
        {
            Invoke("ShowGoodLoseOver", 1);
        }
    }

    /// <summary>
    /// Fails only if the count is still zero and no other failure happened during the delay, so
    /// cargo regained within that second cancels the loss.
    /// </summary>
    void ShowGoodLoseOver()
    {
        if (nowGoods == 0 && !isFail)
        {
            isFail = true;
            uiCtrl.ShowInfo("All the goods lost!");
            uiCtrl.infoText2.text = "All the goods lost!";
            DOVirtual.DelayedCall(2, ShowFail);
            MasterAudio.PlaySound("TimeOut");
        }
    }

    /// <summary>
    /// Reached only through OutSide's Invoke, which has already set isFail, so it does not set it
    /// again.
    /// </summary>
    void ShowOutSideOver()
    {

        Time.timeScale = 0.5f;
        uiCtrl.ShowInfo("Your vehicle crashed!");
        uiCtrl.infoText2.text = "Your vehicle crashed!";
        DOVirtual.DelayedCall(2, ShowFail);
        MasterAudio.PlaySound("TimeOut");
    }

    /// <summary>
    /// Returns control and the first camera after boarding. Only the decrement that lands exactly
    /// on zero reveals finalPoint.
    /// </summary>
    void BusPeopleGoInOver(NotificationCenter.Notification note)
    {
        currentVehicleType.ToggleVehicleControl(true);
        followCamera.ChangeCameraByName(cameraList.GetCameraName(0));
        missionCount--;
        if (missionCount == 0)
        {
            finalPoint.SetActive(true);
        }

        if (Main.Sington().GetUserData().nowlevel == 1)
        {
        }
    }

    /// <summary>
    /// Ends a free-mode session. The delay before the win screen is 0.5 s, or 1 s when the pause
    /// panel has to be closed first. Time slows to half speed and every vehicle is closed.
    /// </summary>
    public void QuitFreeModeWithoutDelay()
    {

        if (moneyFlyObj != null)
            moneyFlyObj.gameObject.SetActive(false);

        float delay = 0.5f;



        if (uiCtrl.pause.activeSelf)
        {
            uiCtrl.ClosePause();
            delay += 0.5f;
        }

        notIngame = false;




        Time.timeScale = 0.5f;
        MasterAudio.StopAllPlaylists();
        DOVirtual.DelayedCall(delay, ShowWinUI);
        VehicleType.ClosedAllVehicle();
    }

    /// <summary>
    /// Setting iswin stops the countdown in Update, so the remaining time frozen here is what
    /// ShowWinUI scores.
    /// </summary>
    void MissionComplete(NotificationCenter.Notification note)
    {
        notIngame = false;
        iswin = true;

        Time.timeScale = 0.5f;
        MasterAudio.StopAllPlaylists();
        MasterAudio.PlaySound("LevelComplete");
        DOVirtual.DelayedCall(2, ShowWinUI);
        VehicleType.ClosedAllVehicle();
    }
    /// <summary>
    /// Opens the win panel with the game frozen and fills in the earnings. Free mode pays
    /// checkpoints × 400. Normal mode awards a star for each threshold the remaining time beats,
    /// and pays the star reward only for stars above the level's saved best. Example: 75 s left
    /// with thresholds 30/60/90 gives two stars and starTime 1.6. With nowStars 1 and money 50,
    /// that is one extra star worth 50, plus a time bonus of (int)(75 × exmoney).
    /// </summary>
    void ShowWinUI()
    {
        iswin = true;
        if (Main.Sington().GetUserData().nowlevel == 1)
        {
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }
        else
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        Time.timeScale = 0;
        uiCtrl.OpenWin();
        UITween.SetTweenHide("winOver");
        UITween.SetTweenHide("winOverButton");
        UITween.SetTweenHide("Star1");
        UITween.SetTweenHide("Star2");
        UITween.SetTweenHide("Star3");
        if (isFreeMode)
        {
            uiCtrl.SetWinInfo(freeModeCheckPointCount * 400, 0, "x" + freeModeCheckPointCount + "    x" + 400, string.Empty);
            DOVirtual.DelayedCall(0.5f, () =>
            {
                UITween.ShowTween("winOver");
            });
            UITween.HideTween("winOverButton");
            DOVirtual.DelayedCall(1, () =>
            {
                UITween.ShowTween("winOverButton");
            });
        }
        else
        {
            int starnum = 0;
            float starTime = 1;
            if (time > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g1st)
            {
                starTime += 0.3f;
                UITween.ShowTween("Star1");
                starnum++;
            }

            if (time > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g2st)
            {
                UITween.ShowTween("Star2");
                starTime += 0.3f;
                starnum++;
            }
            if (time > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g3st)
            {
                UITween.ShowTween("Star3");
                starTime += 0.3f;
                starnum++;
            }

            int extraMoney = 0;
            int extraStar = 0;
            if (starnum > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars)
            {
                extraStar = starnum - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars;
                extraMoney = (starnum - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars) * Main.Sington().GetNowLevelData(level).money;
                Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars = starnum;
            }
            // Unlocks the following level whenever it exists, even if no new stars were earned.
            if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) != null)
                Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).isunlcok = true;
            uiCtrl.SetWinInfo(extraMoney,
                (int)(time * Main.Sington().GetNowLevelData(level).exmoney),
                "x" + extraStar + "    x" + Main.Sington().GetNowLevelData(level).money,
                "x" + (int)time + "    x" + Main.Sington().GetNowLevelData(level).exmoney);
            Main.Sington().GetUserData().money += extraMoney + (int)(time * Main.Sington().GetNowLevelData(level).exmoney);
            DOVirtual.DelayedCall(starTime, () =>
            {
                UITween.ShowTween("winOver");
            });
            UITween.HideTween("winOverButton");
            // The continue button appears only in the rating handler's completion callback, which
            // is started after starTime so the star tweens have time to play.
            DOVirtual.DelayedCall(starTime, () =>
                {
                    RatemeLevelHandler.GetInstance().CompleteLevel(level.ToString(),
                    ()=>
                    {
                        UITween.ShowTween("winOverButton");
                    });
                });
        }





        FreshTip();
    }

    /// <summary>
    /// The unlock tip is shown only when free mode can be unlocked and the player has never entered
    /// it; in every other case it is hidden.
    /// </summary>
    public void FreshTip()
    {
        if (ModeInfo.GetSington().UnlockFreeMode() || GameConfiguration.CanAutoUnlockMode())
        {
            if (!GameConfiguration.HaveEnteredFreeMode)
            {
                freeModeUnLockTip.SetActive(true);
                return;
            }
        }

        freeModeUnLockTip.SetActive(false);

    }

    void HitSomeThing(NotificationCenter.Notification note)
    {

    }

    /// <summary>
    /// Switches to the second camera, but only while the vehicle or its crane is under control.
    /// </summary>
    public void CameraNextChange()
    {
        if (!currentVehicleType.canControl)
        {
            if (!(currentVehicleType.targetCrane!=null && currentVehicleType.targetCrane.canControl))
            {
                return;
            }
        }


        followCamera.ChangeCameraByName(cameraList.GetCameraName(1));
    }

    /// <summary>
    /// Ignored when the game is already paused or the vehicle has no control.
    /// </summary>
    public void ShowPause()
    {
        if (isPause)
            return;
        if (!currentVehicleType.canControl)
            return;
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        Time.timeScale = 0;
        uiCtrl.OpenPause();
        isPause = true;
    }

    public void HidePause()
    {
        if (!isPause)
            return;
        Time.timeScale = 1f;
        isPause = false;
        uiCtrl.ClosePause();
    }

    public void OnMenu()
    {
        Time.timeScale = 1;
        Loading.LoadScene("Cover", "Loading");
    }

    public void OnLevelSelect()
    {
        Time.timeScale = 1;
        Loading.LoadScene("Garage", "Loading");
    }

    /// <summary>
    /// Reloads the current scene by name. timeScale is reset first because the fail, win and pause
    /// screens leave it at 0.
    /// </summary>
    public void OnReset()
    {
        Time.timeScale = 1;
        Loading.LoadScene(Application.loadedLevelName, "Loading");
    }

    /// <summary>
    /// With no next level it returns to the cover. If the next level belongs to another scene, it
    /// opens scene selection without advancing nowlevel. Otherwise it advances nowlevel and goes to
    /// the garage.
    /// </summary>
    public void OnNextLevel()
    {
        Time.timeScale = 1;
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) == null)
        {
            Loading.LoadScene("Cover", "Loading");
            return;
        }
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).belongscene != Main.Sington().GetUserData().nowScene)
        {
            Loading.LoadScene("SceneSelect", "Loading");
            return;
        }
        Main.Sington().GetUserData().nowlevel++;
        OnLevelSelect();
    }

    /// <summary>
    /// Looks up the vehicle instance for the requested type. Re-selecting the current vehicle
    /// either re-enables driving, when it has no crane and is not controllable, or switches between
    /// cab and crane control. For a different vehicle, the old one is disabled and the new one is
    /// enabled, with crane control only when it has a crane and isCraneControl is set. The camera
    /// is then retargeted after cameraDelay.
    /// </summary>
    public void ChangeVehicle(VehicleType vehicleType, bool isCraneControl, float cameraDelay)
    {
        VehicleType targetVehicle = VehicleType.GetVehicle(vehicleType, true);
        if (targetVehicle == null)
        {
            Debug.LogError("Can not find Target Vehicle");
            return;
        }

        if (targetVehicle == currentVehicleType)
        {
            if (currentVehicleType.targetCrane==null)
            {
                if (!currentVehicleType.canControl)
                {
                    currentVehicleType.ToggleVehicleType(true, false);
                    FreshPlayerTarget(currentVehicleType, isCraneControl, cameraDelay);
                }

            }
            else {
                currentVehicleType.ToggleVehicleType(!isCraneControl, isCraneControl);
                FreshPlayerTarget(currentVehicleType, isCraneControl, cameraDelay);
            }
            return; 

        }

        if (targetVehicle.targetCrane == null)
        {
            if (currentVehicleType != null)
            {
                currentVehicleType.ToggleVehicleType(false, false);
            }
            targetVehicle.ToggleVehicleType(true, false);
        }
        else
        {
            if (currentVehicleType != null)
            {
                currentVehicleType.ToggleVehicleType(false, false);
            }
            targetVehicle.ToggleVehicleType(!isCraneControl, isCraneControl);
        }

        currentVehicleType = targetVehicle;
        FreshPlayerTarget(currentVehicleType, isCraneControl, cameraDelay);

        // Releases the virtual Jump button so that a press held during the switch does not carry
        // over to the new vehicle.
        CrossPlatformInputManager.SetButtonUp("Jump");
    }


    /// <summary>
    /// A delay of zero or less retargets at once. Otherwise the retarget waits delayTime in scaled
    /// game time, since ignoreTimeScale is passed as false.
    /// </summary>
    public void FreshPlayerTarget(VehicleType targetVehicle, bool isCraneControl, float delayTime)
    {
        if (delayTime <= 0)
        {
            FreshPlayerTarget(targetVehicle, isCraneControl);
            return;
        }

        cameraList.GetCameraName(0, targetVehicle, isCraneControl);
        DOVirtual.DelayedCall(delayTime, () =>
        {
            FreshPlayerTarget(targetVehicle, isCraneControl);
        }, false);

    }


    /// <summary>
    /// Points the follow camera at the vehicle's target for the chosen mode and applies that mode's
    /// camera and culling settings. It then tells the city water collider to hide while a crane is
    /// controlled, and to show otherwise.
    /// </summary>
    public void FreshPlayerTarget(VehicleType targetVehicle, bool isCraneControl)
    {
        followCamera.target = targetVehicle.CameraTarget(isCraneControl);

        followCamera.ChangeCameraByName(cameraList.GetCameraName(0, targetVehicle, isCraneControl));
        // Found lazily among the camera's children on first use, then cached.
        if (followCameraCull == null)
        {
            followCameraCull = followCamera.gameObject.GetComponentInChildren<CameraCullByDistanceWithLayer>();
        }
        cameraList.CheckCameraCullConf(followCameraCull);
        if (isCraneControl && currentVehicleType.targetCrane != null)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "HideCityWaterSroundCollider");
        }
        else
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ShowCityWaterSroundCollider");
        }



    }

    /// <summary>
    /// Switches to the user's car when the toggle is on and craneFlag is set, and to the crane
    /// truck otherwise, always in driving mode with no camera delay.
    /// </summary>
    public void ChangeFreeModeVehicle(bool craneFlag)
    {
        if (changeVehicleButton.isOn && craneFlag)
            Instance.ChangeVehicle(userCar.GetComponent<VehicleType>().vehicleTypeId, false, 0);
        else
            Instance.ChangeVehicle(craneTruckVehicleType, false, 0);
    }
}
