using UnityEngine;

/// <summary>
/// One banner placement: while its GameObject is active the banner is loaded and shown.
/// </summary>
public class SDKBannerAdComponent : MonoBehaviour
{
    public void LoadBannerAd()
    {
        UnlockTypePanel.ToggleOjectActive(this, true);
        SDKManager.Instance().LoadBannerAd();
        SDKManager.Instance().ShowBannerAd();
    }

    public void CloseBanner()
    {
        SDKManager.Instance().HideBannerAd();
        UnlockTypePanel.ToggleOjectActive(this, false);
    }
}
