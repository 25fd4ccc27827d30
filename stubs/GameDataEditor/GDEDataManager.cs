// Replacement of the Game Data Editor runtime: game data loaded from a JSON text asset, saved values in PlayerPrefs.
namespace GameDataEditor
{
    using System.Collections.Generic;
    using System.Text.Json;
    using UnityEngine;

    /// <summary>
    /// DataDictionary maps each entry key to its field dictionary ("_gdeSchema" names its table).
    /// Saved values live in PlayerPrefs under "&lt;key&gt;_&lt;field&gt;"; records and lists of
    /// records are saved as their keys.
    /// </summary>
    public static class GDEDataManager
    {
        public const string SchemaField = "_gdeSchema";

        static Dictionary<string, object> dataDictionary = new Dictionary<string, object>();

        public static Dictionary<string, object> DataDictionary
        {
            get { return dataDictionary; }
        }

        public static bool isInitialized { get; private set; }

        /// <summary>
        /// Loads the text asset at Resources/dataFilePath (a JSON object of entries).
        /// </summary>
        public static bool Init(string dataFilePath)
        {
            TextAsset asset = Resources.Load<TextAsset>(dataFilePath);
            if (asset == null)
            {
                Debug.LogError("GDEDataManager: game data not found: " + dataFilePath);
                return false;
            }
            using (JsonDocument doc = JsonDocument.Parse(asset.text))
            {
                dataDictionary = (Dictionary<string, object>)ToObject(doc.RootElement);
            }
            isInitialized = true;
            return true;
        }

        static object ToObject(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        dict[property.Name] = ToObject(property.Value);
                    }
                    return dict;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        list.Add(ToObject(item));
                    }
                    return list;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    int i;
                    if (element.TryGetInt32(out i))
                    {
                        return i;
                    }
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        public static bool Get(string key, out Dictionary<string, object> data)
        {
            object obj;
            data = key != null && dataDictionary.TryGetValue(key, out obj) ? obj as Dictionary<string, object> : null;
            return data != null;
        }

        /// <summary>
        /// Every entry of one table, in data-file order.
        /// </summary>
        public static bool GetAllDataBySchema(string schema, out Dictionary<string, object> data)
        {
            data = new Dictionary<string, object>();
            foreach (KeyValuePair<string, object> pair in dataDictionary)
            {
                Dictionary<string, object> entry = pair.Value as Dictionary<string, object>;
                object entrySchema;
                if (entry != null && entry.TryGetValue(SchemaField, out entrySchema) && (entrySchema as string) == schema)
                {
                    data.Add(pair.Key, entry);
                }
            }
            return data.Count > 0;
        }

        public static int GetInt(string key, int defaultVal)
        {
            return PlayerPrefs.GetInt(key, defaultVal);
        }

        public static float GetFloat(string key, float defaultVal)
        {
            return PlayerPrefs.GetFloat(key, defaultVal);
        }

        public static bool GetBool(string key, bool defaultVal)
        {
            return PlayerPrefs.GetInt(key, defaultVal ? 1 : 0) != 0;
        }

        public static string GetString(string key, string defaultVal)
        {
            return PlayerPrefs.GetString(key, defaultVal);
        }

        public static List<string> GetStringList(string key, List<string> defaultVal)
        {
            return PlayerPrefs.HasKey(key) ? JsonSerializer.Deserialize<List<string>>(PlayerPrefs.GetString(key)) : defaultVal;
        }

        /// <summary>
        /// A saved record is stored as its key and rebuilt from the game data plus its own saved fields.
        /// </summary>
        public static T GetCustom<T>(string key, T defaultVal) where T : IGDEData, new()
        {
            if (!PlayerPrefs.HasKey(key))
            {
                return defaultVal;
            }
            return LoadCustom<T>(PlayerPrefs.GetString(key));
        }

        public static List<T> GetCustomList<T>(string key, List<T> defaultVal) where T : IGDEData, new()
        {
            return PlayerPrefs.HasKey(key) ? LoadCustomList<T>(GetStringList(key, null)) : defaultVal;
        }

        internal static T LoadCustom<T>(string dataKey) where T : IGDEData, new()
        {
            if (string.IsNullOrEmpty(dataKey))
            {
                return null;
            }
            Dictionary<string, object> dict;
            Get(dataKey, out dict);
            T value = new T();
            value.LoadFromDict(dataKey, dict);
            return value;
        }

        internal static List<T> LoadCustomList<T>(List<string> keys) where T : IGDEData, new()
        {
            List<T> list = new List<T>();
            foreach (string dataKey in keys)
            {
                list.Add(LoadCustom<T>(dataKey));
            }
            return list;
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
        }

        public static void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value ?? "");
        }

        public static void SetStringList(string key, List<string> value)
        {
            PlayerPrefs.SetString(key, JsonSerializer.Serialize(value ?? new List<string>()));
        }

        public static void SetCustom<T>(string key, T value) where T : IGDEData
        {
            PlayerPrefs.SetString(key, value == null ? "" : value.Key);
        }

        public static void SetCustomList<T>(string key, List<T> value) where T : IGDEData
        {
            List<string> keys = new List<string>();
            if (value != null)
            {
                foreach (T item in value)
                {
                    keys.Add(item == null ? "" : item.Key);
                }
            }
            SetStringList(key, keys);
        }

        /// <summary>
        /// Forgets the saved value of one field, so the game-data default applies again.
        /// </summary>
        public static void ResetToDefault(string itemKey, string fieldName)
        {
            PlayerPrefs.DeleteKey(itemKey + "_" + fieldName);
        }
    }
}
