/*
 * Lists the current car's guns or saws, picked by the prefab cell's type, and completes the
 * purchase of one selected weapon. A WeaponItemView chosen while locked stores itself and its data
 * here through SetCacheBuyChooseItem. BuySucceed then uses that cache to unlock the item and
 * scroll to it if needed. It also closes the garage buy button, equips the item, finishes the
 * matching tutorial and clears the cache.
 */
using GameDataEditor;
using DarkTonic.MasterAudio;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

namespace BRAVONIA.UI
{
    public class BuyCarWeaponControl : ScrollerControlBase<GDEItemData, WeaponItemView>
    {
        public string succeedUnlockSound;
        public float succeesUnlockSoundDelay = 0.1f;

        public override List<GDEItemData> targetList
        {
            get
            {
                return Garage.single.GetNowCarWeaponList(cellViewPrefab.type);
            }
        }

        /// <summary>
        /// Marks the cell whose key equals current as chosen and the other active cells as
        /// unchosen. Only cells the scroller currently has active are touched.
        /// </summary>
        public void SetChooseItem(string current)
        {
            for (int i = 0; i < scroller.activeCellViews.Count; i++)
            {
                WeaponItemView view = scroller.activeCellViews[i] as WeaponItemView;
                if (view.IsTarget(current))
                {
                    view.SetChoosed();
                }
                else
                {
                    view.SetUnchoosed();
                }
            }
        }

        public void LoadData(string current)
        {
            // Rebuilds the cells first so JumpTo can find current. It then drops any purchase
            // cached from an earlier listing.
            FreshView();
            JumpTo(current, 0);
            SetCacheBuyChooseItem(null, null);
        }

        public override void SetViewData(WeaponItemView cellView, GDEItemData cellData)
        {
            cellView.garage = Garage.single;
            cellView.listControl = this;
            base.SetViewData(cellView, cellData);
        }

        public WeaponItemView _cacheBuyItem;
        public GDEItemData _cacheBuyData;

        public void SetCacheBuyChooseItem(WeaponItemView item, GDEItemData data)
        {
            _cacheBuyData = data;
            _cacheBuyItem = item;
        }

        public void BuySucceed()
        {
            DOVirtual.DelayedCall(succeesUnlockSoundDelay, () =>
            {
                SoundSetting.PlaySound(succeedUnlockSound);
            });
            // Requires a prior SetCacheBuyChooseItem with non-null data. The data is unlocked even
            // if the cached cell now shows a different item.
            _cacheBuyData.isUnlock = true;
            if (_cacheBuyItem != null)
            {
                if (_cacheBuyData.Key == _cacheBuyItem._data.Key)
                {
                    _cacheBuyItem.SetLock(false);
                    _cacheBuyItem.CheckBuyCarItemRedPoint();
                }
            }

            // Scrolls to the bought item when the cached cell is gone, shows another key, is
            // inactive, or lies outside the view.
            if (_cacheBuyItem == null ||
                _cacheBuyData.Key != _cacheBuyItem._data.Key ||
                _cacheBuyItem.gameObject.activeSelf == false ||
                CheckInViewPosition(_cacheBuyItem) == false)
            {
                JumpTo(_cacheBuyData.Key);
            }

            Garage.single.refitBuyButton.Close();
            Garage.single.ReplaceGunListData(_cacheBuyData, cellViewPrefab.type);
            if (cellViewPrefab.type == WeaponItemView.WeaponType.Gun)
            {
                Main.Sington().nowGun = _cacheBuyData.Key;
                InGameTutorial.FinishTutorial(InGameTutorial.TutorialTarget.ChangeGun);
            }
            else if (cellViewPrefab.type == WeaponItemView.WeaponType.Saw)
            {
                Main.Sington().nowSaw = _cacheBuyData.Key;
                InGameTutorial.FinishTutorial(InGameTutorial.TutorialTarget.ChangeSaw);
            }
            // Cleared last, so a later WeaponItemView.SetUnchoosed sees no pending purchase and
            // closes the buy button.
            _cacheBuyItem = null;
            _cacheBuyData = null;
        }
    }
}
