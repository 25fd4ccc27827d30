using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// A watch-ad button with a ready and a not-ready look. A click plays a rewarded ad when one is
/// ready (onRewardAdCompleted pays once it was watched to the end) or runs onNoAd otherwise.
/// </summary>
public class WatchAdButtonWithTwoStates : SDKComponent, IPointerClickHandler
{
    public string analyticsKeyWord = "";
    public GameObject readyState;
    public GameObject notReadyState;
    public UnityEvent onRewardAdCompleted = new UnityEvent();
    public UnityEvent onNoAd = new UnityEvent();
    bool preReady;

    void OnEnable()
    {
        CheckAdState(true);
    }

    void Update()
    {
        CheckAdState(false);
    }

    /// <summary>
    /// Shows the ready or not-ready look; without force only a change of ad readiness is applied.
    /// </summary>
    public void CheckAdState(bool force)
    {
        bool ready = SDKManager.Instance().IsRewardAdReady();
        if (!force && ready == preReady)
        {
            return;
        }
        preReady = ready;
        UnlockTypePanel.ToggleOjectActive(readyState, ready);
        UnlockTypePanel.ToggleOjectActive(notReadyState, !ready);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        LogAnalytics("tap times {0}");
        if (SDKManager.Instance().IsRewardAdReady())
        {
            WatchAd();
        }
        else
        {
            onNoAd.Invoke();
        }
    }

    protected virtual void WatchAd()
    {
        SDKManager.Instance().WatchRewardAd(this);
    }

    public override void OnRewardAdCompleted()
    {
        LogAnalytics("success times {0}");
        onRewardAdCompleted.Invoke();
    }

    void LogAnalytics(string eventFormat)
    {
        if (!string.IsNullOrEmpty(analyticsKeyWord))
        {
            AnalyticsEvent.LogEventCount(analyticsKeyWord, eventFormat);
        }
    }
}
