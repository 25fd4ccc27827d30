using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the mission viewer: a mission type and its running value.
/// </summary>
public class MissionDataViewerItem : MonoBehaviour
{
    public Text typeText;
    public Text valueText;
    AchievementMission mission;

    public void FillInfo(AchievementMission targetMission)
    {
        mission = targetMission;
        FillInfo();
    }

    public void FillInfo()
    {
        // A type without an achievement group leaves the row empty.
        if (mission == null)
        {
            return;
        }
        typeText.text = mission.missionTypeData.Key;
        valueText.text = mission.GetTempValue().ToString();
    }
}
