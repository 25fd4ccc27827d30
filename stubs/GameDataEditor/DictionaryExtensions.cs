// Replacement of the Game Data Editor runtime: typed reads from the game-data dictionaries.
namespace GameDataEditor
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    public static class DictionaryExtensions
    {
        static bool TryGetValue(Dictionary<string, object> dict, string key, out object value)
        {
            value = null;
            return dict != null && key != null && dict.TryGetValue(key, out value) && value != null;
        }

        public static bool TryGetInt(Dictionary<string, object> dict, string key, out int value)
        {
            object obj;
            bool found = TryGetValue(dict, key, out obj);
            value = found ? Convert.ToInt32(obj, CultureInfo.InvariantCulture) : 0;
            return found;
        }

        public static bool TryGetFloat(Dictionary<string, object> dict, string key, out float value)
        {
            object obj;
            bool found = TryGetValue(dict, key, out obj);
            value = found ? Convert.ToSingle(obj, CultureInfo.InvariantCulture) : 0f;
            return found;
        }

        public static bool TryGetBool(Dictionary<string, object> dict, string key, out bool value)
        {
            object obj;
            bool found = TryGetValue(dict, key, out obj);
            value = found && Convert.ToBoolean(obj, CultureInfo.InvariantCulture);
            return found;
        }

        public static bool TryGetString(Dictionary<string, object> dict, string key, out string value)
        {
            object obj;
            bool found = TryGetValue(dict, key, out obj);
            value = found ? Convert.ToString(obj, CultureInfo.InvariantCulture) : null;
            return found;
        }

        public static bool TryGetStringList(Dictionary<string, object> dict, string key, out List<string> value)
        {
            object obj;
            value = new List<string>();
            if (!TryGetValue(dict, key, out obj) || !(obj is List<object>))
            {
                return false;
            }
            foreach (object item in (List<object>)obj)
            {
                value.Add(Convert.ToString(item, CultureInfo.InvariantCulture));
            }
            return true;
        }

        /// <summary>
        /// Builds a fresh record from the entry named key in dict (normally GDEDataManager.DataDictionary).
        /// </summary>
        public static bool TryGetCustom<T>(Dictionary<string, object> dict, string key, out T value) where T : IGDEData, new()
        {
            object obj;
            value = null;
            if (string.IsNullOrEmpty(key) || !TryGetValue(dict, key, out obj) || !(obj is Dictionary<string, object>))
            {
                return false;
            }
            value = new T();
            value.LoadFromDict(key, (Dictionary<string, object>)obj);
            return true;
        }

        public static bool TryGetCustom<TKey, TValue, T>(this Dictionary<TKey, TValue> dict, TKey key, out T value) where T : IGDEData, new()
        {
            return TryGetCustom<T>((object)dict as Dictionary<string, object>, (object)key as string, out value);
        }

        /// <summary>
        /// The field holds a list of record keys; each is resolved against GDEDataManager.DataDictionary.
        /// </summary>
        public static bool TryGetCustomList<T>(Dictionary<string, object> dict, string key, out List<T> value) where T : IGDEData, new()
        {
            List<string> keys;
            bool found = TryGetStringList(dict, key, out keys);
            value = GDEDataManager.LoadCustomList<T>(keys);
            return found;
        }
    }
}
