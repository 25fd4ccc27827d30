using Firebase.Analytics;
using UnityEngine;

/// <summary>
/// Base of components that log analytics under a key word, and the game's analytics helpers: each
/// event is counted per key (saved across sessions) and sent with its count filled in.
/// </summary>
public class AnalyticsEvent : MonoBehaviour
{
    const string CountPrefsKeyHeader = "AnalyticsCount_";

    public string analyticsKeyWord = "";

    /// <summary>
    /// Counts eventFormat and sends it as the event name with "{0}" replaced by the count, e.g.
    /// "shop dollar tap times 3" on the third call.
    /// </summary>
    public static void LogEventCount(string eventFormat)
    {
        FirebaseAnalytics.LogEvent(string.Format(eventFormat, NextCount(eventFormat)));
    }

    /// <summary>
    /// Counts eventFormat under key and sends event key with the action "tap times 3".
    /// </summary>
    public static void LogEventCount(string key, string eventFormat)
    {
        FirebaseAnalytics.LogEvent(key, "action", string.Format(eventFormat, NextCount(key + " " + eventFormat)));
    }

    public static string GetFullAnalyticsKeyName(string menu, string item)
    {
        return menu + " " + item;
    }

    static int NextCount(string countKey)
    {
        int count = PlayerPrefs.GetInt(CountPrefsKeyHeader + countKey, 0) + 1;
        PlayerPrefs.SetInt(CountPrefsKeyHeader + countKey, count);
        return count;
    }
}
