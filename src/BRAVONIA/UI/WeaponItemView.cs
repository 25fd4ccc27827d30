/*
 * One cell in the gun or saw list of the garage refit screen. RefreshCellView loads the icon and
 * sets the lock tint and red dot. While the refit button is open, it marks the cell chosen when
 * its key matches the garage's current custom gun or saw. Choosing posts SetUnchoosed first so
 * other chosen cells clear. Choosing a locked item puts it in the list control's purchase cache
 * and opens the garage buy button with its price data.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using I2.Loc;

namespace BRAVONIA.UI
{
    public class WeaponItemView : ScrollerElementViewBase<GDEItemData>
    {
        public GameObject redPoint;
        public TwoStateButtonView twoStateButtonView;
        public enum WeaponType
        {
            Gun,
            Saw,
        }

        public WeaponType type;
        public GameObject giftImage;
        public Garage garage;
        public BuyCarWeaponControl listControl;
        public bool isChoosed = false;

        public string nowTargetTypeChoose
        {
            get
            {
                if (type == WeaponType.Gun)
                {
                    return garage.nowGunName_InCustom;
                }
                else
                {
                    return garage.nowSawName_InCustom;
                }
            }
        }

        public string targetIconName
        {
            get
            {
                if (type == WeaponType.Gun)
                {
                    // Strips a four-character prefix from gun keys and three from saw keys to form
                    // the icon name. A shorter key makes Remove throw.
                    return _data.Key.Remove(0, 4);
                }
                else
                {
                    return _data.Key.Remove(0, 3);
                }
            }
        }
        private const string iconPathFormat = "Icon/{0}/{1}";

        [TermsPopup()]
        public string itemTextTerm = "";
        void Start()
        {
            // Receives the SetUnchoosed posted by any cell's SetChoosed, and red-point rechecks.
            NotificationCenter.DefaultCenter.AddObserver(this, "SetUnchoosed");
            NotificationCenter.DefaultCenter.AddObserver(this, "CheckBuyCarItemRedPoint");
        }

        public void CheckBuyCarItemRedPoint()
        {
            UnlockTypePanel.ToggleOjectActive(redPoint, GarageUnlockCheck.CheckCanUnlockNow(_data));
        }

        public override void RefreshCellView()
        {
            // Choice state is only synced while the refit button is open; otherwise isChoosed
            // keeps its current value.
            if (garage.refitPanelControl.refitButton.isInOpenState)
            {
                if (nowTargetTypeChoose == _data.Key)
                {
                    SetChoosed();
                }
                else
                {
                    SetUnchoosed();
                }
            }
            SetLock(!_data.isUnlock);
            view.sprite = Resources.Load<Sprite>(string.Format(iconPathFormat, _data.type, targetIconName));
            view.SetNativeSize();
            CheckBuyCarItemRedPoint();
        }

        public override void SetLock(bool isLock = true)
        {
            base.SetLock(isLock);
            if (isLock)
            {
                // Locked items get a cyan tint (0, 255, 255) and unlocked items are drawn white.
                view.color = new Color32(0, 255, 255,255);
            }
            else
            {
                view.color = Color.white;
            }
        }

        public override void OnClick()
        {
            // Clicking a chosen saw clears the saw in both the garage and Main. Clicking a chosen
            // gun returns without change.
            if (isChoosed)
            {
                switch (type)
                {
                    case WeaponType.Saw:
                        garage.nowSawName_InCustom = "";
                        Main.Sington().nowSaw = "";
                        SetUnchoosed();
                        break;
                    default:
                        break;
                }
                return;
            }
            switch (type)
            {
                case WeaponType.Gun:
                    garage.GunDragEnd(number);
                    break;
                case WeaponType.Saw:
                    garage.SawDragEnd(number);
                    break;
            }
            SetChoosed();
        }

        public void SetChoosed()
        {
            if (!isChoosed)
            {
                // Posted before isChoosed is set, so other chosen cells clear. If this cell
                // receives it too, nothing happens, because isChoosed is still false.
                NotificationCenter.DefaultCenter.PostNotification(this, "SetUnchoosed");
                isChoosed = true;
                if (twoStateButtonView != null)
                {
                    twoStateButtonView.SetChoosed();
                }
                if (_data.isUnlock == false)
                {
                    listControl.SetCacheBuyChooseItem(this, _data);
                    Garage.single.refitBuyButton.SetAnalyticsItemKey("garage", _data);
                    // Passes the list control's object and the name "BuySucceed", which matches
                    // the BuyCarWeaponControl method that reads the cache set just above.
                    Garage.single.refitBuyButton.BuySomthing(listControl.gameObject, itemTextTerm, _data.unLockItem.coin, "BuySucceed", _data.unLockItem.unlockType.Key, _data.unLockItem.usd, _data.unLockItem.purchaseId);
                }
                else
                {
                    Garage.single.refitBuyButton.Close();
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
                // Closes the buy button only when no purchase is cached, so a pending locked
                // choice keeps it open.
                if (listControl._cacheBuyItem == null)
                {
                    Garage.single.refitBuyButton.Close();
                }
            }
        }

        /// <summary>
        /// Exact, case-sensitive comparison against the bound item's key.
        /// </summary>
        public bool IsTarget(string target)
        {
            return target == _data.Key;
        }
    }
}
