using UnityEngine;

/// <summary>
/// Remembers whether the player has ever paid for something; the first-purchase offer (button and
/// tutorial) stays up until then.
/// </summary>
public class FirstPurchaseSingleton
{
    public static readonly FirstPurchaseSingleton instance = new FirstPurchaseSingleton();

    const string HasPurchasedPrefsKey = "FirstPurchase_HasPurchased";

    /// <summary>
    /// Saved; set by SDKManager when the store reports a purchase paid.
    /// </summary>
    public bool hasPurchased
    {
        get { return PlayerPrefs.GetInt(HasPurchasedPrefsKey, 0) == 1; }
        set { PlayerPrefs.SetInt(HasPurchasedPrefsKey, value ? 1 : 0); }
    }

    /// <summary>
    /// True while the first-purchase button should show: purchases are offered and none was made.
    /// </summary>
    public bool CheckButtonState()
    {
        return PurchaseAllowableControl.allowable && !hasPurchased;
    }
}
