// The old mission entry, still the element type of DailyMissionPanel's unused list.
namespace BRAVONIA.UI
{
    [System.Serializable]
    public class Mission
    {
    }
}
