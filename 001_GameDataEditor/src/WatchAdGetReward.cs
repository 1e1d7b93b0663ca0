/*
 * Shows one of three buttons depending on whether SDKManager reports a rewarded ad as ready, and
 * invokes OnReward when an ad finishes. Start attaches button effects and click listeners, then
 * Update polls ad readiness every frame and refreshes which button is visible. OnRewardAdCompleted
 * uses keepTime, which Update counts down in unscaled time, to ignore repeated completion calls
 * that arrive close together.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class WatchAdGetReward : SDKComponent
{
	public string keyWord = string.Empty;

	public bool isUseAnalytics;
	public string analyticsKey;

	[Header ("观看广告的按钮.")]
	public Button watchAdButton;

	[Header ("等待广告的按钮.")]
	public Button waitAdButton;

	[Header ("没广告的按钮.")]
	public Button noAdButton;

	[Header ("剩余时间的文本对象.")]
	public Text text;

	/// <summary>
	/// 看多少次隔十分钟
	/// </summary>
	[Header ("看多少次隔十分钟.")]
	public int watchTimes =3;

	/// <summary>
	/// 隔多少秒
	/// </summary>
	[Header ("隔多少秒.")]
	public float waitTime = 600f;

	private bool nowAdState = false;
	private bool wait = false;

	private double lastTime = 0;


	/// <summary>
	/// 游戏开始时
	/// </summary>
	void Start ()
	{
		// autoAddWatchAdButtonEffect defaults to true; only the watch button's effect keeps
		// animating.
		if (autoAddWatchAdButtonEffect) {

			if (watchAdButton != null)
				watchAdButton.gameObject.AddComponent<WatchAdGetRewardButtonEffect> ();
			if (waitAdButton != null) {
				var effect = waitAdButton.gameObject.AddComponent<WatchAdGetRewardButtonEffect> ();
				effect.IsAnimate = false;
			}
			if (noAdButton != null) {
				var effect = noAdButton.gameObject.AddComponent<WatchAdGetRewardButtonEffect> ();
				effect.IsAnimate = false;
			}
			
		}
		//注册按键监听
		watchAdButton.onClick.AddListener (OnWatchVideo);
		noAdButton.onClick.AddListener (NoAdDialog);

		nowAdState = SDKManager.Instance ().IsRewardAdReady ();
		FreshButtonState ();
	}

	private float keepTime = 0;

	void Update ()
	{
		nowAdState = SDKManager.Instance ().IsRewardAdReady ();
		FreshButtonState ();
		if (keepTime > 0)
			keepTime -= Time.unscaledDeltaTime;
	}

	[ContextMenu ("FreshButtonState")]
	void FreshButtonState ()
	{
		// When wait is false, exactly one of watch or no-ad is visible: ready shows watch, not
		// ready shows no-ad; when wait is true only the wait button shows.
		ToggleButton (watchAdButton, nowAdState && !wait);
		ToggleButton (noAdButton, !nowAdState && !wait);
		ToggleButton (waitAdButton, wait);
	}

	public void ToggleButton (Button target, bool flag)
	{
		// Comparing activeSelf first avoids calling SetActive every frame when nothing changed.
		if (target != null && target.gameObject.activeSelf != flag) {
			target.gameObject.SetActive (flag);
		}
	}


	/// <summary>
	/// 显示视频
	/// </summary>
	public void OnWatchVideo ()
	{
		//播放激励广告
		SDKManager.Instance ().WatchRewardAd (this);
		AnalyticsEvent.CheckLogEvent (isUseAnalytics, () => {
			AnalyticsEvent.LogItemClickEvent (analyticsKey, "By" + "Watch" + " Ad");
		});
	}


	/// <summary>
	/// 没广告弹信息框
	/// </summary>
	public void NoAdDialog ()
	{
		InfoWindowsCtrl.AddNoAdInfo ();
	}


	/// <summary>
	/// 看视频结束后调用
	/// </summary>
	public override void OnRewardAdCompleted ()
	{
		Debug.Log (this.gameObject.name + "OnRewardAdCompleted");
		Debug.Log (keepTime);
		// Two completion callbacks 0.2 seconds apart grant the reward only once, since the first
		// sets keepTime to 0.5.
		if (keepTime > 0) {
			return;
		}
		keepTime = 0.5f;

		// Re-reading readiness here updates the buttons at once instead of on the next Update.
		nowAdState = SDKManager.Instance ().IsRewardAdReady ();
		FreshButtonState ();
		Debug.Log ("invoke");
		//执行发放奖励的回调
		if (OnReward != null) {
			OnReward.Invoke ();
		}

		AnalyticsEvent.CheckLogEvent (isUseAnalytics, () => {
			AnalyticsEvent.LogItemSuccessEvent (analyticsKey, "By" + "Watch" + " Ad");
		});
	}

	[Serializable]
	public class WatchAdEvent  :UnityEvent
	{
	}

	//设置要调用的方法
	public WatchAdEvent OnReward = new WatchAdEvent (); 

	public bool autoAddWatchAdButtonEffect = true;

}
