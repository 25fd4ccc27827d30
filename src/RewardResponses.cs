/*
 * Handlers that grant rewards and animate them. Coin rewards wait for the flying-coin animation
 * and then add coins through the VIP-aware Main call. Daily cells with a second reward are routed
 * by their position to item unlocks. The multiplier path reads numbers from Text labels, adds the
 * extra coins, then counts the labels up and scales the "x" multiplier labels. Every unlock
 * refreshes the Garage afterwards.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using ExtensityMethodLibrary;
using GameDataEditor;
using BRAVONIA.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RewardResponses : MonoBehaviour
{
    public List<Text> additionTargetText = new List<Text>();
    public List<Text> additionMultiRatioText = new List<Text>();
    public GameObject cashIcon;
    public Text TargetText;
    public Text TargetMultiText;
    public Text TargetTotalText;
    public bool useVipCoinMulti = false;
    public float rewardAdditionDelay = 0.5f;
    private void Start()
    {
        if (cashIcon != null)
        {
            // Hidden at start. PlayAnim uses it as the flying-coin source.
            cashIcon.SetActive(false);
        }
    }

    public void CheckVipAddCoin(int coin)
    {
        Main.CheckVipAddCoin(coin, useVipCoinMulti);
    }

    public void CoinReward(int coin)
    {
        // The sound and the coin grant only happen once the flying animation calls back.
        PlayAnim(delegate ()
        {
            MasterAudio.PlaySound("buy");
            CheckVipAddCoin(coin);
        });
    }

    public void DailyRewardItem(CoinItem dayItem)
    {
        if (dayItem.haveTwoReward && !string.IsNullOrEmpty(dayItem.twoRewardItem))
        {
            // The day number comes from the sibling index plus one. Only days 5, 10 and 15 are
            // handled, so any other day with a second reward grants nothing here.
            switch (dayItem.transform.GetSiblingIndex() + 1) // day number
            {
                case 5:
                    Day5Reward(dayItem.twoRewardItem, dayItem.coinRewardValue);
                    break;
                case 10:
                    Day10Reward(dayItem.twoRewardItem, dayItem.coinRewardValue);
                    break;
                case 15:
                    Day15Reward(dayItem.twoRewardItem, dayItem.coinRewardValue);
                    break;
            }
        }
        else
        {
            CoinReward(dayItem.coinRewardValue);
        }
    }

    public void RewardAdditionMulti(int additionMulti)
    {
        DOVirtual.DelayedCall(rewardAdditionDelay, delegate ()
        {
            CoinReward_AdditionMulti(additionMulti);
        });
    }

    public int CoinReward_AdditionMulti(int additionMulti)
    {
        return CoinReward_AdditionMulti2(additionMulti, true);
    }

    /// <summary>
    /// Filters the labels, separates the main label, sums each value times additionMulti, adds that
    /// sum to coins when applyReward is true, and animates or sets the labels. It returns the added
    /// sum whether or not the coins were applied.
    /// </summary>
    public int CoinReward_AdditionMulti2(int additionMulti, bool applyReward)
    {
        int totalAdditionReward = 0;
        int reward = 0;

        for (int i = 0; i < additionTargetText.Count; i++)
        {
            // A label counts only if it is active in the hierarchy. Inactive labels are set to
            // null here and then removed by ClearNullItem.
            if (!additionTargetText[i].gameObject.activeSelf || !additionTargetText[i].gameObject.activeInHierarchy)
            {
                additionTargetText[i] = null;
            }
        }
        ExtensityMethod.ClearNullItem(ref additionTargetText);
        ExtensityMethod.ClearNullItem(ref additionMultiRatioText);

        // TargetText is counted separately from the list. If none is assigned, the first remaining
        // list label takes its place.
        if (TargetText != null)
        {
            if (additionTargetText.Contains(TargetText))
            {
                additionTargetText.Remove(TargetText);
            }
        }
        else if (additionTargetText.Count > 0)
        {
            TargetText = additionTargetText[0];
            additionTargetText.RemoveAt(0);
        }

        if (additionMultiRatioText.Contains(TargetMultiText))
        {
            additionMultiRatioText.Remove(TargetMultiText);
        }

        List<int> additionReward = new List<int>();

        // Example: labels showing 100 and 200 with multiplier 2 give 600 extra coins. The labels
        // then count up from 100 to 300 and from 200 to 600.
        for (int i = 0; i < additionTargetText.Count; i++)
        {
            reward = GetValue(additionTargetText[i]);
            additionReward.Add(reward);
            totalAdditionReward += reward * additionMulti;
        }

        if (TargetText != null)
        {
            reward = GetValue(TargetText);
            totalAdditionReward += reward * additionMulti;
        }

        if (applyReward)
        {
            Main.AddCoin(totalAdditionReward);
        }

        PlayAnim(delegate ()
        {
            MasterAudio.PlaySound("Buy");

            if (TargetText != null)
            {
                // reward holds the value of TargetText at this point, because it is assigned last,
                // before the animation starts.
                int value = reward + reward * additionMulti;
                if (applyReward)
                {
                    MasterAudio.PlaySound("GetReward");
                    StartCoroutine(DoAnim(TargetText, reward, value, 1, delegate ()
                    {
                        // Hides this whole object 0.2 seconds after the count finishes. The total
                        // label's path schedules the same hide.
                        DOVirtual.DelayedCall(0.2f, delegate () { gameObject.SetActive(false); });
                    }));
                }
                else
                {
                    TargetText.text = value.ToString();
                }
            }

            for (int i = 0; i < additionTargetText.Count; i++)
            {
                int value = additionReward[i] * (1 + additionMulti);
                if (applyReward)
                {
                    StartCoroutine(DoAnim(additionTargetText[i], additionReward[i], value, 1));
                }
                else
                {
                    additionTargetText[i].text = value.ToString();
                }
            }

            if (TargetTotalText != null)
            {
                int shownTotal = GetValue(TargetTotalText);
                if (applyReward)
                {
                    StartCoroutine(DoAnim(TargetTotalText, shownTotal, shownTotal + totalAdditionReward, 1, delegate ()
                    {
                        DOVirtual.DelayedCall(0.2f, delegate () { gameObject.SetActive(false); });
                    }));
                }
                else
                {
                    TargetTotalText.text = (shownTotal + totalAdditionReward).ToString();
                }
            }

            if (TargetMultiText != null)
            {
                // The label must read "x" followed by an integer. The first character is dropped,
                // and the number is scaled by additionMulti plus one, so "x2" with multiplier 1
                // becomes "x4".
                int multiValue = GetValue(TargetMultiText.text.Remove(0, 1));
                TargetMultiText.text = "x" + ((additionMulti + 1) * multiValue).ToString();
            }
            for (int i = 0; i < additionMultiRatioText.Count; i++)
            {
                int multiValue = GetValue(additionMultiRatioText[i].text.Remove(0, 1));
                additionMultiRatioText[i].text = "x" + ((additionMulti + 1) * multiValue).ToString();
            }
        });

        return totalAdditionReward;
    }

    public void PlayAnim(System.Action callback)
    {
        FlyingMoneyManage.GetSigleton().PlayAnim(cashIcon, FlyPathType.Coin, 1f, 2f, callback);
    }

    public int GetValue(Text text)
    {
        return GetValue(text != null ? text.text : "0");
    }

    public int GetValue(string text)
    {
        // int.Parse throws on text that is not a plain integer, so every label read here must hold
        // only digits.
        return int.Parse(text.ToString());
    }

    public IEnumerator DoAnim(Text numberText, int from, int to, float time = 2, System.Action callback = null)
    {
        float timer = 0f;
        while (timer <= time)
        {
            // When TimeManager.scale is zero, unscaled time is used so the count still moves while
            // the game is paused.
            if (TimeManager.scale == 0)
            {
                timer += Time.unscaledDeltaTime;
            }
            else
            {
                timer += Time.deltaTime;
            }
            // Clamp01 stops the last frame's overshoot from pushing the shown number past the
            // target.
            numberText.text = ((int)(from + Mathf.Clamp01(timer / time) * (to - from))).ToString();
            yield return null;
        }
        numberText.text = to.ToString();
        if (callback != null)
        {
            callback();
        }
    }
    public void Day5Reward(string _gun, int coinRewardValue)
    {
        // An item that is still locked is unlocked. If it is already unlocked, the coin value is
        // granted instead.
        if (!GetItemsDate(_gun).isUnlock)
        {
            GunReward(_gun);
        }
        else
        {
            CheckVipAddCoin(coinRewardValue);
        }
    }

    public void Day10Reward(string _saw, int coinRewardValue)
    {
        if (!GetItemsDate(_saw).isUnlock)
        {
            SawReward(_saw);
        }
        else
        {
            CheckVipAddCoin(coinRewardValue);
        }
    }

    public void Day15Reward(string _car, int coinRewardValue)
    {
        if (!GetItemsDate(_car).isUnlock)
        {
            CarReward(_car);
        }
        else
        {
            CheckVipAddCoin(coinRewardValue);
        }
    }

    public void GunReward(string _gun)
    {
        GetItemsDate(_gun).isUnlock = true;
        Garage.single.FreshData();
        Garage.single.FreshGarage();
    }

    public void CarReward(string _car)
    {
        // Car data comes from Main rather than from the item dictionary that GetItemsDate uses.
        Main.Sington().GetCarDate(_car).isUnlock = true; 
        Garage.single.FreshData();
        Garage.single.FreshGarage();
    }

    public GDEItemData GetItemsDate(string itemId)
    {
        // Callers read isUnlock straight off the result, so itemId must exist in
        // GDEDataManager.DataDictionary.
        DictionaryExtensions.TryGetCustom<string, object, GDEItemData>(GDEDataManager.DataDictionary, itemId, out GDEItemData itemData);

        return itemData;
    }

    public void SawReward(string _saw)
    {
        GetItemsDate(_saw).isUnlock = true;
        Garage.single.FreshData();
        Garage.single.FreshGarage();
    }

    public void OnNoAD()
    {
        InfoWindowsCtrl.AddNoAdDialog();
    }


    /// <summary>
    /// Unlocks every car in the Garage, sets the user's initial garage level, and then refreshes
    /// the Garage.
    /// </summary>
    public void UnlockAllVehicles()
    {
        for (int i = 0; i < Garage.single.cars.Count; i++)
        {
            Debug.Log(" Garage.single.cars[i].isunlock = true;");
            Garage.single.cars[i].isUnlock = true;
        }
        Main.Sington().GetUserData().initGarageLevel = 4;
        Garage.single.FreshData();
        Garage.single.FreshGarage();
    }
}
