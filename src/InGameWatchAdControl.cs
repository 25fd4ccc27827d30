using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The watch-ad control of the game-over panel: its button plays the rewarded ad for the extra
/// result reward, and MultiReward shows a coin multiplier before going on.
/// </summary>
public class InGameWatchAdControl : MonoBehaviour
{
    public WatchAdButtonWithTwoStates watchAdButtonState;
    public Text multiText;

    public void MultiReward(int multi, Action onDone)
    {
        if (multiText != null)
        {
            multiText.text = "x" + multi;
        }
        if (onDone != null)
        {
            onDone();
        }
    }
}
