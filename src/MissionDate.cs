/*
 * Serializable wrapper around one GDEMissionData record that exposes its type key, display name,
 * target value and money. When the stored record is empty or null, it is replaced with a
 * placeholder whose value and money are -1.
 */
using UnityEngine;
using GameDataEditor;

[System.Serializable]
public class MissionDate
{

    [SerializeField]
    GDEMissionData _missionData = null;
    public string missionType
    {
        get
        {
            return missionData.missionType.Key;
        }
    }
    public string missionName
    {
        get
        {
            // 任務名稱如果不存在，返回任務類型名稱
            if (string.IsNullOrEmpty(missionData.missionName))
            {
                return missionData.missionType.missionTypeName.ToString();
            }
            else {
                return missionData.missionName;
            }

        }
    }
    public float value
    {
        get
        {
            return missionData.value;
        }
    }
    public int money
    {
        get
        {
            return missionData.money;
        }
    }

    public MissionDate()
    {

    }

    public MissionDate(GDEMissionData value)
    {
        missionData = value;
    }
    public GDEMissionData missionData
    {
        get
        {
            // The placeholder is created on the first read and then kept, so later reads return
            // the same object.
            if (Main.IsNullOrEmpty(_missionData))
            {
                _missionData = new GDEMissionData("N/A");
                _missionData.value = -1;
                _missionData.money = -1;
            }
            return _missionData;
        }
        set
        {
            _missionData = value;
        }
    }
}
