/*
 * Unity component that loads game data from Main the first time Init runs. It loads stations,
 * scenes, mission types, achievement missions and daily missions, clones the scene prefabs under a
 * parent, and groups the missions by type. Start and each public accessor call Init, and a flag
 * stops it from repeating, so the accessors also work before Start. For each mission type, one
 * AchievementMission and one DailyMission are appended in missionTypes order. That shared order
 * lets one index from Main.GetListIndex on missionTypes address both grouped lists. Name lookups
 * scan inspector-assigned arrays and return null when nothing matches.
 */
using System.Collections.Generic;
using GameDataEditor;

using UnityEngine;

public class DataList : MonoBehaviour {
    public List<GDEStationData> stationList = new List<GDEStationData>();

    [SerializeField]
    private Transform hullDataParent;
    public HullItemDate[] hullDateList;
    [SerializeField]
    private Transform carDataParent;
    public CarDate[] carDateList;
    [SerializeField]
    private Transform gunDataParent;
    public GunDate[] gunDateList;
    [SerializeField]
    private Transform sawDataParent;
    public GunDate[] sawDataList;
    [SerializeField]
    private Transform sceneDataParent;
    public List<SceneData> sceneDateList = new List<SceneData>();
    public List<GDESceneData> sceneDataList = new List<GDESceneData>();

    public List<GDEMissionTypeData> missionTypes = new List<GDEMissionTypeData>();
    public List<GDEMissionData> missionDatas = new List<GDEMissionData>();
    public List<AchievementMission> missionTypeMissionArrays = new List<AchievementMission>();    
    public List<GDEDailyMissionData> dailyMissionDatas = new List<GDEDailyMissionData>();
    public List<DailyMission> dailyMissionArrays = new List<DailyMission>();

    [ContextMenu("LogStationTargetScalePositions")]
    public void LogStationTargetScalePositions()
    {
        LogStationTargetScalePositionsByCount(10);
    }

    /// <summary>
    /// Works only in play mode. Distances add up station by station, and indices past the end
    /// repeat the last station through Clamp. Example: three stations of distance 100 and count 5
    /// give 100, 200, 300, 400, 500.
    /// </summary>
    public void LogStationTargetScalePositionsByCount(int count)
    {
        if (!Application.isPlaying)
        {
            Debug.LogError("Error log use Playing");
            return;
        }
        string log = "";
        string content = "Index {0}\t{1}\t{2} Garage";
        float recordMileage = 0;
        for (int i = 0; i < count; i++)
        {
            int stationIndex = Mathf.Clamp(i, 0, stationList.Count-1);
            recordMileage += stationList[stationIndex].distance;
            log += string.Format(content, i, recordMileage, BRAVONIA.UI.Garage.GetCarLevel(stationList[stationIndex].garageLevel))+ "\n";
        }
        Debug.LogError(log);
    }

    /// <summary>
    /// Relies on missionTypeMissionArrays having the same order as missionTypes, which Init sets
    /// up.
    /// </summary>
    public List<GDEMissionData> GetMissionsWithTypes(GDEMissionTypeData typeData)
    {
        Init();
        var index = Main.GetListIndex(missionTypes, typeData);
        return missionTypeMissionArrays[index].missionList;
    }
    public List<GDEDailyMissionData> GetDailyMissionsWithTypes(GDEMissionTypeData typeData)
    {
        Init();
        var index = Main.GetListIndex(missionTypes, typeData);
        return dailyMissionArrays[index].missionList;
    }

    void Start()
    {
        Init(); 
    }

    /// <summary>
    /// Returns the first station with a positive distance; if there is none or the list is empty,
    /// it returns 0.
    /// </summary>
    public int FirstStationIndex()
    {
        Init();
        for (int i = 0; i < stationList.Count; i++)
        {
            if (stationList[i].distance > 0)
            {
                return i;
            }
        }
        return 0;
    }

    bool _initedFlag = false;
    public void Init()
    {
        if (_initedFlag)
        {
            return;
        }
        // The flag is set before loading, so a call made during loading returns at once.
        _initedFlag = true;
        gameObject.name = "DataList";
        DontDestroyOnLoad(gameObject);        
        stationList = Main.GetDataList<GDEStationData>();
        sceneDataList = Main.GetDataList<GDESceneData>();
        // Replaces the inspector prefabs in sceneDateList with their clones, so later lookups
        // return the clones.
        sceneDateList = InitInstantiateList(sceneDateList, sceneDataParent);

        missionTypes = Main.GetDataList<GDEMissionTypeData>();
        for (int i = 0; i < missionTypes.Count; i++)
        {
            missionTypeMissionArrays.Add(new AchievementMission(missionTypes[i].Key, false));
            dailyMissionArrays.Add(new DailyMission(missionTypes[i], false));
        }
        missionDatas = Main.GetDataList<GDEMissionData>();
        dailyMissionDatas = Main.GetDataList<GDEDailyMissionData>();
        // Achievements are seeded without saving. Daily missions pass true, so their starting
        // values are written into the missions when Init runs.
        SortMissionArray(ref missionTypeMissionArrays, missionDatas, missionTypes, false);
        SortMissionArray(ref dailyMissionArrays, dailyMissionDatas, missionTypes, true);
    }

