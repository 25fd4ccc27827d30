using System;
using UnityEngine;

/// <summary>
/// Asks for a store rating when a level (play count) is completed. The rating service has nothing
/// to show here, so onDone runs at once and the game goes on.
/// </summary>
public class RatemeLevelHandler
{
    public static readonly RatemeLevelHandler Instance = new RatemeLevelHandler();

    public void CompleteLevel(string levelId, Action onDone)
    {
        Debug.Log("[rate] level " + levelId + " complete, no rating to ask");
        if (onDone != null)
        {
            onDone();
        }
    }
}
