/*
 * Runs one parking level. Awake fades in from black and loads the current scene; LoadLevel then
 * spawns the level prefab and sets time, and DetactTime compares time with three star thresholds.
 * Gameplay objects report through NotificationCenter messages, registered in Start, that set iswin
 * or isFail and, after a delay, open the win or fail screen on CarParkUICtrl. Update counts time
 * down in levels and up in free mode and editor levels. TimeManager.scale is 0 while a result or
 * pause screen is up and is set back to 1 before every scene load.
 */
using MyTool;
using UnityEngine;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;
using System.Collections.Generic;
using DG.Tweening;

public class CarParkGameRule : MonoBehaviour
{
    /// <summary>
    /// Read from user data on every access, so it follows the increment done in OnNextLevel.
    /// </summary>
    public int level
    {
        get
        {
            return Main.Sington().GetUserData().nowlevel;
        }
    }
    public static CarParkGameRule single;
    public VehicleType currentVehicleType;
    public SmoothFollow followCamera;
    public CameraCullByDistanceWithLayer followCameraCull;


    public GameObject player;
    public RCCCarControllerV2 userCar;

    public VehicleType craneTruckVehicleType;
    public RCCCarControllerV2 userCraneTruck;
    public CraneControl userCraneTruckCrane;


    public VehicleTypeCameraList cameraList;
    public CarParkUICtrl uiCtrl;

    public int nowCameraIndex = 0;
    public bool loadExcelData = false;

    public bool isFail = false;
    public bool iswin = false;

    public int missionCount;
    public GameObject finalPoint;
    public bool EditorLevel = false;
    private int nowGoods;

    public enum GameState
    {
        starting,
        running,
        pause,
        stop,
        over,
    }
    /// <summary>
    /// Star thresholds of the current level, loaded in DetactTime and compared against the
    /// remaining time.
    /// </summary>
    private float s1Time;
    private float s2Time;
    private float s3Time;

    /// <summary>
    /// Returns the instance cached in Awake, or looks it up with FindObjectOfType when used before
    /// Awake has run; that lookup is null if no instance exists.
    /// </summary>
    public static CarParkGameRule Instance
    {
        get
        {
            if (_instnce != null)
            {
                return _instnce;
            }
            else
            {
                _instnce = FindObjectOfType<CarParkGameRule>();
                return _instnce;
            }

        }
    }
    static CarParkGameRule _instnce;
    public CraneControl CurrentCraneControl()
    {
        return userCraneTruckCrane;
    }

    public CarParkGameRule.GameState gameState = CarParkGameRule.GameState.starting;

    /// <summary>
    /// Seconds left in level mode, counted down by Update; in free mode and editor levels it starts
    /// at 1 and counts up.
    /// </summary>
    public float time = 100;

    public float hp = 3;

    public UnityEngine.UI.Image startBlackImage;

    public TrafficCtrlCenter frafficCtrlCenter;

    public GameObject freeModeTip;
    private void Awake()
    {
        _instnce = this;
        single = this;

        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        if (GameConfiguration.GetGameMode() == GameMode.Treasure_hunt)
        {
            FindObjectOfType<MissionArrow>().gameObject.SetActive(false);
        }
        startBlackImage.gameObject.SetActive(true);
        // The overlay fades to fully transparent over 3 seconds and is then deactivated.
        startBlackImage.DOColor(Color.clear, 3).OnComplete(() =>
        {
            startBlackImage.gameObject.SetActive(false);
        });
        // Loads the scene named by nowScene; LoadLevel waits on Application.isLoadingLevel before
        // using its contents.
        MultiSceneManage.GetSingle().LoadScene(Main.Sington().GetUserData().nowScene);
    }

