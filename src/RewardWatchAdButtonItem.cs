using System;

/// <summary>
/// A watch-ad button whose owner starts the ad (availableActionButton) and is told when it was
/// watched (finishWatchAdAction), as the daily bonus does.
/// </summary>
public class RewardWatchAdButtonItem : WatchAdButtonWithTwoStates
{
    public Action finishWatchAdAction;
    public Action<RewardWatchAdButtonItem> availableActionButton;

    protected override void WatchAd()
    {
        if (availableActionButton != null)
        {
            availableActionButton(this);
        }
        else
        {
            base.WatchAd();
        }
    }

    public override void OnRewardAdCompleted()
    {
        base.OnRewardAdCompleted();
        if (finishWatchAdAction != null)
        {
            finishWatchAdAction();
        }
    }
}
