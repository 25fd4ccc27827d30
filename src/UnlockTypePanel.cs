/*
 * Drives an item unlock panel. SetUnlockType reads the unlock type key and, for each of coin, ad,
 * dollar and gift, shows either its button root or its mask root, depending on whether the type
 * allows that method and on the available flag. Clicks run optional analytics actions. The dollar
 * and ad paths then go through SDKManager, and its callbacks BuySucceeded and OnRewardAdCompleted
 * end in UnlockSuccess. UnlockSuccess runs successCallback, the serialized successAdditionAction
 * and, if one was given, the after-first-purchase callback. Static helpers toggle objects, test
 * unlock type strings, resolve icons and names, and parse USD prices.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using UnityEngine.Events;
 
public class UnlockTypePanel : SDKComponent
{
    [Header("View States")]
    [SerializeField][ReadOnly]
    string unlockTypeState = "";
    [SerializeField][ReadOnly]
    bool availableFlagState = true;

    /// <summary>
    /// Runs first in UnlockSuccess; if it is null, UnlockSuccess logs an error and still runs the
    /// later steps.
    /// </summary>
    public Action successCallback;
    //是否在首冲后进行购买
    [ReadOnly]
    bool checkCallbackAfterFirstPurchase = false;
    //首冲购买成功后的回调
    public Action successCallbackAfterFirstpurchase;


    /// <summary>
    /// analyticsKeyWord is the prefix of every event name built by
    /// SetUnlockAnalyticsAction(string); an empty value leaves all analytics actions null.
    /// </summary>
    [Header("Datas And Items")]
    public string analyticsKeyWord = "";
    /// <summary>
    /// 解锁类型物品对象
    /// </summary>
    public GDEUnLockItemData unLockItem = new GDEUnLockItemData();
    /// <summary>
    /// 解锁成功时的回调事件（即成功解锁时做的事）
    /// </summary>
    public UnityEvent successAdditionAction = new UnityEvent();


    /// <summary>
    /// 整个解锁方式面板
    /// </summary>
    public GameObject unlockTypesRoot = null;
    /// <summary>
    /// SetUnlockType always sets this opposite to unlockTypesRoot, from the available flag.
    /// </summary>
    public GameObject unlockTypeMaskRoot = null;


    /// <summary>
    /// coinPriceText holds the ToString of unLockItem.coin, with no prefix, unlike the dollar text.
    /// </summary>
    [Header("Coin Items")]
    /// <summary>
    /// 金币物品价格文本
    /// </summary>
    public Text coinPriceText;
    /// <summary>
    /// 金币解锁方式右键
    /// </summary>
    public GameObject coinUnlockRoot = null;
    /// <summary>
    /// Each method has a root and a mask root. SetUnlockType activates at most one of the pair and
    /// hides both when the type lacks that method.
    /// </summary>
    public GameObject coinUnlockMaskRoot = null;
    /// <summary>
    /// Run by UnLockByCashBuy; an exception from it is logged, not passed on.
    /// </summary>
    public Action coinClickAnalyticsAction;
    public Action coinSuccessAnalyticsAction;

    [Header("Watch Ad Items")]
    /// <summary>
    /// 广告解锁方式右键
    /// </summary>
    public GameObject watchUnlockRoot = null;
    public GameObject watchUnlockMaskRoot = null;
    /// <summary>
    /// Runs after the ad click analytics action inside the same try, so it is skipped if that
    /// action throws.
    /// </summary>
    public Action watchAdClickAdditionAction = null;
    public Action watchAdClickAnalyticsAction = null;
    /// <summary>
    /// Runs in OnRewardAdCompleted before UnlockSuccess, outside any try.
    /// </summary>
    public Action watchAdSuccessAnalyticsAction = null;

    [Header("Dollar Items")]
    public bool dollarPurchaseRemoveAd = false;
    /// <summary>
    /// 美元物品价格文本
    /// </summary>
    public Text dollarPrice;
    /// <summary>
    /// 美元解锁方式右键
    /// </summary>
    public GameObject dollarUnlockRoot = null;
    public GameObject dollarUnlockMaskRoot = null;
    /// <summary>
    /// Runs in UnLockByPurchassItem before billing starts; if it throws, the error is logged and
    /// billing still starts.
    /// </summary>
    public Action dollarClickAnalyticsAction;
    /// <summary>
    /// Runs in BuySucceeded before UnlockSuccess.
    /// </summary>
    public Action dollarSuccessAnalyticsAction;

    [Header("Gift Items")]
    /// <summary>
    /// 礼物解锁方式右键
    /// </summary>
    public GameObject giftUnlockRoot = null;
    /// <summary>
    /// The gift pair is toggled in SetUnlockType like the others, but no price text is set for it.
    /// </summary>
    public GameObject giftUnlockMaskRoot = null;

    /// <summary>
    /// SetUnlockType does not touch the gold roots; goldPriceText is filled only by
    /// UpdatePriceTexts or UpdateGoldPriceText.
    /// </summary>
    [Header("Gold Items")]
    /// <summary>
    /// 钻石物品价格文本
    /// </summary>
    public Text goldPriceText;
    /// <summary>
    /// 钻石解锁方式右键
    /// </summary>
    public GameObject goldUnlockRoot = null;
    public GameObject goldUnlockMaskRoot = null;
    /// <summary>
    /// UnLockByGoldBuy runs this in place of the coin click action.
    /// </summary>
    public Action goldClickAnalyticsAction;
    public Action goldSuccessAnalyticsAction;

    /// <summary>
    /// Display prefix; GetUsdPriceString(string) returns strings that already start with it
    /// unchanged.
    /// </summary>
    const string usdPriceHeader = "$ ";
    /// <summary>
    /// Every occurrence is stripped from price strings before reformatting or parsing.
    /// </summary>
    const string usdPriceSigner = "$";

    #region 外部面板显示调用相关玩法调用

    /// <summary>
    /// 通过传入解锁类型设置是否可用此类型解锁提示
    /// </summary>
    /// <param name="cash"></param>
    public void SetUnlockType(GDEUnLockItemData unLockItem, Action unlockSuccessCallback = null, bool availableFlag = true, Action callbackAfterFirstpurchase = null)
    {
        // A null item keeps the current unLockItem, so a caller can change only the callbacks and
        // availability.
        if (unLockItem != null)
        {
            this.unLockItem = unLockItem;
        }
        // Both callbacks are replaced even when null, which clears earlier ones.
        SetUnlockSuccessCallback(unlockSuccessCallback, callbackAfterFirstpurchase);
        // Refreshes the view with the unlock type key of the possibly new item.
        SetUnlockType(availableFlag);
    }
    /// <summary>
    /// Re-runs the full view refresh for the stored item and keeps the callbacks.
    /// </summary>
    public void SetAvailable(bool flag)
    {
        SetUnlockType(flag);
    }

    /// <summary>
    /// 设置是否可用此类型解锁提示
    /// </summary>
    /// <param name="cash"></param>
    public void SetUnlockType(bool availableFlag = true)
    {
        // The Key string of the item's unlockType drives every availability test below.
        SetUnlockType(unLockItem.unlockType.Key, availableFlag);
    }
    /// <summary>
    /// 设置与设置是否可用此类型解锁提示
    /// </summary>
    /// <param name="unlockType"></param>
    /// <param name="availableFlag"></param>
    public void SetUnlockType(string unlockType, bool availableFlag = true)
    {
        // Whole panel versus its mask: availableFlag picks which one is active.
        ToggleOjectActive(unlockTypesRoot, availableFlag);
        ToggleOjectActive(unlockTypeMaskRoot, !availableFlag);
        // Example: type "CoinWatchAd" with availableFlag true shows the coin root, shows the ad
        // root only if ads are allowed, and hides the dollar root, the gift root and all masks.
        bool coinAvailable = CoinUnlockAvailable(unlockType);
        // Price text is refreshed only for methods the type includes, whether they end up shown or
        // masked.
        if (coinAvailable)
        {
            UpdateCoinPriceText();
        }
        ToggleOjectActive(coinUnlockRoot, coinAvailable && availableFlag);
        ToggleOjectActive(coinUnlockMaskRoot, coinAvailable && !availableFlag);
        bool watchAvailable = WatchUnlockAvailable(unlockType);
        ToggleOjectActive(watchUnlockRoot, watchAvailable && availableFlag);
        ToggleOjectActive(watchUnlockMaskRoot, watchAvailable && !availableFlag);
        bool dollarAvailable = DollarUnlockAvailable(unlockType);
        if (dollarAvailable)
        {
            UpdateDollarPriceText();
        }
        ToggleOjectActive(dollarUnlockRoot, dollarAvailable && availableFlag);
        ToggleOjectActive(dollarUnlockMaskRoot, dollarAvailable && !availableFlag);

        bool giftAvailable = GiftUnlockAvailable(unlockType);
        ToggleOjectActive(giftUnlockRoot, giftAvailable && availableFlag);
        ToggleOjectActive(giftUnlockMaskRoot, giftAvailable && !availableFlag);
    }
    /// <summary>
    /// 设置解锁的回调
    /// </summary>
    /// <param name="unlockSuccessCallback"></param>
    public void SetUnlockSuccessCallback(Action unlockSuccessCallback, Action callbackAfterFirstpurchase = null)
    {
        successCallback = unlockSuccessCallback;
        successCallbackAfterFirstpurchase = callbackAfterFirstpurchase;
        // Keeps the flag in step with the callback, so UnlockSuccess skips the extra step when
        // none was given.
        checkCallbackAfterFirstPurchase = successCallbackAfterFirstpurchase != null;
    }
    public void SetUnlockAnalyticsAction(Action coinClickAction, Action coinSuccessAction, Action watchClickAdAction,
        Action watchSuccessAdAction, Action dollarClickAction, Action dollarSuccessAction, Action goldClickAction,
        Action goldSuccessAction)
    {
        // Overwrites all eight slots at once; a null clears its slot, and InvokeAction later skips
        // nulls.
        coinClickAnalyticsAction = coinClickAction;
        coinSuccessAnalyticsAction = coinSuccessAction;
        watchAdClickAnalyticsAction = watchClickAdAction;
        watchAdSuccessAnalyticsAction = watchSuccessAdAction;
        dollarClickAnalyticsAction = dollarClickAction;
        dollarSuccessAnalyticsAction = dollarSuccessAction;
        goldClickAnalyticsAction = goldClickAction;
        goldSuccessAnalyticsAction = goldSuccessAction;
    }
    public void SetUnlockAnalyticsAction(string keyword)
    {
        // The keyword is stored even when empty; null or empty then clears every analytics action.
        analyticsKeyWord = keyword;
        if (!string.IsNullOrEmpty(analyticsKeyWord))
        {
            SetUnlockAnalyticsAction(
                () =>
                {
                    // Each lambda reads analyticsKeyWord when it runs, so a later change to the
                    // field renames events. For keyword "Skin" this logs "Skin coins tap times
                    // {0}", passed on with the {0} still in it.
                    AnalyticsEvent.LogEventCount(analyticsKeyWord + " coins tap times {0}");
                },
                () =>
                {
                    AnalyticsEvent.LogEventCount(analyticsKeyWord + " coins success times {0}");
                },
                () =>
                {
                    AnalyticsEvent.LogEventCount(analyticsKeyWord + " Ad tap times {0}");
                },
                () =>
                {
                    AnalyticsEvent.LogEventCount(analyticsKeyWord + " Ad success times {0}");
                },
                () =>
                {
                    AnalyticsEvent.LogEventCount(analyticsKeyWord + " dollar tap times {0}");
                },
                () =>
                {
                    AnalyticsEvent.LogEventCount(analyticsKeyWord + " dollar success times {0}");
                },
                () =>
                {
                    AnalyticsEvent.LogEventCount(analyticsKeyWord + " gold tap times {0}");
                },
                () =>
                {
                    AnalyticsEvent.LogEventCount(analyticsKeyWord + " gold success times {0}");
                }
                );
        }
        else
        {
            SetUnlockAnalyticsAction(null, null, null, null, null, null, null, null);
        }
    }
    /// <summary>
    /// 更新价格文本
    /// </summary>
    public void UpdatePriceTexts()
    {
        // Refreshes all three price texts whatever the unlock type; each one skips a null Text.
        UpdateDollarPriceText();
        UpdateCoinPriceText();
        UpdateGoldPriceText();
    }
    public void UpdateDollarPriceText()
    {
        if (dollarPrice != null)
        {
            // Formats the stored usd string: "1.99" and "$1.99" both become "$ 1.99".
            dollarPrice.text = GetUsdPriceString(unLockItem.usd);
        }
    }
    public void UpdateCoinPriceText()
    {
        if (coinPriceText != null)
        {
            coinPriceText.text = unLockItem.coin.ToString();
        }
    }
    public void UpdateGoldPriceText()
    {
        if (goldPriceText != null)
        {
            goldPriceText.text = unLockItem.gold.ToString();
        }
    }
    #endregion

    #region 代币购买解锁相关

    public void UnLockByOnGift()
    {
        Debug.Log("UnLockByOnGift : " + Time.time);
    }

    public void UnLockByCashBuy()
    {
        UnLockByCashOrGold(false);
    }

    public void UnLockByGoldBuy()
    {
        UnLockByCashOrGold(true);
    }

    /// <summary>
    /// Shared by the coin and gold buttons: runs the matching click analytics action and logs any
    /// exception from it instead of throwing.
    /// </summary>
    void UnLockByCashOrGold(bool isGoldMoney)
    {
        try
        {
            InvokeAction(isGoldMoney ? goldClickAnalyticsAction : coinClickAnalyticsAction);
        }
        catch (Exception e)
        {
            Debug.LogError("Invoke Click Action Error:" + e.Message);
        }
    }

    void ShowNoEnoughCoinsDialog()
    {
    }

    public void ShowNoEnoughGold()
    {
    }

    public void GoShop()
    {
    }
    #endregion

    #region 美元购买解锁相关

    public void UnLockByPurchassItem()
    {
        try
        {
            InvokeAction(dollarClickAnalyticsAction);
        }
        catch (Exception e)
        {
            Debug.LogError("Invoke Click Action Error:" + e.Message);
        }
        // Passes this SDKComponent, so the SDK can report back through its BuySucceeded override;
        // billing starts even if the analytics action threw.
        SDKManager.Instance().BillItem(this, unLockItem.purchaseId, true);
    }

    public override void BuySucceeded()
    {
        // Not wrapped in try: an exception from the analytics action propagates, and UnlockSuccess
        // does not run.
        InvokeAction(dollarSuccessAnalyticsAction);
        UnlockSuccess();
    }
    /// <summary>
    /// Called only from UnlockSuccess, and only when checkCallbackAfterFirstPurchase is set.
    /// </summary>
    void CheckActionAfterFirstPurchase()
    {
        InvokeAction(successCallbackAfterFirstpurchase);
    }

    #endregion

    #region 看广告购买解锁相关

    public void UnLockByWatchAd()
    {
        try
        {
            InvokeAction(watchAdClickAnalyticsAction);
            InvokeAction(watchAdClickAdditionAction);
        }
        catch (Exception e)
        {
            Debug.LogError("Invoke Click Action Error:" + e.Message);
        }
        // If no reward ad is ready, ShowNoAdDialog runs instead and nothing unlocks on this call.
        if (SDKManager.Instance().IsRewardAdReady())
        {
            SDKManager.Instance().WatchRewardAd(this);
        }
        else
        {
            ShowNoAdDialog();
        }
    }
    public void ShowNoAdDialog()
    {
    }

    public override void OnRewardAdCompleted()
    {
        // Same order as BuySucceeded: success analytics first, then the shared UnlockSuccess.
        InvokeAction(watchAdSuccessAnalyticsAction);
        UnlockSuccess();
    }

    #endregion

    #region 解锁成功时 的事情

    public void UnlockSuccess()
    {
        GDEDataExtensions.IsNullOrEmpty(unLockItem);
        // successCallback runs outside try, so an exception from it stops the later steps;
        // successAdditionAction is guarded and its exception only logged.
        if (successCallback != null)
        {
            //params解锁成功后 的事情
            successCallback();
        }
        else
        {
            Debug.LogError("Success Callback is null");
        }
        try
        {
            successAdditionAction.Invoke();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        // Runs last, after both success actions.
        if (checkCallbackAfterFirstPurchase)
        {
            CheckActionAfterFirstPurchase();
        }
    }
    #endregion

    #region 状态调整相关
    /// <summary>
    /// The list and params overloads pass each element to the single-object overload, which skips
    /// nulls and calls SetActive only when the state would change.
    /// </summary>
    public static void ToggleOjectActive<T>(List<T> list, bool flag) where T : Component
    {
        if (list == null)
            return;
        for (int i = 0; i < list.Count; i++)
        {
            ToggleOjectActive(list[i], flag);
        }
    }
    /// <summary>
    /// A null or empty params array returns at once.
    /// </summary>
    public static void ToggleOjectActive<T>(bool flag, params T[] objs) where T : Component
    {
        if (objs == null || objs.Length == 0)
            return;
        for (int i = 0; i < objs.Length; i++)
        {
            ToggleOjectActive(objs[i], flag);
        }
    }
    /// <summary>
    /// Compares activeSelf, the object's own flag, so the outcome does not depend on whether its
    /// parents are active.
    /// </summary>
    public static void ToggleOjectActive<T>(T obj, bool flag) where T : Component
    {
        if (obj != null && obj.gameObject.activeSelf != flag)
        {
            obj.gameObject.SetActive(flag);
        }
    }
    public static void ToggleOjectActive(List<GameObject> list, bool flag)
    {
        if (list == null)
            return;
        for (int i = 0; i < list.Count; i++)
        {
            ToggleOjectActive(list[i], flag);
        }
    }
    public static void ToggleOjectActive(bool flag, params GameObject[] objs)
    {
        if (objs == null || objs.Length == 0)
            return;
        for (int i = 0; i < objs.Length; i++)
        {
            ToggleOjectActive(objs[i], flag);
        }
    }
    public static void ToggleOjectActive(GameObject obj, bool flag)
    {
        if (obj != null && obj.activeSelf != flag)
        {
            obj.SetActive(flag);
        }
    }
    /// <summary>
    /// Sets interactable only when it differs, skipping a null list and null buttons.
    /// </summary>
    public static void ToggleButtonInteractable(List<Button> list, bool flag)
    {
        if (list == null)
            return;
        for (int i = 0; i < list.Count; i++)
        {
            ToggleButtonInteractable(list[i], flag);
        }
    }
    public static void ToggleButtonInteractable(Button btn, bool flag)
    {
        if (btn != null && btn.interactable != flag)
        {
            btn.interactable = flag;
        }
    }
    #endregion

    #region 解锁类型状态调整相关

    /// <summary>
    /// Thin wrappers that bind each unlock method to its GDEUnlockTypeDataKeys value; the
    /// GDEUnlockTypeData forms test its Key.
    /// </summary>
    public static bool CoinUnlockAvailable(GDEUnlockTypeData unlockType) { return UnlockTypeAvailable(unlockType, GDEUnlockTypeDataKeys.Coin); }
    public static bool CoinUnlockAvailable(string unlockType) { return UnlockTypeAvailable(unlockType, GDEUnlockTypeDataKeys.Coin); }
    public static bool WatchUnlockAvailable(GDEUnlockTypeData unlockType) { return UnlockTypeAvailable(unlockType, GDEUnlockTypeDataKeys.WatchAd); }
    public static bool WatchUnlockAvailable(string unlockType) { return UnlockTypeAvailable(unlockType, GDEUnlockTypeDataKeys.WatchAd); }
    public static bool DollarUnlockAvailable(GDEUnlockTypeData unlockType) { return UnlockTypeAvailable(unlockType, GDEUnlockTypeDataKeys.Dollar); }
    public static bool DollarUnlockAvailable(string unlockType) { return UnlockTypeAvailable(unlockType, GDEUnlockTypeDataKeys.Dollar); }
    public static bool GiftUnlockAvailable(GDEUnlockTypeData unlockType) { return UnlockTypeAvailable(unlockType, GDEUnlockTypeDataKeys.Gift); }
    public static bool GiftUnlockAvailable(string unlockType) { return UnlockTypeAvailable(unlockType, GDEUnlockTypeDataKeys.Gift); }


    /// <summary>
    /// The Only variants require the whole type string to equal the key name, so "Coin" matches but
    /// "CoinWatchAd" does not.
    /// </summary>
    public static bool OnlyCoinUnlockAvailable(GDEUnlockTypeData unlockType) { return OnlyUnlockTypeAvailable(unlockType, GDEUnlockTypeDataKeys.Coin); }
    public static bool OnlyCoinUnlockAvailable(string unlockType) { return OnlyUnlockTypeAvailable(unlockType, GDEUnlockTypeDataKeys.Coin); }
    public static bool OnlyWatchUnlockAvailable(GDEUnlockTypeData unlockType) { return OnlyUnlockTypeAvailable(unlockType, GDEUnlockTypeDataKeys.WatchAd); }
    public static bool OnlyWatchUnlockAvailable(string unlockType) { return OnlyUnlockTypeAvailable(unlockType, GDEUnlockTypeDataKeys.WatchAd); }
    public static bool OnlyDollarUnlockAvailable(GDEUnlockTypeData unlockType) { return OnlyUnlockTypeAvailable(unlockType, GDEUnlockTypeDataKeys.Dollar); }
    public static bool OnlyDollarUnlockAvailable(string unlockType) { return OnlyUnlockTypeAvailable(unlockType, GDEUnlockTypeDataKeys.Dollar); }
    public static bool OnlyGiftUnlockAvailable(GDEUnlockTypeData unlockType) { return OnlyUnlockTypeAvailable(unlockType, GDEUnlockTypeDataKeys.Gift); }
    public static bool OnlyGiftUnlockAvailable(string unlockType) { return OnlyUnlockTypeAvailable(unlockType, GDEUnlockTypeDataKeys.Gift); }

    public static bool UnlockTypeAvailable(GDEUnlockTypeData unlockType, GDEUnlockTypeDataKeys targetType)
    {
        return UnlockTypeAvailable(unlockType.Key, targetType);
    }
    public static bool UnlockTypeAvailable(string unlockType, GDEUnlockTypeDataKeys targetType)
    {
        // A null or empty type allows every method, so SetUnlockType with an empty key shows all
        // four.
        if (string.IsNullOrEmpty(unlockType))
            return true;
        // Substring match on the key name. For WatchAd, the type also needs
        // AdAllowableControl.adAllowable to be true or to be exactly "WatchAd", so an ad-only type
        // still reports ads as available. Example: "CoinWatchAd" with ads off gives Coin true and
        // WatchAd false.
        return unlockType.Contains(targetType.ToString()) && (AdAllowableControl.adAllowable || targetType != GDEUnlockTypeDataKeys.WatchAd || unlockType == targetType.ToString());
    }
    public static bool OnlyUnlockTypeAvailable(GDEUnlockTypeData unlockType, GDEUnlockTypeDataKeys targetType)
    {
        return OnlyUnlockTypeAvailable(unlockType.Key, targetType);
    }
    public static bool OnlyUnlockTypeAvailable(string unlockType, GDEUnlockTypeDataKeys targetType)
    {
        // Null or empty never equals a key name, so this returns false where UnlockTypeAvailable
        // returns true.
        return unlockType == targetType.ToString();
    }
    #endregion

    #region 各项物品Item相关
    /// <summary>
    /// Debug text: the target's ToString or " -&gt; null target", then the method name; a null
    /// action gives " null Action".
    /// </summary>
    public static string GetActionInfo(Action action)
    {
        string result = "";
        if (action == null)
        {
            result = " null Action";
        }
        else
        {
            result += action.Target != null ? action.Target.ToString() : " -> null target";
            result += " --> " + action.Method.Name + " -- ";
        }
        return result;
    }


    /// <summary>
    /// Same format as the non-generic overload.
    /// </summary>
    public static string GetActionInfo<T>(Action<T> action)
    {
        string result = "";
        if (action == null)
        {
            result = " null Action";
        }
        else
        {
            result += action.Target != null ? action.Target.ToString() : " -> null target";
            result += " --> " + action.Method.Name + " -- ";
        }
        return result;
    }

    public static string GetActionInfo<T1, T2>(Action<T1, T2> action)
    {
        string result = "";
        if (action == null)
        {
            result = " null Action";
        }
        else
        {
            result += action.Target != null ? action.Target.ToString() : " -> null target";
            result += " --> " + action.Method.Name + " -- ";
        }
        return result;
    }

    /// <summary>
    /// Skips a null action; exceptions from the action reach the caller.
    /// </summary>
    public static void InvokeAction(Action action)
    {
        if (action != null)
        {
            action();
        }
    }

    /// <summary>
    /// Skips a null UnityEvent reference; otherwise Invoke runs its listeners.
    /// </summary>
    public static void InvokeAction(UnityEvent action)
    {
        if (action != null)
        {
            action.Invoke();
        }
    }
    #endregion


    #region GDEItemData

    /// <summary>
    /// Loads the resolved path as a Sprite from Resources; a path with no asset gives null.
    /// </summary>
    public static Sprite GetIcon<T>(T item) where T : IGDEPropertyIcon, IGDEPropertyUnLockItem
    {
        return GetIcon(GetIconPath<T>(item));
    }

    public static Sprite GetIcon(string iconPath)
    {
        return Resources.Load<Sprite>(iconPath);
    }

    /// <summary>
    /// An empty icon falls back to the unlock item's firstPurchaseIcon.
    /// </summary>
    public static string GetIconPath<T>(T item) where T : IGDEPropertyIcon, IGDEPropertyUnLockItem
    {
        if (string.IsNullOrEmpty(item.icon))
        {
            return item.unLockItem.firstPurchaseIcon;
        }
        return item.icon;
    }

    /// <summary>
    /// An empty showName falls back to unLockItem.info, not to a name field.
    /// </summary>
    public static string GetShowName<T>(T item) where T : IGDEPropertyShowName, IGDEPropertyUnLockItem
    {
        if (string.IsNullOrEmpty(item.showName))
        {
            return item.unLockItem.info;
        }
        return item.showName;
    }
    /// <summary>
    /// Same fallback as GetShowName: an empty info uses unLockItem.info.
    /// </summary>
    public static string GetInfo<T>(T item) where T : IGDEPropertyInfo, IGDEPropertyUnLockItem
    {
        if (string.IsNullOrEmpty(item.info))
        {
            return item.unLockItem.info;
        }
        return item.info;
    }
    #endregion

    #region 价格相关

    public static string GetUsdPriceString(float usd)
    {
        // Appends the float's default ToString, with no fixed decimals: 2.5f gives "$ 2.5" in a
        // culture that uses a dot.
        return usdPriceHeader + usd;
    }

    public static string GetUsdPriceString(string usd)
    {
        // Strings without the "$ " prefix lose every "$" and space before it is added, so "4.99$"
        // becomes "$ 4.99".
        if (!usd.StartsWith(usdPriceHeader))
        {
            usd = usdPriceHeader + usd.Replace(usdPriceSigner, "").Replace(" ", "");
        }
        return usd;
    }

    public static float GetUsdPricePercentValue(string currentPrice, string oldPrice)
    {
        // Parses the old price first; a failed parse is logged and counts as 0.
        return GetUsdPriceOfferPercentValue(currentPrice, GetUsdPriceValue(oldPrice));
    }

    public static float GetUsdPriceOfferPercentValue(string current, float oldPrice)
    {
        // Percent off, floored on the price ratio: current 1.99 against old 3.99 gives 49.87,
        // floored to 49, so 51 is returned.
        float result = 100f * (GetUsdPriceValue(current) / oldPrice);
        return 100 - Mathf.FloorToInt(result);
    }


    public static float GetUsdPriceValue(GDEUnLockItemData item)
    {
        // Returns 0 when parsing fails, after the overload below logs the item key and the raw
        // string.
        float value = 0;
        GetUsdPriceValue(item, out value);
        return value;
    }
    public static bool GetUsdPriceValue(GDEUnLockItemData item, out float priceValue)
    {
        string usd = item.usd;
        bool result = GetUsdPriceValue(usd, out priceValue);
        if (!result)
        {
            Debug.LogError("Error Usd Value:" + item.Key + " -> " + usd);
        }
        return result;
    }
    public static float GetUsdPriceValue(string usd)
    {
        float value = 0;
        if (!GetUsdPriceValue(usd, out value))
        {
            Debug.LogError("Error Usd Value:" + usd);
        }
        return value;
    }
    /// <summary>
    /// Strips "$" and spaces before parsing, and parses with a dot as the decimal point, as the
    /// prices are stored, whatever the device's culture.
    /// </summary>
    public static bool GetUsdPriceValue(string usd, out float priceValue)
    {
        return float.TryParse(usd.Replace(usdPriceSigner, "").Replace(" ", ""), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out priceValue);
    }
    #endregion


    #region Other Items

    /// <summary>
    /// All items go to showList when flag is true, otherwise to hideList; neither ref is
    /// reassigned, so both lists must already exist.
    /// </summary>
    public static void AddList<T>(ref List<T> showList, ref List<T> hideList, List<T> items, bool flag)
    {
        if (flag)
        {
            showList.AddRange(items);
        }
        else
        {
            hideList.AddRange(items);
        }
    }
    /// <summary>
    /// Removes one occurrence for each entry in items, so a value listed twice in items removes up
    /// to two copies from list.
    /// </summary>
    public static void RemoveRanger<T>(ref List<T> list, List<T> items)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (list.Contains(items[i]))
            {
                list.Remove(items[i]);
            }
        }
    }

    #endregion
}
