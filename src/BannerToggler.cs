using UnityEngine;

/// <summary>
/// Banners are allowed while this object is active: enabling it shows the banner, disabling it
/// hides the banner.
/// </summary>
public class BannerToggler : MonoBehaviour
{
    void OnEnable()
    {
        SDKManager.Instance().ShowBannerAd();
    }

    void OnDisable()
    {
        SDKManager.Instance().HideBannerAd();
    }
}
