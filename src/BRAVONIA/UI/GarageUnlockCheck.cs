/*
 * Keeps the garage red-point indicators in step with what the player can claim or afford. Update
 * runs only while the game is in the garage and refreshes the refit red points every frame. When
 * money or reward-ad readiness differs from the last snapshot, it takes a new snapshot and
 * schedules DelayCheck half a second later, which refreshes the achievement, daily-bonus, refit
 * and car-purchase indicators. The static CheckCanUnlockNow helpers decide whether an item can be
 * unlocked now with coins or a reward ad.
 */
using milaTor.Widget;
using GameDataEditor;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;
using DG.Tweening;
using System;

namespace BRAVONIA.UI
{
    public class GarageUnlockCheck : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake to the latest instance; RefitButton reaches the checker through this field.
        /// </summary>
        public static GarageUnlockCheck single;
        public GameObject menuAvailableRedPoint;
        public GameObject achievementAvailableRedPoint;
        public GameObject dailyAvailableRedPoint;
        public GameObject refitAvailableRedPoint;

        public RefitRedPoint[] RefitRedPoints;

        public List<UpgradeButton> upgradeButton;
        private bool preAdState;

        public bool checkGunBuyEnough;
        public bool checkSawBuyEnough;

        [SerializeField, ReadOnly]
        bool gunBuyEnough;
        [SerializeField, ReadOnly]
        bool sawBuyEnough;
        [SerializeField, ReadOnly]
        bool upgradeBuyEnough;
        void Awake()
        {
            single = this;
        }

        public void Start()
        {
            // The assignment replaces any handler already stored in OnGetReward.
            DailyBonusControl.OnGetReward = CheckDailyBonus;

            CheckWithDelay();
        }

        /// <summary>
        /// 延遲檢查，解決衝突
        /// </summary>
        public void CheckWithDelay()
        {
            // The snapshot is taken before the delayed check, so Update sees each change only once
            // and does not schedule repeats for it.
            preMoney = Main.Sington().GetUserData().money;
            preAdState = SDKManager.Instance().IsRewardAdReady();
            Invoke("DelayCheck", 0.5f);
        }
        /// <summary>
        /// -1 until the first snapshot. Start takes a snapshot before any Update runs.
        /// </summary>
        int preMoney = -1;
        public void Update()
        {
            if (InGame.single.gamestate != InGame.GameState.InGarage)
                return;

            // Recomputed every frame; the delayed path below adds the achievement, daily-bonus and
            // car checks.
            CheckRefit();

            if (preMoney != Main.Sington().GetUserData().money || preAdState != SDKManager.Instance().IsRewardAdReady())
            {
                CheckWithDelay();
            }
        }

        public void DelayCheck()
        {
            CheckAchievement();
            CheckDailyBonus();
            CheckCoinReach();
        }
        
        public void CheckAchievement()
        {
            UnlockTypePanel.ToggleOjectActive(achievementAvailableRedPoint, MissionSystem.Sington().DetectAchievementComplete());
            // The menu point combines achievement and daily-bonus state. CheckDailyBonus sets it
            // the same way, so either method leaves it consistent.
            UnlockTypePanel.ToggleOjectActive(menuAvailableRedPoint, MissionSystem.Sington().DetectAchievementComplete() || DailyBonusControl.CheckRewardNotice(true));
        }

        public void CheckDailyBonus()
        {
            UnlockTypePanel.ToggleOjectActive(dailyAvailableRedPoint, DailyBonusControl.CheckRewardNotice(true));
            UnlockTypePanel.ToggleOjectActive(menuAvailableRedPoint, MissionSystem.Sington().DetectAchievementComplete() || DailyBonusControl.CheckRewardNotice(true));
        }

        public void CheckCoinReach()
        {
            CheckRefit();
            CheckBuyCarReach();
        }

