/*
 * Drives the garage scene through scripted commands, direct calls on its views and simulated time,
 * one player journey per test, and checks the saved records, texts and running tweens that result.
 * Run returns what the commands printed, so a refused command shows as output starting with
 * "refused". Real-money purchases succeed only while SDKManager's pays flag is on, which GameTest
 * turns off. Scroller Drag moves by a relative number of cells, as the index traces in J3 and J6
 * show.
 */
using System.Linq;
using eeGames.Widget;
using GameDataEditor;
using UnityEngine;
using Xunit;

public class GarageTests : GameTest
{
    static GDEUserDataData U => Main.Sington().GetUserData();
    /// <summary>
    /// v keeps whatever TryGetCustom leaves when the key is missing.
    /// </summary>
    static T D<T>(string k) where T : IGDEData, new() { T v; GDEDataManager.DataDictionary.TryGetCustom(k, out v); return v; }
    static Garage G => Find<Garage>();
    /// <summary>
    /// Indexes the stack at its size minus one, so with no panel open this throws rather than
    /// returning null.
    /// </summary>
    static Widget Top => WidgetManager.Instance.GetTopWidget();
    /// <summary>
    /// True when any UITween found carries the name; used to tell whether a lock, button or circle
    /// effect is on.
    /// </summary>
    static bool On(string tween) => UnityEngine.Object.FindObjectsOfType<UITween>().Any(t => t.tweenName == tween);
    static string Info => Find<InfoWindowsCtrl>()?.info.text;

