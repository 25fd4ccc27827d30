/*
 * Keeps the missions of one mission type together with one progress value, and writes that value
 * into each mission's current value and its unlock and reward flags. Each constructor starts from
 * either a type key, a key name or a type record, and derives the other two. SetTempValue and
 * AdjustTempValue merge new progress with the old value, keeping the larger value for forward
 * counters and the smaller one for backward counters. For both kinds, a value of zero or less
 * counts as unset. SaveValue pushes the value into every mission. When the list is empty, it
 * stores the value in a PlayerPrefs float named after the type. SetInitValue seeds the value from
 * stored progress for accumulative types and from zero for the rest.
 */
using GameDataEditor;
using System.Collections.Generic;
using UnityEngine;

public class Data<T> where T : IGDEData, IGDEPropertyIsReward, IGDEPropertyIsUnlock, IGDEPropertyMissionType, IGDEPropertyMissionName, IGDEPropertyValue, IGDEPropertyMoney, IGDEPropertyMark, IGDEPropertyCurrentValue
{
    public GDEMissionTypeDataKeys missionType;
    public GDEMissionTypeData missionTypeData;
    public string missionTypeName = "";

    [SerializeField]
    public List<T> missionList = new List<T>();
    [SerializeField]
    float value = -1;

    public Data(string targetMissionTypeString)
    {
        missionType = GetMissionType(targetMissionTypeString);
        missionTypeData = GetMissionType(missionType);
        SetNameInfo();
    }
    public Data(GDEMissionTypeDataKeys typeDataKey)
    {
        missionType = typeDataKey;
        missionTypeData = GetMissionType(missionType);
        SetNameInfo();
    }
    /// <summary>
    /// Reading the record's Key throws if the record is null, so this constructor needs a real
    /// record.
    /// </summary>
    public Data(GDEMissionTypeData targetMissionTypeData)
    {
        missionTypeData = targetMissionTypeData;
        missionType = GetMissionType(missionTypeData);
        SetNameInfo();
    }
    public virtual void Init()
    {
    }

    public T this[int index]
    {
        get { return missionList[index]; }
        set { missionList[index] = value; }
    }

    public void Add(T item){
        missionList.Add(item);
        SetNameInfo();
    }
    public void AddRange(List<T> collection){
        missionList.AddRange(collection);
        SetNameInfo();
    }
    public void RemoveAt(int index)
    {
        missionList.RemoveAt(index);
        SetNameInfo();
    }
    public void Remove(T item){
        missionList.Remove(item);
        SetNameInfo();
    }
    public int IndexOf(T item)
    {
        return missionList.IndexOf(item);
    }
    public void Reverse()
    {
        missionList.Reverse();
    }
    public void Insert(int index,T item)
    {
        missionList.Insert(index,item);
        SetNameInfo();
    }

    /// <summary>
    /// Orders missions by ascending target value. Each value is cast to int before subtracting, so
    /// 2.3 and 2.9 compare as equal.
    /// </summary>
    public void Sort()
    {
        missionList.Sort(delegate (T a, T b) {
            return (int)a.value - (int)b.value;
        });
    }
    public void Clear()
    {
        missionList.Clear();
        SetNameInfo();
    }
    public int Count { get { return missionList.Count; } }

    /// <summary>
    /// ignorePreValue is true, so the seed overwrites the current value instead of merging with it.
    /// </summary>
    public void SetInitValue(bool saveFlag)
    {
        float initValue = missionTypeData.isAccumulative ? GetMissionDataValue() : 0;
        SetTempValue(initValue,true, saveFlag);
    }

    public List<float> GetMissionValueList()
    {
        List<float> returnValue = new List<float>();
        for (int i = 0; i < missionList.Count; i++)
        {
            returnValue.Add(missionList[i].value);
        }
        return returnValue;
    }

    public float GetTempValue()
    {
        return value;
    }

