/*
 * Holds serializable settings for pushing one widget. Push hands them, with the composite id, to
 * the WidgetManager singleton's Push and returns the Widget it gives back.
 */
namespace milaTor.Widget
{
    [System.Serializable]
    public class WidgetPushData
    {
        public WidgetName id;
        public WidgetName compositieId = WidgetName.None;
        public bool isPlayHideTween = true;
        public bool lastActive = false;
        public bool lastInteractive = false;
        public bool firstChild = false;
        public WidgetPushData widgetData;
        public bool isPlayShowTween = true;
        /// <summary>
        /// compositieId and widgetData are not set here, so compositieId stays None unless it is
        /// assigned after construction.
        /// </summary>
        public WidgetPushData(WidgetName id = WidgetName.DailyBonusPanel, bool isPlayHideTween = true, bool lastActive = false, bool lastInteractive = false, bool firstChild = false, bool isPlayShowTween = true)
        {
            this.id = id;
            this.isPlayHideTween = isPlayHideTween;
            this.lastActive = lastActive;
            this.lastInteractive = lastInteractive;
            this.firstChild = firstChild;
            this.isPlayShowTween = isPlayShowTween;
        }

        public Widget Push()
        {
            return wSingleton<WidgetManager>.Instance.Push(compositieId, id, isPlayHideTween, lastActive, lastInteractive, firstChild, isPlayShowTween);
        }

        /// <summary>
        /// Lists the fields as comma-separated values in the order Push passes them, with
        /// compositieId first.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}, {3}, {4}, {5}, {6}", compositieId, id, isPlayHideTween, lastActive, lastInteractive, firstChild, isPlayShowTween);
        }
    }
}
