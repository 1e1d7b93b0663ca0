/*
 * Component tests build game objects directly, advance the engine with Step and Run, and check
 * audio, fuel use, boarding, the minimap, the dancer, door colour, ad rewards and unlocking.
 * RideLog records ride notifications as text, Near compares floats and colours within a tolerance,
 * and Pedal builds a held throttle button with fuel checking.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using CPI = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager;

public class RideLog : MonoBehaviour
{
    public string log = "";
    public VehicleController car;
    /// <summary>
    /// Each entry appends the car's isCanUse and, for rides, whether the notification data carries
    /// the GoUpTriger.
    /// </summary>
    void RideCar(NotificationCenter.Notification n) { log += "Ride" + car.isCanUse + (n.data["RideCar"] is GoUpTriger); }
    void UnRideCar(NotificationCenter.Notification n) { log += "UnRide" + car.isCanUse; }
}

public class WorldTests : GameTest
{
    static T Go<T>(string n = "o") where T : Component => new GameObject(n).AddComponent<T>();
    static void Near(float e, float a, float d = 0.02f) => Assert.InRange(a, e - d, e + d);
    /// <summary>
    /// Colours get a wider 0.07 tolerance per channel, and alpha is not checked.
    /// </summary>
    static void Near(Color e, Color a) { Near(e.r, a.r, 0.07f); Near(e.g, a.g, 0.07f); Near(e.b, a.b, 0.07f); }

    [Fact]
    public void J19_AudioCtrl()
    {
        var car = Go<VehicleController>();
        car.rigibody = car.gameObject.AddComponent<Rigidbody>();
        car.rigibody.velocity = new Vector3(0, 0, 3);
        car.gameObject.AddComponent<AudioCtrl>();
        CPI.RegisterVirtualAxis("Vertical");
        CPI.SetAxis("Vertical", 1);
        Engine.Run(2);
        var s = car.GetComponents<AudioSource>();
        AudioSource moto = s[0], run = s[1];
        // At speed 3 along z with full throttle, the run sound sits at pitch 0.3 and both sounds
        // at volume 0.5.
        Near(0.3f, run.pitch); Near(0.5f, run.volume); Near(0.5f, moto.volume);
        // A time scale of 0 silences both sounds within one step.
        TimeManager.scale = 0;
        Engine.Step();
        Near(0, moto.volume); Near(0, run.volume);
        TimeManager.scale = 1;
        CPI.SetAxis("Vertical", 0);
        Engine.Run(1);
        Near(0, run.pitch); Near(0, run.volume); Near(1, moto.volume);
        CPI.UnRegisterVirtualAxis("Vertical");
    }

    static AxisTouchButton Pedal()
    {
        var go = new GameObject("pedal");
        // Starting inactive lets the axis name and flag be set before the components are enabled,
        // and OnPointerDown then holds the pedal down.
        go.SetActive(false);
        var b = go.AddComponent<AxisTouchButton>();
        b.axisName = "Vertical";
        go.AddComponent<OilUseCheck>().isAxisTouchButton = true;
        go.SetActive(true);
        Engine.Step();
        b.OnPointerDown();
        return b;
    }

    [Fact]
    public void J20_OilUseCheck()
    {
        var user = Main.Sington().GetUserData();
        int Canvases() => Object.FindObjectsOfType<Text>().Count(t => t.name.StartsWith("OilAddCanvas"));
        var b = Pedal();
        // Outside free mode, a held pedal uses no oil.
        Engine.Run(1);
        Near(100, user.gameOil);
        b.gameObject.SetActive(false);
        GameConfiguration.ChangeGameMode(GameMode.Treasure_hunt);
        user.gameOil = 1;
        b = Pedal();
        // In Treasure_hunt, oil drains at 1 per second, so 1 becomes 0.5 after 0.5 s and stops at
        // 0, where the axis is renamed nooil and one refill canvas appears.
        Engine.Run(0.5f);
        Near(0.5f, user.gameOil);
        Assert.Equal("Vertical", b.axisName);
        Engine.Run(1);
        Near(0, user.gameOil);
        Assert.Equal("nooil", b.axisName);
        Assert.Equal(1, Canvases());
        user.gameOil = 50;
        // Refilling restores the axis without adding a second canvas, and releasing the pedal
        // stops the drain.
        Engine.Step();
        Assert.Equal("Vertical", b.axisName);
        Assert.Equal(1, Canvases());
        b.OnPointerUp();
        Engine.Run(1);
        Near(50, user.gameOil);
    }

    [Fact]
    public void J21_GoUpTriger()
    {
        var car = Go<VehicleController>();
        var t = Go<GoUpTriger>();
        t.car = car.gameObject;
        var log = Go<RideLog>();
        log.car = car;
        NotificationCenter.DefaultCenter.AddObserver(log, "RideCar");
        NotificationCenter.DefaultCenter.AddObserver(log, "UnRideCar");
        Input.Press(KeyCode.V);
        // After V the car is not yet usable at 0.5 s, by 1.1 s the ride is logged with the car
        // usable, and C logs the unride with it unusable.
        Engine.Run(0.5f);
        Assert.False(car.isCanUse);
        Engine.Run(0.6f);
        Assert.Equal("RideTrueTrue", log.log);
        Input.Press(KeyCode.C);
        Engine.Run(1.1f);
        Assert.Equal("RideTrueTrueUnRideFalse", log.log);
        t.SendMessage("OnTriggerEnter", new Collider());
        Assert.True(t.havePeople);
        t.SendMessage("OnTriggerExit", new Collider());
        Assert.False(t.havePeople);
    }

    [Fact]
    public void J22_MiniMapPoint()
    {
        var map = Go<MiniMap>();
        var p = Go<MiniMapPoint>();
        Engine.Step();
        // Points register with the map after a step and leave as soon as they are disabled.
        Assert.Equal(new[] { p }, map.points);
        p.gameObject.SetActive(false);
        Assert.Empty(map.points);
        p.gameObject.SetActive(true);
        Engine.Step();
        Assert.Equal(new[] { p }, map.points);
    }

    [Fact]
    public void J23_DancePeople()
    {
        var d = Go<Animator>("dancer");
        var p = d.gameObject.AddComponent<DancePeople>();
        Engine.Step();
        Assert.True(d.GetCurrentAnimatorStateInfo(0).IsName("dance"));
        var pts = new[] { 1, 3, 5 }.Select(z => new GameObject("p" + z).transform).ToArray();
        for (int i = 0; i < 3; i++) pts[i].position = new Vector3(0, 0, 1 + 2 * i);
        d.transform.position = new Vector3(-1, 0, 0);
        // Walking snaps the dancer to the first point and switches it from dancing to walking. By
        // 2.5 s it is at index 2, walking uphill above the ground, and 2 s later it deactivates.
        p.WalkToTarget(pts);
        Assert.Equal(new Vector3(0, 0, 1), d.transform.position);
        Assert.True(d.GetCurrentAnimatorStateInfo(0).IsName("IdleWalk"));
        Engine.Run(2.5f);
        Assert.Equal(2, p.nowPoint);
        Assert.True(d.GetCurrentAnimatorStateInfo(0).IsName("UphillWalk"));
        Assert.True(d.transform.position.y > 0);
        Engine.Run(2);
        Assert.False(d.gameObject.activeSelf);
        Assert.False(p.walkToTarget);
    }

    [Fact]
    public void J24_ColorDoor()
    {
        var r = Go<Renderer>();
        r.gameObject.AddComponent<ColorDoor>();
        var at = new[] { 9, 9, 8, 10 };
        var cs = new[] { Color.red, Color.green, Color.yellow, Color.red };
        for (int i = 0; i < 4; i++)
        {
            // Waits of 9, 9, 8 and 10 thirtieths of a second reach 0.3, 0.6, about 0.87 and 1.2 s,
            // where the colour is red, green, yellow and red at half strength.
            Engine.Run(at[i] / 30f);
            Near(cs[i] * 0.5f, r.material.color);
        }
    }

    static Button Btn(Component c) => Go<Button>(c.name + "b");

    [Fact]
    public void J25_WatchAdRewards()
    {
        var go = new GameObject("ad");
        go.SetActive(false);
        var w = go.AddComponent<WatchAdGetReward>();
        var n = go.AddComponent<WatchADsGetRewardNoWait>();
        Button watch = w.watchAdButton = Btn(w), wait = w.waitAdButton = Btn(w), no = w.noAdButton = Btn(w);
        n.watchAdButton = Btn(n); n.noAdButton = Btn(n);
        int paid = 0;
        // The plain reward pays 1 and the no-wait one pays 10, so each round adds 11.
        w.OnReward.AddListener(() => paid++);
        n.OnReward.AddListener(() => paid += 10);
        go.SetActive(true);
        Engine.Step();
        Assert.True(watch.gameObject.activeSelf && n.watchAdButton.gameObject.activeSelf);
        Assert.False(wait.gameObject.activeSelf || no.gameObject.activeSelf || n.noAdButton.gameObject.activeSelf);
        Assert.True(watch.GetComponent<WatchAdGetRewardButtonEffect>().IsAnimate);
        Assert.False(no.GetComponent<WatchAdGetRewardButtonEffect>().IsAnimate);
        watch.onClick.Invoke();
        n.watchAdButton.onClick.Invoke();
        Assert.Equal(11, paid);
        Assert.False(n.watchAdButton.gameObject.activeSelf);
        // A completion 0.4 s after the click pays nothing but shows the no-wait button again,
        // while one after 0.6 s pays again.
        Engine.Run(0.4f);
        w.OnRewardAdCompleted(); n.OnRewardAdCompleted();
        Assert.Equal(11, paid);
        Assert.True(n.watchAdButton.gameObject.activeSelf);
        Engine.Run(0.2f);
        w.OnRewardAdCompleted(); n.OnRewardAdCompleted();
        Assert.Equal(22, paid);
        no.onClick.Invoke();
        Assert.StartsWith("No ads available", Find<InfoWindowsCtrl>().info.text);
    }

    [Fact]
    public void J26_UnlockItem()
    {
        Load("Cover");
        var w = Find<Cover>().UnlockScene1FreeWindow;
        // Without pays set, the real-money unlock leaves the window open and scene one locked.
        Run("Cover.OnScene1FreeTreasue", "UnlockItem.OnRealMoneyUnlock");
        Assert.True(w.activeSelf);
        Assert.False(GameConfiguration.GetScene1FreeUnlockState());
    }
}
