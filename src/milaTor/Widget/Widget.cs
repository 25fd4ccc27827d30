// Widget system: base of every widget prefab (the *W panels).
using UnityEngine;
using UnityEngine.Events;

namespace milaTor.Widget
{
    public class Widget : MonoBehaviour
    {
        /// <summary>
        /// Fired when the widget is popped, by another caller or by itself.
        /// </summary>
        public UnityEvent OnHide = new UnityEvent();

        public WidgetName Id { get; internal set; }

        internal WidgetManager manager;
        internal Widget below;
        internal bool isPlayHideTween;
        internal bool lastActive;
        internal bool lastInteractive;

        /// <summary>
        /// Stretches the widget over its parent (the whole screen); widgets laid out in their prefab override it empty.
        /// </summary>
        protected virtual void Awake()
        {
            RectTransform rect = transform as RectTransform;
            if (rect != null)
            {
                rect.anchorMin = Vector2.zero;
                rect.anchorMax = Vector2.one;
                rect.sizeDelta = Vector2.zero;
                rect.anchoredPosition = Vector2.zero;
            }
        }

        void OnDestroy()
        {
            DestroyWidget();
        }

        /// <summary>
        /// Releases the widget from the widget system when Unity destroys it.
        /// </summary>
        public void DestroyWidget()
        {
            if (manager != null)
            {
                manager.Release(this);
            }
        }
    }
}