    /// <summary>
    /// Example: a forward counter at 3 set to 5 becomes 5, while a backward counter at 3 set to 5
    /// stays 3. SaveValue gets the same ignorePreValue flag, so a forced value is also forced into
    /// the missions.
    /// </summary>
    public void SetTempValue(float targetValue, bool ignorePreValue = false, bool saveFlag = false)
    {
        value = ignorePreValue ? targetValue : GetTargetMissionValue(value, targetValue, missionTypeData.isForwardCounter);
        SetNameInfo();
        if (saveFlag)
        {
            SaveValue(ignorePreValue);
        }                
    }
    /// <summary>
    /// Adds a delta and then merges. For a backward counter at 4, adding 2 gives 6, but the merge
    /// keeps 4 unless ignorePreValue is set.
    /// </summary>
    public void AdjustTempValue(float targetValue, bool ignorePreValue = false, bool saveFlag = false)
    {
        SetTempValue(value+targetValue, ignorePreValue, saveFlag);
    }

    /// <summary>
    /// With an empty list it passes default(T). For a reference type that is null, which sends
    /// SetMissionData to the PlayerPrefs branch.
    /// </summary>
    public void SaveValue(bool ignorePreValue = false)
    {
        if(missionList.Count == 0)
        {
            SetMissionData(default(T), value, ignorePreValue);
        }else { 
            for (int i = 0; i < missionList.Count; i++)
            {
                SetMissionData(missionList[i], value, ignorePreValue);
            }
        }
        // Rereads the merged best value, so the in-memory value matches what the missions or
        // PlayerPrefs now hold.
        if (!ignorePreValue)
        {
            value = GetMissionDataValue();
        }
            
    }

    /// <summary>
    /// Counts the missions that are unlocked but whose reward has not been taken.
    /// </summary>
    public int GetNewRecordCount()
    {
        int returnValue = 0;
        for (int i = 0; i < missionList.Count; i++)
        {
            if (missionList[i].isUnlock && !missionList[i].isReward)
            {
                returnValue++;
            }
        }
        return returnValue;
    }

    public bool EqualMissionType(GDEMissionTypeDataKeys targetType)
    {
        return missionType == targetType;
    }
    public bool EqualMissionType(GDEMissionTypeData targetType)
    {
        return EqualMissionType(missionTypeData, targetType);
    }

    protected void SetNameInfo(){
    }

    /// <summary>
    /// Forward counters keep the maximum. For backward counters, a side at zero or below is treated
    /// as unset and replaced by the max; otherwise the min wins. Example: backward (0, 30) gives
    /// 30, and (20, 30) gives 20.
    /// </summary>
    float GetTargetMissionValue(float a, float b, bool isForwardCounter)
    {
        if (isForwardCounter || a <= 0 || b <= 0) return Mathf.Max(a, b);
        if (a > 0 && b > 0) return Mathf.Min(a, b);
        return 0;
    }

    /// <summary>
    /// Uses the mission's own type direction, not missionTypeData. A mission that falls back to
    /// locked also loses its reward flag.
    /// </summary>
    bool CheckMissionUnlockComdition(T mission) {
        if (mission.missionType.isForwardCounter)
        {
            mission.isUnlock = mission.currentValue >= mission.value;
        }
        else
        {
            mission.isUnlock = mission.currentValue <= mission.value;
        }

        if (!mission.isUnlock && mission.isReward)
        {
            Debug.Log("Set Reward False : " + mission.Key);
            mission.isReward = false;
        }
        return mission.isUnlock;
    }

    /// <summary>
    /// Unlock is re-checked only for a mission that is still locked or when the value is forced, so
    /// normal merging never relocks an unlocked mission. Returns true when the mission is unlocked
    /// and unrewarded.
    /// </summary>
    bool SetMissionData(T mission, float missionValue, bool ignorePreValue)
    {
        if (mission == null)
        {
            float valueNeedSet = ignorePreValue ? missionValue : GetTargetMissionValue(GetMissionDataValue(), missionValue, missionTypeData.isForwardCounter);
            PlayerPrefs.SetFloat(MissionPrefsKey(), valueNeedSet);
            return false;
        }
        mission.currentValue = ignorePreValue ? missionValue : GetTargetMissionValue(mission.currentValue, missionValue, mission.missionType.isForwardCounter);
        if (!mission.isUnlock | ignorePreValue)
        {
            CheckMissionUnlockComdition(mission);
        }
        return mission.isUnlock && !mission.isReward;
    }