    [Fact]
    public void J3_Browse()
    {
        U.nowCar = "Car3";
        D<GDECarData>("Car3").nowLevel = 2;
        Load("Garage");
        var g = G;
        Assert.Same(g.cars_Loader, g.cars);
        // Switching the toggle off moves from the loader list to the car list, where Car3 is index
        // 2.
        Run("Garage.changeCarToggle false");
        Assert.Equal(2, g.nowCar);
        Assert.Equal(0.58f, g.speedLevel.value, 3);
        Assert.Equal(41 / 60f, g.handlLevel.value, 3);
        Assert.Equal(0.76f, g.speedMaxLevel.value, 3);
        // Fill is one fifth per level: level 2 gives 0.4 here, level 1 gives 0.2 in J5.
        Assert.Equal(0.4f, g.levelFill.fillAmount, 3);
        Assert.Equal("3000", g.carNeedMoney.text);
        Assert.Equal("$watchad", g.CarNeedRealMoneyText.text);
        // A locked ad-unlock car shows the lock tween and ad button and hides the cash button.
        Assert.True(On("CarLock") && g.watchAdUnlockCar.activeSelf && !g.cashBuyCarButton.gameObject.activeSelf);
        // From index 2, -2 lands on index 0, which is unlocked, so neither lock tween runs.
        g.buyCarScroller.Drag(-2);
        Assert.Equal(0, g.nowCar);
        Assert.False(On("CarLock") || On("CarLock_Play"));
        Assert.Equal("$0.99", g.CarNeedRealMoneyText.text);
        Assert.Equal(new[] { 0 }, Enumerable.Range(0, 7).Where(i => g.carShows_Car[i].activeSelf));
        ((BuyCarItemView)g.buyCarScroller.activeCellViews[4]).OnClick();
        // The cell click is not applied at once; only after 0.3 seconds is car 2 shown.
        Engine.Run(0.3f);
        Assert.Equal(2, g.nowCar);
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 7).Where(i => g.carShows_Car[i].activeSelf));
        Run("Garage.changeCarToggle true");
        Assert.Same(g.cars_Loader, g.cars);
        Assert.Equal(0, g.nowCar);
        Assert.Equal("$0.99", g.CarNeedRealMoneyText.text);
        Assert.Equal(0.32f, g.speedLevel.value, 3);
        Assert.False(On("LargeCircle"));
        Assert.True(On("CarLock_Play"));
        g.buyCarScroller.Drag(1);
        Assert.Equal("2000", g.carNeedMoney.text);
        // Returning to cars restores index 2, while the loader index 1 chosen by the drag stays in
        // nowCar_Loader.
        Run("Garage.changeCarToggle false");
        Assert.Equal(2, g.nowCar);
        Assert.Equal(1, g.nowCar_Loader);
        Assert.True(On("LargeCircle"));
    }

    [Fact]
    public void J3_AwakeWithCarsShown()
    {
        // Gets the private static Garage builder by reflection so the replacement scene can run it
        // first.
        var build = (System.Action)typeof(Example.Scenes).GetMethod("Garage", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).CreateDelegate(typeof(System.Action));
        UnityEngine.SceneManagement.SceneManager.Register("Garage", () =>
        {
            build();
            var toggle = Find<Garage>().changeCarToggle;
            var listeners = toggle.onValueChanged;
            // The toggle is turned off with a blank event in place, so no listener hears it, then
            // the real listeners return; the garage thus wakes already on the car list.
            toggle.onValueChanged = new UnityEngine.UI.Toggle.ToggleEvent();
            toggle.isOn = false;
            toggle.onValueChanged = listeners;
        });
        U.nowLoader = "Loader3";
        U.nowCar = "Car2";
        Load("Garage");
        Assert.Same(G.cars_Car, G.cars);
        // Car2 is index 1 of the car list; switching to loaders then gives index 2 for Loader3.
        Assert.Equal(1, G.nowCar);
        Run("Garage.changeCarToggle true");
        Assert.Equal(2, G.nowCar);
    }

    [Fact]
    public void J4_PaintAndWheel()
    {
        Load("Garage");
        Run("Garage.changeCarToggle false");
        var g = G; var car = g.GetNowCar(); var bus = g.party_Car[0].surface;
        // Dragging the paint list by one previews Paint2 in temppaint and the surface text, while
        // nowpaint stays Paint1 until bought.
        Run("Garage.PaintClick", "Garage.PaintDragEnd 1");
        Assert.Equal("Paint2", car.temppaint.Key);
        Assert.Equal("Paint1", car.nowpaint.Key);
        Assert.Equal("paint Paint2, wheel Wheel1", bus.text);
        Assert.Equal(Color.red, bus.color);
        Assert.Equal("400", Find<WatchAdToUnlockItem>().priceText.text);
        // Money equal to the 400 price is enough, leaving exactly 0; the unlock item disappears
        // only after a frame.
        U.money = 400;
        Run("WatchAdToUnlockItem.OnBuy");
        Assert.Equal(0, U.money);
        Assert.Equal("Paint2", car.nowpaint.Key);
        Assert.True(D<GDEItemData>("Paint2").isunlcok);
        Engine.Step();
        Assert.Null(Find<WatchAdToUnlockItem>());
        Run("Garage.WheelClick", "Garage.WheelDragEnd 1");
        Assert.Equal("paint Paint2, wheel Wheel2", bus.text);
        // With 0 money Wheel2 stays locked and the cash message shows; answering yes puts the shop
        // on top of the stack.
        Run("WatchAdToUnlockItem.OnBuy");
        Assert.Equal("Not enough cash!\nDo you wanna buy some?", Info);
        Assert.False(D<GDEItemData>("Wheel2").isunlcok);
        Run("InfoWindowsCtrl.OnYes");
        Assert.Equal(WidgetName.ShopPanle, Top.Id);
        Assert.True(Top.gameObject.activeSelf);
        Engine.Step();
        // Watching the ad unlocks and fits Wheel2 without touching money.
        Run("Garage.WheelDragEnd 1", "WatchAdToUnlockItem.OnWatchAd");
        Assert.Equal(0, U.money);
        Assert.Equal("Wheel2", car.nowwheel.Key);
        Assert.True(D<GDEItemData>("Wheel2").isunlcok);
        Run("Garage.PaintClick");
        ((CarItemsView)g.paintScroller.activeCellViews[1]).OnClick();
        Assert.Equal("paint Paint1, wheel Wheel2", bus.text);
        Assert.Equal("Paint1", car.nowpaint.Key);
    }

    [Fact]
    public void J5_Upgrade()
    {
        Load("Garage");
        Run("Garage.changeCarToggle false");
        var g = G; var car = g.GetNowCar();
        // 500 covers one 400 upgrade, leaving 100 at level 1; a second upgrade is refused.
        U.money = 500;
        Run("Garage.OnClickUpdate");
        Assert.Equal(100, U.money);
        Assert.Equal(1, car.nowLevel);
        Assert.Equal(0.2f, g.levelFill.fillAmount, 3);
        Run("Garage.OnClickUpdate");
        Assert.Equal("Not enough cash!\nDo you want to buy some?", Info);
        Assert.Equal(1, car.nowLevel);
        // OnFullUpdate adds a level without spending, since money is still 100 after.
        Run("Garage.OnFullUpdate");
        Assert.Equal(2, car.nowLevel);
        Assert.Equal(0.54f, g.speedLevel.value, 3);
        // With pays off nothing changes and the upgrade tween runs on; with pays on the level
        // jumps to 5 and the tween stops.
        Run("Garage.OnRealMoneyBuy");
        Assert.Equal(2, car.nowLevel);
        Assert.True(On("UpgradeButton"));
        Assert.Equal(100, U.money);
        SDKManager.Instance().pays = true;
        Run("Garage.OnRealMoneyBuy");
        Assert.Equal(5, car.nowLevel);
        Assert.False(On("UpgradeButton"));
    }

    [Fact]
    public void J6_BuyCar()
    {
        Load("Garage");
        Run("Garage.changeCarToggle false");
        var g = G; var s = g.buyCarScroller;
        // 2500 buys the index 1 car at 2000, leaving 500; BuyCar itself is refused.
        U.money = 2500;
        s.Drag(1);
        Assert.StartsWith("refused", Run("Garage.BuyCar"));
        Run("Garage.cashBuyCarButton");
        Assert.Equal(500, U.money);
        Assert.True(g.cars[1].isunlcok);
        Assert.False(On("CarLock"));
        // 1 then 2 lands on index 3, which 500 cannot buy and real money unlocks only once pays is
        // on, at level 0.
        s.Drag(2);
        Run("Garage.cashBuyCarButton");
        Assert.Equal("Not enough cash!\nDo you want to buy some?", Info);
        Run("Garage.realMoneyBuyCarButton");
        Assert.False(g.cars[3].isunlcok);
        Assert.True(On("CarLock"));
        SDKManager.Instance().pays = true;
        Run("Garage.OnRealMoneyBuy");
        SDKManager.Instance().pays = false;
        Assert.True(g.cars[3].isunlcok);
        Assert.Equal(0, g.cars[3].nowLevel);
        // Back one to index 2, an ad car: the unlock command is refused, while OnWatchVideo
        // unlocks it without spending.
        s.Drag(-1);
        Assert.True(g.watchAdUnlockCar.activeSelf);
        Assert.StartsWith("refused", Run("Garage.UnlockCarByWatchAd"));
        Assert.False(g.cars[2].isunlcok);
        Run("WatchAdGetReward.OnWatchVideo");
        Assert.True(g.cars[2].isunlcok);
        Assert.False(On("CarLock"));
        Assert.Equal(500, U.money);
        // From 2, +4 reaches index 6, a gift car: cash is refused and claiming only opens the
        // first-purchase panel.
        s.Drag(4);
        Assert.True(g.claimCarButton.gameObject.activeSelf);
        Assert.StartsWith("refused", Run("Garage.cashBuyCarButton"));
        Assert.False(g.cars[6].isunlcok);
        Run("Garage.claimCarButton");
        Assert.Equal(WidgetName.FirstPuechasePanel, Top.Id);
        Assert.True(Top.gameObject.activeSelf);
        Assert.False(g.cars[6].isunlcok);
    }

    [Fact]
    public void J7_Play()
    {
        D<GDECarData>("Car2").isunlcok = true;
        D<GDELevelData>("Level2").isunlcok = true;
        Load("Garage");
        Run("Garage.changeCarToggle false");
        var g = G; var car = D<GDECarData>("Car2");
        g.buyCarScroller.Drag(1);
        Run("wait 0.1", "Garage.PaintClick", "Garage.PaintDragEnd 1");
        var bus = g.party_Car[1].surface;
        Assert.Equal("paint Paint2, wheel Wheel1", bus.text);
        // Play drops the unbought paint preview at once, but nowCar becomes Car2 only after 0.2
        // seconds; the loader stays Loader1.
        Run("Garage.Play");
        Assert.Equal("Paint1", car.temppaint.Key);
        Assert.Equal("paint Paint1, wheel Wheel1", bus.text);
        Assert.Equal("Car1", U.nowCar);
        Engine.Run(0.2f);
        Assert.Equal("Car2", U.nowCar);
        Assert.Equal("Loader1", U.nowLoader);
        var p = LevelAndScenePanelControl.instance;
        Assert.True(p.panel.activeSelf);
        Assert.Equal("scene1\nLevel 1: 0 stars\nLevel 2: 0 stars\nLevel 3: locked\nLevel 4: locked", p.levels.text);
        // Neither level 3, locked, nor level 5, unlisted, leaves the garage; level 2 loads ingame
        // and becomes nowlevel.
        Run("LevelAndScenePanelControl.OnLevel 3", "LevelAndScenePanelControl.OnLevel 5", "wait 0.1");
        Assert.Equal("Garage", Application.loadedLevelName);
        Run("LevelAndScenePanelControl.OnLevel 2", "wait 0.1");
        Assert.Equal("ingame", Application.loadedLevelName);
        Assert.Equal(2, U.nowlevel);
        // In treasure-hunt mode Play goes straight to ingame at level 1.
        GameConfiguration.ChangeGameMode(GameMode.Treasure_hunt);
        Load("Garage");
        Run("Garage.Play", "wait 0.1");
        Assert.Equal("ingame", Application.loadedLevelName);
        Assert.Equal(1, U.nowlevel);
    }

    [Fact]
    public void J13_TopBar()
    {
        Load("Garage");
        var t = Find<TopBarW>();
        // One digit each for the daily, setting and first-purchase buttons, 1 where the button is
        // marked as chosen.
        string Marks() => "" + (t.dailyButton.choosed ? 1 : 0) + (t.settingButton.choosed ? 1 : 0) + (t.firstPuechaseButton.choosed ? 1 : 0);
        Assert.True(t.dailyButton.lightObj.activeSelf);
        Engine.Run(2.1f);
        Assert.Equal(WidgetName.DailyPanel, Top.Id);
        Assert.Equal("100", Marks());
        Run("TopBarW.OnSettingClick");
        Assert.Equal(WidgetName.SettingPanel, Top.Id);
        Assert.Equal("010", Marks());
        Assert.True(On("SettingButton"));
        // A second click closes the setting panel and clears every mark; first purchase toggles
        // the same way.
        Run("TopBarW.OnSettingClick");
        Assert.False(WidgetManager.Instance.GetWidget(WidgetName.SettingPanel).gameObject.activeSelf);
        Assert.Equal("000", Marks());
        Run("TopBarW.OnFirstPuechaseClick");
        Assert.Equal("001", Marks());
        Run("TopBarW.OnFirstPuechaseClick", "TopBarW.OnDailyClick");
        Assert.Equal(WidgetName.DailyPanel, Top.Id);
        Run("TopBarW.OnDailyClick");
        Assert.Equal(0, WidgetManager.Instance.nowStackSize);
        Run("TopBarW.OnCashClick");
        Assert.Equal(WidgetName.ShopPanle, Top.Id);
        Assert.Equal("000", Marks());
        Run("TopBarW.OnBack");
        Assert.False(WidgetManager.Instance.GetWidget(WidgetName.ShopPanle).gameObject.activeSelf);
        // After the daily ad the light is still on at 2.9 seconds and off by 3.1.
        Run("TopBarW.OnDailyClick", "DailyBonusControl.OnWatchAd", "wait 2.9");
        Assert.True(t.dailyButton.lightObj.activeSelf);
        Engine.Run(0.2f);
        Assert.False(t.dailyButton.lightObj.activeSelf);
        Run("DailyBonusControl.OnWatchAd");
        Assert.Equal(1100, U.money);
        // The tip panel is on top after 1.1 seconds, but PlayAnim starts only one second later.
        t.GetFirstPurchaseReward();
        Run("wait 1.1");
        var tip = (FirstPurchaseTipW)Top;
        Assert.Equal(WidgetName.FirstPuechaseTipPanel, tip.Id);
        Assert.False(tip.animator.GetCurrentAnimatorStateInfo(0).IsName("PlayAnim"));
        Engine.Run(1);
        Assert.True(tip.animator.GetCurrentAnimatorStateInfo(0).IsName("PlayAnim"));
    }

    [Fact]
    public void J14_FirstPurchase()
    {
        Load("Garage");
        Assert.True(FirstPurchaseSingleton.instance.CheckButtonState());
        Run("TopBarW.OnFirstPuechaseClick", "wait 0.1");
        var f = Find<FirstPurchaseFill>();
        var o = f.cashButtons;
        Assert.Equal(new[] { 6, 13 }, o.Select(i => i.carIndex));
        Assert.Equal("$4.50", o[0].priceText.text);
        Assert.Equal("Gift car", o[1].addText.text);
        Assert.Equal("first_purchase_1", o[0].purchaseId);
        Assert.False(o[0].mask.activeSelf || o[1].mask.activeSelf);
        // A click without payment unlocks and masks nothing.
        o[0].GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Assert.False(G.cars_ALL[6].isunlcok);
        Assert.False(o[0].mask.activeSelf);
        SDKManager.Instance().pays = true;
        // The other button is masked, its buy button hidden, only once FreshItem is posted.
        o[0].OnPurchase();
        Assert.True(D<GDECarData>("Car7").isunlcok && D<GDECarData>("Loader7").isunlcok);
        Assert.True(o[0].mask.activeSelf);
        Assert.False(o[1].mask.activeSelf);
        Run("post FreshItem");
        Assert.True(o[1].mask.activeSelf && !o[1].buttonBuy.activeSelf);
        Assert.False(FirstPurchaseSingleton.instance.CheckButtonState());
        // SetParent appends the button as f's last child, so refilling gives it car index 13 while
        // its price still reads $4.50.
        o[0].transform.SetParent(f.transform);
        f.GetCashButtons();
        f.FillInfos();
        Assert.Equal(13, o[0].carIndex);
        Assert.Equal("$4.50", o[0].priceText.text);
    }

    [Fact]
    public void EntryOpensDailyAndGiftTipOnce()
    {
        // The first entry opens the daily panel and the Garege_Tip1 tip after 2.1 seconds; a
        // second load opens neither.
        Load("Garage");
        Run("wait 2.1");
        Assert.Equal(WidgetName.DailyPanel, Top.Id);
        Assert.NotNull(GameObject.Find("Garege_Tip1(Clone)"));
        Load("Garage");
        Run("wait 2.1");
        Assert.Equal(0, WidgetManager.Instance.nowStackSize);
        Assert.Null(GameObject.Find("Garege_Tip1(Clone)"));
    }
}
