/*
 * Holds every UpgradeButton on the panel. FillData binds a car to each button and shows its saved
 * level. Two tutorial paths open one combined purchase: either one button to full level or all
 * buttons to full level. Their callbacks set the levels to 5 and finish the tutorial.
 * GetNextCanUpdateItem walks the buttons in a circle to find the next one that can be upgraded.
 */
using UnityEngine;
using I2.Loc;

namespace BRAVONIA.UI
{
    /// <summary>
    /// 对infoPanel的所有升级按钮进行控制的类和
    /// </summary>
    public class UpgradePanel : MonoBehaviour
    {
        public UpgradeButton[] upgradeButtons;
        public Sprite[] iconSprites;
        [TermsPopup("")]
        public string fullUpgradeAllItemTextTerm = "";
        // Use this for initialization
        void Start()
        {

        }

        [ContextMenu("GetButtons")]
        public void GetButtons()
        {
            upgradeButtons = transform.GetComponentsInChildren<UpgradeButton>();
        }

        //初始化按钮
        public void FillData(GameDataEditor.GDECarData _data)
        {
            // iconSprites is matched to the buttons by index, so it needs at least as many entries
            // as there are buttons.
            for (int i = 0; i < upgradeButtons.Length; i++)
            {
                upgradeButtons[i].view.sprite = iconSprites[i];
                upgradeButtons[i].Filldata(_data);
                switch (upgradeButtons[i].type)
                {
                    case UpgradeButton.upgradeType.wheel:
                        upgradeButtons[i].SetLevel(_data.wheellevel);
                        break;

                    case UpgradeButton.upgradeType.moto:
                        upgradeButtons[i].SetLevel(_data.motolevel);
                        break;

                    case UpgradeButton.upgradeType.nos:
                        upgradeButtons[i].SetLevel(_data.noslevel);
                        break;
                    case UpgradeButton.upgradeType.rotate:
                        upgradeButtons[i].SetLevel(_data.rotatelevel);
                        break;
                    case UpgradeButton.upgradeType.luck:
                        upgradeButtons[i].SetLevel(_data.lucklevel);
                        break;
                }

            }

        }

        public UpgradeButton GetTargetButton(UpgradeButton.upgradeType targetUpgradeType)
        {
            for (int i = 0; i < upgradeButtons.Length; i++)
            {
                if (upgradeButtons[i].type == targetUpgradeType)
                {
                    return upgradeButtons[i];
                }
            }
            return null;
        }

        public void SetTutorialUpdateChoose(UpgradeButton.upgradeType targetUpgradeType, InGameTutorial.TutorialTarget tutorialType)
        {
            currentTutorialUpgradeType = tutorialType;
            targetButton = GetTargetButton(targetUpgradeType);
            // isChoosed is cleared so that OnClick selects the button rather than treating the tap
            // as a deselect.
            targetButton.isChoosed = false;
            targetButton.OnClick();
            var money = targetButton.GetFullUpdateMoney();
            // The user's money is raised to the full cost when it is lower, so the tutorial
            // purchase can always be paid.
            if (Main.Sington().GetUserData().money < money)
            {
                Main.Sington().GetUserData().money = money;
            }
            Garage.single.refitBuyButton.ClearAnalyticsItemKey();
            // This replaces the single-step offer opened by OnClick with the full cost. Success
            // then messages FinshUpgradeSingleFull on this panel.
            Garage.single.refitBuyButton.BuySomthing(gameObject, fullUpgradeAllItemTextTerm, money, "FinshUpgradeSingleFull", GameDataEditor.GDEUnlockTypeDataKeys.Coin.ToString(), "", "", "");
        }

        [SerializeField]
        [ReadOnly]
        InGameTutorial.TutorialTarget currentTutorialUpgradeType;
        [SerializeField]
        [ReadOnly]
        UpgradeButton targetButton;

        public void FinshUpgradeSingleFull()
        {
            // 5 matches UpgradeButton's maxLevel. The saved level and the displayed level are both
            // set here.
            var level = 5;
            targetButton.NowLevel = level;
            targetButton.SetLevel(level);
            Garage.single.refitBuyButton.Close();
            Garage.single.GarageADCard.Hide(true);
            Garage.single.ToggleUpgradeEffect(true);
            Garage.single.FreshCardShow(true);
            InGameTutorial.FinishTutorial(currentTutorialUpgradeType);
        }

