/*
 * Each frame it decides whether the banner locker is shown, toggles the garage and running
 * objects, and picks one of two banner components to load. The lock state holds only while the
 * garage root is active, the widget stack is empty and a special offer exists with its panel
 * hidden. preState remembers the last applied lock state so toggles repeat only on a change.
 * preShowItem remembers the loaded banner so switching happens only when the target changes.
 */
using System.Collections.Generic;
using milaTor.Widget;
using BRAVONIA.UI;
using UnityEngine;

public class BannerChecker : MonoBehaviour
{
    public bool showLog;
    [SerializeField]
    [ReadOnly]
    private bool preState = true;

    public bool bannerLockState
    {
        get
        {
            return garageUIManager.garageRoot.itemRoot.activeSelf
            && (wSingleton<WidgetManager>.Instance.nowStackSize == 0)
            && SpecialOfferTime.single != null && !SpecialOfferTime.single.isShowSpecialOffsetPanel;
        }
    }
    public bool requireTopWidget = true;
    public List<WidgetName> gameRuningBannerWidgets = new List<WidgetName>();
    public bool inGarageState
    {
        get
        {
            return garageUIManager.garageRoot.itemRoot.activeSelf;
        }
    }
    public BannerToggler bannerLocker;
    public SDKBannerAdComponent garageBannerItem;
    public SDKBannerAdComponent gameRuningBannerItem;
    [SerializeField]
    [ReadOnly]
    private SDKBannerAdComponent preShowItem;
    public List<ToggleItem> bannerStateToggleItems = new List<ToggleItem>();
    public List<GameObject> garageStateItem = new List<GameObject>();
    public List<GameObject> gameRunStateItem = new List<GameObject>();
    public GarageUIShowHideManage garageUIManager;
    void OnEnable()
    {
        // Both banners start hidden and none counts as shown. The first Update then loads
        // whichever banner fits the current state.
        UnlockTypePanel.ToggleOjectActive(garageBannerItem, false);
        UnlockTypePanel.ToggleOjectActive(gameRuningBannerItem, false);
        preShowItem = null;
    }
    void Start()
    {
        UpdateBannerLockState(true);
    }

    void Update()
    {
        UpdateBannerLockState(false);
        UpdateGarageStateItem();
        UpdataBannerTypeItem();
    }

    public void UpdateBannerLockState(bool ignorePreState)
    {
        // The state is reapplied when forced, when it changed, or when the locker's active state
        // no longer matches it.
        if (ignorePreState || (preState != bannerLockState || bannerLocker.gameObject.activeSelf != bannerLockState))
        {
            preState = bannerLockState;
            if (bannerLocker.gameObject.activeSelf != bannerLockState)
            {
                bannerLocker.gameObject.SetActive(bannerLockState);
            }
            // ignorePreState is passed on to ToggleItem.Toggle, so the Start call forces every
            // toggle.
            ToggleItem.Toggle(bannerStateToggleItems, bannerLockState, ignorePreState);
        }
    }

    public void UpdateGarageStateItem()
    {
        UnlockTypePanel.ToggleOjectActive(garageStateItem, inGarageState);
        UnlockTypePanel.ToggleOjectActive(gameRunStateItem, !inGarageState);
    }

    public void UpdataBannerTypeItem()
    {
        // When both fields hold the same component and it is already shown, there is nothing to
        // switch.
        if (gameRuningBannerItem == garageBannerItem && gameRuningBannerItem == preShowItem)
        {
            return;
        }

        // Outside the garage the running banner is picked. Inside the garage it is also picked
        // when a widget from gameRuningBannerWidgets is open, on top if requireTopWidget is set.
        var targetBannerItem = !inGarageState || WidgetConflictDetect.CheckWidgetContainInList(gameRuningBannerWidgets, requireTopWidget) ? gameRuningBannerItem : garageBannerItem;

        if (preShowItem == targetBannerItem)
        {
            return;
        }
        // The previously shown banner is closed before the other one loads.
        if (preShowItem != null)
        {
            preShowItem.CloseBanner();
        }
        preShowItem = targetBannerItem;
        targetBannerItem.LoadBannerAd();

    }

    /// <summary>
    /// Swaps two banners directly without updating preShowItem.
    /// </summary>
    public void ChangeBannerItem(SDKBannerAdComponent hide, SDKBannerAdComponent show)
    {
        hide.CloseBanner();
        show.LoadBannerAd();
    }
}
