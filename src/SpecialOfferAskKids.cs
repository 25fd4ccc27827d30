/*
 * Fills special-offer panels with item icons, texts and prices, and cycles offers on an
 * unscaled-time timer that alternates a showing phase and a waiting phase. ItemsLayout picks the
 * prepared layout whose icon slot count equals the item count and fills it.
 * SpecialOfferItemsLayout adds the summed old price and a percent-off label. SpecialOfferScroll
 * keeps the phase flag, the next switch time and the last offer index in PlayerPrefs. It advances
 * to the next offer whose items all pass the availability check when a showing phase ends or a
 * purchase succeeds, and disables itself once no offer is left.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

  #region ItemRewardLayout
[Serializable]
public class ItemsLayout {
  public List<ImageSpriteSizeSetter> iconImages = new List<ImageSpriteSizeSetter>();
  public List<Text> itemInfoTexts = new List<Text>();


  public List<GameObject> itemConnectors = new List<GameObject>();
  public GameObject layoutRoot;

  public void ToggleLayout(bool active) {
    UnlockTypePanel.ToggleOjectActive(layoutRoot, active);
  }

  /// <summary>
  /// Expects at least icons.Count icon slots. Slots past the icon count are hidden, and a connector
  /// shows only between two shown icons, so 3 icons leave connectors 0 and 1 on and 0 icons hide
  /// them all.
  /// </summary>
  public void SetIcons(List<Sprite> icons) {
    for (int i = 0; i < icons.Count; i++) {
      iconImages[i].SetSprite(icons[i]);
    }
    for (int i = 0; i < iconImages.Count; i++) {
            UnlockTypePanel.ToggleOjectActive<ImageSpriteSizeSetter>(iconImages[i], i < icons.Count);
        }
    for (int i = 0; i < itemConnectors.Count; i++) {
      UnlockTypePanel.ToggleOjectActive(itemConnectors[i], i < icons.Count - 1);
    }
  }

  public void SetTexts(List<string> texts) {
    for (int i = 0; i < texts.Count; i++) {
      itemInfoTexts[i].text = texts[i];
    }
    for (int i = 0; i < itemInfoTexts.Count; i++) {
            UnlockTypePanel.ToggleOjectActive<Text>(itemInfoTexts[i], i < texts.Count);
        }
  }

  public static List<Sprite> GetIcons(List<GameDataEditor.GDEUnLockItemData> items) {
    List<Sprite> icons = new List<Sprite>();
    return GetIcons(items, ref icons);
  }


  /// <summary>
  /// Clears the given list and refills it with one icon per item, in item order, so callers can
  /// reuse a list.
  /// </summary>
  public static List<Sprite> GetIcons(List<GameDataEditor.GDEUnLockItemData> items,ref List<Sprite> icons) {
    icons.Clear();
    foreach ( var d in items) {
      icons.Add(UnlockTypePanel.GetIcon(d.firstPurchaseIcon));
    }
    return icons;
  }

  public static List<string> GetTexts(List<GameDataEditor.GDEUnLockItemData> items) {
    List<string> texts = new List<string>();
    return GetTexts(items, ref texts);
  }
  public static List<string> GetTexts(List<GameDataEditor.GDEUnLockItemData> items,ref List<string> texts) {
    texts.Clear();
    foreach (var d in items) {
      texts.Add(d.info);
    }
    return texts;
  }



  /// <summary>
  /// Returns null without touching anything when no layouts are given. Since GetIcons adds one icon
  /// per item, the first layout with as many icon slots as items is chosen, and every other layout
  /// is switched off before the chosen one is filled.
  /// </summary>
  public static T SetItemLayout<T>(List<T> layouts, List<GameDataEditor.GDEUnLockItemData> items)
    where T : ItemsLayout {

    if (layouts.Count == 0) {
      return null;
    }

    List<Sprite> icons = GetIcons(items);
    List<string> texts = GetTexts(items);

    T layout = null;
    for (int i = 0; i < layouts.Count; i++) {
      if (layouts[i].iconImages.Count == icons.Count) {
        layout = layouts[i];
        break;
      }
    }
    if (layout == null) {
      Debug.Log("SetItemLayout null layout : item count" + items.Count + " --> icon count " + icons.Count + " --> Text Count " + texts.Count);
    }
    for (int i = 0; i < layouts.Count; i++) {
      bool isMatch = layout == layouts[i];
      if (!isMatch)
        layouts[i].ToggleLayout(isMatch);
    }
    layout.ToggleLayout(true);
    layout.SetIcons(icons);
    layout.SetTexts(texts);

    return layout;
  }
}
#endregion

#region SpecialOfferItemRewardLayout
[Serializable]
public class SpecialOfferItemsLayout : ItemsLayout {
  public Text oldPriceText;
  public Text offerInfoValueText;
  public string offerInfoTrail = "% OFF";

  /// <summary>
  /// An icon path set on the offer itself gives one icon for the whole offer; without one there is
  /// one icon per item.
  /// </summary>
  public static List<Sprite> GetIcons(GameDataEditor.GDESpecialOfferData offer) {
    List<Sprite> icons = new List<Sprite>();

    string iconPath = UnlockTypePanel.GetIconPath(offer);
    if (string.IsNullOrEmpty(iconPath)) {
      GetIcons(offer.items, ref icons);
    } else {
      icons.Add(UnlockTypePanel.GetIcon(iconPath));
    }
    return icons;
  }

  public static List<string> GetTexts(GameDataEditor.GDESpecialOfferData offer) {
    string offerInfo = offer.unLockItem.info;
    List<string> texts = new List<string>();
    if (string.IsNullOrEmpty(offerInfo)) {
      GetTexts(offer.items, ref texts);
    } else {
      texts.Add(offerInfo);
    }
    return texts;
  }

  /// <summary>
  /// Sums the USD prices of items that can be bought with dollars, e.g. 1.99 and 2.99 give 4.98; an
  /// item whose price lookup throws is logged and left out of the sum.
  /// </summary>
  public static float GetOldPrices(GameDataEditor.GDESpecialOfferData offer) {
    float oldPrice = 0;
    for (int i = 0; i < offer.items.Count; i++) {
      if (UnlockTypePanel.DollarUnlockAvailable(offer.items[i].unlockType)) {
        try {
          oldPrice += UnlockTypePanel.GetUsdPriceValue(offer.items[i]);
        } catch (System.Exception) {
          Debug.LogError("Error Usd Value:" + offer.items[i].Key + " -> " + offer.items[i].usd);
        }
      }
    }
    return oldPrice;
  }

  /// <summary>
  /// Fills the layout from the offer's items, then writes the summed old price and the percent off,
  /// comparing the offer's own usd price with that sum, into whichever of the two texts are
  /// assigned.
  /// </summary>
  public static void SetItemLayout(List<SpecialOfferItemsLayout> layouts,GameDataEditor.GDESpecialOfferData offer) {
    if (layouts.Count == 0) {
      return;
    }
    var layout = ItemsLayout.SetItemLayout(layouts, offer.items);
    var oldPrice = GetOldPrices(offer);
    if (layout.oldPriceText != null) {
      layout.oldPriceText.text = UnlockTypePanel.GetUsdPriceString(oldPrice);
    }

    if (layout.offerInfoValueText != null) {
      layout.offerInfoValueText.text = UnlockTypePanel.GetUsdPriceOfferPercentValue(offer.unLockItem.usd, oldPrice).ToString() + layout.offerInfoTrail;
    }
  }
}
#endregion

#region SpecialOfferScroll
public class SpecialOfferScroll : AnalyticsEvent {

  public static SpecialOfferScroll Instance { get; private set; }
  public static bool hasInit = false;

  private const string PreShowOffrerIndexPrefsKey = "PreShowOffsetIndex";

  /// <summary>
  /// Index of the last offer set as current, kept across runs; the default -1 makes the first
  /// search start at index 0.
  /// </summary>
  public static int preShowOffrerIndex {
    get {
      return PlayerPrefs.GetInt(PreShowOffrerIndexPrefsKey, -1);
    }
    set {
      PlayerPrefs.SetInt(PreShowOffrerIndexPrefsKey, value);
    }
  }

  public float waitTime = 180;
  public float showTime = 180;
  
  public float currentTime;
  /// <summary>
  /// Unscaled time at which the current phase ends, also saved as a string under
  /// "futureTime_30min".
  /// </summary>
  public float nextTargetTime;
  float _lastRemainTime;

  public static float NowTime() {
    return Time.unscaledTime;
  }

  public Text waitingTimeRemain;
  public List<Text> showingTimeRemains = new List<Text>();



  bool _inShowingItems;

  public bool inShowingItems {
    get {
      return _inShowingItems;
    }
    private set {
      _inShowingItems = value;
    }
  }



  public GameDataEditor.GDESpecialOfferData GetNextAvailableData() {
    return GetNextAvailableData(GDEDataExtensions.GetElementIndex(specialOfferList, currentOffsetData));
  }

  /// <summary>
  /// Searches all offers once, starting after preIndex and wrapping: with 4 offers and preIndex 2
  /// the order is 3, 0, 1, 2. An offer whose available flag is already false is skipped without a
  /// recheck, and null comes back when nothing passes.
  /// </summary>
  public GameDataEditor.GDESpecialOfferData GetNextAvailableData(int preIndex) {
    preIndex++;
    GameDataEditor.GDESpecialOfferData result = null;
    int index = 0;
    for (int i = 0; i < specialOfferList.Count; i++) {
      index = (preIndex + i) % specialOfferList.Count;
      var offer = specialOfferList[index];
      if (offer.available && CheckAvailable(offer)) {
        result = specialOfferList[index];
        break;
      }
    }
    return result;
  }

  

  /// <summary>
  /// Cash pack items are never checked. Every other item is replaced in offer.items by a fresh
  /// lookup of its key before the check. The scan stops at the first unavailable item, and the
  /// result is stored in offer.available for later searches.
  /// </summary>
  public bool CheckAvailable(GameDataEditor.GDESpecialOfferData offer) {

    bool available = true;

    for (int i = 0; i < offer.items.Count; i++) {
      if( offer.items[i].itemType.Key == GameDataEditor.GDEItemTypeDataKeys.CashPack.ToString()) {
        continue;
      }
      offer.items[i] = GDEDataExtensions.TryGetCustom<GameDataEditor.GDEUnLockItemData>(offer.items[i].Key);
      if (!Main.CheckUnlockItemsAvailable(offer.items[i])) {
        available = false;
        break;
      }
    }
    offer.available = available;
     return available;
  }


  public List<GameDataEditor.GDESpecialOfferData> specialOfferList = new List<GameDataEditor.GDESpecialOfferData>();
  public List<SpecialOfferItemsLayout> layouts = new List<SpecialOfferItemsLayout>();
  public void SetItemLayout(GameDataEditor.GDESpecialOfferData offer) {
    SetItemLayout(layouts, offer);
  }

  public static void SetItemLayout(List<SpecialOfferItemsLayout> layouts, GameDataEditor.GDESpecialOfferData offer) {
    SpecialOfferItemsLayout.SetItemLayout(layouts, offer);
  }




  #region Mono
  private void Awake() {
    Instance = this;
  }
  void Start() {
    specialOfferList = GDEDataExtensions.GetDataList<GameDataEditor.GDESpecialOfferData>();
    // With no offer available, the component hides everything and disables itself before any timer
    // is set.
    if (HideWhenSoldOut()) {
      return;
    }
    // hasInit is static, so only the first Start in a run begins a fresh phase from now. Later
    // instances restore the saved switch time and, if it has not passed, reapply the saved phase
    // without moving the target.
    if (!hasInit) {
      hasInit = true;
      currentTime = NowTime();
      // Both branches start from the offer after the saved index, so each Start moves one offer
      // on.
      currentOffsetData = GetNextAvailableData(preShowOffrerIndex);
      UpdateTimeValue(currentOffsetData);
      ToggleShowingAndWaiting(PurchaseAllowableControl.allowable);
    } else {

      nextTargetTime = float.Parse(PlayerPrefs.GetString("futureTime_30min", "0"));
      currentOffsetData = GetNextAvailableData(preShowOffrerIndex);
      UpdateTimeValue(currentOffsetData);
      if (!CheckChangeState()) {
        ToggleShowingAndWaiting(inShowingTimer, false);
      }
    }

    SetTargetOfferData(currentOffsetData);
    // Registers with NotificationCenter under "PurchaseRewardEvent", the same name as the method
    // below, which drops the current offer once it stops being available.
    NotificationCenter.DefaultCenter.AddObserver(this, "PurchaseRewardEvent");
  }

  public void PurchaseRewardEvent() {
    if (currentOffsetData != null && !CheckAvailable(currentOffsetData)) {
      ChangeToNextOfferData();
    }
  }


  /// <summary>
  /// Does nothing while purchases are not allowable. Once the target time passes, an ending showing
  /// phase first advances to the next offer with the normal wait time. Then the phase flips and a
  /// new target is set from now: a showing phase that ends starts waiting for waitTime seconds.
  /// </summary>
  bool CheckChangeState() {
    if(!PurchaseAllowableControl.allowable) {
      return false;
    }
    currentTime = NowTime();
    bool isTimeUp = currentTime > nextTargetTime;
    if (isTimeUp) {
      if (inShowingTimer) {
        ChangeToNextOfferData();
      }
      ToggleShowingAndWaiting(!inShowingTimer);
    }
    return isTimeUp;
  }


  /// <summary>
  /// The remaining time goes to every showing text during the showing phase and to the single
  /// waiting text otherwise.
  /// </summary>
  void Update() {
    CheckChangeState();
    if (inShowingTimer) {
      SpecialOfferTime.SetTime(showingTimeRemains, nextTargetTime - currentTime);
    } else {
      SpecialOfferTime.SetTime(waitingTimeRemain, nextTargetTime - currentTime);
    }
  }
  #endregion



  #region SpecialItems
  public GameObject specialTimerRoot;
  public GameObject specialItemsPanelRoot;
  public UnlockTypePanel unlockPanel;


  public GameDataEditor.GDESpecialOfferData currentOffsetData;



  /// <summary>
  /// Rechecks the current offer first, so the panel opens on the next offer when the current one is
  /// no longer available.
  /// </summary>
  public void showSpecialOfferItems() {
    if (!CheckAvailable(currentOffsetData)) {
      ChangeToNextOfferData();
    }

    if (specialItemsPanelRoot != null) {
      specialItemsPanelRoot.GetComponent<milaTor.Widget.UITween>().SetUIHideByName();
      specialItemsPanelRoot.GetComponent<milaTor.Widget.UITween>().ShowAllThisName();
    }
    inShowingItems = true;
  }

  public void hideSpecialOfferItems() {
    hideSpecialOfferItems(false);
  }
  
  public void hideSpecialOfferItems(bool withoutTween) {
    if (specialItemsPanelRoot != null) {
      if (withoutTween) {
        specialItemsPanelRoot.GetComponent<milaTor.Widget.UITween>().SetUIHideByName();
      } else {
        specialItemsPanelRoot.GetComponent<milaTor.Widget.UITween>().HideAllThisName();
      }
    }
    inShowingItems = false;
  }

  public void ToggleSpecialOfferTimer(bool show) {
    if (specialTimerRoot != null && specialTimerRoot.activeSelf != show) {
      specialTimerRoot.SetActive(show);
    }
  }

  /// <summary>
  /// Reads false whenever purchases are not allowable, whatever the saved flag says; the flag
  /// itself survives restarts.
  /// </summary>
  public bool inShowingTimer {
    get {
      if (!PurchaseAllowableControl.allowable) {
        return false;
      }
      return PlayerPrefs.GetInt("SpecialOfferTimerShowFlag", 0) == 1;
    }
    private set {
      PlayerPrefs.SetInt("SpecialOfferTimerShowFlag", value ? 1 : 0);
    }
  }

  [ContextMenu("ChangeToNextOfferData")]
  public void ChangeToNextOfferData() {
    ChangeToNextOfferData(true);
  }
  /// <summary>
  /// A false argument marks a purchase: the next offer uses its purchase wait time, and the waiting
  /// phase starts with a new target.
  /// </summary>
  public void ChangeToNextOfferData(bool normalScrollTime) {
    if (HideWhenSoldOut()) {
      return;
    }
    SetTargetOfferData(GetNextAvailableData(preShowOffrerIndex), normalScrollTime);
    if (!normalScrollTime) {
      ToggleShowingAndWaiting(false, true);
    }
  }

  /// <summary>
  /// With every offer sold out, the offers are hidden and the cycle stops.
  /// </summary>
  bool HideWhenSoldOut() {
    // The search wraps over every offer, so it fails only when no offer at all is available;
    // disabling the component stops Update and with it the timer.
    if (GetNextAvailableData(preShowOffrerIndex) != null) {
      return false;
    }
    ToggleSpecialOfferTimer(false);
    hideSpecialOfferItems(true);
    enabled = false;
    return true;
  }

  /// <summary>
  /// With an unlock panel, the analytics keyword lists the item keys (items A and B give
  /// "SpecialOffer(A,B)"), and the first item's key names the unlock action, so the offer needs at
  /// least one item. Saving the index here makes the next search start after this offer.
  /// </summary>
  public void SetTargetOfferData(GameDataEditor.GDESpecialOfferData offer,bool normalScrollTime = true) {
    if (unlockPanel != null ) {
        analyticsKeyWord = "SpecialOffer(";
      for (int i = 0; i < offer.items.Count; i++) {
        analyticsKeyWord += offer.items[i].Key;
        if(i != offer.items.Count - 1) {
          analyticsKeyWord += ",";
        }
      }
      analyticsKeyWord += ")";
      unlockPanel.SetUnlockAnalyticsAction("Offer" + offer.items[0].Key);
      unlockPanel.SetUnlockType(offer.unLockItem, OnBuySpecialOfferSuccess);
    }
    SetItemLayout(offer);
    currentOffsetData = offer;
    preShowOffrerIndex = GDEDataExtensions.GetElementIndex(specialOfferList, offer);
    UpdateTimeValue(offer, normalScrollTime);
  }


  public void UpdateTimeValue(GameDataEditor.GDESpecialOfferData offer, bool normalScrollTime = true) {
    showTime = offer.showDuration;
    waitTime = normalScrollTime ? offer.normalWaitTime : offer.purchaseWaitTime;
  }


  /// <summary>
  /// Both phases hide the items panel without a tween, and only the showing phase shows the timer.
  /// With resetNextTarget, the target becomes currentTime plus the phase length and is saved: 100
  /// plus a showTime of 180 gives 280.
  /// </summary>
  public void ToggleShowingAndWaiting(bool showing,bool resetNextTarget = true) {
    inShowingTimer = showing;
    if (showing) {
      hideSpecialOfferItems(true);
      ToggleSpecialOfferTimer(true);
    } else {
      hideSpecialOfferItems(true);
      ToggleSpecialOfferTimer(false);
    }
    if (resetNextTarget) {
      nextTargetTime = currentTime + (showing ? showTime : waitTime);
      PlayerPrefs.SetString("futureTime_30min", nextTargetTime.ToString());
    }
  }
  #endregion
  #region SpecialOfferRewards

  /// <summary>
  /// Every item of the current offer is rewarded before moving on, because moving on replaces
  /// currentOffsetData.
  /// </summary>
  public void OnBuySpecialOfferSuccess() {
    foreach(var item in currentOffsetData.items) {
      FirstPurchaseControl.RewardItem(this, item, analyticsKeyWord, true);
    }
    ChangeToNextOfferData(false);
  }
  #endregion
}
#endregion
