using GameDataEditor;

/// <summary>
/// The achievement missions of one mission type; DataList fills them from the Mission table.
/// </summary>
public class AchievementMission : MissionTypeArray<GDEMissionData>
{
    public AchievementMission(string missionTypeKey, bool loadMissions) : base(missionTypeKey, loadMissions)
    {
    }
}
