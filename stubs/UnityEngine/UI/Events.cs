// Stand-in for the Unity engine: UnityEngine.Events (UnityEvent, UnityEvent<T...>, UnityAction).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    [Serializable]
    public abstract class UnityEventBase
    {
        /// <summary>
        /// This holds only listeners added at runtime; unlike Unity, there are no persistent
        /// listeners set in the Inspector.
        /// </summary>
        internal List<Delegate> m_Calls = new List<Delegate>();

        public void RemoveAllListeners()
        {
            m_Calls.Clear();
        }

        protected void AddCall(Delegate call)
        {
            if (call != null)
            {
                m_Calls.Add(call);
            }
        }

        protected void RemoveCall(Delegate call)
        {
            m_Calls.RemoveAll(d => d.Equals(call));
        }

        // Listeners whose target object was destroyed are skipped, as in Unity.
        protected IEnumerable<T> Calls<T>() where T : Delegate
        {
            foreach (Delegate d in m_Calls.ToArray())
            {
                Object o = d.Target as Object;
                if (ReferenceEquals(o, null) || o != null)
                {
                    yield return (T)d;
                }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(call); }
        public void RemoveListener(UnityAction call) { RemoveCall(call); }

        public void Invoke()
        {
            foreach (UnityAction a in Calls<UnityAction>())
            {
                a();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> a in Calls<UnityAction<T0>>())
            {
                a(arg0);
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { RemoveCall(call); }

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (UnityAction<T0, T1> a in Calls<UnityAction<T0, T1>>())
            {
                a(arg0, arg1);
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0, T1, T2> call) { RemoveCall(call); }

        public void Invoke(T0 arg0, T1 arg1, T2 arg2)
        {
            foreach (UnityAction<T0, T1, T2> a in Calls<UnityAction<T0, T1, T2>>())
            {
                a(arg0, arg1, arg2);
            }
        }
    }
}
