using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// Helpers over GDEDataManager: loads the game data once, and finds records by key or by table.
/// Records are matched by Key, because every lookup builds a new record object.
/// </summary>
public static class GDEDataExtensions
{
    public const string dataFilePath = "gde_data";

    /// <summary>
    /// Safe to call many times; the data file is read only once.
    /// </summary>
    public static void InitGDEDataManager()
    {
        if (!GDEDataManager.isInitialized)
        {
            GDEDataManager.Init(dataFilePath);
        }
    }

    public static bool TryGetCustom<T>(string key, out T value) where T : IGDEData, new()
    {
        InitGDEDataManager();
        return DictionaryExtensions.TryGetCustom<T>(GDEDataManager.DataDictionary, key, out value);
    }

    public static T TryGetCustom<T>(string key) where T : IGDEData, new()
    {
        T value;
        TryGetCustom<T>(key, out value);
        return value;
    }

    /// <summary>
    /// The element of list with this key, or null.
    /// </summary>
    public static T TryGetCustom<T>(List<T> list, string key) where T : IGDEData, new()
    {
        int index = GetElementIndex<T>(list, key);
        return index == -1 ? null : list[index];
    }

    /// <summary>
    /// All entries of T's table in data-file order; the table is T's name without "GDE" and the
    /// last "Data" (GDELotteryDataData reads LotteryData).
    /// </summary>
    public static List<T> GetDataList<T>() where T : IGDEData, new()
    {
        return GetDataList<T>(GetKeysList<T>());
    }

    public static List<T> GetDataList<T>(List<string> dataKeys) where T : IGDEData, new()
    {
        List<T> list = new List<T>();
        for (int i = 0; i < dataKeys.Count; i++)
        {
            T value;
            if (TryGetCustom<T>(dataKeys[i], out value))
            {
                list.Add(value);
            }
        }
        return list;
    }

    public static List<string> GetKeysList<T>() where T : IGDEData
    {
        InitGDEDataManager();
        string schema = typeof(T).Name;
        schema = schema.Substring(3, schema.Length - 7);
        Dictionary<string, object> data;
        GDEDataManager.GetAllDataBySchema(schema, out data);
        return new List<string>(data.Keys);
    }

    public static List<string> GetKeysList<T>(List<T> dataValues) where T : IGDEData
    {
        List<string> keys = new List<string>();
        for (int i = 0; i < dataValues.Count; i++)
        {
            keys.Add(dataValues[i].Key);
        }
        return keys;
    }

    /// <summary>
    /// Records are found by Key; any other element type by equality (e.g. a List&lt;string&gt;).
    /// </summary>
    public static int GetElementIndex<T>(this List<T> list, T element)
    {
        IGDEData data = element as IGDEData;
        if (data == null)
        {
            return list.IndexOf(element);
        }
        for (int i = 0; i < list.Count; i++)
        {
            IGDEData item = list[i] as IGDEData;
            if (item != null && item.Key == data.Key)
            {
                return i;
            }
        }
        return -1;
    }

    public static int GetElementIndex<T>(this List<T> list, string targetKey) where T : IGDEData, new()
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i].Key == targetKey)
            {
                return i;
            }
        }
        return -1;
    }

    public static bool IsNullOrEmpty<T>(this T value) where T : IGDEData, new()
    {
        return value == null || string.IsNullOrEmpty(value.Key);
    }
}
