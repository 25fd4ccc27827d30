/*
 * Base class for one day cell in the daily reward row. The view hooks are empty virtuals for
 * subclasses such as CoinItem to fill in. Both reward methods just run the callback synchronously,
 * and InvokeRewardEvent fires the editor-assigned reward events chosen by its two flags.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class OneDayItem : MonoBehaviour
{
    [Header("一般奖励内容")]
    public UnityEvent todayReward;
    [Header("看广告额外奖励内容")]
    public UnityEvent watchADsReward;
    /// <summary>
    /// When false, DailyBonusControl grants the ad branch right after the normal reward, so the
    /// player never sees the watch-ad step.
    /// </summary>
    public bool haveADReward = true;

    public virtual void Int()
    {

    }

    /// <summary>
    /// Completes the claim at once. A subclass that delays the callback also delays every flag
    /// update in DailyBonusControl.GetRewards.
    /// </summary>
    public virtual void GetNomalReward(System.Action callBack = null)
    {
        if (callBack != null)
        {
            callBack();
            callBack = null;
        }
    }

    public virtual void GetADsReward(System.Action callBack = null)
    {
        if (callBack != null)
        {
            callBack();
            callBack = null;
        }
    }

    public virtual void SetGetNomalReward(bool isNomal = true)
    {

    }

    public virtual void SetWatchAds()
    {

    }

    public virtual void SetToHasGet()
    {

    }

    public virtual void SetTodayChoosed()
    {

    }

    public virtual void ToggleTweenState(bool tweenState, bool bgLightState)
    {

    }

    /// <summary>
    /// The two flags are independent, so a single call can fire both events.
    /// </summary>
    public virtual void InvokeRewardEvent(bool nomalReward = true, bool watchAdsReward = false)
    {
        if (nomalReward && todayReward != null)
        {
            todayReward.Invoke();
        }

        if (watchAdsReward && watchADsReward != null)
        {
            watchADsReward.Invoke();
        }
    }
}
