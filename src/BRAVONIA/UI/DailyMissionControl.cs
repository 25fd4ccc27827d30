using DarkTonic.MasterAudio;
using GameDataEditor;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BRAVONIA.UI
{
    public class DailyMissionControl : MonoBehaviour
    {
        public List<GDEDailyMissionData> missionDatas;
        public MissionManager missionManager;

        void Start() { }

        public void StartDailyMission()
        {
        }
    }
}
