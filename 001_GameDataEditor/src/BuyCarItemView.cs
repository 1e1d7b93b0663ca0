/*
 * Shows one car in a scrolling car-purchase list. SetData stores the car record and redraws the
 * icon, the lock overlay and the gift badge. A click scrolls the list so this cell lands at the
 * center, then tells the garage which car was chosen.
 */
using UnityEngine;
using GameDataEditor;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

public class BuyCarItemView : EnhancedScrollerCellView {

    private GDECarData _data;
    public Image view;
    public GameObject lockObj;
    public GameObject giftImage;
    public Garage garage;
    public int number;
    int _number;

    public void SetData(GDECarData data) {
        _data = data;
        RefreshCellView();
    }

    public override void RefreshCellView() {
        SetLock(!_data.isunlcok);
        view.overrideSprite = Resources.Load<Sprite>("Icon/CarIcons/" + _data.toshow);
        view.SetNativeSize();
        if (_data.buycarneedrealmoney == "gift") {
            giftImage.SetActive(true);
        } else {
            giftImage.SetActive(false);
        }
    }

    public void SetLock(bool isLock = true) {
        lockObj.SetActive(isLock);
    }

    public void OnClick() {
        // This is the offset from the centered index, wrapped by the cell count when negative. For
        // example, dataIndex 1, centerNumber 3 and 10 cells give -2, which wraps to 8.
        int to = dataIndex - parentEnhancedScroller.centerNumber;
        if (to < 0) {
            to = dataIndex - parentEnhancedScroller.centerNumber + parentEnhancedScroller.NumberOfCells;
        }
        // Captured at click time, so JumpOver reports the number held when the scroll began.
        _number = number;
        parentEnhancedScroller.JumpToDataIndex(to, 0, 0, true, EnhancedScroller.TweenType.linear, 0.2f, JumpOver);
    }

    public void JumpOver() {
        garage.BuyCarDragEnd(_number);
    }
}
