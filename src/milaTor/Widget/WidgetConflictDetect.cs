// Widget system: checks of which widgets are open.
using System.Collections.Generic;

namespace milaTor.Widget
{
    public static class WidgetConflictDetect
    {
        /// <summary>
        /// True when a widget of the list is open, or, with requireTopWidget, is the top widget.
        /// </summary>
        public static bool CheckWidgetContainInList(List<WidgetName> list, bool requireTopWidget)
        {
            WidgetManager manager = WidgetManager.Instance;
            foreach (WidgetName id in list)
            {
                if (requireTopWidget ? manager.CheckTopWidget(id) : manager.GetWidget(id) != null)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
