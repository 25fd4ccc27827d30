/*
 * Shows one cell of the daily reward row and adds its own visuals on top of the OneDayItem hooks.
 * Awake runs Int, which hides the ad and claimed overlays, attaches an AudioSource for the reward
 * sound, applies the hide toggle and decides whether the cell shows a second item reward.
 * DailyBonusControl then drives the cell only through the base virtuals. SetTodayChoosed,
 * SetWatchAds, SetToHasGet and ToggleTweenState switch child objects and sprites.
 * InvokeRewardEvent fires the reward events and then plays the sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinItem : OneDayItem
{
    [Header("一般奖励显示")]
    public GameObject nomalRewardShow;
    [Header("广告奖励显示")]
    public GameObject ADRewardShow;
    [Header("已经领取显示")]
    public GameObject hasGotRewardShow;
    [Header("奖励时播放的音效")]
    public AudioClip sound;
    /// <summary>
    /// Created in Int. PlaySound assumes Int has already run, because before that this field is
    /// null.
    /// </summary>
    AudioSource getRewardsAudio;
    public int coinRewardValue = 1000;
    public string twoRewardItem = "";
    public Image icon;
    public Sprite rewardSprite;
    public Text dayText;
    public Image lightImage;
    public Text nomalRewardText;

    public bool hideReward;
    public GameObject hideObj;
    public bool haveTwoReward;

    public Image bgImage;
    public Sprite availableSprite;
    public Sprite unavailableSprite;
    void Awake()
    {
        Int();
    }

    public override void Int()
    {
        base.Int();
        hasGotRewardShow.SetActive(false);
        ADRewardShow.SetActive(false);
        // A new AudioSource is added on every call, so calling Int again leaves an extra source on
        // the object.
        getRewardsAudio = gameObject.AddComponent<AudioSource>();
        getRewardsAudio.clip = sound;
        getRewardsAudio.loop = false;
        getRewardsAudio.playOnAwake = false;
        SoundSetting.AdditionSoundAudio(getRewardsAudio, false);
        SetHide();

        // If the item named by twoRewardItem is already unlocked, the cell goes back to a plain
        // coin reward. RewardResponses.DailyRewardItem reads this same flag to choose between an
        // item unlock and coins.
        if (haveTwoReward && !string.IsNullOrEmpty(twoRewardItem))
        {
            var itemData = GDEDataExtensions.TryGetCustom<GameDataEditor.GDEItemData>(twoRewardItem);
            if (!GDEDataExtensions.IsNullOrEmpty(itemData))
            {
                if (itemData.isUnlock)
                {
                    Debug.LogError(" Set not Two Reward " + itemData.Key + " -> " + Time.realtimeSinceStartup);
                    haveTwoReward = false;
                }
            }
        }
        // With a second reward, the icon shows rewardSprite at its native size, and the coin
        // amount is hidden by deactivating the parent of its text.
        if (haveTwoReward)
        {
            icon.sprite = rewardSprite;
            icon.SetNativeSize();
            nomalRewardText.transform.parent.gameObject.SetActive(false);
        }
    }

    public void SetHide()
    {
        // hideObj acts as a cover. Exactly one of the cover or the icon with its amount text is
        // active, and ToggleTweenState uses that to pick which object to animate.
        if (hideReward)
        {
            hideObj.SetActive(true);
            icon.gameObject.SetActive(false);
            nomalRewardText.gameObject.SetActive(false);
        }
        else
        {
            hideObj.SetActive(false);
            icon.gameObject.SetActive(true);
            nomalRewardText.gameObject.SetActive(true);
        }
    }

    public override void GetNomalReward(System.Action callBack = null)
    {
        // Labels the cell as today before the base call. In the base, the callback runs at once,
        // so the label is set before DailyBonusControl refreshes the row.
        SetTodayChoosed();
        SetGetNomalReward(false);
        base.GetNomalReward(callBack);
    }

    public override void GetADsReward(System.Action callBack = null)
    {
        base.GetADsReward(callBack);
    }

    public override void SetGetNomalReward(bool isNomal = true)
    {
    }

    public override void SetWatchAds()
    {
        base.SetWatchAds();
        ADRewardShow.SetActive(true);
    }

    public override void SetToHasGet()
    {
        base.SetToHasGet();
        hasGotRewardShow.SetActive(true);
        ADRewardShow.SetActive(false);

        // In the claimed state the cover, amount text, light and day label all go away, so only
        // the icon and the claimed overlay remain.
        hideObj.SetActive(false);
        nomalRewardText.gameObject.SetActive(false);
        lightImage.gameObject.SetActive(false);
        dayText.gameObject.SetActive(false);
    }

    public override void SetTodayChoosed()
    {
        base.SetTodayChoosed();
        // Nothing in this class restores the original label text or colour afterwards.
        dayText.text = "Today";
        dayText.color = Color.yellow;
    }

    public override void ToggleTweenState(bool tweenState, bool bgLightState)
    {
        base.ToggleTweenState(tweenState, bgLightState);
        // Animates whichever of the cover or the icon SetHide left active.
        GameObject shownObject = hideObj.activeSelf ? hideObj : icon.gameObject;
        UITween tween = shownObject.GetComponent<UITween>();
        if (tween != null)
        {
            tween.SetTarget();
            if (tweenState)
            {
                tween.Show();
            }
        }

        // The light follows tweenState, so only the day being offered glows. The background
        // follows bgLightState, which DailyBonusControl sets for today and every later day.
        UnlockTypePanel.ToggleOjectActive(tweenState, lightImage);

        if (bgImage != null)
        {
            bgImage.sprite = bgLightState ? availableSprite : unavailableSprite;
        }
    }

    public override void InvokeRewardEvent(bool nomalReward = true, bool watchAdsReward = false)
    {
        base.InvokeRewardEvent(nomalReward, watchAdsReward);
        PlaySound();
    }

    public void PlaySound()
    {
        getRewardsAudio.Play();
    }
}
