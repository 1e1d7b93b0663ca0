using UnityEngine;
using EnhancedUI.EnhancedScroller;

// Scroller delegate over the current car's wheels.
public class WheelItemControl : MonoBehaviour, IEnhancedScrollerDelegate
{
    public Garage garage;
    public EnhancedScroller scroller;
    public CarItemsView cellPrefab;

    public int GetNumberOfCells(EnhancedScroller s)
    {
        return garage.cars[garage.nowCar].wheel_list.Count;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller s, int dataIndex, int cellIndex)
    {
        CarItemsView cell = s.GetCellView(cellPrefab) as CarItemsView;
        cell.garage = garage;
        cell.number = dataIndex;
        cell.type = CarItemsView.ItemType.wheel;
        cell.SetData(garage.cars[garage.nowCar].wheel_list[dataIndex]);
        return cell;
    }

    public void FreshView(bool reload)
    {
        scroller.Delegate = this;
        if (reload) scroller.ReloadData();
        else scroller.RefreshActive();
    }

    public void JumpTo(int index)
    {
        int to = index - scroller.centerNumber;
        if (to < 0) to += scroller.NumberOfCells;
        scroller.JumpToDataIndex(to, 0, 0, true, EnhancedScroller.TweenType.linear, 0, null);
    }
}
