// Base of the garage lists (cars, guns, saws) that fill an EnhancedScroller from a data list.
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;
using UnityEngine;

namespace BRAVONIA.UI
{
    /// <summary>
    /// Feeds targetList to the scroller: one cell per item, made from cellViewPrefab and bound by
    /// SetViewData.
    /// </summary>
    public abstract class ScrollerControlBase<TData, TView> : MonoBehaviour, IEnhancedScrollerDelegate
        where TData : IGDEData, new()
        where TView : ScrollerElementViewBase<TData>
    {
        public EnhancedScroller scroller;
        public TView cellViewPrefab;

        public abstract List<TData> targetList { get; }

        public virtual void SetViewData(TView cellView, TData cellData)
        {
            cellView._data = cellData;
            cellView.RefreshCellView();
        }

        /// <summary>
        /// Rebuilds the cells from targetList; the scroll position is kept unless resetPosition.
        /// </summary>
        public void FreshView(bool resetPosition = false)
        {
            float position = scroller.ScrollPosition;
            scroller.Delegate = this;
            scroller.ReloadData();
            if (!resetPosition)
            {
                scroller.ScrollPosition = position;
            }
        }

        public void JumpTo(string key, float time = 0.3f)
        {
            JumpTo(targetList.GetElementIndex(key), time);
        }

        /// <summary>
        /// Scrolls the cell of that data index to the snap point; no drag-end is raised.
        /// </summary>
        public void JumpTo(int index, float time)
        {
            scroller.JumpToDataIndex(index, scroller.snapJumpToOffset, scroller.snapCellCenterOffset, true, time > 0f ? EnhancedScroller.TweenType.linear : EnhancedScroller.TweenType.immediate, time);
        }

        public bool CheckInViewPosition(TView view)
        {
            float start = scroller.GetScrollPositionForDataIndex(view.dataIndex, EnhancedScroller.CellViewPositionEnum.Before);
            float end = scroller.GetScrollPositionForDataIndex(view.dataIndex, EnhancedScroller.CellViewPositionEnum.After);
            return start >= scroller.ScrollPosition && end <= scroller.ScrollPosition + scroller.ScrollRectSize;
        }

        public TView GetElement(int dataIndex)
        {
            return scroller.GetCellViewAtDataIndex(dataIndex) as TView;
        }

        public int GetNumberOfCells(EnhancedScroller _scroller)
        {
            return targetList.Count;
        }

        /// <summary>
        /// Cells are as long as the prefab along the scroll direction.
        /// </summary>
        public float GetCellViewSize(EnhancedScroller _scroller, int dataIndex)
        {
            Rect rect = ((RectTransform)cellViewPrefab.transform).rect;
            return _scroller.scrollDirection == EnhancedScroller.ScrollDirectionEnum.Vertical ? rect.height : rect.width;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller _scroller, int dataIndex, int cellIndex)
        {
            TView view = (TView)_scroller.GetCellView(cellViewPrefab);
            view.dataIndex = dataIndex;
            SetViewData(view, targetList[dataIndex]);
            return view;
        }
    }
}
