using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// The daily missions of one mission type. DataList's groups hold every daily mission of the type;
/// a group made with loadMissions holds only the player's active ones.
/// </summary>
public class DailyMission : MissionTypeArray<GDEDailyMissionData>
{
    public DailyMission(GDEMissionTypeData missionType, bool loadMissions) : base(missionType, loadMissions)
    {
    }

    public override void Init()
    {
        // Main.dailyMissions holds the shared records, so progress written here is what the daily
        // panel reads.
        List<GDEDailyMissionData> dailyMissions = Main.Sington().dailyMissions;
        for (int i = 0; i < dailyMissions.Count; i++)
        {
            if (EqualMissionType(dailyMissions[i].missionType))
            {
                Add(dailyMissions[i]);
            }
        }
        // Not saved, so a met but unclaimed mission keeps its progress.
        SetInitValue(false);
    }
}