    protected float GetMissionDataValue()
    {
        if (missionList.Count == 0)
        {
            return PlayerPrefs.GetFloat(MissionPrefsKey(), 0);
        }
        // Starts from the worst possible value for a forward counter, and from 0, which counts as
        // unset, for a backward one, so the first mission with progress replaces it.
        var returnValue = missionTypeData.isForwardCounter ? float.MinValue : 0f;
        for (int i = 0; i < missionList.Count; i++)
        {
            returnValue = GetTargetMissionValue(returnValue, missionList[i].currentValue, missionTypeData.isForwardCounter);
        }
        return returnValue;
    }

    /// <summary>
    /// Removes spaces from the type name, so "Top Speed" becomes "Mission_TopSpeed".
    /// missionTypeData must not be null here.
    /// </summary>
    string MissionPrefsKey()
    {
        return "Mission_" + missionTypeData.missionTypeName.Replace(" ", "");
    }

    /// <summary>
    /// Pads with spaces up to length measured in bytes of the default encoding. Multi-byte
    /// characters therefore count as more than one, and longer strings come back unchanged.
    /// </summary>
    static string FormatString(string str, int length)
    {
        int byteCount = System.Text.Encoding.Default.GetByteCount(str);
        if (byteCount < length)
        {
            str += "".PadLeft(length - byteCount);
        }
        return str;
    }

    /// <summary>
    /// Static overloads: a null Data gives false. For two Data objects or two type records, two
    /// nulls count as equal.
    /// </summary>
    public static bool EqualMissionType<T>(Data<T> data, GDEMissionTypeDataKeys targetType) where T : IGDEData, IGDEPropertyIsReward, IGDEPropertyIsUnlock, IGDEPropertyMissionType, IGDEPropertyMissionName, IGDEPropertyValue, IGDEPropertyMoney, IGDEPropertyMark, IGDEPropertyCurrentValue
    {
        return (data != null) && data.EqualMissionType(targetType);
    }
    public static bool EqualMissionType<T>(Data<T> data, GDEMissionTypeData targetType) where T : IGDEData, IGDEPropertyIsReward, IGDEPropertyIsUnlock, IGDEPropertyMissionType, IGDEPropertyMissionName, IGDEPropertyValue, IGDEPropertyMoney, IGDEPropertyMark, IGDEPropertyCurrentValue
    {
        return (data != null) && data.EqualMissionType(targetType);
    }
    public static bool EqualMissionType(GDEMissionTypeData missionType1, GDEMissionTypeData missionType2)
    {
        return ((missionType1 == null) && (missionType2 == null)) || ((missionType1 != null) && (missionType2 != null) && (missionType1.Key == missionType2.Key));
    }
    public static bool EqualMissionType<T>(Data<T> mission1, Data<T> mission2) where T : IGDEData, IGDEPropertyIsReward, IGDEPropertyIsUnlock, IGDEPropertyMissionType, IGDEPropertyMissionName, IGDEPropertyValue, IGDEPropertyMoney, IGDEPropertyMark, IGDEPropertyCurrentValue
    {
        return ((mission1 == null) && (mission2 == null)) || ((mission1 != null) && (mission2 != null) && EqualMissionType(mission1.missionTypeData, mission2.missionTypeData));
    }

    /// <summary>
    /// Looks up the type record by the key's enum name through Main.TryGetCustom.
    /// </summary>
    public static GDEMissionTypeData GetMissionType(GDEMissionTypeDataKeys typeKey)
    {
        GDEMissionTypeData returnValue = null;
        Main.TryGetCustom(typeKey.ToString(), out returnValue);
        return returnValue;
    }

    public static GDEMissionTypeDataKeys GetMissionType(GDEMissionTypeData missiontype)
    {
        return GetMissionType(missiontype.Key);
    }

    public static GDEMissionTypeDataKeys GetMissionType(string valueString)
    {
        return ExtensityMethodLibrary.ExtensityMethod.ParseEumn<GDEMissionTypeDataKeys>(valueString);
    }
}
