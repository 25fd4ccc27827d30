// The widget framework's UITween: the global UITween plus by-id calls that also reach inactive objects, two-state toggles and by-name commands.
namespace milaTor.Widget
{
    public class UITween : global::UITween
    {
        /// <summary>
        /// includeInactive: the id lookup also finds tweens on inactive objects, and showing
        /// activates them.
        /// </summary>
        public static void ShowTween(string tweenId, bool includeInactive)
        {
            ToggleToState(tweenId, true, includeInactive, false);
        }

        public static void HideTween(string tweenId, bool includeInactive)
        {
            ToggleToState(tweenId, false, includeInactive, false);
        }

        public static void SetTweenShow(params string[] tweenIds)
        {
            foreach (var tweenId in tweenIds)
            {
                global::UITween.SetTweenShow(tweenId);
            }
        }

        public static void ToggleToState(string tweenId, bool state, bool includeInactive, bool withoutTween)
        {
            if (string.IsNullOrEmpty(tweenId))
            {
                return;
            }
            foreach (var tween in FindObjectsOfType<global::UITween>(includeInactive))
            {
                if (tween.tweenName == tweenId)
                {
                    ToggleToState(state, includeInactive, withoutTween, tween);
                }
            }
        }

        /// <summary>
        /// Plays the show or hide tween, or with withoutTween jumps to the shown target or the
        /// hidden values.
        /// </summary>
        public static void ToggleToState(bool state, bool includeInactive, bool withoutTween, global::UITween target)
        {
            if (state && includeInactive)
            {
                target.gameObject.SetActive(true);
            }
            if (withoutTween)
            {
                if (state)
                {
                    target.SetTarget();
                }
                else
                {
                    target.SetHide();
                }
            }
            else if (state)
            {
                target.Show();
            }
            else
            {
                target.Hide();
            }
        }

        public void SetUIHideByName()
        {
            SetTweenHide(tweenName);
        }

        public void ShowAllThisName()
        {
            ShowTween(tweenName, true);
        }

        public void HideAllThisName()
        {
            HideTween(tweenName, true);
        }
    }
}
