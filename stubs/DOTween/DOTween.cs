// Replacement of DOTween: the static entry points, eases, settings/control extensions and the hidden updater.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// This stub's Ease ends at InOutBounce and has no Flash, InFlash, OutFlash or InOutFlash
    /// members, which DOTween's Ease does have.
    /// </summary>
    public enum Ease
    {
        Unset,
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InQuart,
        OutQuart,
        InOutQuart,
        InQuint,
        OutQuint,
        InOutQuint,
        InExpo,
        OutExpo,
        InOutExpo,
        InCirc,
        OutCirc,
        InOutCirc,
        InElastic,
        OutElastic,
        InOutElastic,
        InBack,
        OutBack,
        InOutBack,
        InBounce,
        OutBounce,
        InOutBounce
    }

    public static class DOTween
    {
        /// <summary>
        /// Takes no settings and returns nothing here, whereas DOTween.Init accepts optional
        /// recycling, safe-mode and logging settings and returns an object for further setup.
        /// </summary>
        public static void Init()
        {
            DOTweenComponent.Ensure();
        }

        public static Sequence Sequence()
        {
            return DOTweenComponent.Add(new Sequence());
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, null);
        }

        /// <summary>Kills the running tweens whose target or id equals targetOrId; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            List<Tween> tweens = DOTweenComponent.Tweens;
            if (targetOrId == null || tweens == null)
            {
                return 0;
            }
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active && t.parent == null && (Equals(t.target, targetOrId) || Equals(t.id, targetOrId)))
                {
                    t.Kill(complete);
                    count++;
                }
            }
            return count;
        }

        internal static TweenerCore<float> Make(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration, object target)
        {
            return Register(new TweenerCore<float>(getter, setter, endValue, duration, Mathf.LerpUnclamped, (a, b) => a + b), target);
        }

        internal static TweenerCore<Vector2> Make(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration, object target)
        {
            return Register(new TweenerCore<Vector2>(getter, setter, endValue, duration, Vector2.LerpUnclamped, (a, b) => a + b), target);
        }

        internal static TweenerCore<Vector3> Make(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration, object target)
        {
            return Register(new TweenerCore<Vector3>(getter, setter, endValue, duration, Vector3.LerpUnclamped, (a, b) => a + b), target);
        }

        internal static TweenerCore<Color> Make(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration, object target)
        {
            return Register(new TweenerCore<Color>(getter, setter, endValue, duration, Color.LerpUnclamped, (a, b) => a + b), target);
        }

        static TweenerCore<T> Register<T>(TweenerCore<T> t, object target)
        {
            t.target = target;
            return DOTweenComponent.Add(t);
        }
    }

    public static class DOVirtual
    {
        /// <summary>Calls back after `delay` seconds (unscaled by default).</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Sequence s = DOTween.Sequence();
            s.duration = Math.Max(0, delay);
            s.isIndependentUpdate = ignoreTimeScale;
            s.onComplete = callback;
            return s;
        }

        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            return DOTween.To(() => from, x => onVirtualUpdate(x), to, duration);
        }
    }

    static class EaseManager
    {
        internal static float Evaluate(Ease ease, float t)
        {
            if (ease == Ease.Unset)
            {
                ease = Ease.OutQuad;
            }
            if (ease == Ease.Linear)
            {
                return t;
            }
            int index = ease - Ease.InSine;
            int family = index / 3;
            switch (index % 3)
            {
                case 0:
                    return In(family, t);
                case 1:
                    return 1 - In(family, 1 - t);
                default:
                    return t < 0.5f ? In(family, 2 * t) / 2 : 1 - In(family, 2 - 2 * t) / 2;
            }
        }

        /// <summary>The "In" curve of each family (Sine, Quad, Cubic, Quart, Quint, Expo, Circ, Elastic, Back, Bounce); Out and InOut mirror it.</summary>
        static float In(int family, float t)
        {
            switch (family)
            {
                case 0:
                    return 1 - MathF.Cos(t * MathF.PI / 2);
                case 1:
                case 2:
                case 3:
                case 4:
                    return MathF.Pow(t, family + 1);
                case 5:
                    return t <= 0 ? 0 : MathF.Pow(2, 10 * (t - 1));
                case 6:
                    return 1 - MathF.Sqrt(Math.Max(0, 1 - t * t));
                case 7:
                    return t <= 0 || t >= 1 ? t : -MathF.Pow(2, 10 * (t - 1)) * MathF.Sin((t - 1.075f) * 2 * MathF.PI / 0.3f);
                case 8:
                    return t * t * (2.70158f * t - 1.70158f);
                default:
                    return 1 - BounceOut(1 - t);
            }
        }

        static float BounceOut(float t)
        {
            if (t < 1 / 2.75f)
            {
                return 7.5625f * t * t;
            }
            if (t < 2 / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return 7.5625f * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return 7.5625f * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            t.curve = null;
            return t;
        }

        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            t.curve = animCurve;
            return t;
        }

        /// <summary>-1 loops forever; 0 counts as 1.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(1, loops);
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            return SetRelative(t, true);
        }

        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween
        {
            t.isRelative = isRelative;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Insert(s.duration, t);
            return s;
        }

        public static Sequence PrependInterval(this Sequence s, float interval)
        {
            foreach (Tween child in s.children)
            {
                child.startInParent += interval;
            }
            s.duration += interval;
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            t.Kill(complete);
        }

        /// <summary>Tweens play from their creation, so there is nothing left to start.</summary>
        public static void PlayForward(this Tween t)
        {
        }
    }

    public static class ShortcutExtensionsCommon
    {
        /// <summary>Kills the tweens whose target (or id) is this component.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }

    /// <summary>The hidden updater: one DontDestroyOnLoad object whose Update advances every running tween.
    /// The tween list lives on it, so destroying it (scene reset) drops all tweens.</summary>
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent current;
        readonly List<Tween> tweens = new List<Tween>();

        internal static List<Tween> Tweens
        {
            get { return current == null ? null : current.tweens; }
        }

        internal static void Ensure()
        {
            if (current == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                current = go.AddComponent<DOTweenComponent>();
            }
        }

        internal static T Add<T>(T t) where T : Tween
        {
            Ensure();
            current.tweens.Add(t);
            return t;
        }

        void Update()
        {
            int count = tweens.Count;
            for (int i = 0; i < count; i++)
            {
                Tween t = tweens[i];
                if (t.parent != null)
                {
                    continue;
                }
                try
                {
                    t.Advance(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e)
                {
                    t.active = false;
                    Debug.LogWarning("DOTween: a tween was killed after an error in its target or callback: " + e);
                }
            }
            tweens.RemoveAll(t => !t.active || t.parent != null);
        }
    }
}
