/*
 * Sends mission-type events to the scene's EventManager from mouse input. On the frame the left or
 * right button goes down, it logs twelve events named by GDEMissionTypeDataKeys values through
 * ToString. Both branches send the same list. The first key is repeated at the end, so that type
 * gets two events per press.
 */
using UnityEngine;
using missionTypes = GameDataEditor.GDEMissionTypeDataKeys;

namespace BRAVONIA.UI
{
    public class ClickListener : MonoBehaviour
    {
        private EventManager eventManager;

        void Start()
        {
            // Looked up once in Start. An EventManager must exist in the scene by then, or the
            // first press hits a null reference in Update.
            eventManager = FindObjectOfType<EventManager>();
        }

        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                eventManager.LogEvent(missionTypes.距离.ToString());
                eventManager.LogEvent(missionTypes.爆头.ToString());
                eventManager.LogEvent(missionTypes.单场爆头.ToString());
                eventManager.LogEvent(missionTypes.单场后空翻.ToString());
                eventManager.LogEvent(missionTypes.单场前空翻.ToString());
                eventManager.LogEvent(missionTypes.单场三杀.ToString());
                eventManager.LogEvent(missionTypes.单场杀僵尸.ToString());
                eventManager.LogEvent(missionTypes.单场双杀.ToString());
                eventManager.LogEvent(missionTypes.断头.ToString());
                eventManager.LogEvent(missionTypes.分数.ToString());
                eventManager.LogEvent(missionTypes.后空翻.ToString());
                eventManager.LogEvent(missionTypes.距离.ToString());
            }
            // This is not an else branch, so pressing both buttons in one frame sends both sets,
            // 24 events in all.
            if (Input.GetMouseButtonDown(1))
            {
                eventManager.LogEvent(missionTypes.距离.ToString());
                eventManager.LogEvent(missionTypes.爆头.ToString());
                eventManager.LogEvent(missionTypes.单场爆头.ToString());
                eventManager.LogEvent(missionTypes.单场后空翻.ToString());
                eventManager.LogEvent(missionTypes.单场前空翻.ToString());
                eventManager.LogEvent(missionTypes.单场三杀.ToString());
                eventManager.LogEvent(missionTypes.单场杀僵尸.ToString());
                eventManager.LogEvent(missionTypes.单场双杀.ToString());
                eventManager.LogEvent(missionTypes.断头.ToString());
                eventManager.LogEvent(missionTypes.分数.ToString());
                eventManager.LogEvent(missionTypes.后空翻.ToString());
                eventManager.LogEvent(missionTypes.距离.ToString());
            }
        }
    }
}
