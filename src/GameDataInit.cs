using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// One registered value of a GameDataInit snapshot: the field name and its value as text.
/// </summary>
[Serializable]
public class EasyPrefabsStringData
{
    public string name;
    public string value;
}

/// <summary>
/// Base of the scene objects that are reset in place for every new game instead of reloading the
/// scene. The first InitData snapshots the values each subclass registers in GetExData; after that,
/// the first InitData of every new game restores them (SetExData) and resets the object
/// (ResetState). Further InitData calls in the same game do nothing.
/// </summary>
public class GameDataInit : MonoBehaviour
{
    static int gameIndex;
    int initGameIndex = -1;
    bool hasExData;
    List<EasyPrefabsStringData> exDataList = new List<EasyPrefabsStringData>();

    /// <summary>
    /// Starts a new game: every object runs its restore and reset again on its next InitData.
    /// </summary>
    public static void NewGame()
    {
        gameIndex++;
    }

    public void InitData()
    {
        if (initGameIndex == gameIndex)
        {
            return;
        }
        initGameIndex = gameIndex;
        if (!hasExData)
        {
            hasExData = true;
            GetExData();
        }
        SetExData(exDataList);
        ResetState();
    }

    public virtual void GetExData()
    {
        exDataList.Clear();
    }

    /// <summary>
    /// Writes each registered value back into the field of the same name.
    /// </summary>
    public virtual void SetExData(List<EasyPrefabsStringData> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            FieldInfo field = GetType().GetField(list[i].name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null)
            {
                field.SetValue(this, Convert.ChangeType(list[i].value, field.FieldType, CultureInfo.InvariantCulture));
            }
        }
    }

    public virtual void ResetState()
    {
    }

    protected void RegisterValue<T>(T value, string name)
    {
        exDataList.Add(new EasyPrefabsStringData { name = name, value = Convert.ToString(value, CultureInfo.InvariantCulture) });
    }
}
