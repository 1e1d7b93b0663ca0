/*
 * Opens one unlock window from a resource and reports its outcome to a target object by message
 * name. The buy button sends the buy message at once, while the watch button asks the SDK manager
 * for a reward ad and only the completion callback sends the watch message. Each send closes the
 * window first, and opening a window destroys any earlier one.
 */
using UnityEngine;
using UnityEngine.UI;

// The unlock window (prefab "WatchAdToUnlockItem"): buy with cash sends buyMethod to the target,
// a watched ad sends watchMethod. One window at a time.
public class WatchAdToUnlockItem : SDKComponent
{
    static WatchAdToUnlockItem current;
    public Text info;
    public Text priceText;
    public Button buyButton;
    public Button watchButton;
    public Button closeButton;
    GameObject target;
    string buyMethod, watchMethod;

    void Awake()
    {
        buyButton.onClick.AddListener(OnBuy);
        watchButton.onClick.AddListener(OnWatchAd);
        closeButton.onClick.AddListener(CloseInfo);
    }

    public static void AddInfo(GameObject target, string message, string price, string buyMethod, string watchMethod)
    {
        CloseInfo();
        current = ((GameObject)Instantiate(Resources.Load("WatchAdToUnlockItem"))).GetComponent<WatchAdToUnlockItem>();
        current.target = target;
        current.buyMethod = buyMethod;
        current.watchMethod = watchMethod;
        current.info.text = message;
        current.priceText.text = price;
    }

    public static void CloseInfo()
    {
        if (current != null) Destroy(current.gameObject);
        current = null;
    }

    public void OnBuy()
    {
        Send(buyMethod);
    }

    public void OnWatchAd()
    {
        SDKManager.Instance().WatchRewardAd(this);
    }

    public override void OnRewardAdCompleted()
    {
        Send(watchMethod);
    }

    void Send(string method)
    {
        // The static current window is cleared before SendMessage, so a receiver that opens a new
        // window through AddInfo keeps it instead of having it closed right after.
        CloseInfo();
        target.SendMessage(method);
    }
}
