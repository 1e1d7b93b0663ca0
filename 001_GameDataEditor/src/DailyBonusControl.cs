/*
 * Both checks compare a yyyy-MM-dd stamp of local time with a PlayerPrefs string, so a day rolls
 * over at local midnight. The ad stamp is written only when the ad completes.
 */
using System;
using UnityEngine;

// The daily panel's ad reward, once a calendar day, and the day's first entry.
public class DailyBonusControl : SDKComponent
{
    public delegate void GetReward();
    public static event GetReward OnGetReward;
    public int adsReward = 100;

    static string Today { get { return DateTime.Now.ToString("yyyy-MM-dd"); } }

    public static bool TodayIsFirstEnterGame()
    {
        // Reading also writes: the first call on a given day returns true and stamps the day, so
        // every later call that day returns false.
        if (PlayerPrefs.GetString("LastEnterDay", "") == Today) return false;
        PlayerPrefs.SetString("LastEnterDay", Today);
        return true;
    }

    public static bool HasGotAdsReward()
    {
        return PlayerPrefs.GetString("AdsRewardDay", "") == Today;
    }

    public void OnWatchAd()
    {
        if (!HasGotAdsReward()) SDKManager.Instance().WatchRewardAd(this);
    }

    /// <summary>
    /// The stamp is set before the money is added, so a second completion on the same day still
    /// pays, because only OnWatchAd checks the stamp.
    /// </summary>
    public override void OnRewardAdCompleted()
    {
        PlayerPrefs.SetString("AdsRewardDay", Today);
        Main.Sington().GetUserData().money += adsReward;
        if (OnGetReward != null) OnGetReward();
    }
}
