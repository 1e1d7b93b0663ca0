/*
 * Runs the garage screen where the player chooses, previews, buys and upgrades vehicles of two
 * kinds, loaders and cars. Awake splits the Car schema entries by key and builds a display model
 * for each entry. The toggle then picks the active kind: cars, carShows and nowCar point at that
 * kind, while nowCar_Loader and nowCar_Car keep each kind's own choice. Drags, tab buttons and
 * notifications change the selection, paint or wheel, and mostly end in FreashPage, which redraws
 * locks, buttons and stat bars from cars[nowCar]. Play saves both chosen keys before leaving.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Garage : SDKComponent
{
    /// <summary>
    /// Points at either cars_Loader or cars_Car, as set by ChangeCarShow; most methods read
    /// cars[nowCar], so this list and nowCar must always refer to the same kind.
    /// </summary>
    public List<GameDataEditor.GDECarData> cars = new List<GameDataEditor.GDECarData>();
    public List<GameObject> carShows = new List<GameObject>();
    /// <summary>
    /// Index into cars and carShows for the kind now shown; scroller drags write it directly, and
    /// the toggle handlers swap it with nowCar_Loader or nowCar_Car.
    /// </summary>
    public int nowCar;

    /// <summary>
    /// Stays 1 if no loader key matches the saved nowLoader in Awake.
    /// </summary>
    public int nowCar_Loader = 1;
    public List<GameDataEditor.GDECarData> cars_Loader = new List<GameDataEditor.GDECarData>();
    public List<GameObject> carShows_Loader = new List<GameObject>();
    public List<PartyBus> party_Loader = new List<PartyBus>();
    public Transform busSpace_Loader;

    /// <summary>
    /// Stays 1 if no car key matches the saved nowCar in Awake.
    /// </summary>
    public int nowCar_Car = 1;
    public List<GameDataEditor.GDECarData> cars_Car = new List<GameDataEditor.GDECarData>();
    public List<GameObject> carShows_Car = new List<GameObject>();
    public List<PartyBus> party_Car = new List<PartyBus>();
    public Transform busSpace_Car;

    /// <summary>
    /// Every Car schema entry of both kinds, in key order; firstPurchaseReward indexes into it by
    /// position.
    /// </summary>
    public List<GameDataEditor.GDECarData> cars_ALL = new List<GameDataEditor.GDECarData>();
    public Transform busSpace;
    public Transform ccamera;

    public Text carNeedMoney;
    public Slider speedLevel;
    public Slider speedMaxLevel;
    public Slider handlLevel;
    public Slider handlMaxLevel;

    /// <summary>
    /// Second set of bars; FreashPage writes the same values here as to the first set.
    /// </summary>
    public Slider speedLevel2;
    public Slider speedMaxLevel2;
    public Slider handlLevel2;
    public Slider handlMaxLevel2;
    public Image levelFill;

    public CarType nowCarType;

    public Text upDateNeedMoney;
    public Text fullDateNeedMoney;

    /// <summary>
    /// Remembers whether the CarLock tween is shown, so FreashPage plays show or hide only when the
    /// lock state actually changes.
    /// </summary>
    bool isnowPageLock;
    public EnhancedUI.EnhancedScroller.EnhancedScroller buyCarScroller;
    public EnhancedUI.EnhancedScroller.EnhancedScroller paintScroller;
    public EnhancedUI.EnhancedScroller.EnhancedScroller wheelScroller;

    public ThreeStateButton paintButton;
    public ThreeStateButton wheelButton;
    public ThreeStateButton upgredeButton;
    public ThreeStateButton buyCarButton;

    public BuyCarControl CarControl;
    public PaintItemControl paintItemControl;
    public WheelItemControl wheelControl;

    public Button cashBuyCarButton;
    public Button realMoneyBuyCarButton;
    public Button claimCarButton;
    public GameObject watchAdUnlockCar;
    public Text CarNeedRealMoneyText;
    public Toggle changeCarToggle;

    public enum CarType
    {
        Loader,
        Car
    }
    public void Awake()
    {
        // Keys containing Loader become loaders and all others cars; e.g. keys [A, LoaderB, C]
        // give cars_Car [A, C], cars_Loader [LoaderB] and cars_ALL [A, LoaderB, C].
        List<string> carDatakeys = Main.Sington().GetKeysBySchema("Car");
        for (int i = 0; i < carDatakeys.Count; i++)
        {
            GameDataEditor.GDECarData temdata;
            GameDataEditor.GDEDataManager.DataDictionary.TryGetCustom(carDatakeys[i], out temdata);
            if (carDatakeys[i].Contains("Loader"))
            {
                cars_Loader.Add(temdata);

            }
            else
            {
                cars_Car.Add(temdata);
            }
            cars_ALL.Add(temdata);
        }

        for (int i = 0; i < cars_Loader.Count; i++)
        {
            // Loads the prefab at ShowBus/ plus the entry's toshow value from Resources;
            // carShows_Loader and party_Loader stay index-aligned with cars_Loader, which
            // FreashPage and ChangeCarShow rely on.
            GameObject t = (GameObject)Instantiate(Resources.Load("ShowBus/" + cars_Loader[i].toshow));
            party_Loader.Add(t.GetComponent<PartyBus>());
            // worldPositionStays false keeps the prefab's local transform under busSpace_Loader.
            t.transform.SetParent(busSpace_Loader, false);
            carShows_Loader.Add(t);
            // Models start hidden; the one whose key matches the saved loader is shown and its
            // index recorded.
            t.SetActive(false);
            if (cars_Loader[i].Key == Main.Sington().GetUserData().nowLoader)
            {
                nowCar_Loader = i;
                carShows_Loader[i].SetActive(true);
            }

        }
        for (int i = 0; i < cars_Car.Count; i++)
        {
            // Same steps as the loader loop, aligned with cars_Car and checked against the saved
            // nowCar key.
            GameObject t = (GameObject)Instantiate(Resources.Load("ShowBus/" + cars_Car[i].toshow));
            party_Car.Add(t.GetComponent<PartyBus>());
            t.transform.SetParent(busSpace_Car, false);
            carShows_Car.Add(t);
            t.SetActive(false);
            if (cars_Car[i].Key == Main.Sington().GetUserData().nowCar)
            {
                nowCar_Car = i;
                carShows_Car[i].SetActive(true);
            }
        }

        // OnChangeCar_Awake swaps through nowCar, so it must start as the index of the type the
        // toggle does not show; the branch for the toggle then saves it back before it switches.
        nowCar = changeCarToggle.isOn ? nowCar_Car : nowCar_Loader;
        OnChangeCar_Awake();
    }

    public void FreshCarData()
    {
        List<string> carDatakeys = Main.Sington().GetKeysBySchema("Car");
        for (int i = 0; i < carDatakeys.Count; i++)
        {
            GameDataEditor.GDECarData temdata;
            GameDataEditor.GDEDataManager.DataDictionary.TryGetCustom(carDatakeys[i], out temdata);
        }

        FreashPage();
    }
    #region 设置自己正在操作的车
    /// <summary>
    /// Called from Awake to apply the toggle's initial state, with the same steps as OnChangeCar.
    /// Toggle on means loaders. The outgoing index is saved into the other kind's field and nowCar
    /// takes this kind's index. ChangeCarShow then repoints the lists, the three controls rebuild,
    /// the buy tab opens and each scroller jumps to the current car, paint and wheel.
    /// </summary>
    public void OnChangeCar_Awake()
    {
        if (changeCarToggle.isOn)
        {
            nowCarType = CarType.Loader;
            UITween.HideTween("LargeCircle");
            // Only the model of the active kind may be rotated by touch.
            CarTouchRota_Car.canRota = false;
            CarTouchRota_Loader.canRota = true;
            UITween.HideTween("BottomPanel");
            UITween.HideTween("ButtonSwitch");
            nowCar_Car = nowCar;
            nowCar = nowCar_Loader;

            // Sprite 0 marks loader mode and sprite 1 marks car mode on each garage button.
            for (int i = 0; i < garageButtonImages.Length; i++)
            {
                garageButtonImages[i].overrideSprite = garageButtonSprites[0];
            }
        }
        else
        {
            nowCarType = CarType.Car;
            UITween.ShowTween("LargeCircle");
            CarTouchRota_Car.canRota = true;
            CarTouchRota_Loader.canRota = false;
            UITween.HideTween("BottomPanel");
            UITween.ShowTween("ButtonSwitch");
            nowCar_Loader = nowCar;
            nowCar = nowCar_Car;

            for (int i = 0; i < garageButtonImages.Length; i++)
            {
                garageButtonImages[i].overrideSprite = garageButtonSprites[1];
            }
        }
        // ChangeCarShow must come before the refreshes, since they read cars and nowCar.
        ChangeCarShow();
        CarControl.freshData(true);
        paintItemControl.FreshView(true);
        wheelControl.FreshView(true);
        FreashPage();
        BuyCarClick();

        // The jumps come last, after the scrollers have been rebuilt for the new list.
        CarControl.JumpTo(nowCar);
        paintItemControl.JumpTo(GetNowPaintNumber());
        wheelControl.JumpTo(GetNowWheelNumber());
    }
    #endregion

    /// <summary>
    /// Toggle change handler; runs the same sequence as OnChangeCar_Awake.
    /// </summary>
    public void OnChangeCar()
    {
        if (changeCarToggle.isOn)
        {
            nowCarType = CarType.Loader;
            UITween.HideTween("LargeCircle");
            CarTouchRota_Car.canRota = false;
            CarTouchRota_Loader.canRota = true;
            UITween.HideTween("BottomPanel");
            UITween.HideTween("ButtonSwitch");
            nowCar_Car = nowCar;
            nowCar = nowCar_Loader;

            for (int i = 0; i < garageButtonImages.Length; i++)
            {
                garageButtonImages[i].overrideSprite = garageButtonSprites[0];
            }
        }
        else
        {
            nowCarType = CarType.Car;
            UITween.ShowTween("LargeCircle");
            CarTouchRota_Car.canRota = true;
            CarTouchRota_Loader.canRota = false;
            UITween.HideTween("BottomPanel");
            UITween.ShowTween("ButtonSwitch");
            nowCar_Loader = nowCar;
            nowCar = nowCar_Car;
            for (int i = 0; i < garageButtonImages.Length; i++)
            {
                garageButtonImages[i].overrideSprite = garageButtonSprites[1];
            }
        }
        ChangeCarShow();
        CarControl.freshData(true);
        paintItemControl.FreshView(true);
        wheelControl.FreshView(true);
        FreashPage();
        BuyCarClick();

        CarControl.JumpTo(nowCar);
        paintItemControl.JumpTo(GetNowPaintNumber());
        wheelControl.JumpTo(GetNowWheelNumber());
    }
    //找到涂装
    public int GetNowPaintNumber()
    {
        // Finds the previewed paint in the car's paint list by ==; returns 0 when it is absent or
        // the list is empty, so the scroller falls back to the first item.
        for (int i = 0; i < cars[nowCar].paint_list.Count; i++)
        {
            GameDataEditor.GDEItemData item = cars[nowCar].paint_list[i];
            if (item == cars[nowCar].temppaint)
            {
                return i;
            }
        }
        return 0;
    }
    //找到轮胎
    public int GetNowWheelNumber()
    {
        // Same search for the previewed wheel, also falling back to index 0.
        for (int i = 0; i < cars[nowCar].wheel_list.Count; i++)
        {
            GameDataEditor.GDEItemData item = cars[nowCar].wheel_list[i];
            if (item == cars[nowCar].tempwheel)
            {
                return i;
            }
        }
        return 0;
    }
    public CarTouchRota CarTouchRota_Car;
    public CarTouchRota CarTouchRota_Loader;
    #region 车辆切换相关自己开的车辆
    public void ChangeCarShow()
    {
        // Repoints the shared cars, carShows and nowCar at the chosen kind and lets only that
        // kind's PartyBus models refresh.
        switch (nowCarType)
        {
            case CarType.Loader:
                cars = cars_Loader;
                carShows = carShows_Loader;
                nowCar = nowCar_Loader;
                for (int i = 0; i < party_Car.Count; i++)
                {
                    party_Car[i].canFresh = false;
                }
                for (int i = 0; i < party_Loader.Count; i++)
                {
                    party_Loader[i].canFresh = true;
                }
                break;
            case CarType.Car:
                cars = cars_Car;
                carShows = carShows_Car;
                nowCar = nowCar_Car;
                for (int i = 0; i < party_Car.Count; i++)
                {
                    party_Car[i].canFresh = true;
                }
                for (int i = 0; i < party_Loader.Count; i++)
                {
                    party_Loader[i].canFresh = false;
                }
                break;
            default:
                break;
        }
    }
    #endregion
    public Image[] garageButtonImages;
    public Sprite[] garageButtonSprites;
    #region 初始化
    /// <summary>
    /// Runs after Awake, so the toggle has already chosen the kind before the first page draw.
    /// </summary>
    private void Start()
    {
        //初始页面
        FreashPage();

        BuyCarClick();
        // Registers this component under these notification names; ChangeColor and ChangeWheel
        // below take the posted Notification.
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColor");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheel");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeBoard");
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPage");
        // Each scroller reports the index where a drag came to rest.
        buyCarScroller.DragEndEvent += BuyCarDragEnd;
        paintScroller.DragEndEvent += PaintDragEnd;
        wheelScroller.DragEndEvent += WheelDragEnd;

        paintButton._button.onClick.AddListener(PaintClick);
        wheelButton._button.onClick.AddListener(WheelClick);
        upgredeButton._button.onClick.AddListener(UpgradeClick);
        buyCarButton._button.onClick.AddListener(BuyCarClick);

        // After two seconds, opens the daily bonus on the first entry of the day.
        DOVirtual.DelayedCall(2, () =>
        {
            if (DailyBonusControl.TodayIsFirstEnterGame())
                FindObjectOfType<TopBarW>().OnDailyClick();
        });


        //首冲礼包
        if (FirstPurchaseSingleton.instance != null && PlayerPrefs.GetInt("ShowGarageTip1", 0) < 1 && FirstPurchaseSingleton.instance.CheckButtonState())
        {
            // Shown at most once: the PlayerPrefs counter must be below 1, and ShowGarageTip1
            // raises it only when it actually shows the tip.
            Invoke("ShowGarageTip1", 1);
        }

        //大转轮
        if (GameConfiguration.GetGameMode() != GameMode.Treasure_hunt && PlayerPrefs.GetInt("ShowGarageTip2", 0) < 1)
        {
            Invoke("ShowGarageTip2", 2);
        }

        // Loads the saved scene through the scene manager as the last start step.
        MultiSceneManage.GetSingle().LoadScene(Main.Sington().GetUserData().nowScene);
    }
    #endregion
    [ContextMenu("ShowGarageTip1")]
    public void ShowGarageTip1()
    {
        // Shows the tip only when the widget stack is empty; otherwise the counter is left
        // unchanged, so a later Start tries again.
        if (eeGames.Widget.WidgetManager.Instance.nowStackSize == 0)
        {
            GameObject garageTip1 = (GameObject)Instantiate(Resources.Load("Garege_Tip1"));
            PlayerPrefs.SetInt("ShowGarageTip1", PlayerPrefs.GetInt("ShowGarageTip1", 0) + 1);
        }
    }

    [ContextMenu("ShowGarageTip2")]
    public void ShowGarageTip2()
    {
        // Same rule as ShowGarageTip1, with its own counter.
        if (eeGames.Widget.WidgetManager.Instance.nowStackSize == 0)
        {
            GameObject garageTip2 = (GameObject)Instantiate(Resources.Load("Garege_Tip2"));
            PlayerPrefs.SetInt("ShowGarageTip2", PlayerPrefs.GetInt("ShowGarageTip2", 0) + 1);
        }
    }
    #region object里面的方法用于刷新页面
    public void BuyCarDragEnd(int i)
    {
        // The drag index becomes the selected vehicle, and the paint and wheel views rebuild for
        // it.
        nowCar = i;
        FreashPage();
        paintItemControl.FreshView(true);
        wheelControl.FreshView(true);
    }
    public void PaintDragEnd(int i)
    {
        // Looks for the item at i in active cell views 3 and then 2, sets the matching cell to
        // paint type and calls its OnClick; if neither matches, only the page is redrawn. Needs at
        // least four active cell views.
        GameDataEditor.GDEItemData idata = cars[nowCar].paint_list[i];
        if ((paintScroller.activeCellViews[3] as CarItemsView)._data.Key == idata.Key)
        {
            (paintScroller.activeCellViews[3] as CarItemsView).type = CarItemsView.ItemType.paint;
            (paintScroller.activeCellViews[3] as CarItemsView).OnClick();
        }
        else if ((paintScroller.activeCellViews[2] as CarItemsView)._data.Key == idata.Key)
        {
            (paintScroller.activeCellViews[2] as CarItemsView).type = CarItemsView.ItemType.paint;
            (paintScroller.activeCellViews[2] as CarItemsView).OnClick();
        }
        FreashPage();
    }
    public void WheelDragEnd(int i)
    {
        // Same matching as PaintDragEnd, for wheels.
        GameDataEditor.GDEItemData idata = cars[nowCar].wheel_list[i];
        if ((wheelScroller.activeCellViews[3] as CarItemsView)._data.Key == idata.Key)
        {
            (wheelScroller.activeCellViews[3] as CarItemsView).type = CarItemsView.ItemType.wheel;
            (wheelScroller.activeCellViews[3] as CarItemsView).OnClick();
        }
        else if ((wheelScroller.activeCellViews[2] as CarItemsView)._data.Key == idata.Key)
        {
            (wheelScroller.activeCellViews[2] as CarItemsView).type = CarItemsView.ItemType.wheel;
            (wheelScroller.activeCellViews[2] as CarItemsView).OnClick();
        }
        FreashPage();
    }
    public void OnRealMoneyBuy()
    {
        AnalyticsEvent.LogUnlockItemClickEvent("Car", "ByDollar");
        // The purchase result arrives through BuySucceeded.
        SDKManager.Instance().BillItem(this, GetNowCar().buycarkeykey);
    }

    public override void BuySucceeded()
    {
        // One callback serves two purchases: a locked car is unlocked, while an already unlocked
        // one is raised straight to the top level 5.
        if (!GetNowCar().isunlcok)
        {
            GetNowCar().isunlcok = true;
            FreashPage();
            MasterAudio.PlaySound("Buy");
            AnalyticsEvent.LogUnlockItemSuccessEvent("Car", "ByDollar");
        }
        else
        {
            cars[nowCar].nowLevel = 5;
            FreashPage();
            MasterAudio.PlaySound("upgrade");
        }
    }

    public void Play()
    {


        // Lets every display model refresh, whichever kind is active.
        for (int i = 0; i < party_Car.Count; i++)
        {
            party_Car[i].canFresh = true;
        }
        for (int i = 0; i < party_Loader.Count; i++)
        {
            party_Loader[i].canFresh = true;
        }
        // Stores the current index into the kind's own field, so GetNowCar_ and GetNowLoader_
        // return the current choices.
        if (nowCarType == CarType.Loader)
        {
            nowCar_Loader = nowCar;
        }
        else
        {
            nowCar_Car = nowCar;
        }

        // If both previewed items are unlocked, the two chosen keys are saved at once. Otherwise
        // the previews are reset to the equipped paint and wheel, the surface refresh is posted,
        // and the keys are saved 0.1 seconds later.
        if (cars[nowCar].temppaint.isunlcok && cars[nowCar].tempwheel.isunlcok)
        {
            Main.Sington().GetUserData().nowCar = GetNowCar_().Key;

            Main.Sington().GetUserData().nowLoader = GetNowLoader_().Key;
        }
        else
        {
            cars[nowCar].temppaint = cars[nowCar].nowpaint;
            cars[nowCar].tempwheel = cars[nowCar].nowwheel;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
            DOVirtual.DelayedCall(0.1f, () =>
            {
                Main.Sington().GetUserData().nowCar = GetNowCar_().Key;

                Main.Sington().GetUserData().nowLoader = GetNowLoader_().Key;

            });

        }

        // Normal mode opens the level panel; other modes set level 1 and load the ingame scene
        // through the Loading scene.
        if (GameConfiguration.GetGameMode() == GameMode.Normal)
        {
            LevelAndScenePanelControl.instance.Show();
        }
        else
        {
            Main.Sington().GetUserData().nowlevel = 1;
            Loading.LoadScene("ingame", "Loading");
        }
    }
    public void CheckCarSurface()
    {
        // If the equipped paint or wheel is locked, both are replaced by the previewed ones before
        // the surface refresh is posted.
        if (!cars[nowCar].nowpaint.isunlcok || !cars[nowCar].nowwheel.isunlcok)
        {
            cars[nowCar].nowpaint = cars[nowCar].temppaint;
            cars[nowCar].nowwheel = cars[nowCar].tempwheel;
        }
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
    }
    #endregion
    #region 具体秋呢功能方法
    private void ChangeColor(NotificationCenter.Notification note)
    {
        // The sound plays whenever the tapped paint differs from the equipped one.
        if (GetNowCar().nowpaint != (note.sender as CarItemsView)._data)
        {
            MasterAudio.PlaySound("Paint");
        }
        // Unlocked paints are equipped; locked ones are only stored as a preview and drawn through
        // the temporary surface notification.
        if ((note.sender as CarItemsView)._data.isunlcok)
        {
            GetNowCar().nowpaint = (note.sender as CarItemsView)._data;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        }
        else
        {
            GetNowCar().temppaint = (note.sender as CarItemsView)._data;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface_Temp_Color");
        }
    }

    private void ChangeWheel(NotificationCenter.Notification note)
    {
        // The sound check compares with the previewed wheel, not the equipped one; the equip or
        // preview split below matches ChangeColor.
        if (GetNowCar().tempwheel != (note.sender as CarItemsView)._data)
        {
            MasterAudio.PlaySound("WheelUpdate");
        }
        if ((note.sender as CarItemsView)._data.isunlcok)
        {
            GetNowCar().nowwheel = (note.sender as CarItemsView)._data;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        }
        else
        {
            GetNowCar().tempwheel = (note.sender as CarItemsView)._data;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface_Temp_Wheel");
        }
    }
    #region 商店相关设置的车辆
    public GameDataEditor.GDECarData GetNowLoader_()
    {
        // Both use the per-kind indices, which Play and the toggle handlers keep up to date.
        return cars_Loader[nowCar_Loader];
    }
    public GameDataEditor.GDECarData GetNowCar_()
    {
        return cars_Car[nowCar_Car];
    }
    public GameDataEditor.GDECarData GetNowCar()
    {
        // Indexes the active kind's list with nowCar; this is the same entry as cars[nowCar] once
        // ChangeCarShow has run.
        if (nowCarType == CarType.Car)
        {
            return cars_Car[nowCar];
        }
        else
        {
            return cars_Loader[nowCar];
        }
    }
    #endregion
    public void OnGiftCarClaim()
    {
        FindObjectOfType<TopBarW>().OnFirstPuechaseClick();
    }

    /// <summary>
    /// Rebuilds the three scroller views without jumping, then shows the model at nowCar and hides
    /// the other active ones; null entries are skipped.
    /// </summary>
    public void FreashPage()
    {
        CarControl.freshData(false);
        paintItemControl.FreshView(false);
        wheelControl.FreshView(false);

        for (int i = 0; i < carShows.Count; i++)
        {
            if (carShows[i] != null)
            {
                if (i == nowCar)
                {
                    carShows[nowCar].gameObject.SetActive(true);
                }
                else if (carShows[i].gameObject.activeSelf)
                {
                    carShows[i].gameObject.SetActive(false);
                }
            }
        }
        // CarLock_Play shows when either the current car or the current loader is locked, so both
        // kinds must be unlocked to play; the other kind is read through its per-kind index.
        if (nowCarType == CarType.Car)
        {
            if (!cars_Loader[nowCar_Loader].isunlcok || !cars[nowCar].isunlcok)
            {
                UITween.ShowTween("CarLock_Play");

            }
            else
            {
                UITween.HideTween("CarLock_Play");
            }
        }
        else
        {
            if (!cars[nowCar].isunlcok || !cars_Car[nowCar_Car].isunlcok)
            {
                UITween.ShowTween("CarLock_Play");

            }
            else
            {
                UITween.HideTween("CarLock_Play");
            }
        }
        if (cars[nowCar].isunlcok)
        {
            if (isnowPageLock)
            {
                UITween.HideTween("CarLock");
                isnowPageLock = false;
            }
        }
        else
        {
            // buycarneedrealmoney picks the unlock route: gift shows the claim button, watchad
            // shows the ad button, and any other value shows the cash and real-money buttons, with
            // that value printed after a dollar sign.
            if (cars[nowCar].buycarneedrealmoney == "gift")
            {
                claimCarButton.gameObject.SetActive(true);
                cashBuyCarButton.gameObject.SetActive(false);
                realMoneyBuyCarButton.gameObject.SetActive(false);
                watchAdUnlockCar.SetActive(false);
            }
            else if (cars[nowCar].buycarneedrealmoney == "watchad")
            {
                claimCarButton.gameObject.SetActive(false);
                cashBuyCarButton.gameObject.SetActive(false);
                realMoneyBuyCarButton.gameObject.SetActive(false);
                watchAdUnlockCar.SetActive(true);
            }
            else
            {
                claimCarButton.gameObject.SetActive(false);
                cashBuyCarButton.gameObject.SetActive(true);
                realMoneyBuyCarButton.gameObject.SetActive(true);
                watchAdUnlockCar.SetActive(false);
            }

            if (!isnowPageLock)
            {
                UITween.ShowTween("CarLock");
                isnowPageLock = true;
            }
            // Posted on every redraw of a locked vehicle.
            NotificationCenter.DefaultCenter.PostNotification(this, "ResetCamera");
        }

        upDateNeedMoney.text = "" + cars[nowCar].upDateMoney;

        // Level 5 is the cap; at or above it the upgrade button hides.
        if (cars[nowCar].nowLevel >= 5)
        {
            UITween.HideTween("UpgradeButton");
        }
        else
        {
            UITween.ShowTween("UpgradeButton");
        }

        // Each stat bar takes current = base + level × step and maximum = base + 5 × step; speed
        // is divided by 100 and handling by 60. E.g. speed 40, speedAdd 6, level 2: current 52
        // gives 0.52, maximum 70 gives 0.70.
        float speed = cars[nowCar].speed + cars[nowCar].nowLevel * cars[nowCar].speedAdd;
        float maxSpeed = cars[nowCar].speed + 5 * cars[nowCar].speedAdd;
        float handl = cars[nowCar].handl + cars[nowCar].nowLevel * cars[nowCar].handlAdd;
        float amaxhandl = cars[nowCar].handl + 5 * cars[nowCar].handlAdd;

        speedLevel.value = speed / 100;
        speedMaxLevel.value = maxSpeed / 100;
        handlLevel.value = handl / 60;
        handlMaxLevel.value = amaxhandl / 60;

        speedLevel2.value = speed / 100;
        speedMaxLevel2.value = maxSpeed / 100;
        handlLevel2.value = handl / 60;
        handlMaxLevel2.value = amaxhandl / 60;

        // Level 3 fills 0.6 of the bar.
        levelFill.fillAmount = cars[nowCar].nowLevel / 5f;

        carNeedMoney.text = "" + cars[nowCar].money;
        CarNeedRealMoneyText.text = "$" + GetNowCar().buycarneedrealmoney;
        // A price of 0 shows the OnlyMoney tween.
        if (cars[nowCar].money == 0)
        {
            UITween.ShowTween("OnlyMoney");
        }
        else
        {
            UITween.HideTween("OnlyMoney");
        }
    }

    public void OnFullUpdate()
    {
        // OnRewardAdCompleted, the override below, adds one level.
        SDKManager.Instance().WatchRewardAd(this);
    }

    public override void OnRewardAdCompleted()
    {
        cars[nowCar].nowLevel++;
        FreashPage();
        MasterAudio.PlaySound("upgrade");
    }

    public void OnClickUpdate()
    {
        // Spends upDateMoney for one level; when cash is short, an info window is opened with the
        // name GoShop.
        if (Main.Sington().GetUserData().money >= cars[nowCar].upDateMoney)
        {
            Main.Sington().GetUserData().money -= cars[nowCar].upDateMoney;
            cars[nowCar].nowLevel++;
            FreashPage();
            MasterAudio.PlaySound("upgrade");
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you want to buy some?", "GoShop");
        }
    }
    void UpgradeYes()
    {
        // Same steps as OnClickUpdate.
        if (Main.Sington().GetUserData().money >= cars[nowCar].upDateMoney)
        {
            Main.Sington().GetUserData().money -= cars[nowCar].upDateMoney;
            cars[nowCar].nowLevel++;
            FreashPage();
            MasterAudio.PlaySound("upgrade");
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you want to buy some?", "GoShop");
        }
    }
    public void BuyCar()
    {
        // Unlocks the car for coins; the click event is logged afterwards in either case.
        if (Main.Sington().GetUserData().money >= cars[nowCar].money)
        {
            Main.Sington().GetUserData().money -= cars[nowCar].money;
            cars[nowCar].isunlcok = true;
            FreashPage();
            MasterAudio.PlaySound("Buy");

            AnalyticsEvent.LogUnlockItemSuccessEvent("Car", "ByCoins");
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you want to buy some?", "GoShop");
        }
        AnalyticsEvent.LogUnlockItemClickEvent("Car", "ByCoins");
    }

    public void UnlockCarByWatchAd()
    {
        // Unlocks without charging.
        cars[nowCar].isunlcok = true;
        FreashPage();
        MasterAudio.PlaySound("Buy");
    }

    void GoShop()
    {
        // Target of the GoShop name passed to InfoWindowsCtrl.
        eeGames.Widget.WidgetManager.Instance.Push(eeGames.Widget.WidgetName.ShopPanle);
    }
    /// <summary>
    /// Each tab method shows its banner, hides the other three and marks only its own button as
    /// chosen.
    /// </summary>
    public void PaintClick()
    {

        UITween.ShowTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("BuyCarBanner");
        UITween.HideTween("UpgardeBanner");

        paintButton.SetChoosed(true);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(false);

        int nowPaintNumebr = GetNowPaintNumber();
        paintItemControl.JumpTo(nowPaintNumebr);
        paintScroller.RefreshActive();
        // Replays the drag-end selection for the current paint, so its cell is clicked.
        PaintDragEnd(nowPaintNumebr);
    }
    public void WheelClick()
    {

        UITween.HideTween("PaintBanner");
        UITween.ShowTween("WheelBanner");
        UITween.HideTween("BuyCarBanner");
        UITween.HideTween("UpgardeBanner");

        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(true);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(false);

        int nowWheelNumebr = GetNowWheelNumber();
        wheelControl.JumpTo(nowWheelNumebr);
        wheelScroller.RefreshActive();
        // Replays the drag-end selection for the current wheel.
        WheelDragEnd(nowWheelNumebr);
    }
    public void UpgradeClick()
    {
        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("BuyCarBanner");
        UITween.ShowTween("UpgardeBanner");
        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(true);
        buyCarButton.SetChoosed(false);

        WatchAdToUnlockItem.CloseInfo();
    }
    public void BuyCarClick()
    {
        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.ShowTween("BuyCarBanner");
        UITween.HideTween("UpgardeBanner");

        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(true);

        // The buy tab also redraws the page, because it shows the lock and price state.
        FreashPage();
        WatchAdToUnlockItem.CloseInfo();
    }
    #endregion
    public void firstPurchaseReward()
    {
        // Unlocks the entries at positions 6 and 13 of cars_ALL, which follow schema key order.
        cars_ALL[6].isunlcok = true;
        cars_ALL[13].isunlcok = true;
    }

    static TweenCallback gm;
}
