/*
 * Menu tests load the cover, help, garage and unlock screens, send button commands through Run and
 * check the scene Go ends in. They also check persisted audio settings, unlock state, control
 * choice, coins and star counts. Stars opens the scene-one unlock window so its star display can
 * be read, and the last test checks the notification center that delivers named messages to
 * observers.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    static string Go(string c) { Run(c, "wait 0.1"); return Application.loadedLevelName; }

    [Fact]
    public void J1_Cover()
    {
        Load("Cover");
        Run("Cover.sound false");
        Assert.Equal(0, PersistentAudioSettings.MixerVolume);
        Run("Cover.OnSetting");
        Assert.NotNull(Find<CtrlChoose>());
        Run("Cover.OnCloseSetting");
        Assert.Null(Find<CtrlChoose>());
        Run("Cover.OnSetting");
        Assert.NotNull(Find<CtrlChoose>());
        Assert.Equal("Help", Go("Cover.OnHelp"));
        // Reloading the cover must show the sound turned off earlier and the music still on.
        Load("Cover");
        Assert.False(Find<Cover>().sound.isOn);
        Assert.True(Find<Cover>().music.isOn);
        // The first OnPlayerScene1 goes straight to ingame, and the next one from a fresh cover
        // goes to the garage.
        Assert.Equal("ingame", Go("Cover.OnPlayerScene1"));
        Load("Cover");
        Assert.Equal("Garage", Go("Cover.OnPlayerScene1"));
    }

    [Fact]
    public void J1_CoverLockedModes()
    {
        Load("Cover");
        var c = Find<Cover>();
        Run("Cover.OnScene1FreeTreasue");
        Assert.True(c.UnlockScene1FreeWindow.activeSelf);
        var log = new StringWriter();
        var o = Console.Out;
        Console.SetOut(log);
        // Without payment, the purchase is logged as unpaid and free mode stays locked.
        Run("Cover.OnRealMoneyBuy", "Cover.OnScene1FreeTreasue");
        Console.SetOut(o);
        Assert.Contains("bill unlock_free_mode: unpaid", log.ToString());
        Assert.False(GameConfiguration.GetScene1FreeUnlockState());
        Assert.False(c.UnlockScene1FreeWindow.activeSelf);
        Run("Cover.OnScene2LevelTreasue", "Cover.OnScene2FreeTreasue");
        Assert.True(c.UnlockScene2FreeWindow.activeSelf);
        Assert.False(c.UnlockScene2LevelWindow.activeSelf);
        // Once pays is set, the real-money unlock succeeds, swaps the lock images and closes its
        // window.
        SDKManager.Instance().pays = true;
        c.UnlockScene2FreeWindow.GetComponent<UnlockItem>().OnRealMoneyUnlock();
        Assert.True(GameConfiguration.GetScene2FreeUnlockState());
        Assert.True(c.unlockScene2Freeimage.activeSelf);
        Assert.False(c.lockScene2Freeimage.activeSelf);
        Assert.False(c.UnlockScene2FreeWindow.activeSelf);
        Assert.Equal("Garage", Go("Cover.OnScene2FreeTreasue"));
        Assert.True(ModeInfo.GetSington().IsInFreeMode());
        Assert.Equal("scene2", Main.Sington().GetUserData().nowScene);
    }

    [Fact]
    public void J1_FreeModeByStars()
    {
        // Levels 1 to 4 hold 11 stars after level 4 drops to 2, one short of the 12 needed, and
        // raising level 4 to 3 reaches 12 and opens free mode.
        for (int i = 1; i < 5; i++) Main.Sington().GetNowLevelData(i).nowStars = 3;
        Main.Sington().GetNowLevelData(4).nowStars = 2;
        Load("Cover");
        Run("Cover.OnScene1FreeTreasue");
        Assert.True(Find<Cover>().UnlockScene1FreeWindow.activeSelf);
        Assert.Null(GameObject.Find("FreeUnlocked"));
        Main.Sington().GetNowLevelData(4).nowStars = 3;
        Assert.Equal("Garage", Go("Cover.OnScene1FreeTreasue"));
        Assert.Equal(GameMode.Treasure_hunt, GameConfiguration.GetGameMode());
        Assert.Equal("ingame", Go("Garage.Play"));
        Assert.NotNull(GameObject.Find("Level/LevelMode(Clone)"));
    }

    [Fact]
    public void J2_Help()
    {
        Load("Help");
        Assert.Equal("Cover", Go("HelpCtrl.OnBack"));
        Load("Help");
        Assert.Equal("Garage", Go("HelpCtrl.OnPlay"));
    }

    [Fact]
    public void J12_CtrlChoose()
    {
        Load("Cover");
        Run("Cover.OnSetting");
        var a = Find<CtrlChoose>();
        var g = new GameObject("b");
        g.SetActive(false);
        // b is filled while inactive so its fields are set before it is enabled, and the step then
        // lets it start before the choices are made.
        var b = Scenes.Fill(g.AddComponent<CtrlChoose>());
        g.SetActive(true);
        Engine.Step();
        // Choose3 saves 2 to the prefs, and a choice on either chooser updates the marks of both.
        Run("CtrlChoose.Choose3");
        Assert.Equal(2, PlayerPrefs.GetInt("vehicleCtrlType"));
        b.Choose2();
        foreach (var x in new[] { a, b })
            Assert.Equal(new[] { false, true, false }, x.yess.Select(y => y.activeSelf));
    }

    [Fact]
    public void J15_Coins()
    {
        Load("Garage");
        Main.Sington().GetUserData().money = 1234;
        Run("wait 0.5");
        Assert.Equal("1234", Find<Coins>().text.text);
        Assert.Equal("Shop", Go("Coins.OnShop"));
    }

    /// <summary>
    /// The step after opening the window lets UnlockStarShow run before its texts are read.
    /// </summary>
    static UnlockStarShow Stars()
    {
        Load("Cover");
        Find<Cover>().UnlockScene1FreeWindow.SetActive(true);
        Engine.Step();
        return Find<UnlockStarShow>();
    }

    [Fact]
    public void J27_UnlockStarShow()
    {
        Main.Sington().GetNowLevelData(1).nowStars = 3;
        var s = Stars();
        // Three of twelve stars show in red, and after the unlock the count turns white.
        Assert.Equal("3", s.nowNum.text);
        Assert.Equal("/12", s.needNum.text);
        Assert.Equal(Color.red, s.nowNum.color);
        Assert.Contains("until you get 12 stars", s.ShowHintInfo.text);
        GameConfiguration.SetScene1FreeUnlockMode();
        s = Stars();
        Assert.StartsWith("Free Mode has been unlocked", s.ShowHintInfo.text);
        Assert.Equal(Color.white, s.nowNum.color);
    }

    [Fact]
    public void UnlockStarShowCountsPastNeed()
    {
        // Five levels at 3 stars give 15, which is shown uncapped above the 12 needed.
        for (int i = 1; i < 6; i++) Main.Sington().GetNowLevelData(i).nowStars = 3;
        var s = Stars();
        Assert.Equal("15", s.nowNum.text);
        Assert.StartsWith("Free Mode has been unlocked", s.ShowHintInfo.text);
    }

    class Obs : MonoBehaviour
    {
        public NotificationCenter.Notification got;
        public int bare;
        void A(NotificationCenter.Notification n) { got = n; }
        void B() { bare++; }
    }

    [Fact]
    public void NotificationCenterDelivers()
    {
        var o = new GameObject("o").AddComponent<Obs>();
        var n = NotificationCenter.DefaultCenter;
        // B is registered twice yet runs once per post, and a null sender still reaches it.
        n.AddObserver(o, "A"); n.AddObserver(o, "B"); n.AddObserver(o, "B");
        var h = new Hashtable();
        n.PostNotification(o, "A", h);
        n.PostNotification(null, "B");
        Assert.Same(h, o.got.data);
        Assert.Same(o, o.got.sender);
        Assert.Equal("A", o.got.name);
        Assert.Equal(1, o.bare);
        UnityEngine.Object.Destroy(o.gameObject);
        // The step lets the destruction take effect, after which posting B no longer reaches the
        // observer.
        Engine.Step();
        n.PostNotification(null, "B");
        Assert.Equal(1, o.bare);
    }
}
