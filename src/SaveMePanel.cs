// The save-me offer after the car is eaten: revive for coins or a rewarded ad before the countdown ends.
using System;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;

public class SaveMePanel : SDKComponent
{
    public Text priceText;
    public Image countdownImage;
    public float waitTime = 5f;
    public Button coinButton;
    public Button watchAdButton;
    public Button giveUpButton;

    int price;
    Action giveUpCallback;
    float leftTime;
    bool waiting;

    void Start()
    {
        coinButton.onClick.AddListener(OnCoinSaveMe);
        watchAdButton.onClick.AddListener(OnWatchAdSaveMe);
        giveUpButton.onClick.AddListener(GiveUp);
    }

    /// <summary>
    /// Starts the countdown; giving up or running out of time calls the callback.
    /// </summary>
    public void SetWaitSaveMe(int _price, Action callback)
    {
        price = _price;
        giveUpCallback = callback;
        priceText.text = price.ToString();
        leftTime = waitTime;
        waiting = true;
    }

    void Update()
    {
        if (!waiting)
        {
            return;
        }
        // Unscaled, as the game may be frozen behind the panel.
        leftTime -= Time.unscaledDeltaTime;
        countdownImage.fillAmount = Mathf.Clamp01(leftTime / waitTime);
        if (leftTime <= 0f)
        {
            GiveUp();
        }
    }

    public void OnCoinSaveMe()
    {
        if (waiting && Main.PayMoeny(price))
        {
            Revive();
        }
    }

    /// <summary>
    /// The countdown goes on during the ad, so an ad that gives no reward still ends in giving up.
    /// </summary>
    public void OnWatchAdSaveMe()
    {
        if (waiting)
        {
            SDKManager.Instance().WatchRewardAd(this);
        }
    }

    public override void OnRewardAdCompleted()
    {
        if (waiting)
        {
            InGame.single.hasWatchAdSaveme = true;
            Revive();
        }
    }

    public void GiveUp()
    {
        waiting = false;
        WidgetManager.Instance.Pop(WidgetName.SaveMePanel, true);
        if (giveUpCallback != null)
        {
            giveUpCallback();
        }
    }

    void Revive()
    {
        waiting = false;
        WidgetManager.Instance.Pop(WidgetName.SaveMePanel, true);
        InGame.single.SaveMe();
    }
}
