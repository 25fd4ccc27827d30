// Stand-in for the Unity engine: the scene lists, the script lifecycle and the frame loop.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(Object obj, float time)> pendingDestroy = new List<(Object, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeItem> invokes = new List<InvokeItem>();
        internal static bool inFrame;
        internal static Action pendingSceneLoad;
        static float fixedAccumulator;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class InvokeItem
        {
            public MonoBehaviour owner;
            public string name;
            public float due;
            public float repeat;
        }

        static bool IsCoreBase(Type t)
        {
            return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component)
                || t == typeof(Object) || t == typeof(ScriptableObject) || t == typeof(object);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
            {
                return found;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && !IsCoreBase(t) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    {
                        if (found == null || m.GetParameters().Length == 0)
                        {
                            found = m;
                        }
                    }
                }
            }
            methods[(type, name)] = found;
            return found;
        }

        internal static bool Call(object target, string name, object arg = null)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null)
            {
                return false;
            }
            Invoke(target, m, arg);
            return true;
        }

        internal static void Invoke(object target, MethodInfo m, object arg)
        {
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
                object result = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
                // Any message that returns an IEnumerator starts a coroutine here, including
                // Update, FixedUpdate and LateUpdate, which Unity rejects as coroutines with a
                // script error.
                if (result is System.Collections.IEnumerator e && target is MonoBehaviour mb)
                {
                    mb.StartCoroutine(e);
                }
            }
            catch (Exception ex)
            {
                Debug.LogException(ex, target as Object);
            }
        }

        internal static bool Send(GameObject go, string name, object value)
        {
            if (go.destroyed || !go.activeInHierarchy)
            {
                return false;
            }
            bool any = false;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed)
                {
                    any |= Call(c, name, value);
                }
            }
            return any;
        }

        internal static void Awaken(MonoBehaviour mb)
        {
            if (!mb.awakened)
            {
                mb.awakened = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.enableCalled && !mb.destroyed && mb.go.Live)
            {
                mb.enableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (mb.enableCalled)
            {
                mb.enableCalled = false;
                Call(mb, "OnDisable");
            }
        }

        internal static void LiveChanged(GameObject go, bool wasLive)
        {
            bool live = go.Live;
            if (live && !wasLive)
            {
                Activate(go);
            }
            else if (wasLive && !live)
            {
                Deactivate(go);
            }
        }

        internal static void Activate(GameObject go)
        {
            if (!go.Live)
            {
                return;
            }
            for (int i = 0; i < go.components.Count; i++)
            {
                if (go.components[i] is MonoBehaviour mb && !mb.destroyed && go.Live)
                {
                    Awaken(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Activate(child.go);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Deactivate(child.go);
            }
        }

        internal static List<Object> Find(Type type, bool includeInactive)
        {
            var list = new List<Object>();
            foreach (GameObject go in objects)
            {
                if (go.destroyed || go.IsTemplate || (!includeInactive && !go.activeInHierarchy))
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    list.Add(go);
                }
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c) && !c.destroyed)
                    {
                        list.Add(c);
                    }
                }
            }
            return list;
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.Live)
                {
                    Deactivate(go);
                }
                SendDestroy(go);
                go.transform.parentT?.children.Remove(go.transform);
                go.transform.parentT = null;
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform)
                {
                    Debug.LogError("Destroying the transform component is not allowed.");
                    return;
                }
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    if (mb.awakened)
                    {
                        Call(mb, "OnDestroy");
                    }
                }
                // [RequireComponent] is not checked here, while Unity refuses to destroy a
                // component that another component on the same object requires.
                c.go?.components.Remove(c);
                KillComponent(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void SendDestroy(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awakened && !mb.destroyed)
                {
                    Call(mb, "OnDestroy");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                SendDestroy(child.go);
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                KillComponent(c);
            }
            foreach (Transform child in go.transform.children)
            {
                MarkDestroyed(child.go);
            }
        }

        static void KillComponent(Component c)
        {
            if (c.destroyed)
            {
                return;
            }
            try
            {
                c.StandInOnDestroy();
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                invokes.RemoveAll(i => i.owner == mb);
            }
        }

        internal static void RunFrame(float dt)
        {
            inFrame = true;
            Time.BeginFrame(dt);
            Input.BeginFrame();
            RunStarts();
            fixedAccumulator += Time.deltaTime;
            while (Time.fixedDeltaTime > 0f && fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.BeginFixed();
                ForEach("FixedUpdate");
                try
                {
                    Physics2D.StandInStep(Time.fixedDeltaTime);
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                }
                StepCoroutines(Coroutine.Wait.Fixed);
                Time.EndFixed();
            }
            RunStarts();
            ForEach("Update");
            StepCoroutines(Coroutine.Wait.Frame);
            RunInvokes();
            Animator.StepAll(Time.deltaTime);
            ForEach("LateUpdate");
            StepCoroutines(Coroutine.Wait.EndOfFrame);
            EndOfFrame();
            inFrame = false;
        }

        static void RunStarts()
        {
            int count = behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour mb = behaviours[i];
                if (!mb.started && mb.awakened && !mb.destroyed && mb.enabled && mb.go.Live)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
        }

        static void ForEach(string message)
        {
            // Behaviours get each message in the order they were added to behaviours.
            // [DefaultExecutionOrder] and the script execution order settings are not read here,
            // unlike in Unity.
            int count = behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour mb = behaviours[i];
                if (mb.started && !mb.destroyed && mb.enabled && mb.go.Live)
                {
                    MethodInfo m = FindMethod(mb.GetType(), message);
                    if (m != null)
                    {
                        Invoke(mb, m, null);
                    }
                }
            }
        }

        static void StepCoroutines(Coroutine.Wait phase)
        {
            int count = coroutines.Count;
            for (int i = 0; i < count; i++)
            {
                Coroutine co = coroutines[i];
                if (!co.done && co.ReadyIn(phase))
                {
                    co.Step();
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void RunInvokes()
        {
            foreach (InvokeItem inv in invokes.ToArray())
            {
                for (int n = 0; n < 100 && invokes.Contains(inv) && Time.time >= inv.due; n++)
                {
                    if (inv.repeat > 0f)
                    {
                        inv.due += inv.repeat;
                    }
                    else
                    {
                        invokes.Remove(inv);
                    }
                    if (!Call(inv.owner, inv.name))
                    {
                        Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.name + " couldn't be called.");
                    }
                }
            }
        }

        static void EndOfFrame()
        {
            // Pending destroys finish only here, after the end-of-frame coroutines, so those
            // coroutines still see the objects. Unity finishes them after the Update loop and
            // before rendering.
            for (int i = 0; i < pendingDestroy.Count; i++)
            {
                if (pendingDestroy[i].time <= Time.time)
                {
                    Object obj = pendingDestroy[i].obj;
                    pendingDestroy.RemoveAt(i--);
                    DestroyNow(obj);
                }
            }
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            PlayerPrefs.SaveIfDirty();
            if (pendingSceneLoad != null)
            {
                Action load = pendingSceneLoad;
                pendingSceneLoad = null;
                load();
            }
        }

        internal static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parentT == null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            behaviours.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingSceneLoad = null;
            fixedAccumulator = 0f;
            inFrame = false;
        }
    }
}
