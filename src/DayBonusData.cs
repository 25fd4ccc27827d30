/*
 * Copies per-day reward settings between the serialized datDatas array and the CoinItem entries in
 * a DailyBonusControl's dayList. SetData pushes icon, amount and day label into each item and
 * applies its hidden state, and GetCurrentData reads item state back into the array. Both index
 * datDatas by dayList position, so the array must be at least as long as the list.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DayBonusData : MonoBehaviour
{
    /// <summary>
    /// One day's reward entry as stored in the array.
    /// </summary>
    [Serializable]
    public class dayData
    {
        public String dayname = "DAY1";
        public Sprite moneyicon;
        public int money;
        public int aDMoney;
    }

    public DailyBonusControl dailyBonusControl;
    public dayData[] datDatas;

    // Use this for initialization
    void Start()
    {
        InGame.CheckAndFindObjectOfType( ref dailyBonusControl  );
    }

    [ContextMenu("SetData")]
    public void SetData()
    {
        Debug.LogError(gameObject.name + " --> SetData" + Time.realtimeSinceStartup, gameObject);
        for (int i = 0; i < dailyBonusControl.dayList.Count; i++)
        {
            // The cast requires every dayList entry to be a CoinItem.
            var item = (CoinItem)dailyBonusControl.dayList[i];
            item.icon.sprite = datDatas[i].moneyicon;
            item.icon.SetNativeSize();
            item.coinRewardValue = datDatas[i].money;
            item.nomalRewardText.text = datDatas[i].money.ToString();
            // Day labels are rebuilt from position, so item 0 shows "DAY1" regardless of the
            // stored dayname.
            item.dayText.text = "DAY" + (i + 1);

            item.SetHide();

            // Items with two rewards swap in their own rewardSprite and hide the plain amount
            // text.
            if (item.haveTwoReward)
            {
                item.icon.sprite = item.rewardSprite;
                item.icon.SetNativeSize();
                item.nomalRewardText.gameObject.SetActive(false);
            }
        }
    }

    [ContextMenu("GetCurrentData")]
    public void GetCurrentData()
    {
        Debug.LogError(gameObject.name + " --> SetData" + Time.realtimeSinceStartup, gameObject);
        for (int i = 0; i < dailyBonusControl.dayList.Count; i++)
        {
            var item = (CoinItem)dailyBonusControl.dayList[i];
            datDatas[i].dayname = item.dayText.text;
            datDatas[i].moneyicon = item.icon.sprite;
            datDatas[i].money = item.coinRewardValue;
            // The ad reward is read back as the same value as the normal reward.
            datDatas[i].aDMoney = item.coinRewardValue;
        }
    }

}