    /// <summary>
    /// Setting transform.parent keeps each clone's world position.
    /// </summary>
    List<T> InitInstantiateList<T>(List<T> resourceArray, Transform instanceParent) where T : MonoBehaviour {
        List<T> comList = new List<T>();
        for (int i = 0; i < resourceArray.Count; i++)
        {
            comList.Add(Instantiate<T>(resourceArray[i]));
            comList[i].transform.parent = instanceParent;
        }
        return comList;
    }

    /// <summary>
    /// The global:: qualifier selects the top-level generic MissionTypeArray, not the nested class
    /// below. Each mission goes to the group at its type's index. Then each group is sorted by
    /// target value, truncated to int, and seeded through SetInitValue.
    /// </summary>
    void SortMissionArray<T, T2>(ref List<T> typeArrayList, List<T2> missions, List<GDEMissionTypeData> missionTypes, bool saveFlag)
        where T : global::MissionTypeArray<T2>
        where T2 : IGDEData, IGDEPropertyIsReward, IGDEPropertyIsUnlock, IGDEPropertyMissionType, IGDEPropertyMissionName, IGDEPropertyValue, IGDEPropertyMoney, IGDEPropertyMark, IGDEPropertyCurrentValue
    {
        for (int i = 0; i < missions.Count; i++)
        {
            var index = Main.GetListIndex(missionTypes, missions[i].missionType);
            typeArrayList[index].Add(missions[i]);
        }

        for (int i = 0; i < typeArrayList.Count; i++)
        {
            typeArrayList[i].missionList.Sort(delegate (T2 a, T2 b) {
                return (int)a.value - (int)b.value;
            });
            typeArrayList[i].SetInitValue(saveFlag);
        }

    }

    public SceneData GetSceneDateByName(string sname)
    {
        for (int i = 0; i < sceneDateList.Count; i++)
        {
            if (sname == sceneDateList[i].roadName)
            {
                return sceneDateList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Picks at random among the scenes whose roadName differs. Random.Range excludes its upper
    /// bound, and at least one such scene must exist, because indexing an empty list throws.
    /// </summary>
    public SceneData ReturnSceneDateExceptName(string sname)
    {
        List<SceneData> returnValueArray = new List<SceneData>();
        for(int i = 0; i < sceneDateList.Count; i++)
        {
            if(sname != sceneDateList[i].roadName)
            {
                returnValueArray.Add(sceneDateList[i]);
            }
        }
       return returnValueArray[Random.Range(0, returnValueArray.Count)];
    }

    public HullItemDate GetHullDateByName(string tname)
    {
        for (int i = 0; i < hullDateList.Length; i++)
        {
            if (tname == hullDateList[i].resouceName)
            {
                return hullDateList[i];
            }
        }
        return null;
    }

    public CarDate GetCarDateByName(string tname)
    {
        for (int i = 0; i < carDateList.Length; i++)
        {
            if (tname == carDateList[i].resouceName)
            {
                return carDateList[i];
            }
        }
        return null;
    }

    public GunDate GetGunDateByName(string name)
    {
        return GetWeaponDataByName(gunDateList, name);
    }

    public GunDate GetSawDateByName(string name)
    {
        return GetWeaponDataByName(sawDataList, name);
    }

    /// <summary>
    /// Returns the first entry whose resouceName matches, or null. Guns and saws share this lookup.
    /// </summary>
    static public GunDate GetWeaponDataByName(GunDate[] weaponDataArray, string name)
    {
        for (int i = 0; i < weaponDataArray.Length; i++)
        {
            if (name == weaponDataArray[i].resouceName)
            {
                return weaponDataArray[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Editor menu action that sorts every data array and the scene list with
    /// NameIncreaseComparison.
    /// </summary>
    [ContextMenu("SortDatas")]
    public void SortDatas()
    {
        System.Array.Sort(hullDateList,ExtensityMethodLibrary.ExtensityMethod.NameIncreaseComparison);
        System.Array.Sort(carDateList, ExtensityMethodLibrary.ExtensityMethod.NameIncreaseComparison);
        System.Array.Sort(gunDateList, ExtensityMethodLibrary.ExtensityMethod.NameIncreaseComparison);
        System.Array.Sort(sawDataList, ExtensityMethodLibrary.ExtensityMethod.NameIncreaseComparison);
        sceneDateList.Sort(ExtensityMethodLibrary.ExtensityMethod.NameIncreaseComparison);
    }
    /// <summary>
    /// Pairs a mission type record with its Key as the name and a list of missions.
    /// </summary>
    public class MissionTypeArray
    {
        public GDEMissionTypeData missionType;
        public string typeName = "";
        public List<GDEMissionData> missionList = new List<GDEMissionData>();

        public MissionTypeArray(GDEMissionTypeData dataType)
        {
            typeName = dataType.Key;
            missionType = dataType;
        }
    }
}
