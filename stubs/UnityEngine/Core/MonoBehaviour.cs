// Stand-in for the Unity engine: MonoBehaviour, Invoke, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awakened;
        internal bool enableCalled;
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.InvokeItem { owner = this, name = methodName, due = Time.time + time });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.InvokeItem { owner = this, name = methodName, due = Time.time + time, repeat = repeatRate });
        }

        public void CancelInvoke()
        {
            Engine.invokes.RemoveAll(i => i.owner == this);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => i.owner == this && i.name == methodName);
        }

        public bool IsInvoking()
        {
            return Engine.invokes.Exists(i => i.owner == this);
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.invokes.Exists(i => i.owner == this && i.name == methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // A null routine gives null in this stub, unlike Unity, which throws
            // NullReferenceException.
            if (routine == null)
            {
                return null;
            }
            if (IsDead || !go.Live)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.coroutines.ForEach(c => c.done |= c.owner == this && c.root == routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this)
            {
                routine.done = true;
            }
        }

        public void StopAllCoroutines()
        {
            Engine.coroutines.ForEach(c => c.done |= c.owner == this);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Time, Fixed, EndOfFrame, Child }

        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        readonly List<Coroutine> waiters = new List<Coroutine>();
        Wait wait;
        int yieldFrame;
        float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            stack.Push(routine);
        }

        internal bool ReadyIn(Wait phase)
        {
            if (owner.IsDead || !owner.go.Live)
            {
                done = true;
                return false;
            }
            switch (wait)
            {
                case Wait.Frame:
                    return phase == Wait.Frame && Time.frameCount > yieldFrame;
                case Wait.Time:
                    return phase == Wait.Frame && Time.frameCount > yieldFrame && Time.time >= resumeAt;
                case Wait.Child:
                    return false;
                default:
                    return phase == wait;
            }
        }

        internal void Step()
        {
            while (!done)
            {
                if (stack.Count == 0)
                {
                    done = true;
                    foreach (Coroutine w in waiters)
                    {
                        if (!w.done)
                        {
                            w.Step();
                        }
                    }
                    return;
                }
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex, owner);
                    done = true;
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    continue;
                }
                yieldFrame = Time.frameCount;
                switch (top.Current)
                {
                    case WaitForSeconds w:
                        wait = Wait.Time;
                        resumeAt = Time.time + w.seconds;
                        return;
                    case WaitForFixedUpdate _:
                        wait = Wait.Fixed;
                        return;
                    case WaitForEndOfFrame _:
                        wait = Wait.EndOfFrame;
                        return;
                    case Coroutine c:
                        if (c.done)
                        {
                            continue;
                        }
                        wait = Wait.Child;
                        c.waiters.Add(this);
                        return;
                    case IEnumerator e:
                        stack.Push(e);
                        continue;
                    default:
                        wait = Wait.Frame;
                        return;
                }
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float until = -1f;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (until < 0f)
                {
                    until = Time.realtimeSinceStartup + waitTime;
                }
                if (Time.realtimeSinceStartup < until)
                {
                    return true;
                }
                until = -1f;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitWhile(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting => predicate();
    }
}