    private void OnDestroy()
    {
        MasterAudio.StopAllOfSound("Slime_Flow_Loop");
    }
    // Use this for initialization
    void Start()
    {
        StartCoroutine(LoadLevel());
        Debug.Log("game start");
        CityScene.CheckCityScene();
        UITween.SetTweenHide("Door");
        // Each message name matches a handler method of the same name in this class.
        NotificationCenter.DefaultCenter.AddObserver(this, "ParkComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "BusPeopleGoInOver");
        NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "OutSide");
        NotificationCenter.DefaultCenter.AddObserver(this, "GoodChange");

        Invoke("PlayMusic", 0.1f);
    }
    public bool notIngame = true;
    IEnumerator LoadLevel()
    {
        Debug.Log("application is loading level" + Application.isLoadingLevel);
        // Waits until loading ends, so the TrafficCtrlCenter search and the level prefab see the
        // loaded scene.
        while (Application.isLoadingLevel)
        {
            Debug.Log("game start waiting...");
            yield return null;
        }
        // ModeInfo 读取
        if (!EditorLevel)
        {
            if (frafficCtrlCenter == null)
            {
                frafficCtrlCenter = FindObjectOfType<TrafficCtrlCenter>();
            }
            if (frafficCtrlCenter == null)
            {
                Debug.Log("dont find the traffic");
            }

            // Free mode uses a shared LevelMode prefab from Level/ for scene1 and from
            // Scene2Level/ for any other scene; time starts at 1 and only counts up.
            if (ModeInfo.GetSington().IsInFreeMode())
            {
                if (Main.Sington().GetUserData().nowScene == "scene1")
                {
                    Instantiate(Resources.Load("Level/" + "LevelMode"));
                }
                else
                {
                    Instantiate(Resources.Load("Scene2Level/" + "LevelMode"));
                }
                time = 1f;
            }
            else
            {
                // Prefab name comes from the level number, e.g. level 3 loads Level/Level3 in
                // scene1 or Scene2Level/Level3 elsewhere, and the time limit comes from that
                // level's data.
                if (Main.Sington().GetUserData().nowScene == "scene1")
                {
                    Instantiate(Resources.Load("Level/" + "Level" + Main.Sington().GetUserData().nowlevel));
                    time = Main.Sington().GetNowLevelData(level).Time;
                }
                else
                {
                    Instantiate(Resources.Load("Scene2Level/" + "Level" + Main.Sington().GetUserData().nowlevel));
                    time = Main.Sington().GetNowLevelData(level).Time;
                }
            }
        }
        else
        {
            // Editor levels spawn no prefab and count time up from 1.
            time = 1f;
        }
        if (Main.Sington().GetUserData().nowlevel == 1)
        {
        }
        // Runs in every mode, including free mode.
        StartCoroutine(DetactTime());
        if (ModeInfo.GetSington().IsInFreeMode())
        {
            Invoke("ShowFreeModeTip", 2f);
        }


        if (ModeInfo.GetSington().IsInFreeMode())
        {
            AnalyticsEvent.LogEvent(Main.Sington().GetUserData().nowScene, " Free Mode");
        }
        else
        {
            AnalyticsEvent.LogEvent(" Level :", Main.Sington().GetUserData().nowlevel.ToString());
        }
    }

    public void ShowFreeModeTip()
    {
        UITween.ShowTween("FreeModeTip");
        Invoke("HideFreeModeTip", 4f);
    }

    public void HideFreeModeTip()
    {
        UITween.HideTween("FreeModeTip");
    }
    /// <summary>
    /// Shows the next threshold in bestTime and waits frame by frame until time falls to it, then
    /// shows the next star marker. With g3st 60, g2st 40, g1st 20 and time 90, the label reads
    /// 01:00 until time reaches 60, then BestStar1 shows and it reads 00:40. A threshold already at
    /// or above time ends its wait in the same frame.
    /// </summary>
    IEnumerator DetactTime()
    {
        s1Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g1st;
        s2Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g2st;
        s3Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g3st;

        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s3Time);
        while (time > s3Time)
        {
            yield return null;
        }

