/*
 * One cell in the car-buying scroller. It shows a car's normal and locked icons, a gift marker, a
 * garage-level lock with level text, and a red dot. RefreshCellView sets all of these from the
 * bound GDECarData. The red dot can also be rechecked on its own through the CheckBuyCarRedPoint
 * notification.
 */
using UnityEngine.UI;
using UnityEngine;
using GameDataEditor;
using DarkTonic.MasterAudio;
using System.Collections.Generic;

namespace BRAVONIA.UI
{
    public class BuyCarItemView : ScrollerElementViewBase<GDECarData>
    {
        public Image nomalIcon;
        public GameObject giftImage;
        public Garage garage;
        public GameObject garageLevelLock;
        public Image lockIcon;
        public Text levelText;
        public GameObject redPoint;
        private const string normalIconFolder = "Icon/CarIcons/{0}";
        private const string lockIconFolder = "Icon/CarIcons/{0}_1";

        public void Start()
        {
            // Registers under the same name as the method below, so a posted CheckBuyCarRedPoint
            // notification can rerun it outside a refresh.
            NotificationCenter.DefaultCenter.AddObserver(this, "CheckBuyCarRedPoint");
        }

        public void CheckBuyCarRedPoint()
        {
            // The red dot shows only when the level lock is hidden and the unlock check passes. It
            // reads garageLevelLock, so RefreshCellView calls it after setting that lock.
            UnlockTypePanel.ToggleOjectActive(redPoint, !garageLevelLock.activeSelf && GarageUnlockCheck.CheckCanUnlockNow(_data));
        }

        public override void RefreshCellView()
        {
            SetLock(!_data.isUnlock);
            // Drops the first seven characters of the key to get the icon name. A key shorter than
            // seven characters makes Remove throw.
            string refName = _data.Key.Remove(0, 7);
            nomalIcon.sprite = Resources.Load<Sprite>(string.Format(normalIconFolder, refName));
            nomalIcon.SetNativeSize();
            lockIcon.sprite = Resources.Load<Sprite>(string.Format(lockIconFolder, refName));
            lockIcon.SetNativeSize();
            if (UnlockTypePanel.OnlyGiftUnlockAvailable(_data.unLockItem.unlockType))
            {
                giftImage.SetActive(true);
            }
            else
            {
                giftImage.SetActive(false);
            }
            if (HidegarageLevelLock())
            {
                garageLevelLock.SetActive(false);
            }
            else
            {
                garageLevelLock.SetActive(true);
            }
            levelText.text = Garage.GetCarLevel(_data.garageLevel);
            CheckBuyCarRedPoint();
        }

        public bool HidegarageLevelLock()
        {
            // The lock is hidden if the current garage level or the user's initial garage level
            // reaches the car's required level, or the car is already unlocked.
            return garage.garageLevel >= _data.garageLevel || Main.Sington().GetUserData().initGarageLevel >= _data.garageLevel || _data.isUnlock;
        }

        public override void OnClick()
        {
            OnClick_Jump();
        }
    }
}
