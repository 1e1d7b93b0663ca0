/*
 * Level-play tests drive the ingame scene with command strings passed to Run and check the rule
 * object G, the UI controller U and the saved level and user records. Play loads ingame and waits
 * a second before running its commands, and Log swaps the console writer to capture what a run
 * prints. Together the tests cover the timer, stars, wins, failures, rewards, pause, menus,
 * vehicles, HUD settings, city persistence and the time freezer.
 */
using System;
using System.IO;
using GameDataEditor;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    static CarParkGameRule G => Find<CarParkGameRule>();
    static CarParkUICtrl U => Find<CarParkUICtrl>();
    static GDELevelData L(int n) => Main.Sington().GetNowLevelData(n);
    static GDEUserDataData D => Main.Sington().GetUserData();
    static bool On(string n) => GameObject.Find(n) != null;
    static void Play(params string[] c) { Load("ingame"); Run("wait 1"); Run(c); }
    static string Log(params string[] c)
    {
        // The saved writer is put back after the run so later output reaches the console again.
        var o = Console.Out; var w = new StringWriter();
        Console.SetOut(w); Run(c); Console.SetOut(o);
        return w.ToString();
    }

    /// <summary>
    /// Its method names match the notifications registered in J10_Vehicles, so hidden shows whether
    /// the water collider was last hidden or shown.
    /// </summary>
    public class Water : MonoBehaviour
    {
        public bool hidden;
        void HideCityWaterSroundCollider() => hidden = true;
        void ShowCityWaterSroundCollider() => hidden = false;
    }

    [Fact]
    public void J8_TimerStarsAndTimeOut()
    {
        D.nowlevel = 2;
        Load("Cover");
        Run("Cover.OnPlayerScene1", "wait 1");
        Assert.Equal("Level/Level2(Clone)", Find<GoodTriger>().name);
        Assert.InRange(G.time, 138.9f, 139.1f);
        Assert.Equal("01:50", U.bestTime.text);
        Run("wait 31");
        Assert.True(On("BestStar1"));
        Assert.False(On("BestStar2"));
        Assert.Equal("01:20", U.bestTime.text);
        var log = Log("wait 112");
        Assert.Equal("Time Out!", U.infoText2.text);
        Assert.True(U.fail.activeSelf && On("Fail"));
        // Splitting gives one more piece than there are matches, so a length of 2 means the
        // time-out sound was logged exactly once.
        Assert.Equal(2, log.Split("sound TimeOut").Length);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void J8_WinInLastSecondsStopsTimer()
    {
        // J11_Hud reads 01:59 after one second, so 1 + 118 seconds leaves about 1 second, and the
        // timer must still read 1 after 4.5 more seconds.
        Play("wait 118", "post MissionComplete", "wait 4.5");
        Assert.InRange(G.time, 0.9f, 1.1f);
        Assert.True(U.win.activeSelf);
        Assert.False(G.isFail || U.fail.activeSelf);
    }

    [Fact]
    public void J8_CrashAndLostGoodsFail()
    {
        // Zero goods for half a second must not fail the game, but zero held for 3.5 seconds does.
        Play("GoodTriger.SetGoods 0", "wait 0.5", "GoodTriger.SetGoods 1", "wait 2");
        Assert.Equal("1/3", U.goodText.text);
        Assert.False(G.isFail || U.fail.activeSelf);
        Run("GoodTriger.SetGoods 0", "wait 3.5");
        Assert.Equal("All the goods lost!", U.infoText2.text);
        Assert.True(U.fail.activeSelf);
        // After OutSide, the crash failure is absent at 2 seconds and present by 6.
        Play("post OutSide", "wait 2");
        Assert.False(U.fail.activeSelf);
        Run("wait 4");
        Assert.Equal("Your vehicle crashed!", U.infoText2.text);
        Assert.True(U.fail.activeSelf);
    }

    [Fact]
    public void J8_WinPaysStarsSavesAndUnlocks()
    {
        L(1).nowStars = 1;
        Play("wait 40", "post MissionComplete", "wait 2.1");
        // The time bonus is twice the remaining time, truncated, so 78.4 seconds gives 156 and a
        // total of 206.
        int tb = (int)(G.time * 2);
        Assert.True(U.win.activeSelf && On("Star2"));
        Assert.False(On("Star3") || On("winOver") || On("winOverButton"));
        Assert.Equal("50", U.starBonue.text);
        Assert.Equal("" + tb, U.timeBonus.text);
        Assert.Equal("" + (50 + tb), U.totalBonus.text);
        Assert.Equal("x1    x50", U.starInfo.text);
        Run("wait 2");
        Assert.True(On("winOver") && On("winOverButton"));
        GDEDataManager.Init(AppContext.BaseDirectory + "gde_data.json");
        Assert.Equal(2, L(1).nowStars);
        Assert.True(L(2).isunlcok);
        Assert.False(L(3).isunlcok);
        // Money grows by the total bonus, so this expects a balance of 1000 before the win.
        Assert.Equal(1050 + tb, D.money);
    }

    [Fact]
    public void J8_MissionsCountDownAndFreeMode()
    {
        // The final point appears only on the second BusPeopleGoInOver.
        Play("post BusPeopleGoInOver");
        Assert.False(G.finalPoint.activeSelf);
        Run("post BusPeopleGoInOver");
        Assert.True(G.finalPoint.activeSelf);
        GameConfiguration.ChangeGameMode(GameMode.Treasure_hunt);
        Play("wait 2");
        Assert.Equal("Level/LevelMode(Clone)", Find<GoodTriger>().name);
        Assert.InRange(G.time, 3.9f, 4.1f);
        Assert.True(On("FreeModeTip"));
        Assert.False(On("MissionArrow"));
        Run("wait 4.1");
        Assert.False(On("FreeModeTip"));
    }

    [Fact]
    public void J9_PauseResumeAndMenus()
    {
        Play("CarParkGameRule.ShowPause", "wait 2");
        // t is taken while the game is paused, and one second after resuming the timer must have
        // dropped by more than 0.9.
        float t = G.time;
        Assert.True(U.pause.activeSelf && On("Pause"));
        Assert.Equal(0, Time.timeScale);
        Run("CarParkGameRule.HidePause", "wait 1");
        Assert.False(U.pause.activeSelf);
        Assert.True(G.time < t - 0.9f);
        // ShowPause is ignored once ParkComplete has been posted.
        Run("post ParkComplete", "CarParkGameRule.ShowPause");
        Assert.False(G.isPause);
        // Each menu action from the win screen must load its scene and put the time scale back to
        // 1.
        foreach (var (m, s) in new[] { ("OnMenu", "Cover"), ("OnLevelSelect", "Garage"), ("OnReset", "ingame"), ("OnBackGarage", "Garage") })
        {
            Play("post MissionComplete", "wait 3", "CarParkGameRule." + m, "wait 0.1");
            Assert.Equal(s, Application.loadedLevelName);
            Assert.Equal(1, Time.timeScale);
        }
    }

    [Fact]
    public void J9_NextLevel()
    {
        // From level 1 the next level is 2 in the garage, while levels 4 and 6 keep their number
        // and lead to the scene select and the cover.
        foreach (var (n, s, next) in new[] { (1, "Garage", 2), (4, "SceneSelect", 4), (6, "Cover", 6) })
        {
            D.nowlevel = n;
            Play("post MissionComplete", "wait 3", "CarParkGameRule.OnNextLevel", "wait 0.1");
            Assert.Equal(s, Application.loadedLevelName);
            Assert.Equal(next, D.nowlevel);
            Assert.Equal(1, Time.timeScale);
        }
    }

    [Fact]
    public void J10_Vehicles()
    {
        GameConfiguration.ChangeGameMode(GameMode.Treasure_hunt);
        Play();
        var w = new GameObject("W").AddComponent<Water>();
        NotificationCenter.DefaultCenter.AddObserver(w, "HideCityWaterSroundCollider");
        NotificationCenter.DefaultCenter.AddObserver(w, "ShowCityWaterSroundCollider");
        var g = G; var car = g.currentVehicleType; var truck = g.craneTruckVehicleType; var cam = g.followCamera;
        // On the truck only its crane is controllable, the camera follows the crane while traffic
        // tracks the truck, and the water collider is hidden.
        Run("CarParkUICtrl.switchCar false", "CarParkUICtrl.OnChangeVehical");
        Assert.Same(truck, g.currentVehicleType);
        Assert.False(car.canControl || truck.canControl);
        Assert.True(truck.targetCrane.canControl && w.hidden);
        Assert.Same(truck.targetCrane.transform, cam.target);
        Assert.Same(truck.transform, g.frafficCtrlCenter.playerTarget);
        Assert.Equal("CraneCamera0", cam.cameraName);
        Assert.False(g.followCameraCull.enabled);
        Run("CarParkGameRule.CameraNextChange");
        Assert.Equal("CraneCamera1", cam.cameraName);
        // ChangeFreeModeVehicle false hands control from the crane back to the truck and undoes
        // the crane's camera, culling and water changes.
        Run("CarParkGameRule.ChangeFreeModeVehicle false");
        Assert.True(truck.canControl && !truck.targetCrane.canControl && !w.hidden);
        Assert.Equal("Camera0", cam.cameraName);
        Assert.True(g.followCameraCull.enabled);
        Run("CarParkUICtrl.switchCar true", "CarParkUICtrl.OnChangeVehical");
        Assert.Same(car, g.currentVehicleType);
        Assert.True(car.canControl && !truck.canControl);
        Assert.Same(car.transform, cam.target);
        Run("post ParkComplete", "CarParkGameRule.CameraNextChange");
        Assert.Equal("Camera2", cam.cameraName);
        Run("CarParkGameRule.ChangeFreeModeVehicle true");
        Assert.True(car.canControl);
    }

    [Fact]
    public void J11_Hud()
    {
        Load("Cover");
        // Cover settings carry into the HUD, so control choice 3 shows ctrls[2] and the sound
        // toggle stays off.
        Run("Cover.OnSetting", "CtrlChoose.Choose3", "Cover.OnSound false", "Cover.OnPlayerScene1", "wait 1", "GoodTriger.SetGoods 2");
        Assert.True(U.ctrls[2].activeSelf);
        Assert.False(U.ctrls[0].activeSelf || U.switchCar.gameObject.activeSelf);
        Assert.Equal("01:59", U.gameTimeText.text);
        Assert.Equal("2/3", U.goodText.text);
        Assert.False(U.pauseSetting.sound.isOn);
        Run("CarParkGameRule.ShowPause", "SoundSetting.music false", "SoundSetting.sound true", "CarParkGameRule.HidePause");
        Assert.Equal(0, PersistentAudioSettings.MusicVolume);
        Assert.Equal(1, PersistentAudioSettings.MixerVolume);
    }

    [Fact]
    public void J17_CityScene()
    {
        Play();
        var city = Find<SceneItem>();
        Assert.Equal("scene1", city.sceneName);
        Assert.True(city.directLight.gameObject.activeSelf);
        city.StoreCarPosition(new Vector3(1, 2, 3), new Vector3(0, 90, 0));
        city.nowMissionIndex = 2;
        Run("CarParkGameRule.OnBackGarage", "wait 1");
        Assert.Same(city, Find<SceneItem>());
        // Scene2 gets one SceneItem with fresh values, and renaming it to scene1 brings back the
        // earlier ones, so values are kept per scene name.
        D.nowScene = "scene2";
        D.nowlevel = 5;
        Play();
        Assert.Equal("Scene2Level/Level5(Clone)", Find<GoodTriger>().name);
        var c2 = Assert.Single(UnityEngine.Object.FindObjectsOfType<SceneItem>());
        Assert.Equal("scene2", c2.sceneName);
        Assert.Equal(Vector3.zero, c2.oldCarPosition());
        Assert.Equal(0, c2.nowMissionIndex);
        c2.sceneName = "scene1";
        Assert.Equal(new Vector3(1, 2, 3), c2.oldCarPosition());
        Assert.Equal(new Vector3(0, 90, 0), c2.oldCarAngle());
        Assert.Equal(2, c2.nowMissionIndex);
    }

    [Fact]
    public void J18_TimeFreezer()
    {
        Load("Cover");
        var go = new GameObject("F");
        // Starting inactive puts the keyword in place before the freezer is enabled, and cOV still
        // matches Cover despite the case.
        go.SetActive(false);
        var f = go.AddComponent<TimeFreezer>();
        f.freezeTimeSceneKeywords.Add("cOV");
        go.SetActive(true);
        Assert.Equal(0, Time.timeScale);
        // A scale set while frozen takes effect only when the freezer is disabled.
        TimeManager.scale = 0.5f;
        Assert.Equal(0, Time.timeScale);
        go.SetActive(false);
        Assert.Equal(0.5f, Time.timeScale);
        f.freezeTimeSceneKeywords[0] = "ingame";
        go.SetActive(true);
        Assert.Equal(0.5f, Time.timeScale);
    }
}
