// Project part of I2 MiniGames' PrizeWheel_Reward: the slot's lottery data and display, filled by SpineItemData.
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

namespace I2.MiniGames
{
    public partial class PrizeWheel_Reward
    {
        public GDELotteryDataData data;
        public Text info;
        public Text coinReward_Vip;
        public bool isRewardFreePet;
        public Sprite targetPetSprite;
        public Image icon;
        public Image Bg;
        public Text specialInfoText;

        /// <summary>Shows the slot's special note; the note is hidden when there is none.</summary>
        public void SetSpecialInfoText(string specialInfo)
        {
            specialInfoText.text = specialInfo;
            specialInfoText.gameObject.SetActive(!string.IsNullOrEmpty(specialInfo));
        }
    }
}
