// A group of UITweens reset and played together.
using System.Collections.Generic;
using UnityEngine;

namespace milaTor.Widget
{
    public class UITweenList : MonoBehaviour
    {
        public List<global::UITween> tweens = new List<global::UITween>();

        public void SetTweensInitShow()
        {
            foreach (var tween in tweens)
            {
                tween.SetShow();
            }
        }

        public void SetTweenInitHide()
        {
            foreach (var tween in tweens)
            {
                tween.SetHide();
            }
        }

        /// <summary>
        /// Returns the time until the last show tween ends (its delay plus its loops).
        /// </summary>
        public float ShowTweens()
        {
            float duration = 0;
            foreach (var tween in tweens)
            {
                tween.Show();
                duration = Mathf.Max(duration, tween.showDelayTime + tween.showTime * Mathf.Max(1, tween.showLoopTime));
            }
            return duration;
        }
    }
}
