// The game's time scale; 0 freezes the game (pause, dialogs).
using UnityEngine;

public static class TimeManager
{
    public static float scale
    {
        get { return Time.timeScale; }
        set { Time.timeScale = value; }
    }

    public static bool IsTimeFreeze
    {
        get { return scale == 0; }
    }
}
