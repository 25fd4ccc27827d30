using GameDataEditor;
using UnityEngine;

/// <summary>
/// Grants bought offer items by their item type: coins, a car, gun or saw unlock, infinite cash or
/// no more ads.
/// </summary>
public static class FirstPurchaseControl
{
    /// <summary>
    /// Grants item once; with sell its stock is counted down (see Main.SellUnlockItems), so sold-out
    /// items leave the offers. analyticsKey names the offer in the analytics event.
    /// </summary>
    public static void RewardItem(AnalyticsEvent sender, GDEUnLockItemData item, string analyticsKey, bool sell)
    {
        string type = item.itemType.Key;
        if (type == GDEItemTypeDataKeys.CashPack.ToString())
        {
            Main.EarnMoney(item.coin);
        }
        else if (type == GDEItemTypeDataKeys.Vehicle.ToString())
        {
            UnlockByItem(Main.Sington().GetCarDataList(), item);
        }
        else if (type == GDEItemTypeDataKeys.Gun.ToString() || type == GDEItemTypeDataKeys.Saw.ToString())
        {
            Main.Sington().InitGunAndSawList();
            UnlockByItem(type == GDEItemTypeDataKeys.Gun.ToString() ? Main.Sington()._allGunList : Main.Sington()._allSawList, item);
        }
        else if (type == GDEItemTypeDataKeys.InfiniteCash.ToString())
        {
            Main.Sington().GetUserData().isInfiniteMoney = true;
        }
        else if (type == GDEItemTypeDataKeys.RemoveAd.ToString())
        {
            SDKManager.Instance().adsRemoved = true;
        }
        else
        {
            Debug.LogError("RewardItem: no reward for item type " + type + " (" + item.Key + ")");
        }
        if (sell)
        {
            Main.SellUnlockItems(item);
        }
        Debug.Log((sender != null ? sender.name : "") + " RewardItem " + item.Key);
        AnalyticsEvent.LogEventCount(analyticsKey, item.Key + " reward times {0}");
    }

    static void UnlockByItem<T>(System.Collections.Generic.List<T> datas, GDEUnLockItemData item) where T : IGDEPropertyIsUnlock, IGDEPropertyUnLockItem
    {
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].unLockItem != null && datas[i].unLockItem.Key == item.Key)
            {
                datas[i].isUnlock = true;
            }
        }
    }
}
