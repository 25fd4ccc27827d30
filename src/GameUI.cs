/*
 * Drives the in-game HUD and the pause, game-over and result menus for a run. Start registers the
 * instance as InGame.single.ui, caches InGame.single and wires the buttons, so the other methods
 * expect Start to have run. ResetState puts panels, tweens, input and stunt counters back to their
 * starting state. While a run is active, Update turns the left/right press flags into dir, offers
 * the free boost button and keeps the boost particle in step. A run ends through CheckSaveMe and
 * then ShowGameOverAfterSaveMe or ShowResultPanel, which store score and distance for OnSubmit and
 * chain the daily mission, rating check, reward panel and count-up tweens through callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BRAVONIA.UI;
using DarkTonic.MasterAudio;
using DG.Tweening;
using I2.Loc;
using System;
using UnityEngine.Events;
using milaTor.Widget;

public class GameUI : GameDataInit {
    /// <summary>
    /// Menu names passed to AnalyticsEvent.LogEventCount: the first when the game-over panel shows
    /// its comparison step, the second when the results step is reached.
    /// </summary>
    public const string menuAnalyticsName_resultsComparsion = "results comparsion";
    public const string menuAnalyticsName_results = "results";

    public FadeDisplay fadeImageDisplay;
    public GameObject pause;
    public GameObject resultPanel;//resultPanel
    public GameObject gameOver;
    public AdditionResultReward additionResultReward;
    public ScaleHideAndShow gameRun;
    public ItemInfoPanel itemInfoPanel;
    public Button skipButton; 
    [Header("Game Run Panel")]
    public int dir = 0;
    public Image boostBar;
    public Transform flyBoost;
    public Text carStuntText;//挑戦中のトリック
    public ParticleSystem BoostEffect;
    public CarKillInfoCtrl carkillCtrl;
    public Text coinstxt;//能力変更時制御
    public Text distanceValueFormat;
    public Text distancetxt;
    public Text gameOvertxt;
    public GameObject danger;
    public List<GameObject> gameOverNormalItems = new List<GameObject>();
    public List<GameObject> gameOverResultItems = new List<GameObject>();
    public Button exitGameButton;
    public Button pauseButton;
    [SerializeField]
    [ReadOnly]
    public bool hasUseFreeNos = false;
    /// <summary>
    /// Records whether showing the free boost button also started its tutorial, so that hiding the
    /// button can finish that tutorial exactly once.
    /// </summary>
    bool inFreeNosTutorial = false;
    public Button nosButton;
    public Button fireButton;
    public Image fileReloadProcess;
    public Text bossDistanceText;
    public PropertyDisplayer nextStationDistanceProperty;
    public Text nextStationDistanceText;
    public Text coinMultiText;
    public Transform bossAngry;
    public List<GameObject> balanceButtons = new List<GameObject>{};
    [Header("Game Over Panel")]
    public InGameWatchAdControl inGameWatchAdControl;
    public Button submitButton;//提交到游戏分数排行榜，触发显示Game Center排行榜头像.玩家在其他设备上登录时不会同步.
    public Button highScoreButton;//查看分数排行榜，由玩家手动触发。
    public GameObject submitButtonNewImage;
    public Button achievementButton;//成就系统
    public GameObject achievementButtonNewImage;
    public CoinExplode coinExplode;
    public FlyingAni coinFlyAni;
    public Text coinsText;
    public Text scoreText;
    public Text distanceText;
    public Text tipText;
    /// <summary>
    /// Sound names chosen by flip count through GetTargetRotationEffect; counts past the end of the
    /// list reuse the last entry.
    /// </summary>
    public List<string> rotationEffects = new List<string>{"shutter"};

    public Button garageButton_Over;
    public Button restartButton_Over;
    public Button garageButton_Over_withoutAd;

    [Header("Pause Panel")]
    public Button continue_Pause;
    public Button restartButton_Pause;
    public Button garage_Pause;
    public Button dailyMission_Pause;
    public Button exitGame_Pause;

    [Header("Result Panel")]
    public Button garage_Result;
    public Button submitButton_result;
    public Button highScoreButton_result;
    public GameObject submitButtonNewImage_result;
    public Text coinsText_result;
    public Text scoreText_result;
    public Text distanceText_result;

    /// <summary>
    /// Press flags written by the pointer handlers at the bottom of the class and read by Update to
    /// decide dir.
    /// </summary>
    bool left = false;
    bool right = false;
    [SerializeField]
    [ReadOnly]
    int frontFlip = 0;
    [SerializeField]
    [ReadOnly]
    int backFilp = 0;
    [SerializeField]
    [ReadOnly]
    int hangTime = 0;//飞行时间

    /// <summary>
    /// Cached from InGame.single in Start; most methods read it, so calling them before Start has
    /// run would hit a null reference.
    /// </summary>
    [Header("others")]
    InGame inGame;

    /// <summary>
    /// Localization term keys; the plain ones are used for a count of 1, and the (xx) ones take the
    /// count as a parameter.
    /// </summary>
    private string carStillTermFrontflip = "Frontflip";
    private string carStillTermFrontflipXX = "Frontflip(xx)";
    private string carStillTermBackfilp = "Backfilp";
    private string carStillTermBackfilpXX = "Backfilp(xx)";
    private string carStillTermHangTime = "HangTime";
    private string carStillTermHangTimeXX = "HangTime(xx)";

    public override void GetExData()
    {
        base.GetExData();
    }

    public override void SetExData(List<EasyPrefabsStringData> list)
    {
        base.SetExData(list);
    }

    public override void ResetState()
    {
        base.ResetState();
        // All three menu panels are hidden directly, without tweens, so a new run starts with no
        // menu on screen and InMenu false except in the GameOver state.
        pause.SetActive(false);
        gameOver.SetActive(false);
        resultPanel.SetActive(false);
        
        inGameWatchAdControl.gameObject.SetActive(true);
        inGameWatchAdControl.watchAdButtonState.enabled = true;
        inGameWatchAdControl.watchAdButtonState.CheckAdState(true);
        // Each of these buttons is shown only when its tutorial trigger check returns false.
        ToggleFreeNosButton(!InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.FreeNos));
        
        UnlockTypePanel.ToggleOjectActive(balanceButtons, !InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.Blance));//预防第一局玩的时候，教学窗口还没有出来，按钮就消失了。
        UnlockTypePanel.ToggleOjectActive(fireButton, !InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.Gun));//预防第一局玩的时候，教学窗口还没有出来，按钮就消失了。

        // Kills the count-up sequences by the ids given in _ShowGameOverAfterRateme and
        // ShowResultPanelAfterDailyMission, so a count-up still running cannot write into the
        // texts or open the submit button after the reset.
        DOTween.Kill("GameOver_Sequence");
        DOTween.Kill("Result_Sequence");

        MasterAudio.StopAllOfSound("NumberChange");
        itemInfoPanel.ClearList();
        carStuntText.color = Color.clear;

        hasUseFreeNos = false;
        inFreeNosTutorial = false;

        // Order matters here: input and stunt counters are cleared, the boost bar tweens to empty
        // over 0.5 s, and HideUI with zero time and delay hides the run panel at once.
        ClearInput();
        ClearTextInfo();
        SetBar(0f, 0.5f);
        HideUI(0f,0f);
    }

    /*
     * 判断结算窗口是否开启
     */
    public bool InMenu
    {
        // True in the GameOver state, or while the pause, result or game-over panel is active.
        get { return inGame.gamestate == InGame.GameState.GameOver || pause.activeSelf || resultPanel.activeSelf || gameOver.activeSelf; }
    }

    public void FreshNextStationProperty(float distance,float totalDistance)
    {
        // A zero total is replaced by 800 so the property never gets a zero full value. For
        // example, distance 200 with total 0 fills 800 - 200 = 600, and the text shows 200.
        if(totalDistance == 0)
        {
            totalDistance = 800;
        }
        SetDistanceTxt(nextStationDistanceText, (int)distance);
        nextStationDistanceProperty.fullValue = totalDistance;
        nextStationDistanceProperty.Fill(totalDistance-distance);
    }

    public string GetTargetRotationEffect(int index)
    {
        if (rotationEffects.Count == 0)
        {
            return "";
        }
        // The 1-based count is turned into a clamped index. With the default one-entry list,
        // counts 0, 1 and 3 all map to index 0; with three entries, a count of 5 maps to index 2.
        index = Mathf.Clamp(index -1, 0, rotationEffects.Count - 1);
        return rotationEffects[index];
    }

    void Awake()
    {
        // Runs before Start, so the skip button is hidden before any listener is added.
        ShowSkipButton(false);
    }

    void Start()
    {
        // Registers this instance on InGame.single before caching it, so code reaching the UI
        // through InGame.single.ui finds it from this point on.
        InGame.single.ui = this;
        inGame = InGame.single;
        
        AddListener(exitGameButton, inGame.ShowExitGameResultMenu);
        AddListener(skipButton, inGame.Skip);
        AddListener(fireButton, inGame.Shot);
        AddListener(pauseButton, inGame.ShowPause);

        AddListener(continue_Pause, inGame.HidePause);

        AddListener(restartButton_Over, inGame.OnGarage);
        AddListener(garageButton_Over, inGame.OnGarage);
        AddListener(garageButton_Over_withoutAd, inGame.OnGarageWithoutAd);
        AddListener(nosButton, OnUseFreeNos);

        AddListener(submitButton, OnSubmit);
        AddListener(highScoreButton, OnHighScore);
        AddListener(submitButton_result, OnSubmit);
        AddListener(highScoreButton_result, OnHighScore);
        
        AddListener(garage_Result, inGame.OnGarage);
        AddListener(achievementButton, OnAchievementButton);
        
        AddListener(dailyMission_Pause, OnPauseDailyMission);
        AddListener(exitGame_Pause, inGame.ShowExitGameResultMenu);
        AddListener(garage_Pause, inGame.OnGarage);
        AddListener(restartButton_Pause, inGame.OnGarage);
    }

    void AddListener(Button button, UnityAction call, bool logError = true)
    {
        if (button != null)
        {
            button.onClick.AddListener(call);
        }
        else
        {
            if (logError)
            {
                Debug.LogError("null button item " + Time.realtimeSinceStartup);
            }
        }
    }

    public void SetCoinMulti(int _multi = 1)
    {
        // A multiplier of 1 or less clears the label, and 3 shows "X3".
        if (_multi <= 1)
        {
            coinMultiText.text = "";
            return;
        }
        coinMultiText.text = "X" + _multi;
    }

    public void OnSubmit()
    {
        // OnHighScore pushes the rank panel first, so GetWidget can then return it. The score and
        // distance fields written by ShowGameOverAfterSaveMe or ShowResultPanel are passed to it
        // before the submit button is greyed out.
        OnHighScore();
        Top10PanelW widget = WidgetManager.Instance.GetWidget(WidgetName.RankPanel) as Top10PanelW;
        widget.score = score;
        widget.distance = distance;
        ShowSubmitButton(false);
    }

    public void OnHighScore()
    {
        // Clears the new marker on both the game-over and the result copy of the submit button,
        // whichever panel is showing.
        submitButtonNewImage.SetActive(false);
        submitButtonNewImage_result.SetActive(false);
        //刷入最高分数
        WidgetManager.Instance.Push(WidgetName.RankPanel, true, true, false, false, true);
    }

    public void OnAchievementButton()
    {
        UnlockTypePanel.ToggleOjectActive(achievementButtonNewImage, false);
        WidgetManager.Instance.Push(WidgetName.AchievementPanel, true, true, false, false, true);
    }

    public void OnPauseDailyMission()
    {
        WidgetManager.Instance.Push(WidgetName.DailyMissionPanel, true, true, false, false, true);
        // The panel is pushed before it is fetched, and showMissionComplete is cleared afterwards
        // on the panel component.
        DailyMissionPanel panel = ((DailyMissionW)WidgetManager.Instance.GetWidget(WidgetName.DailyMissionPanel)).GetComponent<DailyMissionPanel>();
        panel.showMissionComplete = false;
    }

    public void ShowSkipButton(bool _show = true)
    {
        // The button is toggled only when its state differs from the requested one.
        if(skipButton.gameObject.activeSelf != _show)
        {
            skipButton.gameObject.SetActive(_show);
        }
    }

    public void ShowSubmitButton(bool _show)
    {
        // gameOver.activeSelf decides which panel's buttons change. With _show true the submit
        // button turns white, is enabled and hides the high score button; with _show false it
        // turns black, is disabled and shows the high score button instead.
        Color whiteOrBlack = _show ? Color.white : Color.black;
        // 游戏体验优化，点击提交排行榜后，变色排行榜按钮。
        // 因为之前是直接关掉提交按钮，如果玩家刚好要提交，而体验优化的代码直接把Ta 点击不到了。
        if (gameOver.activeSelf)
        {
            submitButton.GetComponent<Image>().color = whiteOrBlack;
            submitButton.enabled = _show;
            submitButtonNewImage.SetActive(false);

            if (highScoreButton != null)
            {
                highScoreButton.gameObject.SetActive(!_show);
            }
        }
        else
        {
            submitButton_result.GetComponent<Image>().color = whiteOrBlack;
            submitButton_result.enabled = _show;
            submitButtonNewImage_result.SetActive(false);

            if (highScoreButton_result != null)
            {
                highScoreButton_result.gameObject.SetActive(!_show);
            }
        }
    }

    public void ShowNewHighScoreSubmitButton(bool _show)
    {
        // When the score is in the top ten, the submit button is opened and its new marker
        // animates in; otherwise the button is only greyed out.
        ShowSubmitButton(_show);
        if (_show)
        {
            ShowNewHighScore();
        }
    }

    public void ShowNewHighScore()
    {
        // Like ShowSubmitButton, this picks the game-over or result copy by whether the game-over
        // panel is active.
        if (gameOver.activeSelf)
        {
            submitButton.enabled = true;
            ShowNewFlagAnimation(submitButtonNewImage);
        }
        else
        {
            submitButton_result.enabled = true;
            ShowNewFlagAnimation(submitButtonNewImage_result);
        }
    }

    public void ShowNewAchievement()
    {
        // The achievement check runs first, so DetectAchievementComplete sees its result when
        // deciding whether the marker animates or is hidden.
        GarageUnlockCheck.single.CheckAchievement();
        if (MissionSystem.Sington().DetectAchievementComplete())
        {
            ShowNewFlagAnimation(achievementButtonNewImage);
        }
        else
        {
            UnlockTypePanel.ToggleOjectActive(achievementButtonNewImage, false);
        }
    }

    static void ShowNewFlagAnimation(GameObject targetNewFlag)
    {
        if (targetNewFlag != null)
        {
            // The marker starts at 50 times its size and shrinks to 1 over 0.2 s; SetUpdate(true)
            // lets the tween run independently of Time.timeScale, and the sound and particle play
            // when it finishes.
            targetNewFlag.transform.localScale = Vector3.one * 50;
            targetNewFlag.SetActive(true);
            targetNewFlag.transform.DOScale(Vector3.one, 0.2f).OnComplete(() => { 
                MasterAudio.PlaySound("get_item");
                UIParticlesManage.single.PlayParticle(targetNewFlag.transform.position,UIParticlesManage.single.congratulationParticle,targetNewFlag.transform);
            }
            ).SetUpdate(true);
        }
    }

    /// <summary>
    /// 根据左边距离forwardposition的距离来修改对应的震怒表现
    /// 显示panel
    /// </summary>
    /// <param name="_scale">Danger scale.</param>
    public void ShowDanger(float _scale)
    {
        // While the boss-angry display is on, danger scaling is ignored, because ShowBossAngry has
        // shrunk the danger object to zero.
        if(bossIsAngry)
        {
            return;
        }
        danger.transform.localScale = Vector3.one * _scale;
    }
    bool bossIsAngry = false;
    public void ShowBossAngry(bool _show = true)
    {
        // Existing tweens are killed first so that a show and a hide issued back to back do not
        // fight over the scale.
        bossIsAngry = _show;
        bossAngry.DOKill();
        float showSpeed = 0.4f;
        if (_show)
        {
            // Three yoyo loops go forward, back and forward again, so the icon settles at 0.8
            // scale.
            bossAngry.DOScale(Vector3.one * 0.8f, showSpeed).SetEase(Ease.OutBack).SetLoops(3, LoopType.Yoyo);
            danger.transform.DOKill();
            danger.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.OutBack);
        }
        else
        {
            bossAngry.DOScale(Vector3.zero, 0.1f).SetEase(Ease.OutBack);
        }
    }
    /// <summary>
    /// Shorthands that call ShowBossAngry with true and false.
    /// </summary>
    public void ShowAN()
    {
        ShowBossAngry();
    }
    public void HideAN()
    {
        ShowBossAngry(false);
    }

    public void ShowBossDistanceText(bool _show)
    {
        bossDistanceText.gameObject.SetActive(_show);
    }

    public void SetBossDistanceText(int _diatance)
    {
        SetDistanceTxt(bossDistanceText, _diatance);
    }

    ///更新当前显示的coindis
    public void SetCoinTxt(int coin)
    {
        coinstxt.text = "" + coin;
    }
    //更新当前显示的得分
    public void SetDistanceTxt(int dis)
    {
        SetDistanceTxt(distancetxt, dis);
    }

    public void SetDistanceTxt(Text targetText,int dis)
    {
        // distanceValueFormat's text is used as a composite format string. If it held "{0} m", a
        // distance of 120 would read "120 m"; a label text without a valid format would make
        // string.Format throw.
        targetText.text = string.Format(distanceValueFormat.text,dis);
    }

    public void CheckSaveMe(float _distance,System.Action callback)
    {
        // Price scales with distance; e.g. distance 500 with ratio 0.2 costs 100. The rescue offer
        // appears only when a rewarded ad is ready or the multiplied coins are strictly more than
        // the price; the coins already hold the VIP ratio. Otherwise the callback runs at once so
        // the game still ends.
        int price = (int)(_distance * inGame.savemeDistancePriceRatio);
        // 没有金币也没有广告资源时，不显示金币救赎界面
        if (inGame.CheckSavmeDistance())
        {
            if (SDKManager.Instance().IsRewardAdReady() || inGame.coin * inGame.coinMulti > price)
            {
                WidgetManager.Instance.Push(WidgetName.SaveMePanel, true, true, false, false, true);
                SaveMePanelW widget = (SaveMePanelW)WidgetManager.Instance.GetWidget(WidgetName.SaveMePanel);
                widget.GetComponent<SaveMePanel>().SetWaitSaveMe(price,callback);
                return;
            }
        }
        // Without a rescue offer the callback runs synchronously; a null callback is allowed and
        // simply does nothing.
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// 在金币救赎之后显示结算界面
    /// </summary>
    /// <param name="_isGameOverState">是否是碰死的，Ture:是，False:否</param>
    /// <param name="_coin">获得的金币数</param>
    /// <param name="_score">获得的分数</param>
    /// <param name="_distance">移动的距离</param>
    /// <param name="_showMission">是否显示每日任务状态.</param>
    public void ShowGameOverAfterSaveMe(bool _isGameOverState, int _coin, int _score, float _distance, bool _showMission = false, int _coinMulti = 1)
    {
        // The result texts are zeroed before the daily mission step, so the previous run's numbers
        // are not visible while this run's count-up waits to start.
        coinsText.text = "0";
        scoreText.text = "0";
        distanceText.text = "0";

        score = _score;
        distance = _distance;
        ShowDailyMission(_showMission, () => {
            _ShowGameOver(_isGameOverState, _coin, _score, _distance, _coinMulti);
        });
    }

    static void ShowDailyMission(bool _showMission, System.Action callback)
    {
        // 每日任务屏蔽
        if (!_showMission)
        {
            // With the mission step switched off, the callback runs synchronously in the same
            // call.
            callback();
            return;
        }
        WidgetManager.Instance.Push(WidgetName.DailyMissionPanel, true, true, false, false, true);
        // 每日任务系统
        DailyMissionPanel panel = ((DailyMissionW)WidgetManager.Instance.GetWidget(WidgetName.DailyMissionPanel)).GetComponent<DailyMissionPanel>();
        panel.ShowNextButton(true);
        // The panel pops itself before the callback runs, so the next panel in the chain opens
        // over the game rather than over the mission panel.
        panel.showOver = () =>
        {
            WidgetManager.Instance.Pop(WidgetName.DailyMissionPanel, true);
            callback();
        };
    }

    /// <summary>
    /// 在帅选显示实际结算界面
    /// </summary>
    void _ShowGameOver(bool _isGameOverState, int _coin, int _score, float _distance, int _coinMulti = 1)
    {
        // The rating check is always requested from here, and the game-over panel only appears
        // from its callback.
        CheckCompleteLevelRateme(true, () => { 
            _ShowGameOverAfterRateme(_isGameOverState, _coin, _score, _distance,_coinMulti);
        });
    }

    void CheckCompleteLevelRateme(bool checkFlag, System.Action callback)
    {
        if (!checkFlag)
        {
            callback();
            return;
        }
        // The level key is MissionSystem's indexer value for totalPlayCount, converted to a
        // string.
        RatemeLevelHandler.Instance.CompleteLevel(MissionSystem.Sington()[MissionSystem.Sington().totalPlayCount].ToString(), () =>
        {
            callback();
        });
    }

    void _ShowGameOverAfterRateme(bool _isGameOverState, int _coin, int _score, float _distance,int _coinMulti)
    {
        // The normal items show for a crash ending and the result items show for other endings;
        // the new markers start hidden and are animated in later.
        UnlockTypePanel.ToggleOjectActive(gameOverNormalItems, _isGameOverState);
        UnlockTypePanel.ToggleOjectActive(gameOverResultItems, !_isGameOverState);
        UnlockTypePanel.ToggleOjectActive(achievementButtonNewImage, false);
        UnlockTypePanel.ToggleOjectActive(submitButtonNewImage, false);

        additionResultReward.Init();
        gameOver.SetActive(true);
        // after effect imp, show game over panel
        UITween.ShowTween("GameOverPanel");
        UITween.SetTweenHide("GameOverPanel1");
        UITween.SetTweenHide("GameOverPanel2");

        // Coins are multiplied once here. For example, 50 coins with a multiplier of 2 become 100,
        // and the count-up starts from that value.
        _coin = _coin * _coinMulti;
        _coinMulti = 1;
        additionResultReward.ShowInfo(ResultInfoDetailType.TotalReward, _coin, 1f);
        additionResultReward.ShowInfo(ResultInfoDetailType.Score, _score, 1f);
        additionResultReward.ShowInfo(ResultInfoDetailType.Distance, _distance, 1f);

        // When the reward comparison is available, the first sub-panel becomes the tween target
        // and the comparison display is counted for analytics.
        additionResultReward.DetectShowCondition(true);
        if (additionResultReward.isAvaliableNow)
        {
            AnalyticsEvent.LogEventCount(menuAnalyticsName_resultsComparsion, "display times {0}");
            UITween.SetTweenTarget("GameOverPanel1");
        }

        additionResultReward.Show(true, () =>
        {
            AnalyticsEvent.LogEventCount(menuAnalyticsName_results, "display times {0}");
            if (additionResultReward.hasGetAdditionReward)
            {
                // The extra reward multiplies by additionMulti + 1. For example, 100 coins with
                // additionMulti 1 become 200, and the watch-ad control is hidden.
                _coin = _coin * (additionResultReward.additionMulti + 1);
                inGameWatchAdControl.gameObject.SetActive(false);
            }

            UITween.SetTweenHide("GameOverPanel1");
            UITween.ShowTween("GameOverPanel2");
            DOVirtual.DelayedCall(0.5f, () => {
                ShowNewAchievement();
            });

            // The count-up uses unscaled time and waits 1 s at the start, then counts score,
            // distance and coins for 1 s each. That takes 3 s, or 4 s when there are coins.
            Sequence countUp = DOTween.Sequence();
            countUp.SetUpdate(true);
            countUp.Append(DOVirtual.Float(0, _score, 1, SetScoreText));
            countUp.Append(DOVirtual.Float(0, _distance, 1, SetDistanceText));
            if (_coin > 0)
            {
                countUp.Append(DOVirtual.Float(0, _coin, 1, SetCoinText));
            }
            countUp.PrependInterval(1f);
            countUp.PlayForward();
            countUp.SetId("GameOver_Sequence");
            countUp.OnComplete(() => {
                if (_coinMulti > 1)
                {
                    inGameWatchAdControl.MultiReward(_coinMulti,()=> { 
                        ShowNewHighScoreSubmitButton(TopTenCtrl.DetectIsTopTen(_score));
                    });
                    return;
                }
                ShowNewHighScoreSubmitButton(TopTenCtrl.DetectIsTopTen(_score));
            });
        });
    }

    void SetCoinText(float _value)
    {
        // Called on every tween update, so the sound is triggered repeatedly while counting. The
        // value is truncated to an integer and copied to the result panel text too.
        MasterAudio.PlaySound("NumberChange");
        coinsText.text = ((int)_value).ToString();
        coinsText_result.text = coinsText.text;
    }

    void SetScoreText(float _value)
    {
        MasterAudio.PlaySound("NumberChange");
        scoreText.text = ((int)_value).ToString();
        scoreText_result.text = scoreText.text;
    }

    void SetDistanceText(float _value)
    {
        MasterAudio.PlaySound("NumberChange");
        distanceText.text = ((int)_value).ToString();
        distanceText_result.text = distanceText.text;
    }

    public void HideGameOver()
    {
        UITween.HideTween("GameOverPanel");
        // The panel is deactivated 0.5 s after its hide tween starts, not when the tween
        // completes.
        DOVirtual.DelayedCall(0.5f, () => {
            gameOver.SetActive(false);
        });
    }

    public void ShowPause()
    {
        pause.SetActive(true);
        UITween.ShowTween("Pause");
    }

    public void HidePause()
    {
        UITween.HideTween("Pause");
        // Deactivation is deferred by 0.5 s after the hide tween starts, the same way as in
        // HideGameOver.
        DOVirtual.DelayedCall(0.5f, () => {
            pause.SetActive(false);
        });
    }

    /// <summary>
    /// Last reported score and distance, read by OnSubmit when it fills the rank panel.
    /// </summary>
    int score;
    float distance;
    public void ShowResultPanel(int _coin, int _score, float _distance,bool _showMission,int _coinMulti)
    {
        scoreText_result.text = "0";
        distanceText_result.text = "0";
        coinsText_result.text = "0";
        score = _score;
        distance = _distance;
        ShowDailyMission(_showMission, () =>
        {
            ShowResultPanelAfterDailyMission(_coin, _score, _distance, _coinMulti);
        });
    }

    void ShowResultPanelAfterDailyMission(int _coin, int _score, float _distance, int _coinMulti)
    {
        // Unlike the game-over path, this skips the rating check and the reward panel and goes
        // straight to the count-up.
        submitButtonNewImage_result.SetActive(false);
        
        resultPanel.SetActive(true);
        UITween.ShowTween("ResultPanel");

        Sequence countUp = DOTween.Sequence();
        countUp.SetUpdate(true);
        countUp.Append(DOVirtual.Float(0, _score, 1, SetScoreText));
        countUp.Append(DOVirtual.Float(0, _distance, 1, SetDistanceText));
        if (_coin > 0)
        {
            countUp.Append(DOVirtual.Float(0, _coin, 1, SetCoinText));
        }
        countUp.PrependInterval(1f);
        countUp.PlayForward();
        countUp.SetId("Result_Sequence");
        countUp.OnComplete(() => {
            ShowNewHighScoreSubmitButton(TopTenCtrl.DetectIsTopTen(_score));
        });
    }

    //更新当前显示的速度条
    public void SetBar(float value, float time = 0.5f,bool useAnimate = false)
    {
        // A full or overfull value is set at once, without a tween or the MoverOver callback. A
        // lower value tweens linearly and then calls MoverOver.
        if (value >= 1)
        {
            boostBar.fillAmount = value;
            return;
        }
        boostBar.DOFillAmount(value, time).SetEase(Ease.Linear).OnComplete(MoverOver);
        if (useAnimate)
        {
            // The colour loops forever with yoyo until MoverOver kills the bar's tweens when the
            // fill completes.
            boostBar.DOColor(new Color(0, 0.874f, 1), 0.5f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
        }
    }

    public void FreshBoostEffect()
    {
        // When the IsNullItem check returns true, this returns before inGame.car is read.
        if (InGame.IsNullItem)
        {
            return;
        }
        if (inGame.car.inBoostEffect)
        {
            if (!BoostEffect.isPlaying)
            {
                // The effect is started or stopped only on a state change, so the per-frame call
                // from Update does not restart the particle.
                BoostEffect.Play();
            }
        }
        else
        {
            if (BoostEffect.isPlaying)
            {
                BoostEffect.Stop();
            }
        }
    }

    [ContextMenu("TestPlay")]
    public void TestPlay()
    {
        // Editor context-menu test that uses flyBoost's current position as the start point.
        PlayAddBoostAnim(flyBoost.transform.position, 1);
    }

    public void PlayAddBoostAnim(Vector3 _startPosition, float _flyTime = 1f)
    {
        flyBoost.transform.position = _startPosition;
        // flyBoost is moved to the start position first; the fly animation then runs from there
        // along the boost path.
        FlyingMoneyManage.GetSigleton().PlayAnim(flyBoost.gameObject, FlyPathType.BoostUse, _flyTime);
    }

    public void MoverOver()
    {
        // Killing all of the bar's tweens also stops the looping colour tween started with
        // useAnimate, and the colour goes back to white.
        boostBar.DOKill();
        boostBar.color = Color.white;
    }

    public void AddKillInfo(string info)
    {
        // A kill message is added only while the game is running, neither static camera state is
        // active, and the run panel is targeted to show and not mid-toggle.
        if (inGame.gamestate != InGame.GameState.GameOver
            && inGame.gameCamera.cameraState != GameCamera.CameraState.GarageStatic
            && inGame.gameCamera.cameraState != GameCamera.CameraState.CarStatic
            && gameRun.targetState
            && !gameRun.toggle.inActioning)
        {
            carkillCtrl.AddKillInfo(info);
        }
    }

    public void AddFrontFlip()
    {
        // The counter grows before the lookup, so the first flip plays the first entry of
        // rotationEffects.
        frontFlip++;
        ShowText(GetTargetRotationEffect(frontFlip));
    }
    public void AddBackFlip()
    {
        backFilp++;
        ShowText(GetTargetRotationEffect(backFilp));
    }
    public void AddHangTime()
    {
        hangTime++;
        // Hang time passes an empty sound name and still refreshes the stunt label.
        ShowText("");
    }

    public void ClearTextInfo()
    {
        hangTime = 0;
        frontFlip = 0;
        backFilp = 0;
    }

    public void OnUseFreeNos()
    {
        // The free boost fires only while the car is shown and not already boosting; otherwise the
        // press is ignored and the button stays.
        if (inGame.car.InShow() && !inGame.car.inBoostEffect)
        {
            hasUseFreeNos = true;
            ToggleFreeNosButton(false);
            // The boost level is 2 when either tutorial trigger check returns true, and 1
            // otherwise.
            bool useBigBoost = InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.Blance) || InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.FlipStunt);
            inGame.FreeBigBoost(useBigBoost ? 2 : 1);
        }
    }

    public void CheckShowFreeNosButton()
    {
        // Called every frame while running. The activeSelf check keeps ToggleFreeNosButton, and
        // its tutorial check, from repeating once the button is visible.
        if ((!hasUseFreeNos) && (!nosButton.gameObject.activeSelf) && Pet3.emergencyBoostPet == null && Pet3.CheckEmergencyBoost())
        {
            ToggleFreeNosButton(true);
        }
    }

    public void ToggleFreeNosButton(bool show)
    {
        // Showing the button may start its tutorial; hiding it finishes the tutorial only if that
        // show started it.
        UnlockTypePanel.ToggleOjectActive(nosButton, show);
        if (show)
        {
            inFreeNosTutorial = InGameTutorial.CheckAndShowTutorialTrigger(InGameTutorial.TutorialTarget.FreeNos, false);
        }
        else
        {
            if (inFreeNosTutorial)
            {
                InGameTutorial.FinishTutorial(InGameTutorial.TutorialTarget.FreeNos);
                inFreeNosTutorial = false;
            }
        }
    }

    void ShowText(string soundEffect)
    {
        SoundSetting.PlaySound(soundEffect);
        carStuntText.DOKill();
        // Cancelling the pending fade and any colour tween keeps an earlier ShowOver from clearing
        // the new label early; the label then fades 0.8 s after the latest stunt.
        CancelInvoke("ShowOver");
        carStuntText.color = Color.white;
        string showText = "";
        // Parts are joined with "+". For example, frontFlip 2 and backFilp 1 give the translated
        // xx term for 2, then "+", then the single back-flip term.
        if (frontFlip > 0)
        {
            if (frontFlip == 1)
            {
                showText = showText + LocalizationManager.GetTermTranslation(carStillTermFrontflip);
            }
            else
            {
                showText = showText + InfoParamsLocalize.GetParamsInfoTranslation(LocalizationManager.GetTermTranslation(carStillTermFrontflipXX), new string[] { frontFlip.ToString() });
            }
        }
        if (backFilp > 0)
        {
            if (showText != "")
            {
                showText = showText + "+";
            }
            if (backFilp == 1)
            {
                showText = showText + LocalizationManager.GetTermTranslation(carStillTermBackfilp);
            }
            else
            {
                showText = showText + InfoParamsLocalize.GetParamsInfoTranslation(LocalizationManager.GetTermTranslation(carStillTermBackfilpXX), new string[] { backFilp.ToString() });
            }
        }
        if (hangTime > 0)
        {
            if (showText != "")
            {
                showText = showText + "+";
            }
            if (hangTime == 1)
            {
                showText = showText + LocalizationManager.GetTermTranslation(carStillTermHangTime);
            }
            else
            {
                showText = showText + InfoParamsLocalize.GetParamsInfoTranslation(LocalizationManager.GetTermTranslation(carStillTermHangTimeXX), new string[] { hangTime.ToString() });
            }
        }
        carStuntText.text = showText;
        Invoke("ShowOver", 0.8f);
    }

    [ContextMenu("PushTest")]
    public void PushTest()
    {
        WidgetManager.Instance.Push(WidgetName.SpinPrizeWheelPanel, true, true, false, false, true);
    }

    /// <summary>
    /// 转盘转动界面.
    /// 游戏开始倒计时前执行
    /// </summary>
    public void ShowLotteryPanel(System.Action _Over)
    {
        // TimeManager.scale is zeroed before the check. _Over is invoked here only on the path
        // with no lottery coins.
        TimeManager.scale = 0;
        if (Main.Sington().GetUserData().lotteryCoin > 0)
        {
            WidgetManager.Instance.Push(WidgetName.SpinPrizeWheelPanel, true, true, false, false, true);
        }
        else
        {
            if (_Over != null)
            {
                _Over();
            }
        }
    }

    public void ShowChangeCar(float _time = 1f)
    {
        GaragePort.single.ShowGarageUI(_time);
    }

    public void HideChangeCar(float _time = 1f)
    {
        GaragePort.single.HideGarageUI(_time);
    }

    public void HideUI(float _time = 1f, float delay = 0f)
    {
        carkillCtrl.ClearInfo();
        gameRun.ToggleState(false, _time, delay);
    }
    public void ShowUI(float _time = 1f)
    {
        // The pause button is shown only when the StationReward tutorial trigger check returns
        // false.
        UnlockTypePanel.ToggleOjectActive(pauseButton, !InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.StationReward));
        if (inGame.tutorialFlipAdditionBigBoost && !InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.UpgradeRotation) && InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.FlipStunt))
        {
            inGame.car.boostBar = 1;
            inGame.FreshBoostBar();
        }
        carkillCtrl.ClearInfo();
        gameRun.ToggleState(true, _time, 0.0f);
        gameRun.setActive = true;
        // The fire button and its tutorial check come 0.5 s after the show tween's duration.
        DOVirtual.DelayedCall(_time + 0.5f, () => {
            UnlockTypePanel.ToggleOjectActive(InGame.single.ui.fireButton, true);
            InGameTutorial.CheckAndShowTutorialTrigger(InGameTutorial.TutorialTarget.Gun, false);
        });
    }

    void ShowOver()
    {
        // Fades the stunt label to clear over 0.3 s; the Invoke in ShowText schedules it by name.
        carStuntText.DOColor(Color.clear, 0.3f);
    }

    void Update()
    {

        // If both sides are held, none of the branches match and dir keeps its last value, which
        // is the side pressed most recently. Releasing one side then hands dir to the side still
        // held.
        if (left && !right)
        {
            dir = -1;
        }
        if (!left && right)
        {
            dir = 1;
        }
        if (!left && !right)
        {
            dir = 0;
        }
        //检查免费能量按钮
        if (inGame.gamestate == InGame.GameState.Run)
        {
            // The free boost button is only considered during the Run state.
            CheckShowFreeNosButton();
        }
        FreshBoostEffect();
    }

    public void ClearInput()
    {
        // Clears both press flags too, so Update does not restore a direction from a stale press.
        left = false;
        right = false;
        dir = 0;
    }

    public void OnLeftDown()
    {
        left = true;
        // dir changes at once rather than waiting for the next Update.
        dir = -1;
    }

    public void OnRightDown()
    {
        right = true;
        dir = 1;
    }

    public void OnLeftUp()
    {
        // Release handlers only clear their flag; Update recomputes dir on the next frame.
        left = false;
    }

    public void OnRightUp()
    {
        right = false;
    }
}