        public UpgradeButton.upgradeType testUpgradeType;
        [ContextMenu("TestFullUPgaraede")]
        public void TestFullUPgaraede()
        {
            SetTutorialUpdateChoose(testUpgradeType,InGameTutorial.TutorialTarget.None);
        }

        public bool autoSelectNextItemAfterUpgradeFull = true;

        public int SetUpdateTutorial()
        {
            int money = 0;
            for (int i = 0; i < upgradeButtons.Length; i++)
            {
                // isChoosed is set to true first, because SetUnchoosed acts only on a chosen
                // button. This forces every view back to its unchosen state.
                upgradeButtons[i].isChoosed = true;
                upgradeButtons[i].SetUnchoosed();
                money += upgradeButtons[i].GetFullUpdateMoney();
            }
            Garage.single.refitBuyButton.Close();
            Garage.single.refitBuyButton.ClearAnalyticsItemKey();
            // Offers one purchase for the summed cost of every button. Success messages
            // FinishUpgradeAllFull on this panel.
            Garage.single.refitBuyButton.BuySomthing(gameObject, fullUpgradeAllItemTextTerm, money, "FinishUpgradeAllFull", GameDataEditor.GDEUnlockTypeDataKeys.Coin.ToString(), "", "", "");
            return money;
        }

        public void FinishUpgradeAllFull()
        {
            var level = 5;
            for (int i = 0; i < upgradeButtons.Length; i++)
            {
                upgradeButtons[i].NowLevel = level;
                upgradeButtons[i].SetLevel(level);
            }
            Garage.single.refitBuyButton.Close();
            Garage.single.GarageADCard.Hide(true);
            Garage.single.ToggleUpgradeEffect(true);
            Garage.single.FreshCardShow(true);
            // This always finishes the UpgradeRotation tutorial, unlike the single-button path.
            InGameTutorial.FinishTutorial(InGameTutorial.TutorialTarget.UpgradeRotation);
        }

        public UpgradeButton GetNextCanUpdateItem(UpgradeButton preUpgrade)
        {
            // With no previous button, the index stays -1 and the search starts from button 0.
            var preUpgradeIndex = -1;
            if (preUpgrade != null)
            {
                for (int i = 0; i < upgradeButtons.Length; i++)
                {
                    if (preUpgrade == upgradeButtons[i])
                    {
                        preUpgradeIndex = i;
                        break;
                    }
                }
            }
            UpgradeButton newUpgradeButton = null;
            // The search goes round in a circle, starting after the previous button. With 5
            // buttons and a previous index of 3, it checks 4, 0, 1, 2, then 3. Each CheckRedPoint
            // also updates that button's red point. The result is null when no button can be
            // upgraded.
            for (int i = 1; i <= upgradeButtons.Length; i++)
            {
                var buttonIndex = (i + preUpgradeIndex) % upgradeButtons.Length;
                if (upgradeButtons[buttonIndex].CheckRedPoint())
                {
                    newUpgradeButton = upgradeButtons[buttonIndex];
                    break;
                }
            }
            return newUpgradeButton;
        }

        public void SelectTargetCanUpdateItem()
        {
            var targetUpgradeButton = GetNextCanUpdateItem(null);
            SelectTargetUpdateItem(targetUpgradeButton);
        }

        public void SelectNextCanUpdateItem(UpgradeButton preUpgrade)
        {
            var targetUpgradeButton = GetNextCanUpdateItem(preUpgrade);
            SelectTargetUpdateItem(targetUpgradeButton);
        }

        public void SelectTargetUpdateItem(UpgradeButton targetUpgrade)
        {
            if (targetUpgrade != null)
            {
                // isChoosed is cleared so that OnClick selects the target and opens its buy bar
                // rather than deselecting it.
                targetUpgrade.isChoosed = false;
                targetUpgrade.OnClick();
            }
        }
    }
}
