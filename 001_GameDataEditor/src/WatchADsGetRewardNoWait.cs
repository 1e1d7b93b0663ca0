/*
 * Shows either a watch-ad button or a fallback button, depending on whether SDKManager reports a
 * rewarded ad as ready, and checks this every frame. Clicking asks the SDK to play an ad for this
 * component. When OnRewardAdCompleted runs, it fires OnReward and logs analytics, with keepTime
 * acting as a short cooldown.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class WatchADsGetRewardNoWait : SDKComponent
{
    public bool isUseAnalytics;
    public string analyticsKey;


    [Header("观看广告的按钮.")]
    public Button watchAdButton;
    [Header("没广告的按钮.")]
    public Button noAdButton;

    private bool nowAdState;

    public string keyWord = string.Empty;

    [System.Serializable]
    public class WatchAdEvent : UnityEvent { }

    public WatchAdEvent OnReward = new WatchAdEvent();

    void Start()
    {
        watchAdButton.onClick.AddListener(OnWatchVideo);
        nowAdState = SDKManager.Instance().IsRewardAdReady();
        if (nowAdState)
        {
            watchAdButton.gameObject.SetActive(true);
            noAdButton.gameObject.SetActive(false);
        }
        else
        {
            watchAdButton.gameObject.SetActive(false);
            noAdButton.gameObject.SetActive(true);
        }
    }

    private float keepTime;

    void Update()
    {
        // This is checked each frame, so the fallback button shown after a reward is swapped back
        // as soon as another ad becomes ready.
        if (SDKManager.Instance().IsRewardAdReady())
        {
            nowAdState = true;
            watchAdButton.gameObject.SetActive(true);
            noAdButton.gameObject.SetActive(false);
        }
        else
        {
            watchAdButton.gameObject.SetActive(false);
            noAdButton.gameObject.SetActive(true);
        }

        if (keepTime > 0)
        {
            // Unscaled time keeps the cooldown counting down even when Time.timeScale is zero.
            keepTime -= Time.unscaledDeltaTime;
        }
    }

    public void OnWatchVideo()
    {
        SDKManager.Instance().WatchRewardAd(this);

        AnalyticsEvent.CheckLogEvent(isUseAnalytics, () =>
        {
            AnalyticsEvent.LogItemClickEvent(analyticsKey, "ByWatch Ad");
        });
    }

    public override void OnRewardAdCompleted()
    {
        // Completions within 0.5 seconds of a handled one are ignored, so the reward is granted
        // only once. For example, a second call 0.2 s later sees keepTime at about 0.3 and
        // returns.
        if (keepTime > 0)
        {
            return;
        }
        keepTime = 0.5f;
        nowAdState = false;
        watchAdButton.gameObject.SetActive(false);
        noAdButton.gameObject.SetActive(true);
        if (OnReward != null)
        {
            OnReward.Invoke();
        }

        AnalyticsEvent.CheckLogEvent(isUseAnalytics, () =>
        {
            AnalyticsEvent.LogItemSuccessEvent(analyticsKey, "ByWatch Ad");
        });
    }
}
