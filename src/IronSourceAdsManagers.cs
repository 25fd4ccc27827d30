using System;
using IronSource;
using UnityEngine;

/// <summary>
/// Owns the IronSource ads SDK: starts it, keeps an interstitial loaded (fetching again after a
/// failure when autoRefetchWhileFetchFail is on) and turns the SDK's rewarded-video events into one
/// result per show.
/// </summary>
public class IronSourceAdsManagers : MonoBehaviour
{
    static IronSourceAdsManagers single;

    public string appKey = "";
    public bool showDebugLog = false;
    public bool autoRefetchWhileFetchFail = true;
    public float refetchDelay = 30f;
    /// <summary>
    /// Receives every log line of the manager, e.g. for an on-screen console.
    /// </summary>
    public Action<string> additionLogInfo;

    Action<bool> rewardedVideoDone;
    bool rewardedVideoRewarded;

    /// <summary>
    /// The manager in the scene, or a new one kept across scene loads when there is none.
    /// </summary>
    public static IronSourceAdsManagers Instance()
    {
        if (single == null)
        {
            var managerObject = new GameObject("IronSourceAdsManagers");
            DontDestroyOnLoad(managerObject);
            managerObject.AddComponent<IronSourceAdsManagers>();
        }
        return single;
    }

    void Awake()
    {
        single = this;
        IronSourceEvents.onInterstitialAdReadyEvent += OnInterstitialReady;
        IronSourceEvents.onInterstitialAdLoadFailedEvent += OnInterstitialLoadFailed;
        IronSourceEvents.onInterstitialAdClosedEvent += OnInterstitialClosed;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += OnRewardedVideoRewarded;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += OnRewardedVideoShowFailed;
        IronSourceEvents.onRewardedVideoAdClosedEvent += OnRewardedVideoClosed;
        Agent.init(appKey);
        FetchAds();
    }

    void OnDestroy()
    {
        IronSourceEvents.onInterstitialAdReadyEvent -= OnInterstitialReady;
        IronSourceEvents.onInterstitialAdLoadFailedEvent -= OnInterstitialLoadFailed;
        IronSourceEvents.onInterstitialAdClosedEvent -= OnInterstitialClosed;
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= OnRewardedVideoRewarded;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent -= OnRewardedVideoShowFailed;
        IronSourceEvents.onRewardedVideoAdClosedEvent -= OnRewardedVideoClosed;
    }

    public void validateIntegration()
    {
        Agent.validateIntegration();
    }

    public void FetchAds()
    {
        CancelInvoke("FetchAds");
        Log("fetch interstitial");
        Agent.loadInterstitial();
    }

    /// <summary>
    /// Shows the loaded interstitial; returns false (and fetches one) when none is ready.
    /// </summary>
    public bool ShowInterstitial()
    {
        if (!Agent.isInterstitialReady())
        {
            Log("interstitial not ready");
            FetchAds();
            return false;
        }
        Agent.showInterstitial();
        return true;
    }

    public bool IsRewardedVideoAvailable()
    {
        return Agent.isRewardedVideoAvailable();
    }

    /// <summary>
    /// done(true) once the video was watched to the end and closed; done(false) when it could not be
    /// shown or was closed early.
    /// </summary>
    public void ShowRewardedVideo(Action<bool> done)
    {
        rewardedVideoDone = done;
        rewardedVideoRewarded = false;
        Agent.showRewardedVideo();
    }

    void OnInterstitialReady()
    {
        Log("interstitial ready");
    }

    void OnInterstitialLoadFailed(string reason)
    {
        Log("interstitial load failed: " + reason);
        if (autoRefetchWhileFetchFail)
        {
            Invoke("FetchAds", refetchDelay);
        }
    }

    void OnInterstitialClosed()
    {
        FetchAds();
    }

    void OnRewardedVideoRewarded(string placement)
    {
        Log("rewarded video rewarded: " + placement);
        rewardedVideoRewarded = true;
    }

    void OnRewardedVideoShowFailed(string reason)
    {
        Log("rewarded video failed: " + reason);
        FinishRewardedVideo(false);
    }

    void OnRewardedVideoClosed()
    {
        FinishRewardedVideo(rewardedVideoRewarded);
    }

    void FinishRewardedVideo(bool rewarded)
    {
        var done = rewardedVideoDone;
        rewardedVideoDone = null;
        rewardedVideoRewarded = false;
        if (done != null)
        {
            done(rewarded);
        }
    }

    void Log(string message)
    {
        if (showDebugLog)
        {
            Debug.Log("[IronSourceAdsManagers] " + message);
        }
        if (additionLogInfo != null)
        {
            additionLogInfo(message);
        }
    }
}
