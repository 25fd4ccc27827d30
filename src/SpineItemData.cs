/*
 * Fills each PrizeWheel_Reward from the lottery data row with the same index: probability, info
 * text, a VIP-scaled coin text, a random free-pet sprite, an icon and a background color.
 */
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;
using I2.MiniGames;

public class SpineItemData : MonoBehaviour
{

    public PrizeWheel_Reward[] prizeItems;

    public List<GDELotteryDataData> data;

    public List<Sprite> freePetSprites = new List<Sprite>();
    public List<Color> bgColorList = new List<Color>();

    // Use this for initialization
    public void Start()
    {
        Filldata();
    }

    [ContextMenu("GetItems")]
    public void getItems()
    {
        prizeItems = GetComponentsInChildren<PrizeWheel_Reward>();
    }

    [ContextMenu("Filldata")]
    public void Filldata()
    {
        data = Main.GetDataList<GDELotteryDataData>();
        // Needs at least as many data rows as prize items, an infoValue that parses as an int
        // wherever coinReward_Vip exists, and non-empty freePetSprites and bgColorList where they
        // are used.
        for (int i = 0; i < prizeItems.Length; i++)
        {
            prizeItems[i].data = data[i];
            prizeItems[i].Probability = data[i].probability;
            prizeItems[i].info.text = data[i].infoValue;
            if (prizeItems[i].coinReward_Vip!=null)
            {
                // Example: infoValue "500" with a multiplier of 2 shows 1000.
                int multi = int.Parse(data[i].infoValue)*VipSystem.Sington().GetCoinMultiRatio(true);
                prizeItems[i].coinReward_Vip.text = multi.ToString();
            }
            //targetPetSprite
            if (prizeItems[i].isRewardFreePet)
            {
                prizeItems[i].targetPetSprite
                 = freePetSprites[Random.Range(0, freePetSprites.Count)];
            }
            prizeItems[i].icon.sprite = UnlockTypePanel.GetIcon(data[i].icon);
            prizeItems[i].icon.SetNativeSize();
            // Colors cycle by index: with 3 colors, item 4 takes color 1.
            prizeItems[i].Bg.color = bgColorList[i%bgColorList.Count];
            prizeItems[i].SetSpecialInfoText(data[i].specialInfo);
        }
    }
}
