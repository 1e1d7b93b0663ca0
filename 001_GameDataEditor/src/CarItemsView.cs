/*
 * Drives one wheel or paint cell in the garage item lists. Refreshing shows the lock overlay and
 * either the paint color or a wheel icon. A click previews the item through a ChangeColor or
 * ChangeWheel notification. If the item is locked, the click also opens an unlock prompt whose
 * answers call BuyYes or WatchBuyOk by name, and either one unlocks the record and previews it
 * again. OnClick_Jump scrolls the cell to the center and then reports its number to the garage's
 * paint or wheel handler.
 */
using UnityEngine;
using GameDataEditor;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

public class CarItemsView : EnhancedScrollerCellView {

    public enum ItemType {
        wheel,
        paint
    }

    public GDEItemData _data;
    public Image view;
    public GameObject lockObj;
    public ItemType type;
    public Garage garage;
    public int number;
    int _number;

    public void SetData(GDEItemData data) {
        _data = data;
        RefreshCellView();
    }

    public override void RefreshCellView() {
        SetLock(!_data.isunlcok);

        if (type == ItemType.paint) {
            view.color = _data.paintcolor;
        } else {
            view.overrideSprite = Resources.Load<Sprite>("Icon/" + _data.icon);
        }
    }

    public void SetLock(bool isLock = true) {
        lockObj.SetActive(isLock);
    }

    public void OnClick() {
        if (_data.isunlcok) {
            WatchAdToUnlockItem.CloseInfo();
        } else {
            if (type == ItemType.paint) {
                // The two method names passed here match the private handlers below, and the
                // prompt shows the item's price.
                WatchAdToUnlockItem.AddInfo(this.gameObject, "Do you wanna unlock this paint?", _data.money.ToString(), "BuyYes", "WatchBuyOk");
            }

            if (type == ItemType.wheel) {
                WatchAdToUnlockItem.AddInfo(this.gameObject, "Do you wanna unlock this tyre?", _data.money.ToString(), "BuyYes", "WatchBuyOk");
            }
        }
        // Runs whether or not the item is unlocked, so a locked item is still previewed.
        ChangeData();

    }

    void ChangeData() {
        if (type == ItemType.paint) {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeColor");
        }

        if (type == ItemType.wheel) {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeWheel");
        }
    }

    void WatchBuyOk() {
        _data.isunlcok = true;
        SetLock(false);
        ChangeData();
        MasterAudio.PlaySound("Buy");
    }

    void BuyYes() {
        // Buying needs the user's money to cover the price. With exactly enough, money reaches
        // zero and the item unlocks.
        if (Main.Sington().GetUserData().money >= _data.money) {
            Main.Sington().GetUserData().money -= _data.money;
            _data.isunlcok = true;
            SetLock(false);
            ChangeData();
            MasterAudio.PlaySound("Buy");
        } else {
            // Too little money opens a second prompt that names GoShop and OnClick.
            InfoWindowsCtrl.AddInfo(this.gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop", false, "OnClick");
        }
    }

    void GoShop() {
        eeGames.Widget.WidgetManager.Instance.Push(eeGames.Widget.WidgetName.ShopPanle);
    }

    public void OnClick_Jump() {
        int to = dataIndex - parentEnhancedScroller.centerNumber;
        if (to < 0) {
            to = dataIndex - parentEnhancedScroller.centerNumber + parentEnhancedScroller.NumberOfCells;
        }
        _number = number;
        parentEnhancedScroller.JumpToDataIndex(to, 0, 0, true, EnhancedScroller.TweenType.linear, 0.2f, JumpOver);
    }

    public void JumpOver() {
        if (type == ItemType.paint) {
            garage.PaintDragEnd(_number);
        }

        if (type == ItemType.wheel) {
            garage.WheelDragEnd(_number);
        }
    }
}
