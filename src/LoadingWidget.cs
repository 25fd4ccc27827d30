/*
 * Loading screen widget that shows fake progress: StartSimulateLoading fills LoadingImage from 0
 * to 1 over a given unscaled duration, runs a supplied action once at the halfway point and pops
 * the widget when time runs out. Static helpers fade the screen before pushing either the cover
 * widget or this loading widget, and LoadGameWidget stores in PlayerPrefs whether a start-game ad
 * should be shown.
 */
using DarkTonic.MasterAudio;
using milaTor.Widget;
using PromotSystem;
using System;
using UnityEngine;
using UnityEngine.UI;

public class LoadingWidget : Widget
{
    static string prefsKey_ShowStartGameAd = "ShowStartGameAd";
    public static bool ShowStartGameAd
    {
        get
        {
            // Stored as 1 or 0; a missing key reads as false.
            return PlayerPrefs.GetInt(prefsKey_ShowStartGameAd, 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(prefsKey_ShowStartGameAd, value ? 1 : 0);
        }
    }
    public Image LoadingImage;

    public float fillAmount
    {
        set
        {
            if (LoadingImage != null)
            {
                LoadingImage.fillAmount = value;
            }
        }
    }

    public bool simulateLoading;
    public float simulateDuration;
    public float simulateTimeLeft;
    /// <summary>
    /// Action run at the halfway point of the simulated load.
    /// </summary>
    public Action targetSimualteAction;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (simulateLoading && simulateTimeLeft >= 0)
        {
            simulateTimeLeft -= Time.unscaledDeltaTime;
            FreshProcess();

            // With a 1 s duration the action runs on the first frame the remaining time drops
            // below 0.5 s.
            if (simulateTimeLeft < simulateDuration / 2)
            {
                if (targetSimualteAction != null)
                {
                    // The field is cleared before invoking so the action runs only once.
                    var _action = targetSimualteAction;
                    targetSimualteAction = null;
                    _action.Invoke();
                }
            }

            // Ending here pops the widget once, because simulateLoading then stops later frames
            // from entering.
            if (simulateTimeLeft <= 0)
            {
                simulateLoading = false;
                WidgetManager.Instance.Pop(WidgetName.LoadingWidget, true);
            }
        }

    }


    public void StartSimulateLoading(float duration, Action action)
    {
        simulateDuration = duration;
        simulateTimeLeft = duration;
        fillAmount = 0;
        FreshProcess();
        targetSimualteAction = action;

        simulateLoading = true;

        TimeManager.scale = 1;
    }

    public void FreshProcess()
    {
        // Remaining 0.25 s of 1 s gives 0.75; the clamp keeps the fill within 0 to 1 once the
        // remaining time goes negative.
        fillAmount = 1 - Mathf.Clamp01(simulateTimeLeft / simulateDuration);
    }

    public static void LoadCoverWidget()
    {
        FadeEffect.DoFade(0.5f, PushCover, 0.1f);
    }

    public static void PushCover()
    {
        WidgetManager.Instance.Push(WidgetName.Cover, true, true, false, false, true);
        PromotSystemManagers.Instance().CheckAndRemoveInstallGames();
    }

    public static void LoadGameWidget(bool showAd = false)
    {
        ShowStartGameAd = showAd;
        FadeEffect.DoFade(0.5f, () =>
        {
            // The game scene load runs through the loading widget's halfway action after a 1 s
            // simulated load.
            LoadingWidget.PushLoadingWidget(1f, Loading.LoadGameScene);
        }, 0.1f);
    }

    static void PushLoadingWidget(float duration, Action action)
    {
        var widget = WidgetManager.Instance.Push(WidgetName.LoadingWidget, true, true, false, false, true) as LoadingWidget;
        PromotSystemManagers.Instance().CheckAndRemoveInstallGames();
        WidgetManager.Instance.SetPopOver(WidgetName.Cover);
        widget.StartSimulateLoading(duration, action);

    }

}
