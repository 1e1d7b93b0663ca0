// Stand-in for EnhancedScroller: a looping window of cell views filled from its delegate.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScroller : MonoBehaviour
    {
        public enum TweenType { linear }

        const int visibleCells = 5;
        public IEnhancedScrollerDelegate Delegate;
        public int centerNumber = 2;
        public List<EnhancedScrollerCellView> activeCellViews = new List<EnhancedScrollerCellView>();
        public event Action<int> DragEndEvent;
        readonly List<EnhancedScrollerCellView> recycled = new List<EnhancedScrollerCellView>();
        int first;

        public int NumberOfCells { get { return Delegate.GetNumberOfCells(this); } }

        // For delegates: a recycled view of the prefab's type, else a new copy, under this scroller.
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            EnhancedScrollerCellView v = recycled.Find(r => r.GetType() == cellPrefab.GetType());
            if (v == null)
            {
                v = ((GameObject)Instantiate(cellPrefab.gameObject)).GetComponent<EnhancedScrollerCellView>();
                v.transform.SetParent(transform, false);
            }
            return v;
        }

        public void ReloadData()
        {
            first = 0;
            Fill();
        }

        // Refills the window with data indexes first..first+4, wrapping around the cell count.
        void Fill()
        {
            foreach (EnhancedScrollerCellView v in activeCellViews)
            {
                v.gameObject.SetActive(false);
                recycled.Add(v);
            }
            activeCellViews.Clear();
            int n = NumberOfCells;
            if (n == 0) return;
            first = (first % n + n) % n;
            for (int i = 0; i < visibleCells; i++)
            {
                EnhancedScrollerCellView v = Delegate.GetCellView(this, (first + i) % n, i);
                recycled.Remove(v);
                v.dataIndex = (first + i) % n;
                v.cellIndex = i;
                v.parentEnhancedScroller = this;
                v.gameObject.SetActive(true);
                activeCellViews.Add(v);
            }
        }

        // Offsets are not modelled: dataIndex becomes the first visible cell at once, and
        // jumpComplete runs after tweenTime (unscaled).
        public void JumpToDataIndex(int dataIndex, float scrollerOffset, float cellOffset, bool useSpacing, TweenType tweenType, float tweenTime, Action jumpComplete)
        {
            first = dataIndex;
            Fill();
            DOVirtual.DelayedCall(tweenTime, () => { if (jumpComplete != null) jumpComplete(); });
        }

        public void RefreshActive()
        {
            foreach (EnhancedScrollerCellView v in activeCellViews) v.RefreshCellView();
        }

        // Stands in for a finger drag: scrolls by `cells` and on release reports the centred data index.
        public void Drag(int cells)
        {
            first += cells;
            Fill();
            if (DragEndEvent != null) DragEndEvent(activeCellViews[centerNumber].dataIndex);
        }
    }

    public class EnhancedScrollerCellView : MonoBehaviour
    {
        public int dataIndex;
        public int cellIndex;
        public EnhancedScroller parentEnhancedScroller;

        public virtual void RefreshCellView() { }
    }
}
