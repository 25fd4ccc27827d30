/*
 * Demo panel that drives ad calls from buttons and toggles. Banner, interstitial and reward
 * actions go through the SDKManager singleton, while fetching, integration checks and debug
 * settings go through IronSourceAdsManagers. On Start the toggles are set from the current
 * settings, and Append is subscribed to the manager's additionLogInfo. Manager log lines then land
 * in the on-screen console until OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsTestDemo : SDKComponent
{
    public ScrollableText console;
    public IronSourceAdsManagers manager;
    public Toggle ironsourceDebugLog;
    public Toggle autoRefetch;
    public Toggle showHouseadWhileNoAds;

    private void Start()
    {
        // A manager assigned in the inspector wins; otherwise the singleton is used.
        if (manager == null)
        {
            manager = IronSourceAdsManagers.Instance();
        }

        if (ironsourceDebugLog != null)
        {
            ironsourceDebugLog.isOn = manager.showDebugLog;
        }

        if (autoRefetch != null)
        {
            autoRefetch.isOn = manager.autoRefetchWhileFetchFail;
        }

        if(showHouseadWhileNoAds != null)
        {
            showHouseadWhileNoAds.isOn = SDKManager.Instance().showHouseAdWhileNoInterstitialAds;
        }

        // Paired with the removal in OnDestroy; without it the manager would keep a delegate to
        // this destroyed component.
        manager.additionLogInfo += this.Append;
    }

    public void OnDestroy()
    {
        manager.additionLogInfo -= this.Append;
    }

    public void ToggleAutoFetch(bool isOn)
    {
        manager.autoRefetchWhileFetchFail = isOn;
    }

    public void ToggleShowHouseAdsWhileNoInterstitialAd(bool isOn)
    {
        SDKManager.Instance().showHouseAdWhileNoInterstitialAds = isOn;
    }

    void Update()
    {

    }

    public void ToggleIronSourceDebug(bool isOn)
    {
        // The flag and the adapter debug setting change together, and only when the state actually
        // differs.
        if (manager.showDebugLog != isOn)
        {
            manager.showDebugLog = isOn;
            IronSource.Agent.setAdaptersDebug(isOn);
        }
    }

    public void ValidateIntegration()
    {
        manager.validateIntegration();
    }

    public void DisplayBanenrWithoutLoad()
    {
        SDKManager.Instance().ShowBannerAd();
    }

    public void ShowBannerAd()
    {
        SDKManager.Instance().ShowBannerAd();
    }

    public void LoadBannerAd(bool hide = false)
    {
        SDKManager.Instance().LoadBannerAd();
    }

    public void HideBannerAd()
    {
        SDKManager.Instance().HideBannerAd();
    }

    public void DestoryBanner()
    {
        SDKManager.Instance().DestroyBannerAd();
    }

    public void FetchAds()
    {
        manager.FetchAds();
    }

    public void ShowInterstitialAd()
    {
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialAd);
    }

    public void ShowInterstitialHouseAd()
    {
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
    }

    public void ShowRewardVideo()
    {
        // Passes this component, whose OnRewardAdCompleted override writes to the console.
        SDKManager.Instance().WatchRewardAd(this);
    }

    public override void OnRewardAdCompleted()
    {
        Append("OnRewardAdCompleted");
    }

    public void Append(string message)
    {
        if (this.console != null)
        {
            // Numbers each line by the console's current message count: with 3 messages the line
            // reads "3--> OnRewardAdCompleted". With no console the message is dropped.
            message = console.messages.Count + "--> " + message;
            this.console.Append(message);
        }
    }
}
