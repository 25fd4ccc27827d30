/*
 * Starts a store purchase for one offer key and, on success, logs it, grants the coins, runs the
 * optional extra reward and closes the offer panel.
 */
using UnityEngine;
using UnityEngine.Events;

public class SpecialOfferButton : SDKComponent {
    public string itemAnalyticsKey;
    public string key;
    public int AddCoin;
    public bool removeAd = false;
    public bool useOtherReward = false;
    public UnityEvent OtherReward;
    public void ClickBuy() {
        AnalyticsEvent.LogEventCount(itemAnalyticsKey, "tap times {0}");
        SDKManager.Instance().BillItem(this, key, true);
    }

    /// <summary>
    /// The extra reward runs only when it is both flagged and assigned.
    /// </summary>
    public override void BuySucceeded() {
        AnalyticsEvent.LogEventCount(itemAnalyticsKey, "success times {0}");
        Main.AddCoin(AddCoin);
        Debug.Log("BuyOK");
        if (useOtherReward && OtherReward != null) {
            OtherReward.Invoke();
        }
        FindObjectOfType<SpecialOfferTime>().OnClose();

    }

}
