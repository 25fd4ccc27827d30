/*
 * Keeps a daily login streak in PlayerPrefs and drives the dayList cells to match it. Awake calls
 * CheckIsNewDay, which moves the stored day index forward or resets it when the calendar day
 * changes. Start wires up the buttons and calls FreshDayState, which paints each cell and shows
 * the claim button, the watch-ad button, or neither. Claims go through GetRewards, whose callbacks
 * set the persisted flags, stamp the day, repaint and notify listeners. The static flag properties
 * read the same keys, so other code can check for pending rewards without an instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyBonusControl : MonoBehaviour
{
    /// <summary>
    /// Chooses what follows the final cell. restart begins again at index 0. continueLastDay steps
    /// back one index, so the consecutive-day increment lands on the last cell again.
    /// </summary>
    public enum loopType
    { 
        continueLastDay,
        restart
    }
    public loopType dayLoop = loopType.restart;

    public List<OneDayItem> dayList;
    public RewardWatchAdButtonItem watchAdToGetMoreReward;
    public Button getRewardButton;
    public bool trackCurrentItemPosition;
    public TransformTrack tutorialTrack;

    /// <summary>
    /// Holds DayOfYear (1 to 366) of the last day that was processed or claimed. No year is stored.
    /// </summary>
    public const string NowDayPrefsKey = "DailyBonus_NowDay";

    /// <summary>
    /// Zero-based index into dayList. A value of -1 means no day has been assigned yet.
    /// </summary>
    public const string DayNumberPrefsKey = "DailyBonus_DayNumber";

    public const string HasGotRewardPrefsKey = "DailyBonus_HasGotReward";

    public const string HasGotADsRewardPrefsKey = "DailyBonus_HasGotADsReward";

    public const string IsFirstEnterDayPrefsKey = "DailyBonus_IsFirstEnter_Day";

    /// <summary>
    /// Raised after every successful normal or ad claim.
    /// </summary>
    public static System.Action OnGetReward;

    private void Awake()
    {
        // Unity calls Awake even on a disabled component, so the rollover only happens when this
        // control is enabled.
        if (this.enabled)
        {
            CheckIsNewDay();
        }
    }

    private void Start()
    {
        watchAdToGetMoreReward.finishWatchAdAction = FinishWatchAd;
        watchAdToGetMoreReward.availableActionButton = OnClickWatchVideo;
        getRewardButton.onClick.AddListener(OnClickGetRewards);
        FreshDayState();
    }

    public void CheckIsNewDay()
    {
        int lastDay = PlayerPrefs.GetInt(NowDayPrefsKey, -1);
        // The day is stamped as soon as a new one is detected, so later calls on the same day skip
        // this whole block.
        if (System.DateTime.Now.DayOfYear != lastDay)
        {
            hasGot_NomalReward = false;
            hasGot_ADsReward = false;
            int dayNumber = PlayerPrefs.GetInt(DayNumberPrefsKey, -1);
            PlayerPrefs.SetInt(NowDayPrefsKey, System.DateTime.Now.DayOfYear);

            // Example with 7 cells: a stored index of 6 becomes -1 under restart and 5 under
            // continueLastDay. A visit the next day then moves 5 up to 6 again.
            if (dayNumber == dayList.Count - 1)
            {
                if (dayLoop == loopType.restart)
                {
                    dayNumber = -1;
                    PlayerPrefs.SetInt(DayNumberPrefsKey, dayNumber);
                }
                if (dayLoop == loopType.continueLastDay)
                {
                    dayNumber = dayList.Count - 2;
                    PlayerPrefs.SetInt(DayNumberPrefsKey, dayNumber);
                }
            }

            // -1 becomes 0. If lastDay was yesterday the index goes up by one, otherwise a gap
            // resets the streak. Example: index 3 with last day 100 gives 4 on day 101 and 0 on
            // day 103.
            if (dayNumber == -1)
            {
                dayNumber = 0;
                PlayerPrefs.SetInt(DayNumberPrefsKey, dayNumber);
            }
            else if (System.DateTime.Now.AddDays(-1).DayOfYear == lastDay)
            {
                dayNumber++;
                PlayerPrefs.SetInt(DayNumberPrefsKey, dayNumber);
            }
            else
            { 
                dayNumber = 0;
                PlayerPrefs.SetInt(DayNumberPrefsKey, dayNumber);
            }

            // The tutorial pointer only targets day 2 onward, that is, index 1 or higher.
            if (tutorialTrack != null && dayNumber > 0 && dayNumber < dayList.Count)
            {
                tutorialTrack.targetTrackPositionTransform = dayList[dayNumber].transform;
                tutorialTrack.TrackInfo();
            }
            InGameTutorial.CheckAndShowTutorialTrigger(InGameTutorial.TutorialTarget.DailyBouns, 0.1f, false);
        }
    }

    public void FreshDayState()
    {
        // There are three states. If the normal reward is unclaimed, earlier cells show as
        // claimed, today animates, and the claim button shows. If the normal reward is claimed and
        // the ad reward is also claimed or ads are not allowed, today counts as claimed and both
        // buttons are hidden. If the normal reward is claimed and the ad reward is still open, the
        // watch-ad button shows.
        int dayNumber = PlayerPrefs.GetInt(DayNumberPrefsKey, -1);
        if (!hasGot_NomalReward)
        {
            for (int i = 0; i < dayList.Count; i++)
            {
                if (i < dayNumber)
                {
                    dayList[i].SetToHasGet(); 
                }
                dayList[i].ToggleTweenState(i == dayNumber, i >= dayNumber);
            }
            // Needs a stored index inside dayList. The default of -1 would be out of range, so
            // CheckIsNewDay must have run first.
            dayList[dayNumber].SetTodayChoosed();
            // Buttons are hidden by scaling them to zero, not by deactivating them, so their
            // listeners stay attached.
            watchAdToGetMoreReward.transform.localScale = Vector3.zero;
            getRewardButton.gameObject.transform.localScale = Vector3.one;
             
            CheckAndSetTrackTarget(getRewardButton.transform, dayList[dayNumber].transform);
        }
        else
        {
            dayList[dayNumber].SetGetNomalReward(false);
            if (hasGot_ADsReward || !AdAllowableControl.adAllowable)
            {
                for (int i = 0; i < dayList.Count; i++)
                {
                    if (i <= dayNumber)
                    {
                        dayList[i].SetToHasGet();
                    }
                    dayList[i].ToggleTweenState(false, i >= dayNumber);
                }
                dayList[dayNumber].SetTodayChoosed();

                watchAdToGetMoreReward.transform.localScale = Vector3.zero;
                getRewardButton.gameObject.transform.localScale = Vector3.zero;
            }
            else
            {
                for (int i = 0; i < dayList.Count; i++)
                {
                    if (i < dayNumber)
                    {
                        dayList[i].SetToHasGet();
                    }
                    dayList[i].ToggleTweenState(i == dayNumber, i >= dayNumber);
                }
                dayList[dayNumber].SetTodayChoosed();
                dayList[dayNumber].SetWatchAds();
                watchAdToGetMoreReward.transform.localScale = Vector3.one;
                getRewardButton.gameObject.transform.localScale = Vector3.zero;

                CheckAndSetTrackTarget(watchAdToGetMoreReward.transform, dayList[dayNumber].transform);
            }
        }
    }

    private void CheckAndSetTrackTarget(Transform buttonTransform, Transform targetPosition)
    {
        if (trackCurrentItemPosition)
        {
            // Puts the button over the current cell. If the button has a TransformTrack, that
            // track then keeps following the cell.
            buttonTransform.position = targetPosition.position;

            TransformTrack track = buttonTransform.GetComponent<TransformTrack>();
            if (track != null)
            {
                track.targetTrackPositionTransform = targetPosition;
            }
        }
    }

    public void OnClickGetRewards()
    {
        if (!hasGot_NomalReward)
        {
            GetRewards(true);
            // Disables the Button component so later clicks are ignored. Nothing in this class
            // turns it back on.
            getRewardButton.enabled = false;
        }
    }

    public void OnClickGetRewards_Delay(float delayTime)
    {
        if (!hasGot_NomalReward)
        {
            // Invoke looks the method up by its name string, so renaming DelayOnClickGetRewards
            // would break this call without a compile error.
            Invoke("DelayOnClickGetRewards", delayTime);
        }
    }

    void DelayOnClickGetRewards()
    {
        GetRewards(true);
    }

    public void GetRewards(bool nomalReward = true, bool watchAdsReward = false)
    {
        int dayNumber = PlayerPrefs.GetInt(DayNumberPrefsKey, -1);
        if (nomalReward)
        {
            // The callback runs when the cell reports the claim as done. In OneDayItem and
            // CoinItem that happens synchronously, inside this call.
            dayList[dayNumber].GetNomalReward(() =>
            {
                dayList[dayNumber].InvokeRewardEvent(nomalReward, false);
                hasGot_NomalReward = true;
                PlayerPrefs.SetInt(NowDayPrefsKey, System.DateTime.Now.DayOfYear);
                FreshDayState();

                NotificationCenter.DefaultCenter.PostNotification(this, "FreshCheckState");

                if (OnGetReward != null)
                {
                    OnGetReward();
                }

                // On a day with no ad reward, the ad branch is granted at once. That marks the ad
                // flag as claimed and fires the cell's ad event, so FreshDayState settles on the
                // fully claimed state.
                if (!dayList[dayNumber].haveADReward)
                {
                    FinishWatchAd();
                }
            });
        }
        else
        {
            dayList[dayNumber].GetADsReward(() =>
            {
                dayList[dayNumber].InvokeRewardEvent(false, watchAdsReward);
                hasGot_ADsReward = true;
                PlayerPrefs.SetInt(NowDayPrefsKey, System.DateTime.Now.DayOfYear);
                FreshDayState();

                NotificationCenter.DefaultCenter.PostNotification(this, "FreshCheckState");

                if (OnGetReward != null)
                {
                    OnGetReward();
                }
            });
        }
        // Posted right after the claim is started. With synchronous cells this comes after the
        // flags are already updated.
        NotificationCenter.DefaultCenter.PostNotification(this, "FreshRedPointSymbol");
    }

    /// <summary>
    /// Returns true only on the first call each calendar day, and also clears both reward flags
    /// unless a reward was already taken today. Calling it therefore changes state.
    /// </summary>
    public static bool TodayIsFirstEnterGame()
    {
        int lastDay = PlayerPrefs.GetInt(IsFirstEnterDayPrefsKey, -1);
        if (System.DateTime.Now.DayOfYear != lastDay)
        {
            PlayerPrefs.SetInt(IsFirstEnterDayPrefsKey, System.DateTime.Now.DayOfYear);
            if (PlayerPrefs.GetInt(NowDayPrefsKey, -1) != System.DateTime.Now.DayOfYear)
            {
                hasGot_NomalReward = false;
                hasGot_ADsReward = false;
            }
            return true;
        }
        return false;
    }

    public static bool CheckRewardNotice(bool checkAdReward = true)
    {
        // The first-enter check runs first and can clear both flags of a day not yet started. The
        // check then falls through to flags that are now false.
        if (TodayIsFirstEnterGame() || (!hasGot_NomalReward) 
            || (checkAdReward && !hasGot_ADsReward && SDKManager.Instance().IsRewardAdReady()))
        {
            return true;
        }

        return false;
    }

    public static bool HasGotNomalReward()
    {
        return hasGot_NomalReward;
    }

    public static bool HasGotAdsReward()
    {
        return hasGot_ADsReward;
    }

    /// <summary>
    /// Stored as 0 or 1 under its own key. The private setter means only this class writes it.
    /// </summary>
    public static bool hasGot_NomalReward
    {
        get
        {
            return PlayerPrefs.GetInt(HasGotRewardPrefsKey, 0) == 1;
        }
        private set
        {
            PlayerPrefs.SetInt(HasGotRewardPrefsKey, value ? 1 : 0);
        }
    }

    public static bool hasGot_ADsReward
    {
        get
        {
            return PlayerPrefs.GetInt(HasGotADsRewardPrefsKey, 0) == 1;
        }
        private set
        {
            PlayerPrefs.SetInt(HasGotADsRewardPrefsKey, value ? 1 : 0);
        }
    }

    private void OnClickWatchVideo(RewardWatchAdButtonItem target)
    {
        // Wired in Start as the watch-ad button's action. FinishWatchAd is wired as that button's
        // completion action.
        SDKManager.Instance().WatchRewardAd(target);
    }

    public void FinishWatchAd()
    {
        GetRewards(false, true);
        // Disables the watch-ad component after the ad reward has been granted.
        watchAdToGetMoreReward.enabled = false;
    }

    /// <summary>
    /// Rebuilds dayList from the child OneDayItems in hierarchy order, and that order defines each
    /// day's index.
    /// </summary>
    [ContextMenu("查找days")]
    public void SearchDays()
    {
        dayList.Clear();
        OneDayItem[] items = GetComponentsInChildren<OneDayItem>();
        for (int i = 0; i < items.Length; i++)
        {
            dayList.Add(items[i]);
        }
    }
}
