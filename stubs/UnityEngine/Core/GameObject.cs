// Stand-in for the Unity engine: GameObject, Component, Behaviour (components, active state, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool dontDestroy;
        internal bool prefabRoot;
        string objTag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        internal GameObject(string name, bool rect, bool prefab = false)
        {
            objName = name;
            prefabRoot = prefab;
            Transform tr = rect ? new RectTransform() : new Transform();
            tr.go = this;
            components.Add(tr);
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        /// <summary>
        /// Any int is stored here. Unity accepts only layers 0 to 31 and logs an error for any
        /// other value.
        /// </summary>
        public int layer { get; set; }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentT)
                {
                    if (!t.go.active)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        internal bool IsTemplate => transform.root.go.prefabRoot;
        internal bool Live => !destroyed && activeInHierarchy && !IsTemplate;

        public string tag
        {
            get { return objTag; }
            // Any string is stored, even one that is not a defined tag. Unity throws when the tag
            // is not defined in its tag list.
            set { objTag = value; }
        }

        public bool CompareTag(string tag)
        {
            // This stub only compares strings, so an undefined tag gives false. Unity logs an
            // error that the tag is not defined.
            return objTag == tag;
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool wasLive = Live;
            active = value;
            Engine.LiveChanged(this, wasLive);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                return transform as RectTransform ?? Transform.MakeRect(this);
            }
            // Only RequireComponent is honoured here. DisallowMultipleComponent is not checked, so
            // a second such component is added. Unity refuses to add it and returns null.
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                {
                    if (req != null && GetComponent(req) == null)
                    {
                        AddComponent(req);
                    }
                }
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                Engine.behaviours.Add(mb);
                if (Live)
                {
                    Engine.Awaken(mb);
                }
            }
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component[] GetComponents(Type type)
        {
            var list = new List<Component>();
            Collect(type, false, false, list);
            return list.ToArray();
        }

        public T[] GetComponents<T>()
        {
            return Cast<T>(GetComponents(typeof(T)));
        }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            var list = new List<Component>();
            Collect(type, true, includeInactive, list);
            return list.Count > 0 ? list[0] : null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var list = new List<Component>();
            Collect(type, true, includeInactive, list);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive));
        }

        public Component GetComponentInParent(Type type, bool includeInactive = false)
        {
            Component[] all = GetComponentsInParent(type, includeInactive);
            return all.Length > 0 ? all[0] : null;
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            return (T)(object)GetComponentInParent(typeof(T), includeInactive);
        }

        public Component[] GetComponentsInParent(Type type, bool includeInactive = false)
        {
            var list = new List<Component>();
            if (includeInactive || activeInHierarchy)
            {
                for (Transform t = transform; t != null; t = t.parentT)
                {
                    t.go.Collect(type, false, true, list);
                }
            }
            return list.ToArray();
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            return Cast<T>(GetComponentsInParent(typeof(T), includeInactive));
        }

        void Collect(Type type, bool deep, bool includeInactive, List<Component> list)
        {
            if (deep && !includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    list.Add(c);
                }
            }
            if (deep)
            {
                foreach (Transform child in transform.children)
                {
                    if (includeInactive || child.go.active)
                    {
                        child.go.Collect(type, true, includeInactive, list);
                    }
                }
            }
        }

        static T[] Cast<T>(Component[] all)
        {
            var result = new T[all.Length];
            for (int i = 0; i < all.Length; i++)
            {
                result[i] = (T)(object)all[i];
            }
            return result;
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver && activeInHierarchy)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void SendMessageUpwards(string methodName, SendMessageOptions options)
        {
            SendMessageUpwards(methodName, null, options);
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool any = false;
            for (Transform t = transform; t != null; t = t.parentT)
            {
                any |= Engine.Send(t.go, methodName, value);
            }
            if (!any && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            BroadcastMessage(methodName, null, options);
        }

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            var list = new List<Component>();
            Collect(typeof(Transform), true, false, list);
            bool any = false;
            foreach (Component t in list)
            {
                any |= Engine.Send(t.go, methodName, parameter);
            }
            if (!any && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in Engine.objects)
            {
                if (go.objName == parts[0] && go.Live && (parts.Length == 1 || go.transform.parentT == null))
                {
                    if (parts.Length == 1)
                    {
                        return go;
                    }
                    Transform t = go.transform.Find(name.TrimStart('/').Substring(parts[0].Length + 1));
                    if (t != null && t.go.Live)
                    {
                        return t.go;
                    }
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Engine.objects.Find(go => go.objTag == tag && go.Live);
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go?.transform;

        internal override bool IsDead => destroyed || go == null || go.destroyed;

        public override string name
        {
            get { return go != null ? go.name : objName; }
            set
            {
                if (go != null)
                {
                    go.name = value;
                }
            }
        }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public bool CompareTag(string tag)
        {
            return go.CompareTag(tag);
        }

        internal virtual void StandInOnDestroy()
        {
        }

        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component[] GetComponents(Type type) => go.GetComponents(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public Component GetComponentInChildren(Type t, bool includeInactive = false) => go.GetComponentInChildren(t, includeInactive);
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) => go.GetComponentsInChildren(t, includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public Component GetComponentInParent(Type t, bool includeInactive = false) => go.GetComponentInParent(t, includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => go.GetComponentInParent<T>(includeInactive);
        public Component[] GetComponentsInParent(Type t, bool includeInactive = false) => go.GetComponentsInParent(t, includeInactive);
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => go.GetComponentsInParent<T>(includeInactive);
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);
        public void SendMessageUpwards(string methodName, SendMessageOptions options) => go.SendMessageUpwards(methodName, options);
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessageUpwards(methodName, value, options);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => go.BroadcastMessage(methodName, options);
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.BroadcastMessage(methodName, parameter, options);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                if (this is MonoBehaviour mb && go != null && go.Live && mb.awakened)
                {
                    if (value && !mb.enableCalled)
                    {
                        mb.enableCalled = true;
                        Engine.Call(mb, "OnEnable");
                    }
                    else if (!value)
                    {
                        Engine.Disable(mb);
                    }
                }
            }
        }

        public bool isActiveAndEnabled => isEnabled && go != null && go.activeInHierarchy;
    }
}
