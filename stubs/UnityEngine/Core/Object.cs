// Stand-in for the Unity engine: UnityEngine.Object (fake null, Instantiate, Destroy, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8,
        DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61
    }

    public class Object
    {
        internal string objName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objName; }
            set { objName = value; }
        }

        public HideFlags hideFlags { get; set; }

        internal virtual bool IsDead => destroyed;

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = (object)x == null || x.IsDead;
            bool yn = (object)y == null || y.IsDead;
            if (xn || yn)
            {
                return xn && yn;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original, null, default, default, false);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Cloner.Instantiate(original, parent, default, default, false);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Instantiate(original, null, position, rotation, true);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Cloner.Instantiate(original, parent, position, rotation, true);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation, parent);
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj != null)
            {
                Engine.pendingDestroy.Add((obj, Time.time + t));
            }
        }

        /// <summary>
        /// allowDestroyingAssets is ignored, and every object goes to Engine.DestroyNow. Unity
        /// refuses to destroy an asset unless this flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false)
        {
            Engine.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null)
            {
                return;
            }
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.dontDestroy = true;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Engine.Find(type, false).ToArray();
        }

        public static Object[] FindObjectsOfType(Type type, bool includeInactive)
        {
            return Engine.Find(type, includeInactive).ToArray();
        }

        public static Object FindObjectOfType(Type type)
        {
            List<Object> all = Engine.Find(type, false);
            return all.Count > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>(false);
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            List<Object> all = Engine.Find(typeof(T), includeInactive);
            T[] result = new T[all.Count];
            for (int i = 0; i < all.Count; i++)
            {
                result[i] = (T)all[i];
            }
            return result;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }
    }

    public class ScriptableObject : Object
    {
    }
}
