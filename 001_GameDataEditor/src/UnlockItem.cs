/*
 * Starts a real-money purchase of payKey through SDKManager and, when the BuySucceeded override
 * runs, invokes the Inspector-assigned BuySucceedReward event; both the click and the success log
 * analytics only as CheckLogEvent allows with isUseAnalytics.
 */
using UnityEngine;
using UnityEngine.Events;

public class UnlockItem : SDKComponent
{
    public string payKey;

    public bool isUseAnalytics;
    public string analyticsKey;

    public UnityEvent BuySucceedReward = new UnityEvent();

    public void OnRealMoneyUnlock()
    {
        SDKManager.Instance().BillItem(this, payKey);

        AnalyticsEvent.CheckLogEvent(isUseAnalytics, () =>
        {
            AnalyticsEvent.LogUnlockItemClickEvent(analyticsKey, "ByDollar");
        });
    }

    public override void BuySucceeded()
    {
        if (BuySucceedReward != null)
        {
            BuySucceedReward.Invoke();
        }


        AnalyticsEvent.CheckLogEvent(isUseAnalytics, () =>
        {
            AnalyticsEvent.LogUnlockItemSuccessEvent(analyticsKey, "ByDollar");
        });
    }
}
