// Stand-in for the Firebase Analytics SDK: events are written to the log.
namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            UnityEngine.Debug.Log("[analytics] " + name);
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            UnityEngine.Debug.Log("[analytics] " + name + " " + parameterName + "=" + parameterValue);
        }
    }
}
