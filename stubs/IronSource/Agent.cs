// Stand-in for the IronSource ads SDK: ads load and show at once and report their events; a test may turn fill off.
using System;
using UnityEngine;

namespace IronSource
{
    public static class Agent
    {
        /// <summary>When false no ad is available: loads fail and shows report a failure.</summary>
        public static bool fill = true;
        static bool interstitialReady;

        public static void init(string appKey)
        {
            Debug.Log("[ads] init " + appKey);
        }

        public static void setAdaptersDebug(bool enabled)
        {
            Debug.Log("[ads] adapters debug " + enabled);
        }

        public static void validateIntegration()
        {
            // Always logs success and checks nothing, unlike the IronSource SDK, which inspects
            // the integrated ad adapters.
            Debug.Log("[ads] integration valid");
        }

        public static void loadInterstitial()
        {
            // The ready or load-failed event is raised synchronously, before this method returns,
            // unlike the IronSource SDK, which loads over the network and calls back later.
            interstitialReady = fill;
            if (fill)
            {
                Raise(IronSourceEvents.onInterstitialAdReadyEvent);
            }
            else
            {
                Raise(IronSourceEvents.onInterstitialAdLoadFailedEvent, "no fill");
            }
        }

        public static bool isInterstitialReady()
        {
            return interstitialReady && fill;
        }

        public static void showInterstitial()
        {
            if (!isInterstitialReady())
            {
                return;
            }
            interstitialReady = false;
            Debug.Log("[ads] interstitial shown");
            Raise(IronSourceEvents.onInterstitialAdClosedEvent);
        }

        public static bool isRewardedVideoAvailable()
        {
            return fill;
        }

        public static void showRewardedVideo(string placementName = "DefaultRewardedVideo")
        {
            if (!fill)
            {
                Raise(IronSourceEvents.onRewardedVideoAdShowFailedEvent, "no fill");
                return;
            }
            Debug.Log("[ads] rewarded video shown " + placementName);
            Raise(IronSourceEvents.onRewardedVideoAdRewardedEvent, placementName);
            Raise(IronSourceEvents.onRewardedVideoAdClosedEvent);
        }

        public static void loadBanner()
        {
            // Takes no size or position and shows nothing, unlike the IronSource SDK; every banner
            // call here only logs.
            Debug.Log("[ads] banner " + (fill ? "loaded" : "not loaded, no fill"));
        }

        public static void displayBanner()
        {
            Debug.Log("[ads] banner displayed");
        }

        public static void hideBanner()
        {
            Debug.Log("[ads] banner hidden");
        }

        public static void destroyBanner()
        {
            Debug.Log("[ads] banner destroyed");
        }

        static void Raise(Action handler)
        {
            if (handler != null)
            {
                handler();
            }
        }

        static void Raise(Action<string> handler, string value)
        {
            if (handler != null)
            {
                handler(value);
            }
        }
    }

    /// <summary>The SDK's callbacks; the string argument is the placement name or the failure reason.</summary>
    public static class IronSourceEvents
    {
        public static Action onInterstitialAdReadyEvent;
        public static Action<string> onInterstitialAdLoadFailedEvent;
        public static Action onInterstitialAdClosedEvent;
        public static Action<string> onRewardedVideoAdRewardedEvent;
        public static Action<string> onRewardedVideoAdShowFailedEvent;
        public static Action onRewardedVideoAdClosedEvent;
    }
}
