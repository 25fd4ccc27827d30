/*
 * Extends the items tip so that the reward it shows is granted. Coins are added, and unless the
 * unlock type is Walk, each locked car, gun and saw whose unlock type the reward covers is
 * unlocked. Then the FreashPage and PurchaseRewardEvent notifications are posted. GetReward is
 * reached both from the hide event and from the end of the item animation, and the hasGetReward
 * flag lets only the first call through.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using milaTor.Widget;
using GameDataEditor;


public class FirstPurchaseTipW : ItemsTipW {

    bool hasGetReward = false;

    protected override void Start()
    {
        OnHide.AddListener(GetReward);
        base.Start();
    }
    
    protected override void PlayItemAnimFinish()
    {
        // Runs before the base closes the tip, so the later hide event finds the reward already
        // granted and returns at once.
        GetReward();
        base.PlayItemAnimFinish();
    }

    public int coinNumber = 100000;
    public GDEUnlockTypeDataKeys rewardItemUnlockType = GDEUnlockTypeDataKeys.Gift;
    public bool removeAd = true;
    //FirstPurchase
    public void GetReward()
    {
        if (hasGetReward)
        {
            return;
        }

        hasGetReward = true;
        if (coinNumber>0)
        {
        Main.EarnMoney(coinNumber);
        }
        if (rewardItemUnlockType != GDEUnlockTypeDataKeys.Walk)
        {
            List<GDECarData> carDatas = null;
            // Uses the car list held by the Garage instance when one exists, otherwise the list
            // from Main.
            if (BRAVONIA.UI.Garage.single!=null)
            {
                carDatas = BRAVONIA.UI.Garage.single.cars;
            }
            else{
                carDatas = Main.Sington().GetCarDataList();
            }
            CheckRewardUnlockType(carDatas);
            CheckRewardUnlockType(Main.Sington()._allGunList);
            CheckRewardUnlockType(Main.Sington()._allSawList);
        }
        NotificationCenter.DefaultCenter.
                    PostNotification(this, "FreashPage");

			        NotificationCenter.DefaultCenter.
                    PostNotification(this, "PurchaseRewardEvent");
    }

    void CheckRewardUnlockType<T>(List<T> datas) where T:IGDEPropertyIsUnlock,IGDEPropertyUnLockItem
    {
            for (int i = 0; i < datas.Count; i++)
            {
             if (!datas[i].isUnlock)
             {
                if (UnlockTypePanel.UnlockTypeAvailable(datas[i].unLockItem.unlockType, rewardItemUnlockType))
                {
                    datas[i].isUnlock = true;
                }
             }
            }
    }
}
