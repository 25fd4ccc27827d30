using GameDataEditor;

/// <summary>
/// The missions of one mission type as a Data group; with loadMissions the group fills itself in
/// Init, otherwise the caller adds the missions.
/// </summary>
public class MissionTypeArray<T> : Data<T> where T : IGDEData, IGDEPropertyIsReward, IGDEPropertyIsUnlock, IGDEPropertyMissionType, IGDEPropertyMissionName, IGDEPropertyValue, IGDEPropertyMoney, IGDEPropertyMark, IGDEPropertyCurrentValue
{
    public MissionTypeArray(string missionTypeKey, bool loadMissions) : base(missionTypeKey)
    {
        if (loadMissions)
        {
            Init();
        }
    }
    public MissionTypeArray(GDEMissionTypeData missionType, bool loadMissions) : base(missionType)
    {
        if (loadMissions)
        {
            Init();
        }
    }
}
