/*
 * Drives the garage menu. Awake wires the menu buttons so each pushes its panel through
 * WidgetManager, and ShowGarageUI decides each time the garage opens whether to run a tutorial,
 * start play, or reveal the garage UI. DelayShowGarageUI is the entry point that may first show an
 * interstitial ad and then calls ShowGarageUI one second later. After the UI shows in the normal
 * garage, a delayed call runs CheckFirstPurchaseTutorial, which falls back to opening the daily
 * bonus panel.
 */
using DG.Tweening;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;

namespace BRAVONIA.UI
{
    public class GarageUIShowHideManage : MonoBehaviour
    {
        public ScaleHideAndShow garageRoot;
        public ThreeStateButton adButton;
        public Button dailyMissionButton;
        public Button firstPurchaseButton;
        public Button settingButton;
        public Button dailyBonusButton;
        public Button achievementButton;
        public Button highScoreButton;
        public Transform[] onlyInStartGarageUIs;
        private I2.Loc.Localize sceneNameTextLocalize;
        public Text sceneNameText;

        
        // Use this for initialization
        void Awake()
        {
            DOTween.Init();
            dailyMissionButton.onClick.AddListener(OnDailiMissionClick);
            firstPurchaseButton.onClick.AddListener(OnFirstPurchaseButton);
            settingButton.onClick.AddListener(OnSettingButton);
            dailyBonusButton.onClick.AddListener(OnDailyBonusButton);
            achievementButton.onClick.AddListener(OnAchievementButton);

            // The high score button is optional; the other buttons are used without a null check.
            if (highScoreButton != null)
                highScoreButton.onClick.AddListener(OnHighScore);
        }

        void Start()
        {
            
        }

        public void OnAdClick()
        {

        }

        public void OnDailiMissionClick()
        {
            WidgetManager.Instance.Push(WidgetName.DailyMissionPanel);
        }
        public void OnFirstPurchaseButton()
        {
            WidgetManager.Instance.Push(WidgetName.FirstPurchasePanel);
        }

        public void OnSettingButton()
        {
            WidgetManager.Instance.Push(WidgetName.SettingPanel);
        }
        public void OnRankButton()
        {
            WidgetManager.Instance.Push(WidgetName.RankPanel);
        }
        public void OnDailyBonusButton()
        {
            WidgetManager.Instance.Push(WidgetName.DailyBonusPanel);
        }

        /// <summary>
        /// 檢查是否需要自動開啟每日獎勵面板
        /// </summary>
        public void CheckAutoPushDailyBonus()
        {
            if (DailyBonusControl.CheckRewardNotice())
            {
                OnDailyBonusButton();
            }
        }

        public void CheckFirstPurchaseTutorial()
        {
            // The first-purchase tutorial comes first; the daily bonus panel is auto-opened only
            // when that tutorial is not shown.
            if (InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.FirstPurchase) && FirstPurchaseSingleton.instance.CheckButtonState())
            {
                InGameTutorial.ShowTutorial(InGameTutorial.TutorialTarget.FirstPurchase, false);
            }
            else
                CheckAutoPushDailyBonus();
        }

        public void OnAchievementButton()
        {
            WidgetManager.Instance.Push(WidgetName.AchievementPanel);
        }

        public void OnHighScore()
        {
            WidgetManager.Instance.Push(WidgetName.RankPanel);
        }

