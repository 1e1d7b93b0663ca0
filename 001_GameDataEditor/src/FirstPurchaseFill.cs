/*
 * Fills a set of first-purchase buttons from parallel lists, run from the component's context
 * menu. GetCashButtons gathers the child items in sibling order, and FillInfos then writes the
 * key, price, icon and header text into each one by index.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class FirstPurchaseFill : MonoBehaviour
{
    public List<FirstPurchaseItem> cashButtons = new List<FirstPurchaseItem>();
   

    public List<Sprite> cashButtonsIcons = new List<Sprite>();
    

    public List<string> itemsPurchaseKey = new List<string>();
    public List<float> itemsPurchasePrice = new List<float>();
    public List<string> headerInfo = new List<string>();

    private static Comparison<FirstPurchaseItem> my= delegate (FirstPurchaseItem a, FirstPurchaseItem b)
    {
        // Orders by sibling index, so list position follows hierarchy order.
        return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex();
    };

    [ContextMenu("GetCashButtons")]
    public void GetCashButtons()
    {
        cashButtons.Clear();
        cashButtons.AddRange(gameObject.GetComponentsInChildren<FirstPurchaseItem>());
        cashButtons.Sort(my);
    }

    [ContextMenu("FillInfos")]
    public void FillInfos()
    {
        // Each list must hold at least as many entries as cashButtons, or indexing throws.
        for (int i = 0; i < cashButtons.Count; i++)
        {
            cashButtons[i].purchaseId = itemsPurchaseKey[i];

            cashButtons[i].price = itemsPurchasePrice[i];

            // Formats to two decimals: 4.99 shows as "$4.99" and 3 as "$3.00".
            cashButtons[i].priceText.text = "$" + itemsPurchasePrice[i].ToString("f2");

            cashButtons[i].icon.sprite = cashButtonsIcons[i];

            cashButtons[i].icon.SetNativeSize();

            cashButtons[i].addText.text = headerInfo[i];
        }
    }
}
