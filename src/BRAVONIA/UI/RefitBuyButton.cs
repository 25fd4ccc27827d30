/*
 * Drives the shared buy bar in the garage. BuySomthing points the bar at one item: the object to
 * notify, the callback method names, the coin and dollar prices and the unlock type. It also shows
 * the bar with a tween the first time it is called. Coin purchases are checked and paid locally.
 * Dollar purchases go through SDKManager billing, which comes back through the BuySucceeded
 * override. Either way, success is reported by sending the stored method name to messTarget. While
 * the bar is shown the garage play button is hidden, and `isShow` keeps each show paired with
 * exactly one Close.
 */
using UnityEngine;
using BRAVONIA.Share;
using UnityEngine.UI;
using I2.Loc;
using milaTor.Widget;

namespace BRAVONIA.UI
{
    public class RefitBuyButton : SDKComponent
    {
        public bool debugLog;
        /// <summary>
        /// Name of the method messaged on messTarget after a coin or dollar purchase succeeds.
        /// </summary>
        private string buySucceedFunction;

        [SerializeField]
        [ReadOnly]
        private GameObject messTarget;

        [SerializeField]
        [ReadOnly]
        private string buyType;

        [SerializeField]
        [ReadOnly]
        private bool isShow;

        private Localize cashItembuyTextLocalize;
        public Text cashItembuyText;
        public Text cashPriceText;
        public Button cashBuyButton;
        public GameObject coinBuyButton;
        public int coinPrice;

        private Localize usdItembuyTextLocalize;
        public Text usdItembuyText;
        public Text usdPriceText;
        public Button usdBuyButton;
        public GameObject uSDBuyButton;
        private Localize watchAdItembuyTextLocalize;
        public Text watchAdItembuyText;

        public WatchAdButtonWithTwoStates watchAdButton;

        public string itemAnalyticsKey = "";
        public string purchaseId = "";

        string fullUpgradeSucceedFunction;
        public WatchAdButtonWithTwoStates watchAdFullUpgradeButton;
        public Button claimButton;
        public GameObject calimButtonRoot;

        public void SetAnalyticsItemKey(string menuAnalyticsName,GameDataEditor.GDEItemData weaponData)
        {
            itemAnalyticsKey = AnalyticsEvent.GetFullAnalyticsKeyName(menuAnalyticsName, GetWeaponAnalyticsName(weaponData));
            watchAdButton.analyticsKeyWord = itemAnalyticsKey + " ad";
            watchAdFullUpgradeButton.analyticsKeyWord = itemAnalyticsKey + " ad";
        }

        public void SetAnalyticsItemKey(GameDataEditor.GDECarData carData, string upgradeType, int nowLevel)
        {
            // The car key has "carbody" replaced with "car", and the level is shown one-based. For
            // example, key "carbody_x" with type "wheel" at nowLevel 2 gives "car_x wheel level
            // 3".
            itemAnalyticsKey = carData.Key.Replace("carbody", "car") + " " + upgradeType + " level " + (nowLevel + 1);
            watchAdButton.analyticsKeyWord = itemAnalyticsKey + " ad";
            watchAdFullUpgradeButton.analyticsKeyWord = itemAnalyticsKey + " ad";
        }

        public void ClearAnalyticsItemKey()
        {
            itemAnalyticsKey = "";
            watchAdButton.analyticsKeyWord = "";
            watchAdFullUpgradeButton.analyticsKeyWord = "";
        }

        /// <summary>
        /// Guns report their showName. Any other item becomes "kit" plus the number left after
        /// removing "sawUnlock" from its unlock key. Numbers above 7 are shifted down by one, so
        /// "sawUnlock9" gives "kit8" while "sawUnlock7" stays "kit7". int.Parse throws if any other
        /// text is left in the key.
        /// </summary>
        public static string GetWeaponAnalyticsName(GameDataEditor.GDEItemData weaponData)
        {
            if (weaponData.unLockItem.itemType.Key == GameDataEditor.GDEItemTypeDataKeys.Gun.ToString())
                return weaponData.showName;
            else
            {
                int kit = int.Parse(weaponData.unLockItem.Key.Replace("sawUnlock", ""));
                if (kit > 7)
                    kit--;
                return "kit" + kit;
            }
        }

        void Start()
        {
            cashBuyButton.onClick.AddListener(OnCashBuy);
            usdBuyButton.onClick.AddListener(OnUsdBuy);
            claimButton.onClick.AddListener(OnClaim);
        }

