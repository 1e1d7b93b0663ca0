/*
 * Drives the top bar of the UI. The daily, setting and first-purchase toggle buttons push their
 * panel onto the WidgetManager stack when not chosen, and pop it when chosen. The cash button
 * opens the shop. Every open path clears all three choices before marking one, so at most one
 * toggle shows as chosen.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using eeGames.Widget;

public class TopBarW : Widget
{
    public static TopBarW _instance;

    public ThreeStateButton settingButton;
    public ThreeStateButton dailyButton;
    public ThreeStateButton firstPuechaseButton;
    public Button cashButton;

    protected override void Awake()
    {
        _instance = this;
        dailyButton._button.onClick.AddListener(OnDailyClick);
        cashButton.onClick.AddListener(OnCashClick);
        settingButton._button.onClick.AddListener(OnSettingClick);
        firstPuechaseButton._button.onClick.AddListener(OnFirstPuechaseClick);
    }
    // Use this for initialization
    void Start()
    {
        SetAllUnchoosed();
        // The notification names match public methods of this class.
        NotificationCenter.DefaultCenter.AddObserver(this, "SetAllUnchoosed");
        NotificationCenter.DefaultCenter.AddObserver(this, "FreshRedPointSymbol");
        DailyBonusControl.OnGetReward += new DailyBonusControl.GetReward(FreshRedPointSymbol);
        // The light stays on while the ads reward has not yet been taken.
        dailyButton.SetLight(!DailyBonusControl.HasGotAdsReward());
    }

    public void FreshRedPointSymbol()
    {
        // Waits 3 seconds before re-reading the reward state.
        DOVirtual.DelayedCall(3f, ()=> 
		{
            dailyButton.SetLight(!DailyBonusControl.HasGotAdsReward());
		});
    }

    public void OnBack()
    {
        SetAllUnchoosed();
		// An empty stack pops nothing, so OnBack then only clears the choices.
		if(WidgetManager.Instance.nowStackSize >=1)
		{
			WidgetManager.Instance.Pop(true);
		}
           
    }

    void OnDestroy()
    {
        dailyButton._button.onClick.RemoveListener(OnDailyClick);
        cashButton.onClick.RemoveListener(OnCashClick);
        settingButton._button.onClick.RemoveListener(OnSettingClick);
        DailyBonusControl.OnGetReward -= new DailyBonusControl.GetReward(FreshRedPointSymbol);
        DestroyWidget();
    }

    void OnShopClick()
    {
        SetAllUnchoosed();
        WidgetManager.Instance.Push(WidgetName.ShopPanle);
    }

    public void OnCashClick()
    {
        OnShopClick();
    }

    public void OnDailyClick()
    {
        // Acts as a toggle: a second click on the chosen button closes the panel.
        if(!dailyButton.choosed)
        {
            WidgetManager.Instance.Push(WidgetName.DailyPanel);
            SetAllUnchoosed();
            dailyButton.SetChoosed(true);
        }
        else
        {
            OnBack();
        }
        // Invoke finds the method by its string name 0.6 seconds later, so renaming
        // ChechTweenOverButtonState breaks this silently.
        Invoke("ChechTweenOverButtonState", 0.6f);
    }

    public void ChechTweenOverButtonState()
    {
        // If the top widget is inactive even though it is still on the stack, it is marked popped
        // and the choices are cleared, so the toggles match what is on screen.
        if(WidgetManager.Instance.nowStackSize >= 1 && !WidgetManager.Instance.GetTopWidget().gameObject.activeSelf)
        {
			WidgetManager.Instance.SetPopOver( WidgetManager.Instance.GetTopWidget().Id );
            SetAllUnchoosed();  
        }
    }

    public void OnSettingClick()
    {
        if(!settingButton.choosed)
        {
            WidgetManager.Instance.Push(WidgetName.SettingPanel);
            SetAllUnchoosed();
            settingButton.SetChoosed(true);
            // The "SettingButton" tween is shown on open and hidden on close.
            UITween.ShowTween("SettingButton");
        }
        else
        {
            OnBack();
            UITween.HideTween("SettingButton");
        }
        Invoke("ChechTweenOverButtonState", 0.6f);
    }

    public void OnFirstPuechaseClick()
    {
        Debug.Log("ddd");
        if(!firstPuechaseButton.choosed)
        {
            WidgetManager.Instance.Push(WidgetName.FirstPuechasePanel);
            SetAllUnchoosed();
            firstPuechaseButton.SetChoosed(true);
            NotificationCenter.DefaultCenter.PostNotification(this, "FreshItem"); 
			AnalyticsEvent.LogItemShowMenuEvent("first purchase");
        }
        else
        {
            OnBack();
        }
        Invoke("ChechTweenOverButtonState", 0.6f);
    }

    /// <summary>
    /// The cash button is a plain Button with no chosen state, so it is not reset here.
    /// </summary>
    public void SetAllUnchoosed()
    {
        dailyButton.SetChoosed(false);
        settingButton.SetChoosed(false);
        firstPuechaseButton.SetChoosed(false);
    }

    public void GetFirstPurchaseReward()
    {
        // The tip panel is pushed after 1 second, and its animation plays 1 second after that, 2
        // seconds in total.
        DOVirtual.DelayedCall(1f, ()=>
		{
			WidgetManager.Instance.Push(WidgetName.FirstPuechaseTipPanel);
			FirstPurchaseTipW tip = WidgetManager.Instance.GetWidget(WidgetName.FirstPuechaseTipPanel) as FirstPurchaseTipW;
			DOVirtual.DelayedCall(1f, ()=>{tip.PlayAnim();});
		});
    }
}
