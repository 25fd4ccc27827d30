using UnityEngine;

/// <summary>
/// Base of the components that start a purchase or a rewarded ad through SDKManager; SDKManager
/// calls them back only on success.
/// </summary>
public class SDKComponent : MonoBehaviour
{
    /// <summary>
    /// Called by SDKManager.BillItem once the store reports the product paid.
    /// </summary>
    public virtual void BuySucceeded()
    {
    }

    /// <summary>
    /// Called by SDKManager.WatchRewardAd once the rewarded ad has been watched to the end.
    /// </summary>
    public virtual void OnRewardAdCompleted()
    {
    }
}
