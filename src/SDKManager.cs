using IronSource;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The game's single entry to ads and billing. Purchases are granted only when the store reports
/// them paid; rewarded ads pay only when watched to the end; interstitials keep a minimum interval
/// and stop for good once "remove ads" was bought.
/// </summary>
public class SDKManager : MonoBehaviour
{
    public enum InterstitialAdsType
    {
        InterstitialAd,
        InterstitialHouseAd
    }

    const string AdsRemovedPrefsKey = "SDK_AdsRemoved";

    static SDKManager single;

    /// <summary>
    /// When no interstitial is loaded, a house (cross-promotion) ad is tried instead.
    /// </summary>
    public bool showHouseAdWhileNoInterstitialAds = true;
    /// <summary>
    /// Minimum unscaled seconds between two interstitials.
    /// </summary>
    public float interstitialInterval = 60f;
    float lastInterstitialTime = float.MinValue;

    public static SDKManager Instance()
    {
        if (single == null)
        {
            var managerObject = new GameObject("SDKManager");
            DontDestroyOnLoad(managerObject);
            single = managerObject.AddComponent<SDKManager>();
        }
        return single;
    }

    void Awake()
    {
        single = this;
    }

    /// <summary>
    /// Saved; set when a "remove ads" item is granted. Interstitials and banners are no longer shown;
    /// rewarded ads stay, since the player asks for them.
    /// </summary>
    public bool adsRemoved
    {
        get { return PlayerPrefs.GetInt(AdsRemovedPrefsKey, 0) == 1; }
        set { PlayerPrefs.SetInt(AdsRemovedPrefsKey, value ? 1 : 0); }
    }

    #region Billing

    /// <summary>
    /// Asks the store for productId. listener.BuySucceeded runs only when the store reports the
    /// product paid; a failed or cancelled purchase grants nothing.
    /// </summary>
    public void BillItem(SDKComponent listener, string productId, bool consumable)
    {
        if (!PurchaseAllowableControl.allowable || string.IsNullOrEmpty(productId))
        {
            Debug.Log("BillItem refused: " + productId);
            return;
        }
        StandInStore.Purchase(productId, paid =>
        {
            if (!paid)
            {
                Debug.Log("BillItem failed: " + productId);
                return;
            }
            FirstPurchaseSingleton.instance.hasPurchased = true;
            FirstPurchaseCheckButton.CheckAllButtonState();
            if (listener != null)
            {
                listener.BuySucceeded();
            }
        });
    }

    #endregion

    #region Rewarded ads

    public bool IsRewardAdReady()
    {
        return IronSourceAdsManagers.Instance().IsRewardedVideoAvailable();
    }

    /// <summary>
    /// Shows a rewarded ad; listener.OnRewardAdCompleted runs only when it was watched to the end.
    /// </summary>
    public void WatchRewardAd(SDKComponent listener)
    {
        IronSourceAdsManagers.Instance().ShowRewardedVideo(rewarded =>
        {
            if (rewarded && listener != null)
            {
                listener.OnRewardAdCompleted();
            }
        });
    }

    #endregion

    #region Interstitials

    /// <summary>
    /// Shows an interstitial of the given type at once; true when one was shown.
    /// </summary>
    public bool ShowInterstitialAds(InterstitialAdsType type)
    {
        bool shown = type == InterstitialAdsType.InterstitialAd
            ? IronSourceAdsManagers.Instance().ShowInterstitial()
            : PromotSystem.PromotSystemManagers.Instance().ShowHouseAd();
        if (shown)
        {
            lastInterstitialTime = Time.unscaledTime;
        }
        return shown;
    }

    /// <summary>
    /// Shows an interstitial unless ads were removed or the last one was shown less than
    /// interstitialInterval seconds ago (ignoreInterval skips that rule, for callers that keep their
    /// own interval). The ad network's interstitial comes first; the house ad is shown when none is
    /// loaded and showHouseAdWhileNoInterstitialAds is set, or straight away with houseAdOnly.
    /// </summary>
    public static void ShowInterstitialAdByCheckAllAdTypes(bool houseAdOnly, string placement = "", bool ignoreInterval = false)
    {
        SDKManager sdk = Instance();
        if (sdk.adsRemoved)
        {
            return;
        }
        if (!ignoreInterval && Time.unscaledTime - sdk.lastInterstitialTime < sdk.interstitialInterval)
        {
            Debug.Log("Interstitial skipped, interval not over: " + placement);
            return;
        }
        if (!houseAdOnly && sdk.ShowInterstitialAds(InterstitialAdsType.InterstitialAd))
        {
            return;
        }
        if (houseAdOnly || sdk.showHouseAdWhileNoInterstitialAds)
        {
            sdk.ShowInterstitialAds(InterstitialAdsType.InterstitialHouseAd);
        }
    }

    #endregion

    #region Banners

    public void LoadBannerAd()
    {
        if (!adsRemoved)
        {
            Agent.loadBanner();
        }
    }

    public void ShowBannerAd()
    {
        if (!adsRemoved)
        {
            Agent.displayBanner();
        }
    }

    public void HideBannerAd()
    {
        Agent.hideBanner();
    }

    public void DestroyBannerAd()
    {
        Agent.destroyBanner();
    }

    #endregion

    #region Cross promotion

    public static bool CheckMoreGameHadLoadPromot(PromotSystem.DialogType type)
    {
        return PromotSystem.PromotSystemManagers.Instance().HadLoadPromot(type);
    }

    #endregion
}
