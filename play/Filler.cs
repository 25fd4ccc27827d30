using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Does what the scene and prefab files do for every field nobody wires by hand: Unity never leaves a
/// serialized string, list or [Serializable] class null, and a designer fills each object reference.
/// Here an unset reference to a component gets the object's own component of that type, else the
/// scene's object of that type (a shared singleton), else a child GameObject with that component,
/// filled the same way; a GameObject or Transform gets an empty child (with a RectTransform, as UI
/// objects have); an asset gets a blank placeholder, and an empty array of art a few blank pieces.
/// Fields marked [ReadOnly] are run-time state and stay unset.
/// </summary>
public static class Filler
{
    /// <summary>Scene objects that unset references of their type point at.</summary>
    public static readonly Dictionary<Type, Component> shared = new Dictionary<Type, Component>();

    /// <summary>Types that exist only as spawned or run-time objects; references to them stay unset.</summary>
    public static readonly HashSet<Type> runtimeOnly = new HashSet<Type>
    {
        typeof(Car), typeof(Gun), typeof(Saw), typeof(Zombie), typeof(Road), typeof(SceneData), typeof(Camera),
    };

    /// <summary>The plain kind a placeholder takes for a field of an abstract engine type.</summary>
    static readonly Dictionary<Type, Type> concrete = new Dictionary<Type, Type>
    {
        { typeof(Collider2D), typeof(BoxCollider2D) },
        { typeof(UnityEngine.UI.Graphic), typeof(UnityEngine.UI.Image) },
        { typeof(UnityEngine.UI.MaskableGraphic), typeof(UnityEngine.UI.Image) },
        { typeof(UnityEngine.UI.Selectable), typeof(UnityEngine.UI.Button) },
        { typeof(Renderer), typeof(SpriteRenderer) },
    };

    const int MaxDepth = 3;
    const int ArtCount = 5;

    static bool IsAsset(Type t)
    {
        return typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t);
    }

    /// <summary>Fills every component under the root (the root included).</summary>
    public static void FillAll(GameObject root)
    {
        foreach (Component c in root.GetComponentsInChildren<Component>(true))
        {
            Fill(c, 0);
        }
        // A text with parameters: its Localize hands each translation to InfoParamsLocalize.
        foreach (I2.Loc.InfoParamsLocalize info in root.GetComponentsInChildren<I2.Loc.InfoParamsLocalize>(true))
        {
            info.item.LocalizeEvent.AddListener(info.OnLocalizeEvent);
        }
    }

    static bool IsProject(Type t)
    {
        return t.Assembly != typeof(Object).Assembly && !t.Assembly.FullName.StartsWith("System") && !t.Assembly.FullName.StartsWith("mscorlib");
    }

    static void Fill(Component c, int depth)
    {
        if (IsProject(c.GetType()))
        {
            FillFields(c, c.gameObject, depth);
        }
    }

    static IEnumerable<FieldInfo> SerializedFields(Type type)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = type; t != null && IsProject(t); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(flags))
            {
                if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.IsDefined(typeof(ReadOnlyAttribute)))
                {
                    continue;
                }
                yield return f;
            }
        }
    }

    static void FillFields(object target, GameObject owner, int depth)
    {
        foreach (FieldInfo f in SerializedFields(target.GetType()))
        {
            object value = f.GetValue(target);
            object filled = Make(f.FieldType, f.Name, value, owner, depth);
            if (!ReferenceEquals(filled, value))
            {
                f.SetValue(target, filled);
            }
            // A text the code shows a term on (Localize.SetText, caching its Localize in the field named after the
            // text) carries that Localize, so it follows a change of language.
            if (filled is UnityEngine.UI.Text text && f.DeclaringType.GetField(f.Name + "Localize", BindingFlags.Instance | BindingFlags.NonPublic) != null && text.GetComponent<I2.Loc.Localize>() == null)
            {
                text.gameObject.AddComponent<I2.Loc.Localize>();
            }
        }
    }

    static object Make(Type type, string name, object value, GameObject owner, int depth)
    {
        if (type == typeof(string))
        {
            return value ?? "";
        }
        if (typeof(Object).IsAssignableFrom(type))
        {
            if (value is Object o && o != null)
            {
                return value;
            }
            return Placeholder(type, name, owner, depth);
        }
        if (typeof(Delegate).IsAssignableFrom(type) || !IsSerializable(type))
        {
            return value;
        }
        if (type.IsArray)
        {
            Type element = type.GetElementType();
            if ((value == null || ((Array)value).Length == 0) && IsAsset(element))
            {
                // Art drawn per level or state (up to five upgrade levels): blank pieces.
                Array art = Array.CreateInstance(element, ArtCount);
                for (int i = 0; i < ArtCount; i++)
                {
                    art.SetValue(Resources.Load(name + (i + 1), element), i);
                }
                return art;
            }
            return value ?? Array.CreateInstance(element, 0);
        }
        if (value == null)
        {
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null)
            {
                return null;
            }
            value = Activator.CreateInstance(type);
        }
        if (value is IList)
        {
            return value;
        }
        FillFields(value, owner, depth);
        return value;
    }

    static bool IsSerializable(Type type)
    {
        if (type.IsArray)
        {
            return true;
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            return true;
        }
        return type.IsClass && type.IsSerializable && IsProject(type);
    }

    static object Placeholder(Type type, string name, GameObject owner, int depth)
    {
        if (type == typeof(GameObject))
        {
            return Child(owner, name);
        }
        if (type == typeof(Transform) || type == typeof(RectTransform))
        {
            return Child(owner, name).transform;
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            Component own = owner.GetComponent(type);
            if (own != null)
            {
                return own;
            }
            foreach (KeyValuePair<Type, Component> s in shared)
            {
                if (type.IsAssignableFrom(s.Key) && s.Value != null)
                {
                    return s.Value;
                }
            }
            if (concrete.TryGetValue(type, out Type plain))
            {
                type = plain;
            }
            if (type.IsAbstract || runtimeOnly.Contains(type) || depth >= MaxDepth)
            {
                return null;
            }
            GameObject child = Child(owner, name);
            if (typeof(UnityEngine.UI.Selectable).IsAssignableFrom(type))
            {
                // A button or toggle comes with its image, as Unity's UI menu makes it.
                child.AddComponent<UnityEngine.UI.Image>();
            }
            Component c = child.AddComponent(type);
            Fill(c, depth + 1);
            return c;
        }
        if (type.IsAbstract)
        {
            return null;
        }
        return Resources.Load(name, type);
    }

    public static GameObject Child(GameObject owner, string name)
    {
        var child = new GameObject(name);
        child.AddComponent<RectTransform>();
        child.transform.SetParent(owner.transform, false);
        return child;
    }
}
