/*
 * One car stat upgrade (wheel, moto, nos, rotate or luck) with levels 0 to 5. Filldata binds the
 * car data, NowLevel reads or writes the matching level field on that data, and `level` is the
 * displayed copy set by SetLevel. OnClick opens RefitBuyButton with the step price, which later
 * messages "BuySucceed" or "FullUpgradeSucceed" back to this object. Only one button is chosen at
 * a time, because choosing one posts "SetUnchoosed" to every observer.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using I2.Loc;
using BRAVONIA.Share;

namespace BRAVONIA.UI
{
    /// <summary>
    /// 升级按钮类
    /// </summary>
    public class UpgradeButton : MonoBehaviour
    {
        [TermsPopup("")]
        public string itemTextTerm = "";
        public GameObject redPoint;
        private const int maxLevel = 5;
        public bool isFull = false;

        public upgradeType type;

        public string typeName;
        public TwoStateButtonView twoStateButtonView;

        private GameDataEditor.GDECarData data;

        /// <summary>
        /// Writes go straight to the car data. `level` changes only when SetLevel is called, so
        /// FreshLevelValue calls it after each change.
        /// </summary>
        public int NowLevel
        {
            get
            {
                switch (type)
                {
                    case upgradeType.wheel:
                        return data.wheellevel;
                    case upgradeType.moto:
                        return data.motolevel;
                    case upgradeType.nos:
                        return data.noslevel;
                    case upgradeType.rotate:
                        return data.rotatelevel;
                    case upgradeType.luck:
                        return data.lucklevel;
                    default:
                        return 0;
                }
            }
            set
            {
                switch (type)
                {
                    case upgradeType.wheel:
                        data.wheellevel = value;
                        break;
                    case upgradeType.moto:
                        data.motolevel = value;
                        break;
                    case upgradeType.nos:
                        data.noslevel = value;
                        break;
                    case upgradeType.rotate:
                        data.rotatelevel = value;
                        break;
                    case upgradeType.luck:
                        data.lucklevel = value;
                        break;
                }
            }
        }

        public int level;

        public Image view;
        public bool isChoosed = false;
        public Image[] lightImages;

        string updateKey;
        [ReadOnly]
        GameDataEditor.GDELevelUpData _levelUpData;
        /// <summary>
        /// The next-step data is cached and fetched again only when the key has changed, for
        /// example after SetLevel moves to another level.
        /// </summary>
        public GameDataEditor.GDELevelUpData levelUpData
        {
            get
            {
                if (string.IsNullOrEmpty(updateKey))
                {
                    FreshupDataKey();
                }
                if (_levelUpData.IsNullOrEmpty() || _levelUpData.Key != updateKey)
                {
                    _levelUpData = Main.Sington().GetLevelUpDate(updateKey);
                }
                return _levelUpData;
            }
        }

        /// <summary>
        /// Sums the price of every remaining step from `level` up to maxLevel. At level 3 it adds
        /// the data for keys ending in 4 and 5. Steps with no data add nothing.
        /// </summary>
        public int GetFullUpdateMoney()
        {
            int cost = 0;
            for (int i = level; i < maxLevel; i++)
            {
                var stepData = Main.Sington().GetLevelUpDate(GetUpdataKey(i));
                if (!stepData.IsNullOrEmpty())
                    cost += stepData.money;
            }
            return cost;
        }

        public void FreshupDataKey()
        {
            if (data.IsNullOrEmpty())
                return;
            updateKey = GetUpdataKey(level);
        }

        /// <summary>
        /// The enum prints its member name. For car key K, type wheel and nowLevel 2, this gives
        /// "K_wheel3".
        /// </summary>
        public string GetUpdataKey(int nowLevel)
        {
            return string.Format("{0}_{1}{2}", data.Key, type, (nowLevel + 1));
        }

        void Start()
        {
            NotificationCenter.DefaultCenter.AddObserver(this, "SetUnchoosed");
            // The button registers itself in GarageUnlockCheck only once, even if Start somehow
            // runs again.
            if (!GarageUnlockCheck.single.upgradeButton.Contains(this)) GarageUnlockCheck.single.upgradeButton.Add(this);
        }

        /// <summary>
        /// 设置该属性的当前等级
        /// </summary>
        /// <param name="_level"></param>
        public void SetLevel(int _level, bool showPlayButton = true)
        {
            level = _level;
            FreshupDataKey();
            // The first `_level` lights are turned on and the rest are turned off.
            for (int i = 0; i < lightImages.Length; i++)
            {
                if (i < _level)
                {

                    lightImages[i].enabled = true;
                }

                else
                {
                    lightImages[i].enabled = false;
                }
            }

            // At maxLevel, SetLock deselects the button and marks it full. It closes the buy bar
            // only when showPlayButton is true.
            if (_level >= maxLevel)
            {
                SetLock(showPlayButton);
            }
            else
            {
                isFull = false;
            }
        }

        public void Filldata(GameDataEditor.GDECarData _Cardata)
        {
            FreshupDataKey();
            data = _Cardata;
        }

        public bool CheckRedPoint()
        {
            // The red point shows when a level is still available and either the coins cover the
            // next step or a reward ad is ready.
            var canUpgrade = level < maxLevel && (Main.Sington().CheckEnoughMoney(levelUpData.money) || SDKManager.Instance().IsRewardAdReady());
            UnlockTypePanel.ToggleOjectActive(redPoint, canUpgrade);
            return canUpgrade;
        }

        /// <summary>
        /// 点击之后的回调
        /// </summary>
        public void OnClick()
        {
            // A second tap on the chosen button closes the bar and deselects instead of buying.
            if (isChoosed)//想取消选择按钮
            {
                Garage.single.refitBuyButton.Close();
                SetUnchoosed();
                return;
            }
            else SetChoosed();

            if (!isFull && level >= maxLevel)
            {
                isFull = true;
            }

            if (!isFull)
            {
                Garage.single.refitBuyButton.SetAnalyticsItemKey(Garage.single.nowCarData(), typeName, level);

                // The buy bar messages these two method names back on this object after a purchase
                // succeeds.
                Garage.single.refitBuyButton.BuySomthing(gameObject, itemTextTerm, levelUpData.money, "BuySucceed", GameDataEditor.GDEUnlockTypeDataKeys.Coin.ToString(), "", "", "FullUpgradeSucceed");
            }
            else
            {
                Garage.single.refitBuyButton.Close();
            }
        }

        /// <summary>
        /// 购买成功回调函数
        /// </summary>
        void BuySucceed()
        {

            // One step is added to the saved level. Reaching the cap re-enables the play button
            // after a delay.
            NowLevel++;
            if (NowLevel >= maxLevel)
                Garage.single.SetPlayButtonInteractableDelay();

            FreshLevelValue();
        }



        void FullUpgradeSucceed()
        {
            NowLevel = maxLevel;
            FreshLevelValue();
        }

        public void FreshLevelValue()
        {
            Garage.single.GarageADCard.Hide(true);
            UpgradeButton newUpgradeButton = null;
            // At the cap, the next upgradable button is picked before SetLevel deselects this one.
            if (NowLevel == maxLevel
                && Garage.single.upgradePanel.autoSelectNextItemAfterUpgradeFull)
            {
                newUpgradeButton = Garage.single.upgradePanel.GetNextCanUpdateItem(this);
            }
            SetLevel(NowLevel);
            Garage.single.ToggleUpgradeEffect(true);
            Garage.single.FreshCardShow(true);
            if (newUpgradeButton != null && NowLevel == maxLevel)
            {
                // The next button is selected half a second later, without a click mask.
                ClickMask.DelayActionWithoutMask(0.5f, () =>
                {
                    Garage.single.upgradePanel.SelectTargetUpdateItem(newUpgradeButton);
                });
            }
            Garage.single.refitBuyButton.SetAnalyticsItemKey(Garage.single.nowCarData(), typeName, level);

            // The open buy panel is given the next level's price.
            if (!isFull)
            {
                Garage.single.refitBuyButton.BuySomthing(gameObject, itemTextTerm, levelUpData.money, "BuySucceed", GameDataEditor.GDEUnlockTypeDataKeys.Coin.ToString(), "", "", "FullUpgradeSucceed");
            }
        }
        /// <summary>
        /// 设置成满级且不可再升级
        /// </summary>
        public void SetLock(bool showPlayButton)
        {

            #region HIDE
            // showPlayButton is false when FillData is only loading levels, so the bar is left
            // alone in that case.
            if (showPlayButton)
            {
                Garage.single.refitBuyButton.Close();
            }
            SetUnchoosed();
            isFull = true;
            #endregion
        }

        public void SetChoosed()
        {
            if (!isChoosed)
            {
                // The notification is posted before isChoosed is set, so this button's own
                // SetUnchoosed handler does nothing while every other button is deselected.
                NotificationCenter.DefaultCenter.PostNotification(this, "SetUnchoosed");
                isChoosed = true;
                if (twoStateButtonView != null)
                {
                    twoStateButtonView.SetChoosed();
                }
            }
        }

        public void SetUnchoosed()
        {
            if (isChoosed)
            {
                isChoosed = false;
                if (twoStateButtonView != null)
                {
                    twoStateButtonView.SetUnChoosed();
                }

            }
        }

        /// <summary>
        /// The member names appear in the level-up keys built by GetUpdataKey, so renaming one
        /// changes the key it looks up.
        /// </summary>
        public enum upgradeType
        {
            wheel = 0,
            moto = 1,
            nos = 2,
            rotate = 3,
            luck = 4,
        }
    }
}
