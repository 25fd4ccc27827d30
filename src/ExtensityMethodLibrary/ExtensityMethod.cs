/*
 * Static helpers for lists, names, layers, hierarchy checks and enum parsing, each a thin wrapper
 * over a Unity or .NET call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ExtensityMethodLibrary
{
    public static class ExtensityMethod
    {
        /// <summary>
        /// Removes null and destroyed entries.
        /// </summary>
        public static void ClearNullItem<T>(ref List<T> list)
        {
            // Unity's overloaded == makes destroyed objects equal null, which the generic item ==
            // null comparison does not see, hence the second test.
            list.RemoveAll(item => item == null || (item is UnityEngine.Object obj && obj == null));
        }

        /// <summary>
        /// Sorts by name, ascending unless decrease is true.
        /// </summary>
        public static void SortByName(ref List<GameObject> list, bool decrease)
        {
            // Ordinal, so uppercase sorts before lowercase and "item10" before "item2".
            list.Sort(NameIncreaseComparison);
            if (decrease)
            {
                list.Reverse();
            }
        }

        public static int NameIncreaseComparison<T>(T a, T b) where T : UnityEngine.Object
        {
            return string.CompareOrdinal(a.name, b.name);
        }

        public static List<T> GetComponentsInChildren<T>(GameObject root, bool includeInactive)
        {
            return new List<T>(root.GetComponentsInChildren<T>(includeInactive));
        }

        public static void SetGameObjectLayer(GameObject obj, int layer, bool includeChildren)
        {
            if (includeChildren)
            {
                obj.SetLayerWithChild(layer);
            }
            else
            {
                obj.layer = layer;
            }
        }

        /// <summary>
        /// True if node is below parent in the hierarchy.
        /// </summary>
        public static bool HasChildNode(this Transform parent, Transform node)
        {
            // IsChildOf is also true for the transform itself, so that case is excluded.
            return node != parent && node.IsChildOf(parent);
        }

        public static T ParseEumn<T>(string value)
        {
            // Case-sensitive; an unknown name throws ArgumentException.
            return (T)Enum.Parse(typeof(T), value);
        }

        public static List<string> EnumValues(this Type enumType)
        {
            return new List<string>(Enum.GetNames(enumType));
        }
    }
}
