/*
 * Drives the purchase panel for one car. FillData stores the GDECarData and shows the buy buttons
 * its unlock type allows, with the coin and dollar prices. Coin and real-money buys both check
 * garage level first. Coin buys pay through Main, while real-money buys go through
 * SDKManager.BillItem, whose success arrives in the BuySucceeded override. Both paths end in
 * UnlocVehicleSuccess. ShowBuyCar and HideBuyCar disable the garage play button while the panel is
 * open.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using DarkTonic.MasterAudio;
using DG.Tweening;
using I2.Loc;
using milaTor.Widget;

namespace BRAVONIA.UI
{
    public class BuyCarPanel : SDKComponent
    {
        public string succeedUnlockSound;
        public float succeesUnlockSoundDelay = 0.1f;
        public Button claimButton;
        public Button cashBuyCarButton;
        public Button realMoneyBuyCarButton;
        public WatchAdButtonWithTwoStates watchAdButton;
        public Text cashText;
        public Text cashText2;
        public Text realMoneyText;
        public string itemAnalyticsKey = "";

        /// <summary>
        /// Tracks the open state, so repeated ShowBuyCar or HideBuyCar calls don't replay tweens or
        /// toggle the play button twice.
        /// </summary>
        bool isShow = false;

        GDECarData carData;

        /// <summary>
        /// Needs carData, so call it after FillData. "carbody" in the key becomes "car" in the
        /// analytics name; e.g. "carbody_x" yields "car_x". The ad button gets the same key plus "
        /// ad".
        /// </summary>
        public void SetAnalyticsItemKey(string menuAnalyticsName)
        {
            itemAnalyticsKey = AnalyticsEvent.GetFullAnalyticsKeyName(menuAnalyticsName, carData.Key.Replace("carbody", "car"));
            watchAdButton.analyticsKeyWord = itemAnalyticsKey + " ad";
        }

        public void Start()
        {
            claimButton.onClick.AddListener(OnClaim);
            cashBuyCarButton.onClick.AddListener(OnCashBuy);
            realMoneyBuyCarButton.onClick.AddListener(OnRealMoneyBuy);
        }
        public void FillData(GDECarData _data)
        {
            carData = _data;
            string _unlockType = _data.unLockItem.unlockType.Key;
            ToggleButton(claimButton.gameObject, UnlockTypePanel.OnlyGiftUnlockAvailable(_unlockType));
            ToggleButton(cashBuyCarButton.gameObject, UnlockTypePanel.CoinUnlockAvailable(_unlockType));
            ToggleButton(realMoneyBuyCarButton.gameObject, UnlockTypePanel.DollarUnlockAvailable(_unlockType));
            ToggleButton(watchAdButton.gameObject, UnlockTypePanel.WatchUnlockAvailable(_unlockType));
            cashText2.text = _data.unLockItem.coin.ToString();
            cashText.text = _data.unLockItem.coin.ToString();

            realMoneyText.text = UnlockTypePanel.GetUsdPriceString(_data.unLockItem.usd);
        }
        
        public void ShowBuyCar()
        {
            if (!isShow)
            {
                isShow = true;
                UITween.ShowTween("BuyCar");
                Garage.single.SetPlayButton(false);
            }
        }

        public void ToggleButton(GameObject buttonObject, bool active)
        {
            if (buttonObject != null)
            {
                buttonObject.SetActive(active);
            }
        }

        public void OnCashBuy()
        {
            // The tap is logged before any check, so taps that fail on garage level or money still
            // count. The success event is logged only after payment.
            AnalyticsEvent.LogEventCount(itemAnalyticsKey, "coins tap times {0}");
            if (CheckGarageLevel())
            {
                if (Main.Sington().CheckEnoughMoney(carData.unLockItem.coin))
                {
                    AnalyticsEvent.LogEventCount(itemAnalyticsKey, "coins success times {0}");
                    Main.PayMoeny(carData.unLockItem.coin);
                    UnlocVehicleSuccess();
                }
                else
                {
                    InfoWindowsCtrl.AddTermInfo(gameObject, InfoWindowsCtrl.NotEnoughCash, "",false,"GoShop",false);
                }
            }
            else
            {
                ShowGarageLevelError();
            }
        }

        public void OnRealMoneyBuy()
        {
            // Unlike the coin path, the dollar tap is logged only after the garage-level check
            // passes.
            if (CheckGarageLevel())
            {
                AnalyticsEvent.LogEventCount(itemAnalyticsKey, "dollar tap times {0}");

                // Nothing is unlocked here; the car unlocks only when BuySucceeded runs.
                SDKManager.Instance().BillItem(this,carData.unLockItem.purchaseId,true);
            }
            else
            {
                ShowGarageLevelError();
            }
        }

        void ShowGarageLevelError()
        {
            InfoWindowsCtrl.AddTermInfo(gameObject, InfoWindowsCtrl.GarageRankxxNecessary, Garage.single.GetGarageLevelName(carData.garageLevel),true, "GoShop",false);
        }

        

        public bool CheckGarageLevel()
        {
            // Passes when either the live or the initial garage level is at least the car's
            // required level. For example, required 3, garage 2 and initial 3 passes.
            return Garage.single.garageLevel >= carData.garageLevel || Main.Sington().GetUserData().initGarageLevel >= carData.garageLevel;
        }

        public void GoShop()
        {
            WidgetManager.Instance.Push(WidgetName.ShopPanle, true, true);
        }
        public void OnClaim()
        {
            WidgetManager.Instance.Push(WidgetName.FirstPurchasePanel, true, true);
        }

        /// <summary>
        /// Logs the dollar success and runs the base handling. It then unlocks the carData set by
        /// the latest FillData.
        /// </summary>
        public override void BuySucceeded()
        {
            AnalyticsEvent.LogEventCount(itemAnalyticsKey, "dollar success times {0}");
            base.BuySucceeded();
            UnlocVehicleSuccess();
        }

        /// <summary>
        /// isUnlock is set before FreshGarage, so the refreshed garage and CheckBuyCarReach already
        /// see the car as unlocked. The sound waits succeesUnlockSoundDelay seconds (0.1 by
        /// default).
        /// </summary>
        public void UnlocVehicleSuccess()
        {
            carData.isUnlock = true;
            DOVirtual.DelayedCall(succeesUnlockSoundDelay, () =>
            {
                SoundSetting.PlaySound(succeedUnlockSound);
            });
            Garage.single.FreshGarage();
            GarageUnlockCheck.single.CheckBuyCarReach();
        }

        public void HideBuyCar()
        {
            if (isShow)
            {
                isShow = false;
                UITween.HideTween("BuyCar");
                Garage.single.SetPlayButton(true);
            }
        }
    }
}
