/*
 * Base scroller delegate for one item list of the selected car. A subclass supplies the list and
 * the item type. Every count and every cell is read from garage.cars[garage.nowCar], so after
 * nowCar changes, FreshView(true) rebuilds the cells against the new list, while FreshView(false)
 * only refreshes the cells already active.
 */
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;
using EnhancedUI.EnhancedScroller;

// Scroller delegate over one item list of the current car; PaintItemControl and WheelItemControl
// choose the list.
public abstract class CarItemControl : MonoBehaviour, IEnhancedScrollerDelegate
{
    public Garage garage;
    public EnhancedScroller scroller;
    public CarItemsView cellPrefab;

    /// <summary>
    /// Copied into every cell, so a shared view prefab can tell a paint from a wheel.
    /// </summary>
    protected abstract CarItemsView.ItemType Type { get; }

    protected abstract List<GDEItemData> Items(GDECarData car);

    public int GetNumberOfCells(EnhancedScroller s)
    {
        return Items(garage.cars[garage.nowCar]).Count;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller s, int dataIndex, int cellIndex)
    {
        CarItemsView cell = s.GetCellView(cellPrefab) as CarItemsView;
        cell.garage = garage;
        cell.number = dataIndex;
        cell.type = Type;
        cell.SetData(Items(garage.cars[garage.nowCar])[dataIndex]);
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
        // Centres index the same way as BuyCarControl.JumpTo. For example, index 0 with
        // centerNumber 3 among 8 cells gives -3, which wraps to 5.
        int to = index - scroller.centerNumber;
        if (to < 0) to += scroller.NumberOfCells;
        scroller.JumpToDataIndex(to, 0, 0, true, EnhancedScroller.TweenType.linear, 0, null);
    }
}
