// Debug sink of game events (mission-type names) sent by ClickListener.
using UnityEngine;

namespace BRAVONIA.UI
{
    public class EventManager : MonoBehaviour
    {
        public void LogEvent(string eventName)
        {
            Debug.Log("Event " + eventName);
        }
    }
}
