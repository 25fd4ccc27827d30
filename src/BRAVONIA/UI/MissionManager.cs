// The old mission manager, still referenced by DailyMissionControl's unused field.
using UnityEngine;

namespace BRAVONIA.UI
{
    public class MissionManager : MonoBehaviour
    {
    }
}
