using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    /// <summary>
    /// Base class for the cell views that the scroller uses.
    /// </summary>
    public class EnhancedScrollerCellView : MonoBehaviour
    {
        //Internal variables
        public string cellIdentifier;
        public int cellIndex;

        /// <summary>
        /// Set at runtime by the scroller and not saved with the prefab, so a stored value never
        /// leaks into a reused cell.
        /// </summary>
        [System.NonSerialized]
        public int dataIndex;
        [System.NonSerialized]
        public bool active;
        [System.NonSerialized]
        public EnhancedScroller parentEnhancedScroller;

        /// <summary>
        /// This function refreshes the cell's data.
        /// </summary>
        public virtual void RefreshCellView()
        {
        }
    }
}
