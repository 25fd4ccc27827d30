// Base of the garage list cells (car and weapon items).
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace BRAVONIA.UI
{
    /// <summary>
    /// A cell showing one data item; number is the item's index in the list.
    /// </summary>
    public class ScrollerElementViewBase<TData> : EnhancedScrollerCellView
    {
        public TData _data;
        public Image view;
        /// <summary>
        /// Shown while the item is locked.
        /// </summary>
        public GameObject lockObject;

        public int number
        {
            get { return dataIndex; }
        }

        public virtual void SetLock(bool isLock = true)
        {
            UnlockTypePanel.ToggleOjectActive(lockObject, isLock);
        }

        public virtual void OnClick()
        {
            OnClick_Jump();
        }

        /// <summary>
        /// Snaps the list to this cell as a finished drag would, which selects it.
        /// </summary>
        public void OnClick_Jump()
        {
            parentEnhancedScroller.OnDragEndIndex(number);
        }
    }
}
