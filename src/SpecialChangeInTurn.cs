/*
 * Shows one limited-time offer from a serialized list and swaps it for the next available offer at
 * most once per two-day span. The shown index is kept in PlayerPrefs under "DataNumber" and the
 * swap day under LastDay. Start first shows the stored offer, then lets CheckChange decide whether
 * to move on. SetData advances through SetNextIndex, which skips offers that CheckAvailable
 * rejects, and SetDataView pushes the chosen offer into SpecialOfferButton and the UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class SpecialChangeInTurn : MonoBehaviour
{
    [Serializable]
  public class SpecialOfferData {
    public string purchaseID;
    public string itemAnalyticsKey = "";
    public int coins = 0;
    public Sprite viewSprite;
    public bool useOtherReward;
    public UnityEvent rewardEvent;
    public List<GameObject> showItems = new List<GameObject>();
    public string price;
    public string oldPrice;
    public bool isUnlockAllCars = false;
    public bool isInifiniteCash = false;
  }

  string LastDay = "LastDay";
  public Image viewImage;
  public Text priceText;
  public Text oldPriceText;
  public Text coinValue1;
  public Text coinValue2;
    public I2.Loc.InfoParamsLocalize promotValueLocalize;
    public Text promotValue1;
    public Image otherRewardItem;
    public SpecialOfferData[] specialOfferDatas;
    public  SpecialOfferButton specialOfferButton;
    [ReadOnlyAttribute, SerializeField]
  private int nowData;
  [ReadOnlyAttribute, SerializeField]
  private List<GameObject> showItems = new List<GameObject>();
  [ReadOnlyAttribute, SerializeField]
  private List<GameObject> hideItems = new List<GameObject>();
  public bool testChange;

  void Start() {
    // On the first launch the swap day is set to today, so CheckChange does not swap right away.
    if (0 == PlayerPrefs.GetInt("fristStart_SpecialChangeInTurn", 0)) {
      PlayerPrefs.SetInt("fristStart_SpecialChangeInTurn", 1);
            PlayerPrefs.SetInt(LastDay, DateTime.Now.DayOfYear);
    }

    // A launch shows the stored offer; only a swap moves on to the next.
    nowData = PlayerPrefs.GetInt("DataNumber", 0);
    SetDataView(specialOfferDatas[nowData], nowData);
    CheckChange();
  }
  [ContextMenu("TestNext")]
  public void ChangeNext() {
    testChange = true;
    CheckChange();
  }
  public void CheckChange() {
    // A swap runs on a test request, when two or more days have passed since LastDay, or when the
    // day of year went backwards, as across a new year: stored 364 and today 3 give -361.
    if (
                testChange || DateTime.Now.DayOfYear - PlayerPrefs.GetInt(LastDay, DateTime.Now.DayOfYear) >= 2
                || DateTime.Now.DayOfYear - PlayerPrefs.GetInt(LastDay, DateTime.Now.DayOfYear) < 0) { 
      PlayerPrefs.SetInt(LastDay, DateTime.Now.DayOfYear);
      SetData();
    }

  }
  /// <summary>
  /// Stores the offer following the one stored earlier, the next available one, and shows it.
  /// </summary>
  public void SetData() {
    testChange = false;
    nowData = PlayerPrefs.GetInt("DataNumber", 0);
    SetNextIndex(nowData);
    nowData = PlayerPrefs.GetInt("DataNumber", 0);
    SetDataView( specialOfferDatas[nowData], nowData);
    
  }
  private void SetDataView(SpecialOfferData targetData, int targetIndex) {

    hideItems.Clear();
    showItems.Clear();

    specialOfferButton.itemAnalyticsKey = AnalyticsEvent.GetFullAnalyticsKeyName("limited-time offers", targetData.itemAnalyticsKey);
    specialOfferButton.key = targetData.purchaseID;
    specialOfferButton.AddCoin = targetData.coins;
    viewImage.sprite = targetData.viewSprite;
    specialOfferButton.useOtherReward = targetData.useOtherReward;
    specialOfferButton.OtherReward = targetData.rewardEvent;
    priceText.text = UnlockTypePanel.GetUsdPriceString(targetData.price);
    oldPriceText.text = UnlockTypePanel.GetUsdPriceString(targetData.oldPrice);
    // Both coin texts get half the offer's coins with integer division, e.g. 1001 becomes 500.
    coinValue1.text = (targetData.coins / 2).ToString();
    coinValue2.text = (coinValue1.text);
        float offPercent = UnlockTypePanel.GetUsdPriceOfferPercentValue(targetData.price, UnlockTypePanel.GetUsdPriceValue(targetData.oldPrice));
        I2.Loc.InfoParamsLocalize.SetParamsInfo<Text>(ref promotValueLocalize, promotValue1, string.Format("{0}%", (int)offPercent));

        // The lists are cleared at the top, so they hold only this call's split: the target
        // offer's objects go with the show flag and every other offer's with the hide flag.
        for (var i = 0; i < specialOfferDatas.Length; i++) {
          UnlockTypePanel.AddList(ref showItems, ref hideItems, specialOfferDatas[i].showItems, i == targetIndex);
    }

    UnlockTypePanel.RemoveRanger(ref hideItems, showItems);
    // Hiding runs before showing, so an object in both lists ends up active.
    UnlockTypePanel.ToggleOjectActive(hideItems,false);
    UnlockTypePanel.ToggleOjectActive(showItems, true);
  }
    public void SetNextIndex(int nowIndex) {
        int result = 0;
        // Scans from the offer after nowIndex and wraps: with 3 offers and nowIndex 1 it tries 2,
        // 0, 1, and if none passes, the last try leaves result at nowIndex.
        for (int i = 1; i <= this.specialOfferDatas.Length; i++) {
            result = (nowIndex + i) % this.specialOfferDatas.Length;
            if (CheckAvailable(this.specialOfferDatas[result])) {
                break;
            }
        }
        PlayerPrefs.SetInt("DataNumber", result);
    }
    public bool CheckAvailable(SpecialOfferData targetData) {
        // The cash flag is tested first, so an offer with both flags follows only the cash rule;
        // an offer with neither flag is always available.
        if (targetData.isInifiniteCash)
            return Main.Sington().GetUserData().isInfiniteMoney == false;
        if (targetData.isUnlockAllCars)
            return GaragePort.single.garage.HasCarLockState();
        return true;
    }

}
