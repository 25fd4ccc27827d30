// Replacement of DOTween: the shortcut tweens on engine components that the game calls (target = the component).
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Make(() => target.position, v => target.position = Snap(v, snapping), endValue, duration, target);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Make(() => target.localPosition, v => target.localPosition = Snap(v, snapping), endValue, duration, target);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Make(() => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(snapping ? Mathf.Round(x) : x, p.y, p.z);
            }, endValue, duration, target);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Make(() => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(p.x, snapping ? Mathf.Round(y) : y, p.z);
            }, endValue, duration, target);
        }

        /// <summary>Fast takes the shortest way to the end angles; LocalAxisAdd turns by endValue about the local axes.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            if (mode == RotateMode.LocalAxisAdd)
            {
                Quaternion from = Quaternion.identity;
                return DOTween.Make(() =>
                {
                    from = target.localRotation;
                    return Vector3.zero;
                }, v => target.localRotation = from * Quaternion.Euler(v), endValue, duration, target);
            }
            // RotateMode.WorldAxisAdd also ends up here, so this stub tweens the local Euler
            // angles straight to endValue as absolute angles, while DOTween adds endValue as a
            // rotation about the world axes.
            TweenerCore<Vector3> t = DOTween.Make(() => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, target);
            if (mode == RotateMode.Fast)
            {
                t.fixEnd = (s, e) => new Vector3(s.x + Mathf.DeltaAngle(s.x, e.x), s.y + Mathf.DeltaAngle(s.y, e.y), s.z + Mathf.DeltaAngle(s.z, e.z));
            }
            return t;
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make(() => target.localScale, v => target.localScale = v, endValue, duration, target);
        }

        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Make(() => target.anchoredPosition3D, v => target.anchoredPosition3D = Snap(v, snapping), endValue, duration, target);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return DOTween.Make(() => target.sizeDelta, v => target.sizeDelta = snapping ? new Vector2(Mathf.Round(v.x), Mathf.Round(v.y)) : v, endValue, duration, target);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.Make(() => target.color, c => target.color = c, endValue, duration, target);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.Make(() => target.color.a, a =>
            {
                Color c = target.color;
                target.color = new Color(c.r, c.g, c.b, a);
            }, endValue, duration, target);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return DOTween.Make(() => target.fillAmount, f => target.fillAmount = f, Mathf.Clamp01(endValue), duration, target);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return DOTween.Make(() => target.color, c => target.color = c, endValue, duration, target);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.Make(() => target.alpha, a => target.alpha = a, endValue, duration, target);
        }

        static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
        }
    }
}
