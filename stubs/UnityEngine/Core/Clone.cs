// Stand-in for the Unity engine: Instantiate's deep copy of a hierarchy and of assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly engine = typeof(Object).Assembly;

        internal static Object Instantiate(Object original, Transform parent, Vector3 pos, Quaternion rot, bool placed)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object asset = (Object)Activator.CreateInstance(original.GetType(), true);
                map[original] = asset;
                CopyFields(original, asset, map);
                asset.objName = original.objName + "(Clone)";
                return asset;
            }
            GameObject copy = CreateTree(src, map);
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is Component c && !(c is Transform && c.GetType() == typeof(Transform)))
                {
                    CopyFields(c, pair.Value, map);
                }
            }
            Transform t = copy.transform;
            copy.objName = src.objName + "(Clone)";
            if (!placed && parent == null)
            {
                t.localPos = src.transform.position;
                t.localRot = src.transform.rotation;
            }
            if (parent != null)
            {
                t.SetParent(parent, false);
            }
            if (placed)
            {
                t.position = pos;
                t.rotation = rot;
            }
            Engine.Activate(copy);
            return (Object)map[original];
        }

        static GameObject CreateTree(GameObject src, Dictionary<object, object> map)
        {
            var copy = new GameObject(src.objName, src.transform is RectTransform) { layer = src.layer, tag = src.tag, active = src.active };
            map[src] = copy;
            Transform st = src.transform, ct = copy.transform;
            ct.localPos = st.localPos;
            ct.localRot = st.localRot;
            ct.localScl = st.localScl;
            map[st] = ct;
            for (int i = 1; i < src.components.Count; i++)
            {
                Component sc = src.components[i];
                var cc = (Component)Activator.CreateInstance(sc.GetType(), true);
                cc.go = copy;
                copy.components.Add(cc);
                if (cc is MonoBehaviour mb)
                {
                    Engine.behaviours.Add(mb);
                }
                if (sc is Behaviour sb)
                {
                    ((Behaviour)cc).enabled = sb.enabled;
                }
                map[sc] = cc;
            }
            foreach (Transform child in st.children)
            {
                GameObject cg = CreateTree(child.go, map);
                cg.transform.parentT = ct;
                ct.children.Add(cg.transform);
            }
            return copy;
        }

        static bool IsCore(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
                || t == typeof(Transform) || t == typeof(GameObject) || t == typeof(object);
        }

        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] cached))
            {
                return cached;
            }
            var list = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && !IsCore(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if (t.Assembly == engine)
                    {
                        list.Add(f);
                    }
                    else if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized && !f.IsInitOnly && Serializable(f.FieldType))
                    {
                        list.Add(f);
                    }
                }
            }
            return fieldCache[type] = list.ToArray();
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray)
            {
                // Arrays of arrays and lists of lists pass this check, though Unity's serializer
                // skips such nested collections.
                return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Serializable(t.GetGenericArguments()[0]);
            }
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.Assembly == engine)
            {
                return !typeof(Delegate).IsAssignableFrom(t) && !typeof(YieldInstruction).IsAssignableFrom(t);
            }
            // An interface or abstract field type is refused here even when the field has
            // [SerializeReference], which Unity accepts for such fields.
            return !t.IsInterface && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Fields(src.GetType()))
            {
                f.SetValue(dst, Copy(f.GetValue(src), map));
            }
        }

        static object Copy(object v, Dictionary<object, object> map)
        {
            // A null field stays null in the copy, whereas Unity's serializer fills a null field
            // of a serializable custom class with a new instance.
            if (v == null || v is string || v is Type || v is MemberInfo)
            {
                return v;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum)
            {
                return v;
            }
            // Because map compares by reference, a plain object reached through several fields, or
            // through a cycle, stays one shared object in the copy. Unity's serializer gives each
            // field of a custom class a separate copy unless the field has [SerializeReference].
            if (map.TryGetValue(v, out object done))
            {
                return done;
            }
            if (v is Object)
            {
                return v;
            }
            if (v is Delegate d)
            {
                return Repoint(d, map);
            }
            if (t.IsValueType)
            {
                if (t.Assembly != engine)
                {
                    CopyFields(v, v, map);
                }
                return v;
            }
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++)
                {
                    na.SetValue(Copy(a.GetValue(i), map), i);
                }
                return na;
            }
            if (t.Assembly == typeof(object).Assembly || t.Namespace != null && t.Namespace.StartsWith("System"))
            {
                return CopyCollection(v, t, map);
            }
            object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);
            map[v] = copy;
            // Nesting is followed to any depth here, while Unity's serializer stops custom classes
            // at a depth of ten levels.
            CopyFields(v, copy, map);
            return copy;
        }

        static object CopyCollection(object v, Type t, Dictionary<object, object> map)
        {
            if (!(v is IEnumerable) || t.GetConstructor(Type.EmptyTypes) == null)
            {
                return v;
            }
            object copy = Activator.CreateInstance(t);
            map[v] = copy;
            if (v is IDictionary dict)
            {
                foreach (DictionaryEntry e in dict)
                {
                    ((IDictionary)copy).Add(Copy(e.Key, map), Copy(e.Value, map));
                }
                return copy;
            }
            MethodInfo add = t.GetMethod("Add");
            if (add == null || add.GetParameters().Length != 1)
            {
                return v;
            }
            foreach (object e in (IEnumerable)v)
            {
                add.Invoke(copy, new[] { Copy(e, map) });
            }
            return copy;
        }

        static Delegate Repoint(Delegate d, Dictionary<object, object> map)
        {
            Delegate result = null;
            foreach (Delegate part in d.GetInvocationList())
            {
                Delegate one = part;
                if (part.Target != null && map.TryGetValue(part.Target, out object target) && !part.Method.IsStatic)
                {
                    one = Delegate.CreateDelegate(d.GetType(), target, part.Method, false) ?? part;
                }
                else if (part.Target != null && part.Target.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false))
                {
                    // A listener with arguments (a persistent call with an object argument) is a closure:
                    // one that captured objects inside the copied hierarchy gets a copy pointing at their copies.
                    FieldInfo[] fields = part.Target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (Array.Exists(fields, f => f.GetValue(part.Target) is object v && map.ContainsKey(v)))
                    {
                        object closure = RuntimeHelpers.GetUninitializedObject(part.Target.GetType());
                        foreach (FieldInfo f in fields)
                        {
                            object value = f.GetValue(part.Target);
                            f.SetValue(closure, value != null && map.TryGetValue(value, out object mapped) ? mapped : value);
                        }
                        one = Delegate.CreateDelegate(d.GetType(), closure, part.Method, false) ?? part;
                    }
                }
                result = Delegate.Combine(result, one);
            }
            return result;
        }
    }
}
