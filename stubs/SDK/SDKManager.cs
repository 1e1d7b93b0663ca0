// Stand-in for the ad and billing SDK: no ad network or store; reward ads "play" at once, bills stay unpaid.
using UnityEngine;

public class SDKManager
{
    public enum InterstitialAdsType { InterstitialHouseAd }

    static readonly SDKManager instance = new SDKManager();
    public static SDKManager Instance() { return instance; }

    // Only a test sets this: BillItem then completes the purchase.
    public bool pays;

    public void CloseAdMobeInterstitialAllTheTime() { PlayerPrefs.SetInt("NoInterstitialAds", 1); }

    public void ShowInterstitialAds(InterstitialAdsType type)
    {
        if (PlayerPrefs.GetInt("NoInterstitialAds", 0) == 0) Debug.Log("SDKManager: show interstitial " + type);
    }

    public bool IsRewardAdReady() { return true; }

    public void WatchRewardAd(SDKComponent c)
    {
        Debug.Log("SDKManager: reward ad played");
        c.OnRewardAdCompleted();
    }

    public void BillItem(SDKComponent c, string key)
    {
        Debug.Log("SDKManager: bill " + key + (pays ? ": paid" : ": unpaid"));
        if (pays) c.BuySucceeded();
    }
}
