/*
 * Represents one first-purchase offer tied to a car. On Start it updates its own appearance,
 * listens for a FreshItem notification and routes its button click to a billing request through
 * the SDK manager. When the SDK reports success, BuySucceeded optionally stops interstitial ads,
 * runs the configured reward, updates the appearance and logs analytics. The appearance depends on
 * whether the car at carIndex is unlocked, read from the scene's Garage or, failing that, from the
 * game data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class FirstPurchaseItem : SDKComponent
{

    public float price;

    public Image icon;
    public Text addText;
    public Text priceText;

    public int carIndex;

    public GameObject buttonBuy;
    public GameObject mask;

    public string purchaseId = string.Empty;

    public bool removeAds = true;

    public UnityEvent purchaseReward = new UnityEvent();

    public void Start()
    {
        FreshItem();

        NotificationCenter.DefaultCenter.AddObserver(this, "FreshItem");

        gameObject.GetComponent<Button>().onClick.AddListener(delegate
        {
            OnPurchase();
        });
    }

    public void OnPurchase()
    {

        SDKManager.Instance().BillItem(this, purchaseId);
        AnalyticsEvent.LogItemClickEvent("first purchase item " + purchaseId);
    }

    public override void BuySucceeded()
    {
        string str = gameObject.name + "-> purchased _> Removead : " + removeAds;
        Debug.Log(str);

        if (removeAds)
        {
            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();

        }

        if(purchaseReward!=null)
        {
            purchaseReward.Invoke();
            // Refreshed after the reward, so a reward that unlocks the car hides the offer at
            // once.
            FreshItem();
        }

        if (GoogleAnalyticsV4.instance)
        {
            AnalyticsEvent.LogItemSuccessEvent("first purchase item " + purchaseId);
        }
    }

    public bool FreshFirstPurchaseItemData()
    {
        Garage garageObj = FindObjectOfType<Garage>();
        if (garageObj != null)
        {
            return garageObj.cars_ALL[carIndex].isunlcok;
        }
        else
        {
            // Without a Garage, cars are listed in the key order GetKeysBySchema returns, and
            // carIndex must be a valid index into that list.
            List<GameDataEditor.GDECarData> GDECarDatas = new List<GameDataEditor.GDECarData>();
            List<string> datakeys = Main.Sington().GetKeysBySchema("Car");

            for (int i = 0; i < datakeys.Count; i++)
            {
                GameDataEditor.GDECarData data;
                GameDataEditor.GDEDataManager.DataDictionary.TryGetCustom(datakeys[i], out data);
                GDECarDatas.Add(data);
            }

            return GDECarDatas[carIndex].isunlcok;

        }
    }

    public void FreshItem()
    {
        Debug.Log("-------->" + carIndex);
        if (mask != null)
        {
            Debug.Log("-------->" + FreshFirstPurchaseItemData());
            // Only an unlocked car changes the item: the mask turns on, the buy button hides and
            // the button is disabled. Nothing here turns them back.
            if (FreshFirstPurchaseItemData())
            {
                mask.SetActive(true);
                buttonBuy.SetActive(false);
                gameObject.GetComponent<Button>().enabled = false;

            }
        }
    }
}