        public void BuySomthing(GameObject _target, string _itemText = "", int _coinPrice = -1, string _buySucceedFunction = "", string _Type = "Coin", string _usdPrice = "", string _usdPurchaseID = "",string _fullUpgradeSucceedFunction = "")
        {
            if (debugLog)
            {
                Debug.LogError(gameObject.name + "  -> BuySomthing   _target  " + _target.name + " _coinPrice  " + _coinPrice + " _buySucceedFunction  " + _buySucceedFunction + " _Type  " + _Type + " -> pre state " + isShow + " --> " + Time.realtimeSinceStartup);
            }

            // A call while the bar is already visible skips the tween and only replaces the
            // target, callbacks and prices.
            if (!isShow)
            {
                UITween.ShowTween("RefitBuyButton");
                isShow = true;
                Garage.single.SetPlayButton(false);
            }

            buyType = _Type;

            messTarget = _target;
            buySucceedFunction = _buySucceedFunction;
            fullUpgradeSucceedFunction = _fullUpgradeSucceedFunction;
            // The full-upgrade ad button is shown only when the caller supplies a full-upgrade
            // callback name.
            SetBuyType(_Type,!string.IsNullOrEmpty(_fullUpgradeSucceedFunction));

            // The default price is -1 when the caller passes none, and it is shown as is.
            coinPrice = _coinPrice;

            Localize.SetText(ref cashItembuyTextLocalize, cashItembuyText, _itemText);
            cashPriceText.text = coinPrice.ToString();

            Localize.SetText(ref usdItembuyTextLocalize, usdItembuyText, _itemText);
            usdPriceText.text = UnlockTypePanel.GetUsdPriceString(_usdPrice);

            purchaseId = _usdPurchaseID;

            Localize.SetText(ref watchAdItembuyTextLocalize, watchAdItembuyText, _itemText);
        }

        public void ToggleButton(GameObject buttonObject, bool active)
        {
            if (buttonObject != null)
                buttonObject.SetActive(active);
        }

        /// <summary>
        /// Each group is toggled by UnlockTypePanel's rule for `_type`. Both ad buttons are toggled
        /// through their parent objects, so their surrounding layout hides with them.
        /// </summary>
        public void SetBuyType(string _type,bool watchAdFullUpgrade)
        {
            ToggleButton(calimButtonRoot.gameObject, UnlockTypePanel.OnlyGiftUnlockAvailable(_type));
            ToggleButton(coinBuyButton.gameObject, UnlockTypePanel.CoinUnlockAvailable(_type));
            ToggleButton(uSDBuyButton.gameObject, UnlockTypePanel.DollarUnlockAvailable(_type));
            ToggleButton(watchAdButton.transform.parent.gameObject, UnlockTypePanel.WatchUnlockAvailable(_type));
            ToggleButton(watchAdFullUpgradeButton.transform.parent.gameObject, watchAdFullUpgrade);
        }

        /// <summary>
        /// Every tap is counted, but a success is counted only when the money is enough. On a
        /// shortage, an info window offers "GoShop", which matches GoShop below.
        /// </summary>
        public void OnCashBuy()
        {
            AnalyticsEvent.LogEventCount(itemAnalyticsKey, "coins tap times {0}");
            if (Main.Sington().CheckEnoughMoney(coinPrice))
            {
                AnalyticsEvent.LogEventCount(itemAnalyticsKey, "coins success times {0}");
                Main.PayMoeny(coinPrice, true, false);
                BuySucceed();
            }
            else
            {
                InfoWindowsCtrl.AddTermInfo(gameObject, InfoWindowsCtrl.NotEnoughCash, "", false, "GoShop", false, "");
            }

        }

        public void OnClaim()
        {
            WidgetManager.Instance.Push(WidgetName.FirstPurchasePanel, true, true, false, false, true);
        }

        public void GoShop()
        {
            WidgetManager.Instance.Push(WidgetName.ShopPanle, true, true, false, false, true);
        }

        public void OnUsdBuy()
        {
            AnalyticsEvent.LogEventCount(itemAnalyticsKey, "dollar tap times {0}");

            // Billing does not report back here. A success arrives later through the BuySucceeded
            // override.
            SDKManager.Instance().BillItem(this, purchaseId, true);
        }

        public override void BuySucceeded()
        {
            AnalyticsEvent.LogEventCount(itemAnalyticsKey, "dollar success times {0}");

            base.BuySucceeded();
            BuySucceed();
        }



        public void BuySucceed()
        {
            // SendMessage looks the method up by its string name, so the callback must exist on
            // messTarget under exactly that name.
            messTarget.SendMessage(buySucceedFunction);
        }


        public void FullUpgradeSuccess()
        {
            // Sends the full-upgrade callback name stored by the last BuySomthing call. That name
            // is empty when the caller passed none.
            messTarget.SendMessage(fullUpgradeSucceedFunction);
        }


        public void Close()
        {
            if (debugLog)
            {
                Debug.LogError(gameObject.name + "  -> Close   -> pre state " + isShow + " --> " + Time.realtimeSinceStartup);
            }

            // The isShow check means repeated Close calls do not hide the bar twice or show the
            // play button again.
            if (isShow)
            {
                UITween.HideTween("RefitBuyButton");
                isShow = false;
                Garage.single.SetPlayButton(true);
            }
        }
    }
}
