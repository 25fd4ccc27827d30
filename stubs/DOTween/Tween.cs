// Replacement of DOTween: tweens, tweeners and sequences, advanced on the stand-in clock.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360,
        /// <summary>
        /// DOTween also defines WorldAxisAdd, which sits between FastBeyond360 and LocalAxisAdd
        /// there; this stub leaves it out, so only the three modes named here can be passed.
        /// </summary>
        LocalAxisAdd = 3
    }

    public abstract class Tween
    {
        const float Epsilon = 0.0001f;

        internal object target;
        internal object id;
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve curve;
        internal bool isRelative;
        internal bool isIndependentUpdate;
        internal TweenCallback onComplete;
        internal TweenCallback onUpdate;
        internal bool active = true;
        internal bool started;
        internal bool completed;
        internal float delayElapsed;
        internal float elapsed;
        internal Sequence parent;
        internal float startInParent;

        internal float FullDuration
        {
            get { return delay + duration * Math.Max(loops, 1); }
        }

        internal bool TargetDestroyed
        {
            get
            {
                UnityEngine.Object o = target as UnityEngine.Object;
                return !ReferenceEquals(o, null) && o == null;
            }
        }

        internal abstract void Startup();

        /// <summary>Applies loop number `loop` at normalized position `position` (0..1, already mirrored for yoyo).</summary>
        internal abstract void Apply(int loop, float position);

        internal void Advance(float dt)
        {
            if (!active || completed)
            {
                return;
            }
            if (TargetDestroyed)
            {
                Kill(false);
                return;
            }
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay - Epsilon)
                {
                    return;
                }
                dt = Math.Max(0, delayElapsed - delay);
                delayElapsed = delay;
            }
            GotoElapsed(elapsed + dt);
        }

        /// <summary>Moves to `e` seconds after the delay: startup on first use, apply, callbacks.</summary>
        internal void GotoElapsed(float e)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            bool done = loops >= 0 && e >= duration * loops - Epsilon;
            int loop;
            float position;
            if (done)
            {
                elapsed = duration * loops;
                loop = loops - 1;
                position = 1;
            }
            else if (duration <= 0)
            {
                elapsed = e;
                loop = 0;
                position = 1;
            }
            else
            {
                elapsed = e;
                loop = (int)(e / duration);
                position = Mathf.Clamp01((e - loop * duration) / duration);
            }
            Apply(loop, loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - position : position);
            if (onUpdate != null)
            {
                onUpdate();
            }
            if (done)
            {
                completed = true;
                if (parent == null)
                {
                    active = false;
                }
                if (onComplete != null)
                {
                    onComplete();
                }
            }
        }

        /// <summary>Goes to the given time of the parent sequence's timeline.</summary>
        internal void GotoInParent(float time)
        {
            float e = time - startInParent - delay;
            if (active && !completed && e >= -Epsilon)
            {
                GotoElapsed(Math.Max(0, e));
            }
        }

        internal void Complete()
        {
            if (!active || completed || loops < 0)
            {
                return;
            }
            delayElapsed = delay;
            GotoElapsed(duration * loops);
        }

        internal virtual void Kill(bool complete)
        {
            if (!active)
            {
                return;
            }
            if (complete)
            {
                Complete();
            }
            active = false;
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener()
        {
        }
    }

    /// <summary>A tweener of one value of type T between its start (read at startup) and its end.</summary>
    internal sealed class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly T endValue;
        readonly Func<T, T, float, T> lerp;
        readonly Func<T, T, T> add;
        internal Func<T, T, T> fixEnd;
        T start;
        T end;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
            this.add = add;
        }

        internal override void Startup()
        {
            start = getter();
            if (isRelative)
            {
                end = add(start, endValue);
            }
            else
            {
                end = fixEnd != null ? fixEnd(start, endValue) : endValue;
            }
        }

        internal override void Apply(int loop, float position)
        {
            float t = curve != null ? curve.Evaluate(position) : EaseManager.Evaluate(ease, position);
            if (loopType == LoopType.Incremental)
            {
                t += loop;
            }
            setter(lerp(start, end, t));
        }
    }

    /// <summary>A timeline of nested tweens; it drives them itself (they leave the updater's list).</summary>
    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> children = new List<Tween>();

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        internal override void Startup()
        {
        }

        internal override void Apply(int loop, float position)
        {
            float time = position * duration;
            for (int i = 0; i < children.Count; i++)
            {
                // A child is skipped once completed and only ever moves forward from its last
                // time, so when a sequence loops, its nested tweens stay at their ends after the
                // first loop; DOTween instead replays them on every loop, and plays them backwards
                // on yoyo loops.
                children[i].GotoInParent(time);
            }
        }

        internal void Insert(float at, Tween t)
        {
            t.parent = this;
            t.startInParent = at;
            children.Add(t);
            duration = Math.Max(duration, at + t.FullDuration);
        }

        internal override void Kill(bool complete)
        {
            base.Kill(complete);
            for (int i = 0; i < children.Count; i++)
            {
                children[i].active = false;
            }
        }
    }
}
