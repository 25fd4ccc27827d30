// Replacement of EnhancedScroller (EnhancedUI): asks its delegate for the cells, lays every cell out under the content, scrolls and jumps to data indexes.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);

        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);

        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    /// <summary>
    /// Every data index gets an active cell view on ReloadData (no culling); views are recycled by
    /// cellIdentifier on the next reload. ScrollPosition is the content's offset (a ScrollRect on
    /// this object may drag and clamp it); jumps set it unclamped.
    /// </summary>
    public class EnhancedScroller : MonoBehaviour, IEndDragHandler
    {
        public enum ScrollDirectionEnum
        {
            Vertical,
            Horizontal
        }

        public enum CellViewPositionEnum
        {
            Before,
            After
        }

        /// <summary>
        /// The library's TweenType also lists spring and a range of easing curves. This stub knows
        /// only immediate and linear, so a jump with tweenTime above zero always moves at constant
        /// speed.
        /// </summary>
        public enum TweenType
        {
            immediate,
            linear
        }

        public ScrollDirectionEnum scrollDirection;

        public float spacing;

        /// <summary>
        /// Where a drag end looks for the settled cell, and where OnDragEndIndex puts it, as
        /// fractions of the view and of the cell.
        /// </summary>
        public float snapWatchOffset = 0.5f;

        public float snapJumpToOffset = 0.5f;

        public float snapCellCenterOffset = 0.5f;

        public float snapTweenTime;

        /// <summary>
        /// Raised with the data index the list snapped to when a drag ends (or OnDragEndIndex).
        /// </summary>
        public event Action<int> DragEndEvent;

        public readonly List<EnhancedScrollerCellView> activeCellViews = new List<EnhancedScrollerCellView>();

        private readonly List<EnhancedScrollerCellView> recycledCellViews = new List<EnhancedScrollerCellView>();
        private readonly List<float> cellOffsets = new List<float>();
        private readonly List<float> cellSizes = new List<float>();
        private IEnhancedScrollerDelegate _delegate;
        private bool reloadData;
        private float scrollPosition;
        private bool tweening;
        private float tweenFrom;
        private float tweenTo;
        private float tweenTime;
        private float tweenElapsed;
        private Action tweenComplete;

        public IEnhancedScrollerDelegate Delegate
        {
            get { return _delegate; }
            set
            {
                _delegate = value;
                reloadData = true;
            }
        }

        public Transform Container
        {
            get
            {
                ScrollRect scrollRect = GetComponent<ScrollRect>();
                return scrollRect != null && scrollRect.content != null ? scrollRect.content : transform;
            }
        }

        public float ScrollRectSize
        {
            get
            {
                RectTransform rt = transform as RectTransform;
                if (rt == null)
                {
                    return 0f;
                }
                return scrollDirection == ScrollDirectionEnum.Vertical ? rt.rect.height : rt.rect.width;
            }
        }

        public float ScrollPosition
        {
            get
            {
                RectTransform content = Container as RectTransform;
                if (content != null && content != transform)
                {
                    return scrollDirection == ScrollDirectionEnum.Vertical ? content.anchoredPosition.y : -content.anchoredPosition.x;
                }
                return scrollPosition;
            }
            set
            {
                scrollPosition = value;
                RectTransform content = Container as RectTransform;
                if (content != null && content != transform)
                {
                    Vector2 p = content.anchoredPosition;
                    if (scrollDirection == ScrollDirectionEnum.Vertical)
                    {
                        p.y = scrollPosition;
                    }
                    else
                    {
                        p.x = -scrollPosition;
                    }
                    content.anchoredPosition = p;
                }
            }
        }

        /// <summary>
        /// Called by the delegate: a recycled view with the prefab's cellIdentifier, or a new copy
        /// of the prefab under the container.
        /// </summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            recycledCellViews.RemoveAll(v => v == null);
            EnhancedScrollerCellView view = recycledCellViews.Find(v => v.cellIdentifier == cellPrefab.cellIdentifier);
            if (view != null)
            {
                recycledCellViews.Remove(view);
            }
            else
            {
                view = Instantiate(cellPrefab);
                view.transform.SetParent(Container, false);
            }
            view.gameObject.SetActive(true);
            return view;
        }

        public void ReloadData()
        {
            reloadData = false;
            tweening = false;
            foreach (EnhancedScrollerCellView old in activeCellViews)
            {
                if (old == null)
                {
                    continue;
                }
                old.active = false;
                old.gameObject.SetActive(false);
                recycledCellViews.Add(old);
            }
            activeCellViews.Clear();
            cellOffsets.Clear();
            cellSizes.Clear();
            int count = _delegate != null ? _delegate.GetNumberOfCells(this) : 0;
            float offset = 0f;
            for (int i = 0; i < count; i++)
            {
                float size = _delegate.GetCellViewSize(this, i);
                EnhancedScrollerCellView view = _delegate.GetCellView(this, i, i);
                view.dataIndex = i;
                // Here cellIndex always equals dataIndex. In the library's looping mode, which
                // this stub does not have, repeated copies of the list give the same data index
                // different cell indexes.
                view.cellIndex = i;
                view.active = true;
                view.parentEnhancedScroller = this;
                Place(view.transform, offset, size);
                cellOffsets.Add(offset);
                cellSizes.Add(size);
                activeCellViews.Add(view);
                offset += size + spacing;
            }
            float contentSize = count > 0 ? offset - spacing : 0f;
            RectTransform content = Container as RectTransform;
            if (content != null && content != transform)
            {
                Vector2 s = content.sizeDelta;
                if (scrollDirection == ScrollDirectionEnum.Vertical)
                {
                    s.y = contentSize;
                }
                else
                {
                    s.x = contentSize;
                }
                content.sizeDelta = s;
            }
            // The library's ReloadData takes a scrollPositionFactor that can keep a relative
            // scroll position across the reload. Here a reload always goes back to zero.
            ScrollPosition = 0f;
        }

        public EnhancedScrollerCellView GetCellViewAtDataIndex(int dataIndex)
        {
            return activeCellViews.Find(v => v != null && v.dataIndex == dataIndex);
        }

        public float GetScrollPositionForDataIndex(int dataIndex, CellViewPositionEnum insertPosition)
        {
            if (cellOffsets.Count == 0)
            {
                return 0f;
            }
            dataIndex = Mathf.Clamp(dataIndex, 0, cellOffsets.Count - 1);
            return insertPosition == CellViewPositionEnum.Before ? cellOffsets[dataIndex] : cellOffsets[dataIndex] + cellSizes[dataIndex];
        }

        /// <summary>
        /// The data index of the cell that covers the given scroll position.
        /// </summary>
        private int GetCellViewIndexAtPosition(float position)
        {
            int index = 0;
            for (int i = 0; i < cellOffsets.Count; i++)
            {
                if (cellOffsets[i] <= position)
                {
                    index = i;
                }
            }
            return index;
        }

        /// <summary>
        /// Scrolls so that the point cellOffset (fraction of the cell) of the cell lies at
        /// scrollerOffset (fraction of the view); useSpacing false leaves the spacing out.
        /// </summary>
        public void JumpToDataIndex(int dataIndex, float scrollerOffset = 0f, float cellOffset = 0f, bool useSpacing = true, TweenType tweenType = TweenType.immediate, float tweenTime = 0f, Action jumpComplete = null)
        {
            if (reloadData)
            {
                ReloadData();
            }
            if (cellOffsets.Count == 0)
            {
                if (jumpComplete != null)
                {
                    jumpComplete();
                }
                return;
            }
            ScrollRect scrollRect = GetComponent<ScrollRect>();
            if (scrollRect != null)
            {
                scrollRect.StopMovement();
            }
            dataIndex = Mathf.Clamp(dataIndex, 0, cellOffsets.Count - 1);
            float target = cellOffsets[dataIndex] - scrollerOffset * ScrollRectSize + cellOffset * cellSizes[dataIndex];
            if (!useSpacing)
            {
                target -= dataIndex * spacing;
            }
            if (tweenType == TweenType.immediate || tweenTime <= 0f)
            {
                tweening = false;
                ScrollPosition = target;
                if (jumpComplete != null)
                {
                    jumpComplete();
                }
                return;
            }
            tweening = true;
            tweenFrom = ScrollPosition;
            tweenTo = target;
            this.tweenTime = tweenTime;
            tweenElapsed = 0f;
            tweenComplete = jumpComplete;
        }

        /// <summary>
        /// Snaps to the index as a finished drag would, then raises DragEndEvent.
        /// </summary>
        public void OnDragEndIndex(int index)
        {
            JumpToDataIndex(index, snapJumpToOffset, snapCellCenterOffset, true, snapTweenTime > 0f ? TweenType.linear : TweenType.immediate, snapTweenTime);
            if (DragEndEvent != null)
            {
                DragEndEvent(Mathf.Clamp(index, 0, Mathf.Max(0, cellOffsets.Count - 1)));
            }
        }

        /// <summary>
        /// This stub snaps on every drag end, as soon as the drag ends. The library snaps only when
        /// its snapping option is on, and only once the scroll speed has dropped below its velocity
        /// threshold.
        /// </summary>
        public void OnEndDrag(PointerEventData eventData)
        {
            OnDragEndIndex(GetCellViewIndexAtPosition(ScrollPosition + snapWatchOffset * ScrollRectSize));
        }

        private void Place(Transform cell, float offset, float size)
        {
            RectTransform rt = cell as RectTransform;
            if (rt == null)
            {
                cell.localPosition = scrollDirection == ScrollDirectionEnum.Vertical ? new Vector3(0f, -offset, 0f) : new Vector3(offset, 0f, 0f);
                return;
            }
            Vector2 p = rt.anchoredPosition;
            Vector2 s = rt.sizeDelta;
            if (scrollDirection == ScrollDirectionEnum.Vertical)
            {
                p.y = -offset;
                s.y = size;
            }
            else
            {
                p.x = offset;
                s.x = size;
            }
            rt.anchoredPosition = p;
            rt.sizeDelta = s;
        }

        private void Update()
        {
            if (reloadData)
            {
                ReloadData();
            }
            if (tweening)
            {
                tweenElapsed += Time.unscaledDeltaTime;
                ScrollPosition = Mathf.Lerp(tweenFrom, tweenTo, tweenElapsed / tweenTime);
                if (tweenElapsed >= tweenTime)
                {
                    tweening = false;
                    if (tweenComplete != null)
                    {
                        tweenComplete();
                    }
                }
            }
        }
    }
}