        /// <summary>
        /// With reloadData false, the cached gun, saw and upgrade flags are reapplied without
        /// reading weapon data. RefitButton.Close uses this after its hide animation.
        /// </summary>
        public void CheckRefit(bool reloadData = true)
        {
            if (reloadData)
            {
                // Turning a check off forces its flag to false, which hides that type's red point.
                if (checkGunBuyEnough)
                {
                    gunBuyEnough = CheckCanUnlockNow(Main.Sington().GetWeaponList(Garage.single.cars[Garage.single.nowCar].Key, WeaponItemView.WeaponType.Gun));
                }
                else
                {
                    gunBuyEnough = false;
                }

                if (checkSawBuyEnough)
                {
                    sawBuyEnough = CheckCanUnlockNow(Main.Sington().GetWeaponList(Garage.single.cars[Garage.single.nowCar].Key, WeaponItemView.WeaponType.Saw));
                }
                else
                {
                    sawBuyEnough = false;
                }

                upgradeBuyEnough = false;
                // True if any upgrade button reports a red point; the loop does not stop early.
                for (int i = 0; i < upgradeButton.Count; i++)
                {
                    if (upgradeButton[i].CheckRedPoint())
                    {
                        upgradeBuyEnough = true;
                    }
                }
            }
            // Red points of type None are left unchanged.
            for (int i = 0; i < RefitRedPoints.Length; i++)
            {
                if (RefitRedPoints[i].refitType == RefitButton.RefitType.Gun)
                {
                    RefitRedPoints[i].SetRedPoint(gunBuyEnough);
                }
                else if (RefitRedPoints[i].refitType == RefitButton.RefitType.Upgarde)
                {
                    RefitRedPoints[i].SetRedPoint(upgradeBuyEnough);
                }
                else if (RefitRedPoints[i].refitType == RefitButton.RefitType.Saw)
                {
                    RefitRedPoints[i].SetRedPoint(sawBuyEnough);
                }
            }

            try
            {
                UnlockTypePanel.ToggleOjectActive(refitAvailableRedPoint, gunBuyEnough || sawBuyEnough || upgradeBuyEnough);
            }
            catch (Exception)
            {

            }

        }

        public void CheckBuyCarReach()
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "CheckBuyCarRedPoint");
            NotificationCenter.DefaultCenter.PostNotification(this, "CheckBuyCarItemRedPoint");
        }

        public static bool CheckCanUnlockNow<T>(List<T> items)
            where T : IGDEPropertyUnLockItem, IGDEPropertyIsUnlock
        {
            // Ad readiness is read once for the whole list. The method returns true at the first
            // unlockable item and false for an empty list.
            bool rewardReady = SDKManager.Instance().IsRewardAdReady();

            for (int i = 0; i < items.Count; i++)
            {
                if (CheckCanUnlockNow(items[i], rewardReady))
                    return true;
            }

            return false;
        }


        public static bool CheckCanUnlockNow<T>(T item)
            where T : IGDEPropertyUnLockItem, IGDEPropertyIsUnlock
        {
            return CheckCanUnlockNow(item, SDKManager.Instance().IsRewardAdReady());
        }
        public static bool CheckCanUnlockNow<T>(T item, bool isRewardAdReady)
            where T : IGDEPropertyUnLockItem, IGDEPropertyIsUnlock
        {

            // Already-unlocked items never count. Example: a locked coin-unlockable item costing
            // 500 counts when CheckEnoughMoney(500) is true, and a watch-unlockable one counts
            // whenever a reward ad is ready.
            if (item.isUnlock)
                return false;

            if ((UnlockTypePanel.CoinUnlockAvailable(item.unLockItem.unlockType) && Main.Sington().CheckEnoughMoney(item.unLockItem.coin)) ||
               (UnlockTypePanel.WatchUnlockAvailable(item.unLockItem.unlockType) && isRewardAdReady))
            {
                return true;
            }

            return false;
        }
    }
}