        UITween.ShowTween("BestStar1");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s2Time);
        while (time > s2Time)
        {
            yield return null;
        }

        UITween.ShowTween("BestStar2");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s1Time);
        while (time > s1Time)
        {
            yield return null;
        }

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
        // Mirrors the static list of CargoZoneInVehicle every frame.
        truckCargoZoneList = CargoZoneInVehicle.truckCargoZoneList;
        // Returns before the time-out check, so free mode can never time out.
        if (ModeInfo.GetSington().IsInFreeMode())
        {
            time += Time.deltaTime;
            return;
        }
        if (!EditorLevel)
        {
            // The countdown stops after a win, a fail or while paused.
            if (time > 0 && !iswin && !isFail && !isPause)
            {
                time -= Time.deltaTime;
            }
        }
        else
        {
            time += Time.deltaTime;
        }


        // The isFail guard makes this fire once; the fail screen opens 2 seconds later through
        // ShowFail.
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

    /// <summary>
    /// Freezes gameplay through TimeManager.scale before opening the fail panel.
    /// </summary>
    void ShowFail()
    {
        ShowAD();
        TimeManager.scale = 0;
        uiCtrl.OpenFail();
    }

    /// <summary>
    /// Switches to the Camera2 view and removes control without setting iswin.
    /// </summary>
    void ParkComplete(NotificationCenter.Notification note)
    {
        {
            followCamera.ChangeCameraByName("Camera2");
            currentVehicleType.ToggleVehicleControl(false);
        }
    }

    /// <summary>
    /// Schedules the crash screen only if no fail is set yet; isFail is set afterwards, so a
    /// repeated OutSide schedules nothing more. Gameplay runs at half speed.
    /// </summary>
    void OutSide(NotificationCenter.Notification note)
    {
        followCamera.ChangeCameraByName("Dead");
        currentVehicleType.ToggleVehicleControl(false);
        if (!isFail)
        {
            Invoke("ShowOutSideOver", 1.5f);
        }
        TimeManager.scale = 0.5f;
        // Putting the centre of mass 5 units up makes the rigidbody tip over easily.
        currentVehicleType.targetVehicle.GetComponent<Rigidbody>().centerOfMass = new Vector3(0, 5, 0);
        isFail = true;
    }

    /// <summary>
    /// The sender is the GoodTriger; the label shows remaining over total, e.g. "3/5". At zero the
    /// fail is delayed 1 second and checked again in ShowGoodLoseOver.
    /// </summary>
    void GoodChange(NotificationCenter.Notification note)
    {
        nowGoods = (note.sender as GoodTriger).totleGoods;
        uiCtrl.FreashGoodData((note.sender as GoodTriger).totleGoods + "/" + (note.sender as GoodTriger).goods.Length);
        if (nowGoods == 0 && !isFail)
        {
            Invoke("ShowGoodLoseOver", 1f);
        }
    }

    void ShowGoodLoseOver()
    {
        // Checked again because the count may have changed, or another fail may have fired, during
        // the 1-second delay.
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
    /// Needs no isFail check: OutSide sets isFail itself and only schedules this when no fail was
    /// set before.
    /// </summary>
    void ShowOutSideOver()
    {
        TimeManager.scale = 0.5f;
        uiCtrl.ShowInfo("Your vehicle crashed!");
        uiCtrl.infoText2.text = "Your vehicle crashed!";
        DOVirtual.DelayedCall(2, ShowFail);
        MasterAudio.PlaySound("TimeOut");
    }

    /// <summary>
    /// Gives control back, returns to camera 0 and counts down missionCount; the final point
    /// appears only when it reaches exactly zero.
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
    /// Gameplay runs at half speed, music stops and all vehicles are closed; the result screen
    /// follows 2 seconds later.
    /// </summary>
    void MissionComplete(NotificationCenter.Notification note)
    {
        iswin = true;
        notIngame = false;
        TimeManager.scale = 0.5f;
        MasterAudio.StopAllPlaylists();
        MasterAudio.PlaySound("LevelComplete");
        DOVirtual.DelayedCall(2, ShowWinUI);
        VehicleType.ClosedAllVehicle();
    }

    /// <summary>
    /// Awards a star for each threshold the remaining time beats, and each star adds 0.3 seconds to
    /// the delay of the later animations. With g1st 20, g2st 40, g3st 60 and time 45, Star1 and
    /// Star2 show, starCount is 2 and delay is 1.6.
    /// </summary>
    void ShowWinUI()
    {
        iswin = true;
        ShowAD();
        TimeManager.scale = 0;
        uiCtrl.OpenWin();

        UITween.SetTweenHide("winOver");
        UITween.SetTweenHide("winOverButton");
        UITween.SetTweenHide("Star1");
        UITween.SetTweenHide("Star2");
        UITween.SetTweenHide("Star3");
        int starCount = 0;
        float delay = 1;
        if (time > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g1st)
        {
            delay += 0.3f;
            UITween.ShowTween("Star1");
            starCount++;
        }
        if (time > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g2st)
        {
            UITween.ShowTween("Star2");
            delay += 0.3f;
            starCount++;
        }
        if (time > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g3st)
        {
            UITween.ShowTween("Star3");
            delay += 0.3f;
            starCount++;
        }
        int starb = 0;
        int starsneedmore = 0;
        // Star money is paid only for stars above the stored best. With nowStars 1, starCount 2
        // and money 50, starb is 50 and nowStars becomes 2; with no new stars starb stays 0.
        if (starCount > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars)
        {
            starsneedmore = starCount - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars;
            starb = (starCount - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars) * Main.Sington().GetNowLevelData(level).money;
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars = starCount;
        }
        // Unlocks the next level when level data for it exists.
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) != null)
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).isunlcok = true;
        // Time bonus is the truncated product, e.g. 45.7 seconds times exmoney 2 gives 91.
        uiCtrl.SetWinInfo(starb, (int)(time * Main.Sington().GetNowLevelData(level).exmoney)
            , "x" + starsneedmore + "    x" + Main.Sington().GetNowLevelData(level).money
            , "x" + ((int)time) + "    x" + Main.Sington().GetNowLevelData(level).exmoney
            );



        // Both bonuses are added to the user's money here, once for each win screen.
        Main.Sington().GetUserData().money += starb + (int)(time * Main.Sington().GetNowLevelData(level).exmoney);
        DOVirtual.DelayedCall(delay, () =>
        {
            UITween.ShowTween("winOver");
        });
        UITween.HideTween("winOverButton");
        FreshFreeModeTip();
        Debug.Log(delay);
        // The continue button stays hidden until the rating handler calls back.
        DOVirtual.DelayedCall(delay, () =>
        {
            RatemeLevelHandler.GetInstance().CompleteLevel(level.ToString(), () =>
           {
               UITween.ShowTween("winOverButton");
           }
            );
        });
    }

    /// <summary>
    /// The tip shows only when free mode is unlocked, by either scene flag or by reaching
    /// unlockStarsNumber stars, and HaveEnteredFreeMode is still 0.
    /// </summary>
    void FreshFreeModeTip()
    {
        // 已解放自由驾驶模式
        if (GameConfiguration.GetScene1FreeUnlockState() || GameConfiguration.GetScene2FreeUnlockState() || GameConfiguration.GetNowUnLockStar() >= Main.Sington().GetUserData().unlockStarsNumber)
        {
            // 且是第一次解放
            if (UnityEngine.PlayerPrefs.GetInt("HaveEnteredFreeMode", 0) == 0)
            {
                freeModeTip.SetActive(true);
                return;
            }
        }
        freeModeTip.SetActive(false);
    }
    /// <summary>
    /// Level 1 in level mode and every other case request the same house interstitial.
    /// </summary>
    public void ShowAD()
    {
        if (level == 1 && !ModeInfo.GetSington().IsInFreeMode())
        {
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }
        else
        {
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }
    }
    void HitSomeThing(NotificationCenter.Notification note)
    {
    }

    /// <summary>
    /// Changes to camera index 1 only if the vehicle or its crane can be controlled.
    /// </summary>
    public void CameraNextChange()
    {
        if (!currentVehicleType.canControl)
        {
            if (currentVehicleType.targetCrane == null || !currentVehicleType.targetCrane.canControl)
            {
                return;
            }
        }
        followCamera.ChangeCameraByName(cameraList.GetCameraName(1));
    }

    public bool isPause = false;

    /// <summary>
    /// Ignored while already paused or when the vehicle cannot be controlled.
    /// </summary>
    public void ShowPause()
    {
        if (isPause)
        {
            return;
        }
        if (!currentVehicleType.canControl)
        {
            return;
        }

        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        
        TimeManager.scale = 0;
        uiCtrl.OpenPause();
        isPause = true;
    }

    public void HidePause()
    {
        if (!isPause)
        {
            return;
        }
        TimeManager.scale = 1;
        isPause = false;
        uiCtrl.ClosePause();
    }

    /// <summary>
    /// Each scene change first sets TimeManager.scale back to 1, because the result and pause
    /// screens leave it at 0.
    /// </summary>
    public void OnMenu()
    {
        TimeManager.scale = 1;
        Loading.LoadScene("Cover", "Loading");
    }

    public void OnLevelSelect()
    {
        TimeManager.scale = 1;
        Loading.LoadScene("Garage", "Loading");
    }

    public void OnReset()
    {
        TimeManager.scale = 1;
        Loading.LoadScene(Application.loadedLevelName, "Loading");
    }

    /// <summary>
    /// With no next level it goes to Cover; if the next level is in another scene it goes to
    /// SceneSelect without advancing nowlevel; otherwise it advances nowlevel and opens Garage.
    /// </summary>
    public void OnNextLevel()
    {
        TimeManager.scale = 1;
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
        Loading.LoadScene("Garage", "Loading");
    }

    public void OnBackGarage()
    {
        TimeManager.scale = 1;
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        Loading.LoadScene("Garage", "Loading");
    }

    /// <summary>
    /// For the current vehicle without a crane, control is only restored if it was lost; with a
    /// crane, isCraneControl picks driving or crane mode. A different vehicle turns off the current
    /// one and becomes the current one. Jump is released only on the different-vehicle path, since
    /// the same-vehicle path returns earlier.
    /// </summary>
    public void ChangeVehicle(VehicleType vehicleType, bool isCraneControl, float cameraDelay)
    {
        VehicleType newType = VehicleType.GetVehicle(vehicleType, true);
        if (newType == null)
        {
            Debug.LogError("Can not find Target Vehicle");
            return;
        }
        if (newType == currentVehicleType)
        {
            if (currentVehicleType.targetCrane == null)
            {
                if (!currentVehicleType.canControl)
                {
                    currentVehicleType.ToggleVehicleType(true, false);
                    FreshPlayerTarget(currentVehicleType, isCraneControl, cameraDelay);
                }
            }
            else
            {
                currentVehicleType.ToggleVehicleType(!isCraneControl, isCraneControl);
                FreshPlayerTarget(currentVehicleType, isCraneControl, cameraDelay);
            }
            return;
        }
        else
        {
            if (newType.targetCrane == null)
            {
                if (currentVehicleType != null)
                    currentVehicleType.ToggleVehicleType(false, false);
                newType.ToggleVehicleType(true, false);
            }
            else
            {
                if (currentVehicleType != null)
                    currentVehicleType.ToggleVehicleType(false, false);
                newType.ToggleVehicleType(!isCraneControl, isCraneControl);
            }

            currentVehicleType = newType;
            FreshPlayerTarget(currentVehicleType, isCraneControl, cameraDelay);
        }
        CrossPlatformInputManager.SetButtonUp("Jump");
    }

    public List<CargoZoneInVehicle> truckCargoZoneList = new List<CargoZoneInVehicle>();

    /// <summary>
    /// A delay of zero or less retargets now; otherwise the retarget waits in a DOTween delayed
    /// call, whose false argument makes the wait follow the time scale.
    /// </summary>
    public void FreshPlayerTarget(VehicleType targetVehicle, bool isCraneControl, float delayTime)
    {
        if (delayTime <= 0)
        {
            FreshPlayerTarget(targetVehicle, isCraneControl);
        }
        else
        {
            cameraList.GetCameraName(
                            0,
                            targetVehicle,
                            isCraneControl);
            DOVirtual.DelayedCall(delayTime, () =>
            {
                FreshPlayerTarget(targetVehicle, isCraneControl);
            }, false);
        }

    }
    /// <summary>
    /// Points the traffic system and follow camera at the vehicle, uses camera slot 0 for the
    /// driving or crane view, and finds the cull component the first time.
    /// </summary>
    public void FreshPlayerTarget(VehicleType targetVehicle, bool isCraneControl)
    {
        frafficCtrlCenter.playerTarget = targetVehicle.transform;
        {
            followCamera.target = targetVehicle.CameraTarget(isCraneControl);
            followCamera.ChangeCameraByName(
                cameraList.GetCameraName(
                            0,
                            targetVehicle,
                            isCraneControl), true);
            if (followCameraCull == null)
            {
                followCameraCull = followCamera.gameObject.GetComponentInChildren<CameraCullByDistanceWithLayer>();
            }
            cameraList.CheckCameraCullConf(followCameraCull);
        }

        // The water surround collider is hidden only in crane control when the current vehicle has
        // a crane.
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
    /// Picks the user car when the toggle is on and craneFlag is set, and the crane truck
    /// otherwise; both switch at once into driving mode.
    /// </summary>
    public void ChangeFreeModeVehicle(bool craneFlag)
    {
        if (changeVehicleButton.isOn && craneFlag)
        {
            Instance.ChangeVehicle(
                userCar.GetComponent<VehicleType>().vehicleTypeId
                , false, 0);
        }
        else
        {
            Instance.ChangeVehicle(
                craneTruckVehicleType
                , false, 0);
        }
    }

    public UnityEngine.UI.Toggle changeVehicleButton;
}
