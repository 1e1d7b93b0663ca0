using System;
using UnityEngine;
using eeGames.Widget;

// Tells whether a first-purchase offer is still unbought: an offer of the panel prefab whose car
// is still locked.
public class FirstPurchaseSingleton : MonoBehaviour
{
    public static FirstPurchaseSingleton instance;

    void Awake()
    {
        instance = this;
    }

    public bool CheckButtonState()
    {
        GameObject panel = (GameObject)Resources.Load("Widgets/" + WidgetName.FirstPuechasePanel);
        return Array.Exists(panel.GetComponentsInChildren<FirstPurchaseItem>(true), item => !item.FreshFirstPurchaseItemData());
    }
}