        public void DelayShowGarageUI()
        {
            //Check Garage StartGame AD
            if (LoadingWidget.ShowStartGameAd && InGame.single.gameStartAdIntervalLeft <= 0 && InGame.single.ui.additionResultReward.hasGetAdditionReward == false && InGame.single.hasWatchAdSaveme == false)
            {
                // Reached only when the loading screen asked for an ad, the interval counter has
                // run out, and neither the extra-reward ad nor the save-me ad was used; the
                // interval then restarts.
                SDKManager.ShowInterstitialAdByCheckAllAdTypes(false,"",true);
                InGame.single.ResetGameStartAdInterval();
            }
            // Cleared whether or not the ad was shown, so the request applies to one garage entry
            // only.
            LoadingWidget.ShowStartGameAd = false;
            // ShowGarageUI() uses a one-second transition, so the garage starts appearing one
            // second after this call.
            Invoke("ShowGarageUI", 1);
        }
        public void ShowGarageUI()
        {
            ShowGarageUI(1);
        }
        public void ShowGarageUI(float _time)
        {
            bool today_checkin_panel_tutorial = InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.StationReward); // 检查今日签到面板新手教程触发
            bool today_game_start_tutorial = InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.GameStart); // 时间游戏开始新手教程触发
            // In the normal garage, a pending game-start or station-reward tutorial replaces the
            // garage UI. The game-start tutorial wins; otherwise play starts directly. Either way
            // the method returns before garageRoot is toggled.
            if (Garage.single.inNomalGarage && (today_game_start_tutorial || today_checkin_panel_tutorial))
            {
                if (today_game_start_tutorial)
                {
                    InGameTutorial.ShowTutorial(InGameTutorial.TutorialTarget.GameStart, false);
                }
                else
                {
                    Garage.single.OnPlay();
                }
                return;
            }

            // Cleared by any tutorial started below; when false, the menu-button and
            // first-purchase checks are skipped.
            bool showShop = true;

            // Tutorials and the click mask start a quarter second before the transition ends. With
            // _time 1 the delay is 0.75 s, and any _time below 0.25 gives 0.
            float startMaskDelay = Mathf.Max(0, _time - 0.25f); 
            if (!Garage.single.inNomalGarage && today_checkin_panel_tutorial) // 今日开启游戏面板 （非第一次开启）
            {
                Garage.single.CheckAndShowStationRewardTutorial(startMaskDelay);
            }

            if (today_checkin_panel_tutorial == false) // 如果今日签到面板的新手教程已经结束
            {
                // Only the first pending one of the gun, saw and upgrade tutorials runs, and only
                // after the station-reward tutorial is finished.
                if (InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.ChangeGunCustom)) //枪炮教程
                {
                    showShop = false;
                    Garage.single.CheckGunCustomTutorial(startMaskDelay);
                }
                else if (InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.ChangeSawCustom)) // 锯子教程
                {
                    showShop = false;
                    Garage.single.CheckSawCustomTutorial(startMaskDelay);
                }
                else if (InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.ChangeUpgradeCustom)) // 升级教程
                {
                    showShop = false;
                    Garage.single.CheckUpgradeCustomTutorial(startMaskDelay);
                }
            }
      
            garageRoot.ToggleState(true, _time);
            // Skipped when the Cover widget is on top of the widget stack.
            if (showShop && Garage.single.inNomalGarage && !WidgetManager.Instance.CheckTopWidget(WidgetName.Cover))
            {
                // The menu-button tutorial needs both its trigger and a completed achievement.
                // Otherwise input is masked and the first-purchase check runs near the end of the
                // transition.
                if (InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.MenuButton) && MissionSystem.Sington().DetectAchievementComplete() )
                {
                    showShop = false;
                    Garage.single.CheckAndShowMenuButtonTutorial(startMaskDelay);
                }
                else
                {
                    // The mask is set 0.1 s longer than the delay of the call below; for _time 1
                    // that is 0.85 s.
                    InGame.single.clickMask.SetMaskTime(startMaskDelay + 0.1f);
                    DOVirtual.DelayedCall(Mathf.Max(0, _time - 0.25f), () =>
                    {
                        CheckFirstPurchaseTutorial();
                    });
                    
                }

            }
            // Outside the normal garage, the start-garage-only elements are hidden by scaling them
            // to zero. In the normal garage they go back to full scale after the achievement red
            // points are refreshed. Null entries are skipped in both cases.
            if (!Garage.single.inNomalGarage)
            {
                Garage.single.InitUI();

                for (int i = 0; i < onlyInStartGarageUIs.Length; i++)
                {
                    if (onlyInStartGarageUIs[i] != null)
                        onlyInStartGarageUIs[i].localScale = Vector3.zero;
                }

                return;
            }
            else
            {
                GarageUnlockCheck.single.CheckAchievement();
                for (int i = 0; i < onlyInStartGarageUIs.Length; i++)
                {
                    if (onlyInStartGarageUIs[i] != null)
                        onlyInStartGarageUIs[i].localScale = Vector3.one;
                }

            }
        }

        public void HideGarageUI( float _time = 1)
        {
            garageRoot.ToggleState(false, _time);
            garageRoot.setActive = true;
        }
        public void SetSceneName()
        {
            GameDataEditor.GDESceneData data = Main.Sington().GetNowSceneData();
            // Passed by ref, so SetText may assign the field, which starts null.
            I2.Loc.Localize.SetText(ref sceneNameTextLocalize, sceneNameText, data.showName);
        }
    }
}
