/*
 * Feeds an EnhancedScroller from garage.cars. The scroller asks for the count, then for each
 * visible slot asks for a recycled BuyCarItemView bound to the garage, its data index and that car
 * record. freshData sets this object as the delegate, then either rebuilds all cells or refreshes
 * only the active ones.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;

// Scroller delegate over the garage's cars of the current type.
public class BuyCarControl : MonoBehaviour, IEnhancedScrollerDelegate
{
    public Garage garage;
    public EnhancedScroller scroller;
    public BuyCarItemView cellPrefab;

    public int GetNumberOfCells(EnhancedScroller s)
    {
        return garage.cars.Count;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller s, int dataIndex, int cellIndex)
    {
        BuyCarItemView cell = s.GetCellView(cellPrefab) as BuyCarItemView;
        cell.garage = garage;
        cell.number = dataIndex;
        cell.SetData(garage.cars[dataIndex]);
        return cell;
    }

    public void freshData(bool reload)
    {
        scroller.Delegate = this;
        if (reload) scroller.ReloadData();
        else scroller.RefreshActive();
    }

    public void JumpTo(int index)
    {
        // Offsets the target so that index lands in the scroller's centre slot, and wraps a
        // negative result by the cell count. For example, index 1 with centerNumber 2 among 10
        // cells gives -1, which wraps to 9.
        int to = index - scroller.centerNumber;
        if (to < 0) to += scroller.NumberOfCells;
        scroller.JumpToDataIndex(to, 0, 0, true, EnhancedScroller.TweenType.linear, 0, null);
    }
}
