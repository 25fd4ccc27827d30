/*
 * Drives a result panel that shows a normal reward side next to an addition side paying a
 * multiplied reward. Show puts the tweens in their initial state and calls DetectShowCondition,
 * which marks the addition side available only when showCompare holds and, if required, a reward
 * ad is ready. It then shows both sides, or snaps to the left side alone. When the addition side
 * is unavailable, Show schedules Finish, which invokes the stored callback after the tween length
 * plus a fixed extra delay. ShowInfo and the other forwarders write the same data into both detail
 * lists, with a larger count multiplier on the addition list. GetAdditionReward later pays coins
 * through additionRewardResponse.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using milaTor.Widget;
using UnityEngine;


public class AdditionResultReward : MonoBehaviour
{
    public bool onlyAvalibleInAdReady = true;
    /// <summary>
    /// Extra seconds added after the tween length before the finish callback runs when the addition
    /// side is unavailable.
    /// </summary>
    public float noAavaliableAutoFinishInDelay = 1.0f;

    /// <summary>
    /// Multiplier of the addition side; with showRewardNumberAnim off, ShowInfo gives the addition
    /// list additionMulti + 1 as its count multiplier and stores count * ratio * additionMulti as
    /// targetReward.
    /// </summary>
    public int additionMulti = 1;
    /// <summary>
    /// Set active to match isAvaliableNow by DetectShowCondition, so they are hidden whenever the
    /// addition side is unavailable.
    /// </summary>
    public List<GameObject> hideInNoAvaliableItems = new List<GameObject>();
    [Header("Normal Info Detail")]
    public List<ResultInfoDetail> normalInfoDetail = new List<ResultInfoDetail>();

    [Header("Addition Info Detail")]
    public List<ResultInfoDetail> additionRewardInfoDetail = new List<ResultInfoDetail>();

    [SerializeField]
    bool _hasGetAdditionReward;
    /// <summary>
    /// Becomes true when ShowSingleSide picks the right side and false for the left side; Init
    /// resets it to false.
    /// </summary>
    public bool hasGetAdditionReward
    {
        get
        {
            return _hasGetAdditionReward;
        }
        set
        {
            _hasGetAdditionReward = value;
        }
    }

    bool _isAvaliableNow;
    /// <summary>
    /// Written only by DetectShowCondition; three-argument Show reads it to decide whether to
    /// schedule Finish on its own.
    /// </summary>
    public bool isAvaliableNow
    {
        get
        {
            return _isAvaliableNow;
        }
        private set
        {
            _isAvaliableNow = value;
        }
    }
    public bool showRewardNumberAnim;
    public string leftTweenId;
    public string rightTweenId;
    public UITweenList tweenList;
    public int targetReward;
    public RewardResponses additionRewardResponse;
    /// <summary>
    /// Stored by three-argument Show and read by Finish; a later Show replaces it.
    /// </summary>
    Action finishCallback;

    public void SetIcon(ResultInfoDetailType infoType, string iconPath)
    {
        ResultInfoDetail.SetIcon(normalInfoDetail, infoType, iconPath);
        ResultInfoDetail.SetIcon(additionRewardInfoDetail, infoType, iconPath);
    }

    public void SetIcon(ResultInfoDetailType infoType, Sprite iconSprite)
    {
        ResultInfoDetail.SetIcon(normalInfoDetail, infoType, iconSprite);
        ResultInfoDetail.SetIcon(additionRewardInfoDetail, infoType, iconSprite);
    }

    /// <summary>
    /// Call before each new result so the flag clears and the check sound pitch restarts at 1.
    /// </summary>
    public void Init()
    {
        hasGetAdditionReward = false;
        nowPitch = 1;
        ResultInfoDetail.Init(normalInfoDetail);
        ResultInfoDetail.Init(additionRewardInfoDetail);
    }
    float nowPitch = 1;
    /// <summary>
    /// Each call raises the pitch by 0.1, so the third call after Init plays at 1.2.
    /// </summary>
    public void PlayCheckFlagSound()
    {
        SoundSetting.PlaySound("ToNeedTarget", volume: 1, pitch: nowPitch);
        nowPitch += 0.1f;
    }

    public void ShowInfo(ResultInfoDetailType infoType, string label)
    {
        ResultInfoDetail.ShowInfo(normalInfoDetail, infoType, label);
        ResultInfoDetail.ShowInfo(additionRewardInfoDetail, infoType, label);
    }

    public void SetCheckFlag(ResultInfoDetailType infoType, bool flag)
    {
        Debug.Log("SetCheckFlag:" + infoType + "flag:" + flag + " -> Time " + Time.time);
        ResultInfoDetail.SetCheckFlag(normalInfoDetail, infoType, flag);
        ResultInfoDetail.SetCheckFlag(additionRewardInfoDetail, infoType, flag);
    }

    /// <summary>
    /// Example with showRewardNumberAnim off, countValue 100, ratioValue 1.5 and additionMulti 2:
    /// the normal list gets multiplier 1, the addition list 3, and TotalReward sets targetReward to
    /// 300, with the cast dropping any fraction. With the animation on, both lists get 1 and
    /// targetReward keeps its old value.
    /// </summary>
    public void ShowInfo(ResultInfoDetailType infoType, float countValue, float ratioValue)
    {
        int targetCountMulti = showRewardNumberAnim ? 1 : (additionMulti + 1);
        if (infoType == ResultInfoDetailType.TotalReward && !showRewardNumberAnim)
        {
            targetReward = (int)(countValue * ratioValue * additionMulti);
        }
        ResultInfoDetail.ShowInfo(normalInfoDetail, infoType, countValue, ratioValue, 1);
        ResultInfoDetail.ShowInfo(additionRewardInfoDetail, infoType, countValue, ratioValue, targetCountMulti);
    }

    /// <summary>
    /// The condition is detected at once so the sides are placed during the delay; the delayed
    /// three-argument Show then skips detection.
    /// </summary>
    public void Show(bool showCompare, float delay, Action callback, bool forceDetectCondition = true)
    {
        tweenList.SetTweensInitShow();
        DetectShowCondition(showCompare);
        DOVirtual.DelayedCall(delay, () =>
        {
            Show(showCompare, callback, false);
        });
    }

    public void Show(bool showCompare, Action callback)
    {
        Show(showCompare, callback, true);
    }

    public void Show(bool showCompare, Action callback, bool forceDetectCondition)
    {
        finishCallback = callback;
        if (forceDetectCondition)
        {
            DetectShowCondition(showCompare);
        }
        // ShowTweens returns the delay that Finish adds to noAavaliableAutoFinishInDelay.
        float delay = tweenList.ShowTweens();
        // When the addition side is available, Finish is not called here and has to be called from
        // elsewhere.
        if (!isAvaliableNow)
        {
            Finish(delay + noAavaliableAutoFinishInDelay);
        }
    }

    public void DetectShowCondition(bool showCompare)
    {
        isAvaliableNow = showCompare && (!onlyAvalibleInAdReady || SDKManager.Instance().IsRewardAdReady());
        if (isAvaliableNow)
        {
            ShowBothSide();
        }
        else
        {
            // The left-side snap goes through a zero-delay DOVirtual call instead of running
            // inline.
            ShowSingleSide(isLeft: true, withoutTween: true, delayTime: 0);
        }
        UnlockTypePanel.ToggleOjectActive(hideInNoAvaliableItems, isAvaliableNow);
    }

    public void ShowBothSide()
    {
        milaTor.Widget.UITween.SetTweenShow(leftTweenId, rightTweenId);
    }

    public void ShowLeftSide()
    {
        ShowSingleSide(isLeft: true, false, 0);
    }

    public void ShowLeftSide(float delayTime)
    {
        ShowSingleSide(isLeft: true, false, delayTime);
    }

    public void ShowRightSide()
    {
        ShowSingleSide(isLeft: false, false, 0);
    }

    public void ShowRightSide(float delayTime)
    {
        ShowSingleSide(isLeft: false, false, delayTime);
    }

    /// <summary>
    /// Right means the addition reward was chosen, which is what hasGetAdditionReward records;
    /// withoutTween sets the last argument to true for both sides.
    /// </summary>
    public void ShowSingleSide(bool isLeft, bool withoutTween)
    {
        hasGetAdditionReward = !isLeft;
        milaTor.Widget.UITween.ToggleToState(leftTweenId, isLeft, isLeft, !isLeft || withoutTween);
        milaTor.Widget.UITween.ToggleToState(rightTweenId, !isLeft, !isLeft, isLeft || withoutTween);
    }

    public void ShowSingleSide(bool isLeft, bool withoutTween, float delayTime)
    {
        DOVirtual.DelayedCall(delayTime, () =>
        {
            ShowSingleSide(isLeft, withoutTween);
        });
    }

    /// <summary>
    /// Without the number animation, this pays the fixed targetReward, so ShowInfo with TotalReward
    /// must run first or an old value is paid. With the animation, only the multiplier is passed.
    /// </summary>
    public void GetAdditionReward(float delayTime)
    {
        if (!showRewardNumberAnim)
        {
            DOVirtual.DelayedCall(delayTime, () =>
            {
                additionRewardResponse.CoinReward(targetReward);
            });
        }
        else
        {
            DOVirtual.DelayedCall(delayTime, () =>
            {
                additionRewardResponse.CoinReward_AdditionMulti(additionMulti);
            });
        }

    }

    /// <summary>
    /// The callback is read when the delay ends, so one replaced by a later Show in the meantime is
    /// the one called; a null callback is skipped.
    /// </summary>
    public void Finish(float delayTime)
    {
        Debug.Log(typeof(AdditionResultReward).Name + " : " + gameObject.name + " Finish With Delay :" + delayTime, gameObject);
        DOVirtual.DelayedCall(delayTime, () =>
        {
            if (finishCallback != null)
            {
                finishCallback();
            }
        });
    }

}
