/*
 * Runs one play session of the driving game as a scene-wide singleton. It builds the car in the
 * garage, switches the run between garage, running and game-over states, and each frame turns the
 * car's physics into flips, boosts, coins, distance and score. InitLevel puts the run in InGarage,
 * CarExitPark moves it to Run, CarInPark and ForceCar park the car at the next station, and
 * Gameover leads through a delayed save-me check and a lottery to the result menu, while SaveMe
 * resumes the run. Update drives the per-frame work, and CarInfoDeal inside it handles flips, big
 * boosts, landing rewards, the worm catching the car, and distance. Coins, distance, flip counters
 * and the kill chain are shared fields that the reward methods and the end-of-run scoring all read
 * and write, and showWormAniamtionState steps the worm intro sequence.
 */
using DarkTonic.MasterAudio;
using DG;
using DG.Tweening;
using Firebase;
using BRAVONIA.UI;
using PathologicalGames;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reached from other code through the static single field, which Awake sets; the static
/// Check*Exsit helpers and IsNullItem all test it before use.
/// </summary>
public class InGame:GameDataInit
{
    /// <summary>
    /// Assigned in Awake, so if several instances wake, the last one is kept.
    /// </summary>
    public static InGame single;
    public Transform carStartPoint;
    /// <summary>
    /// Captured once in Awake from carStartPoint and never moved afterwards, so it stays the zero
    /// point of the scaled distance even after CarInPark moves carStartPoint to a later park stage.
    /// </summary>
    [ReadOnly]
    public Vector3 carStartPositionValue;
    public MissionSystem missionSystem;
    public BgCtrl sceneCtrl;
    public GameCamera gameCamera;
    public Worm worm;
    public GameUI ui;
    public ClickMask clickMask;
    /// <summary>
    /// Set by CreateCar or SetTargetCar and cleared by DestroyCar; while it is null, Update returns
    /// at once through IsNullItem.
    /// </summary>
    [ReadOnly]
    public Car car;
    /// <summary>
    /// Spawned by CreatPet and destroyed in ResetState.
    /// </summary>
    [ReadOnly]
    public GameObject _pet;
    public int vehicleTargetDegreeMaxOffset;
    /// <summary>
    /// Reset to 0 in ResetState and set from the garage level of the previous station when the car
    /// leaves a park.
    /// </summary>
    public int vehicleTargetDegree;
    /// <summary>
    /// When true, ForceCar replaces the parked car with a fresh one from GaragePort and carries
    /// over only its boostBar.
    /// </summary>
    public bool destoryCarWhenForceCar;
    /// <summary>
    /// PlayMusic clamps the station index into this list, so station indexes past the end reuse the
    /// last track; the list needs at least one entry.
    /// </summary>
    public List<string> musicList = new List<string>();
    public GameState gamestate;
    /// <summary>
    /// When true and the car is already in a boost effect, landed flips pay boostingFlipRatio coins
    /// per flip instead of filling the boost bar.
    /// </summary>
    public bool ingoreFlipBoostAddWhileBoostEffect = true;
    /// <summary>
    /// CarInfoDeal counts a back flip once carAngle passes +270 and a front flip once it drops
    /// below -270, then resets the car's angle so the next rotation is measured from zero.
    /// </summary>
    public float flipOffsetAngle = 270f;
    /// <summary>
    /// Flips and hang time add up while the car is airborne and are paid out and zeroed on the
    /// landing frame in CarInfoDeal; CarExplo also zeroes the flip counts, so a crash in the air
    /// pays nothing.
    /// </summary>
    public int nowFrontFlip;
    public int nowBackFilp;
    public float nowHangTime;
    /// <summary>
    /// On landing, hang time is truncated to whole seconds and multiplied by this to give the
    /// small-boost amount, so 2.7 s with a ratio of 1 gives CarSmallBoost(2).
    /// </summary>
    public float hangTimeSmallBoostRatio = 1f;
    /// <summary>
    /// A value of zero or less turns the distance limit off in CheckSavmeDistance.
    /// </summary>
    public float minSavemeDistance = -1;
    public bool recordPreSavemeDistance = true;
    /// <summary>
    /// Stores the distance at the last SaveMe when recordPreSavemeDistance is set, so the next
    /// save-me needs minSavemeDistance more progress.
    /// </summary>
    [ReadOnly]
    public float preSavemeDistance;
    public float savemeDistancePriceRatio = 0.28f;
    /// <summary>
    /// Coins from this run, already multiplied by the VIP ratio in GainCoin; coinMulti is applied
    /// on top only when coins are sent to Main and shown in the end menus.
    /// </summary>
    [ReadOnly]
    public int coin;
    /// <summary>
    /// Scaled distance recomputed every frame from the car's x by FreshDistance, so it falls if the
    /// car moves backward.
    /// </summary>
    [ReadOnly]
    public float distance;
    /// <summary>
    /// Scaled distance that has already been paid out as coins by UpdateCoinPreDistance; it only
    /// moves forward in steps of 1 / distanceRatio.
    /// </summary>
    [ReadOnly]
    public float coinPreDistance;
    public bool updateDistanceCoinRealTime = true;
    public float distanceScale = 1f;
    /// <summary>
    /// Flat coin bonus that KillOneZombie adds to every kill.
    /// </summary>
    public int killAddcoin;
    /// <summary>
    /// Loaded from the user data's nextMultiCoin in InitLevel, which is then reset to 1, so a
    /// purchased multiplier lasts for one run.
    /// </summary>
    public int coinMulti = 1;
    /// <summary>
    /// One set of reward weights; coinAdditionReward prices kills, flips and the distance coin
    /// rate, while scoreAdditionReward weights the final score in CaculateGameDataInfo.
    /// </summary>
    [Serializable]
    public class AdditionReward
    {
        /// <summary>
        /// Added per kill in KillOneZombie for coins and multiplied by the mission kill count for
        /// the score.
        /// </summary>
        public int normalkillRatio;
        public int boostingFlipRatio;
        /// <summary>
        /// Used as a rate: in UpdateCoinPreDistance one coin is paid per 1 / distanceRatio scaled
        /// units, so 0.5 pays a coin every 2 units; it must not be zero.
        /// </summary>
        public float distanceRatio = 1;

        public int shotKillRatio = 20;
        public int inAirShotKillRatio = 45;
        public int headShotKillRatio = 50;
        public int doubleKillRatio = 60;
        public int tripKillRatio = 70;
        public int decapotationKillRatio = 80;

        public int singleFlipRatio = 1;
        public int doubleFlipRatio = 100;
        public int tripFlipRatio = 100;
    }
    /// <summary>
    /// InitLevel and CarInPark set InGarage, CarExitPark and SaveMe set Run, and Gameover sets
    /// GameOver; most per-frame logic in Update runs only in Run.
    /// </summary>
    public enum GameState
    {
        Animat = 0,
        Run = 1,
        GameOver = 2,
        InGarage = 3,
    }
    public AdditionReward coinAdditionReward;
    public AdditionReward scoreAdditionReward;
    public bool addSpecialKillCarBoost=true;
    /// <summary>
    /// Snapshot of the camera's worm position taken in GetExData and written back in SetExData,
    /// undoing the change StarAnimateStep2 makes during a run.
    /// </summary>
    Transform wormCameraPosition;
    /// <summary>
    /// Registers the per-run fields with the base class's RegisterValue, then resolves scene
    /// references; CheckRequireObject must come before the camera's worm position is read, because
    /// gameCamera may still be null until it is found.
    /// </summary>
    public override void GetExData()
    {
        base.GetExData();
        RegisterValue(score, "score");
        RegisterValue(hasWatchAdSaveme, "hasWatchAdSaveme");
        RegisterValue(nowFrontFlip, "nowFrontFlip");
        RegisterValue(nowBackFilp, "nowBackFilp");
        RegisterValue(nowHangTime, "nowHangTime");
        RegisterValue(showWormAniamtionState, "showWormAniamtionState");
        CheckRequireObject();
        wormCameraPosition = gameCamera.wormCameraPosition;
        ResetGameStartAdInterval();
    }
    /// <summary>
    /// Restores the camera's worm position saved by GetExData after the base class has applied the
    /// saved values.
    /// </summary>
    public override void SetExData(List<EasyPrefabsStringData> list)
    {
        base.SetExData(list);
        gameCamera.wormCameraPosition = wormCameraPosition;
    }
    /// <summary>
    /// Clears everything tied to the previous run: the pet, tutorial flags, counters and text, and
    /// places the worm startPositionDistanceOffset units behind the fixed start x.
    /// </summary>
    public override void ResetState()
    {
        base.ResetState();
        // The old run is thrown away with its pending calls (the game-over menu, a car reset, a boost's end).
        CancelInvoke();
        if (_pet != null)
        {
            Destroy(_pet.gameObject);
        }
        tutorialFlipClickCount = 0;
        waitForTutorialLandGround = false;
        waitForNextFlipTutorialFinish = false;
        checkBalanceAndFlipStunTutorial = true;
        worm.InitData();
        worm.SetMoveFar();
        worm.transform.SetPX(carStartPositionValue.x - worm.startPositionDistanceOffset);
        vehicleTargetDegree = 0;
        // Zeroing both station markers makes the next-station readout in Update start from the
        // beginning again.
        sceneCtrl.nextstation.targetScalePosition = 0f;
        sceneCtrl.nextstation.preScalePosition = 0f;
        preSavemeDistance = 0f;
        coin = 0;
        ui.SetCoinTxt(coin);
        distance = 0;
        ui.SetDistanceTxt((int)distance);
        coinPreDistance = 0;
        useTime = 0;
        nowkill = 0;
    }
    /// <summary>
    /// Restarts the countdown from gameStartAdInterval, 180 seconds by default.
    /// </summary>
    public void ResetGameStartAdInterval()
    {
        gameStartAdIntervalLeft = gameStartAdInterval;
    }
    /// <summary>
    /// True when there is no instance or no car, which Update uses to skip a frame between
    /// DestroyCar and CreateCar.
    /// </summary>
    public static bool IsNullItem
    {
        get
        {
            return single == null || single.car == null;
        }
    }
    /// <summary>
    /// With minSavemeDistance 100 and a previous save-me at 250, distance 320 gives 70 and returns
    /// false, while 351 returns true; if recordPreSavemeDistance is off, preSavemeDistance stays 0
    /// and total distance is compared.
    /// </summary>
    public bool CheckSavmeDistance()
    {
        if (minSavemeDistance <= 0 || distance - preSavemeDistance > minSavemeDistance)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Run time in scaled seconds, added only while the state is Run; it is stored in missions as
    /// minutes (useTime / 60) and as raw seconds for firstStationTime.
    /// </summary>
    [SerializeField,ReadOnly]
    private float useTime;
    public float currentUseTime
    {
        get { return useTime; }
    }
    /// <summary>
    /// Position in the current kill chain, from 0 to 3, kept by KillOneZombie and cleared by
    /// KillTimeLimit or after a triple.
    /// </summary>
    private int nowkill;
    /// <summary>
    /// Product of the run's coin multiplier and the current VIP coin ratio.
    /// </summary>
    public int totalCoinMulti
    {
        get
        {
            return coinMulti * VipSystem.Sington().NowCoinMultiRatio();
        }
    }
    /// <summary>
    /// Number of forced tutorial flips in the current jump; two or more make the landing grant a
    /// boost of 1000, and any forced flip adds tutorialFlipSmallBoostCount to the landing small
    /// boost.
    /// </summary>
    [SerializeField,ReadOnly]
    int tutorialFlipClickCount;
    public bool tutorialFlipAdditionBigBoost;
    /// <summary>
    /// Set when a balance or flip tutorial is shown and cleared on the next landing; while it is
    /// set, further forced flips need more height in Update.
    /// </summary>
    [SerializeField,ReadOnly]
    bool waitForTutorialLandGround;
    /// <summary>
    /// Set when the tutorial expects a flip in the other direction; Update then shows the
    /// FlipStuntRight step and ends the tutorial checks.
    /// </summary>
    [SerializeField,ReadOnly]
    bool waitForNextFlipTutorialFinish;
    /// <summary>
    /// Seconds left in the current forced flip; while above zero, Update starts no new forced flip,
    /// and CheckFlipTutorialTimeLeft clears the car's flip override when it runs out.
    /// </summary>
    [SerializeField,ReadOnly]
    float forceStuntFlipTimeLeft;
    /// <summary>
    /// Recomputed from distance, kills, special kills and flips each time CaculateGameDataInfo
    /// runs.
    /// </summary>
    [SerializeField,ReadOnly]
    public int score;
    [SerializeField,ReadOnly]
    public bool hasWatchAdSaveme;
    /// <summary>
    /// When true, the ad countdown stops outside the Run state and while TimeManager reports frozen
    /// time.
    /// </summary>
    public bool adIntervalOnlyCountRunTime;
    /// <summary>
    /// Counts down in unscaled seconds and stops once it goes below zero, so it ends slightly
    /// negative; ResetGameStartAdInterval restarts it.
    /// </summary>
    public float gameStartAdIntervalLeft;
    public float tempPreUnderGroundTime;
    /// <summary>
    /// Uses unscaled delta time, so a pause that sets TimeManager.scale to 0 keeps the countdown
    /// going unless adIntervalOnlyCountRunTime is set.
    /// </summary>
    public void CountAdIntervalTime()
    {
        if (adIntervalOnlyCountRunTime)
        {
            if (gamestate != GameState.Run || TimeManager.IsTimeFreeze)
            {
                return;
            }
        }
        if (gameStartAdIntervalLeft >= 0)
        {
            gameStartAdIntervalLeft -= Time.unscaledDeltaTime;
        }
    }
    /// <summary>
    /// Registers the singleton and records the fixed start x; if no start point is assigned, the
    /// scene must contain the named object or the transform lookup throws.
    /// </summary>
    private void Awake()
    {
        single = this;
        if (carStartPoint == null)
        {
            carStartPoint = GameObject.Find("CarCreatPosition").transform;
        }
        carStartPositionValue = carStartPoint.position;
    }
    /// <summary>
    /// Fills each reference only when it is null; the scene controller's own check runs only in
    /// play mode because this method can also be called from the editor context menu.
    /// </summary>
    [ContextMenu("CheckRequireObject")]
    void CheckRequireObject()
    {
        CheckAndFindObjectOfType(ref gameCamera);
        CheckAndFindObjectOfType(ref ui);
        CheckAndFindObjectOfType(ref sceneCtrl);
        if (Application.isPlaying)
        {
            sceneCtrl.CheckRequireObject();
        }
        CheckAndFindObjectOfType(ref worm);
    }

    void Start()
    {
    }
    /// <summary>
    /// Runs only while showWormAniamtionState is 2; it spawns the chosen pet at the car plus
    /// parkStageWidth, clears the free-pet mark when it matches, empties the chosen pet, and starts
    /// the boss animation, which sets the state to 1, so it runs at most once per state 2.
    /// </summary>
    void CreatPet()
    {
        if (showWormAniamtionState == 2)
        {
            if (!string.IsNullOrEmpty(Main.Sington().pet))
            {
                _pet = (GameObject)Instantiate(Resources.Load("Pet/" + Main.Sington().pet),car.transform.position+parkStageWidth, Quaternion.Euler(0,0,0));
                _pet.name = Main.Sington().pet;
                if (!string.IsNullOrEmpty(Main.Sington().GetUserData().nextFreePet) &&
                    Main.Sington().GetUserData().nextFreePet == Main.Sington().pet)
                {
                    Main.Sington().GetUserData().nextFreePet = "";
                }
            }

            Main.Sington().pet = "";
            ShowBossAnimation();
        }
    }


    /// <summary>
    /// Plays the track for a station, with the index clamped into range.
    /// </summary>
    public void PlayMusic(int stationIndex)
    {
        Main.PlayMusic(musicList[Mathf.Clamp(stationIndex, 0, musicList.Count - 1)]);
    }


    /// <summary>
    /// 初始化单局数据
    /// </summary>
    public void InitLevel()
    {
        // Prepares a run in the garage: the car must be destroyed and recreated before the camera
        // and boost bar use it, the station and music are chosen for distance 0, and a PlayerPrefs
        // play counter goes up by one each call.
        InitData();

        //读取localdata
        GaragePort.single.SetGarageLevel(Main.Sington().GetUserData().initGarageLevel);
        gamestate = GameState.InGarage;
        worm.SetStationIndex(sceneCtrl.CaculateStationIndex(0));
        PlayMusic(worm.stationIndex);
        ui.ShowSkipButton(false);
        sceneCtrl.parkStage.transform.SetPX(carStartPositionValue.x);
        //加载当前关卡的车装备
        Garage.single.station.changeGunHand.Initialize(null);
        Garage.single.station.changeSawHand.Initialize(null);

        carStartPoint.SetPX(carStartPositionValue.x);
        gameCamera.Init(GameCamera.CameraState.GarageStatic,worm,carStartPositionValue.x,ui.BoostEffect);
        sceneCtrl.StopFreashZombie();
        sceneCtrl.InitLevelScene();
        DestroyCar();
        CreateCar();
        missionSystem = MissionSystem.Sington();
        int playerTimes = PlayerPrefs.GetInt("PlayerTimes",0);
        playerTimes ++;
        PlayerPrefs.SetInt("PlayerTimes",playerTimes);

        coinMulti = Main.Sington().GetUserData().nextMultiCoin;
        ui.SetCoinMulti(coinMulti);
        Main.Sington().GetUserData().nextMultiCoin = 1;
        FreshBoostBar(true,0.1f);
        ui.InitData();
    }

    /// <summary>
    /// Remembers the car's spawn scale so SaveMe can restore it after Gameover shrinks the car to
    /// zero.
    /// </summary>
    void CreateCar()
    {
        car = GaragePort.single.CreatCar();
        car.transform.position = carStartPoint.position;
        carLocalScale = car.transform.localScale;
        SetTargetCar(car);
    }
    /// <summary>
    /// Points the camera and the worm at the new car so both follow the same target.
    /// </summary>
    public void SetTargetCar(Car targetCar)
    {
        this.car = targetCar;
        gameCamera.carTarget = this.car.transform;
        worm.SetTarget(this.car);
    }
    /// <summary>
    /// Turns off the car's extra items and boost sound before destroying it, then nulls the field
    /// so Update pauses until a new car exists.
    /// </summary>
    void DestroyCar()
    {
        if (car != null)
        {
            
            car.ToggleAdditionItems(false,false);
            car.enabled = false;
            car.ToggleBoostSoundEffect(false);
            Destroy(car.gameObject);
            car = null;
        }
    }
    /// <summary>
    /// 游戏结束
    /// </summary>
    public void Gameover()
    {
        // Returning on a repeated call keeps the explosion, tween and delayed menu from running
        // twice.
        if (gamestate == GameState.GameOver)
        {
            return;
        }
        car.ToggleAdditionItems(false,false);
        MasterAudio.PauseAllPlaylists();
        MasterAudio.StopMixer();
        Main.Sington().Play2DSound("EatCar");
        PoolManager.Pools["Pool"].Spawn("carExplode", car.transform.position, Quaternion.Euler(0, 0, 0)).GetComponent<CarExplorer>().ClearExplorer(worm.eatEffect.transform.position, 1, true);
        // Kinematic so physics does not fight the 0.5 s tweens that pull the car into the worm's
        // eat effect and shrink it to zero.
        car.rigid.isKinematic = true;

        car.transform.DOMove(worm.eatEffect.transform.position, 0.5f);
        car.transform.DOScale(Vector3.zero, 0.5f);
        gameCamera.SetCameraState(GameCamera.CameraState.WormRuning);
        if (car.moto != null)
        {
            car.moto.Stop();
        }
        gamestate = GameState.GameOver;
        // Only a car still in a boost effect needs its boost UI ended before BoostCtrl runs.
        if(car.inBoostEffect)
        {
            ui.MoverOver();
        }
        car.BoostCtrl();
        worm.nowSpeed = 0;
        worm.SetToAnimate();
        worm.eatEffect.transform.localScale = Vector3.zero;
        worm.PlayEat();
        ui.HideUI(1);
        // The result flow starts after 3 s, leaving time for the eat animation.
        Invoke("ShowGameOver", 3);
    }

    /// <summary>
    /// Pays out all remaining distance coins with the loop cap before the save-me check, and only
    /// goes on to the lottery and then the result menu if the save-me path calls back.
    /// </summary>
    void ShowGameOver()
    {
        UpdateCoinPreDistance(true);

        ui.CheckSaveMe((int)distance, () =>
        {
            ui.ShowLotteryPanel(ShowGameOverMenu);
        });
    }
    /// <summary>
    /// Final result after the save-me and lottery; the first argument is true here and false when
    /// the player quits mid-run.
    /// </summary>
    public void ShowGameOverMenu()
    {
        CaculateGameDataInfo();
        ui.ShowGameOverAfterSaveMe(true, coin, score, (int)distance, missionSystem.DetectDailyMissionComplete(),coinMulti);
    }
    /// <summary>
    /// 中途退出游戏
    /// </summary>
    public void ShowExitGameResultMenu()
    {
        // Mid-run quit: freezes time and audio, closes the pause panel, then pays the remaining
        // distance coins and scores the run the same way as a normal end.
        MasterAudio.PauseAllPlaylists();
        MasterAudio.PauseMixer();
        TimeManager.scale = 0;
        if (ui.pause.activeSelf)
        {
            ui.pause.SetActive(false);
        }
        UpdateCoinPreDistance(true);
        CaculateGameDataInfo();
        ui.ShowGameOverAfterSaveMe(false,coin,score, (int)distance, missionSystem.DetectDailyMissionComplete(), coinMulti);
    }

    /// <summary>
    /// With distance 500 and distanceRatio 1 the distance part is 500, kill count times
    /// normalkillRatio (0 by default) adds 0, then special-kill and flip scores are added and the
    /// sum is scaled by the VIP ratio, so 500 becomes 750 at 1.5.
    /// </summary>
    private void CaculateGameDataInfo()
    {
        score = (int)(distance * scoreAdditionReward.distanceRatio) +
                                    (int)(missionSystem[missionSystem.nowKill] * scoreAdditionReward.normalkillRatio)
                                    + missionSystem.GetSpecialKillScore(scoreAdditionReward) + missionSystem.GetFlipScore(scoreAdditionReward);
        score = (int)(score * VipSystem.Sington().NowScoreRatioValue());

        ApplyAchievementData();
    }
    /// <summary>
    /// Writes the run's results into the mission system and saves it; game time is stored in
    /// minutes, so 90 s becomes 1.5, and coins are stored multiplied by coinMulti.
    /// </summary>
    public void ApplyAchievementData()
    {
        missionSystem[missionSystem.totalPlayCount] += 1;
        missionSystem[missionSystem.nowScore] = score;
        missionSystem[missionSystem.nowDistance] = (int)distance; 
        missionSystem[missionSystem.nowGameTime] = useTime / 60;
        missionSystem[missionSystem.nowGainCoinCount] = coin * coinMulti; 
        missionSystem.SaveData();
    }
    /// <summary>
    /// Cars the explo.
    /// </summary>
    public void CarExplo()
    {
        // Zombie spawning stops here and restarts in ResetCar.
        sceneCtrl.StopCreateZombies();

        //产生爆炸的条件有两个，一种是车车碰撞，另外一种是翻车,
        //如果车车碰撞，有现象分两种，一种是和虫子碰撞，这时候游戏结束，另外一种是和浮游生物碰撞，这时候需要复活处理

        //判断车辆当前位置是否在虫子以下
        if (car.transform.position.x < worm.followPoint.position.x)
        {
            Gameover();
            return;
        }

        // A car that is not behind the worm survives: it explodes, is hidden, and is reset after
        // car.resetTime; FreeBigBoost and StartFreeBigBoost can reset it sooner because it is
        // inactive.
        missionSystem[missionSystem.nowCarExplosionCount] += 1;
        car.ToggleAdditionItems(false, false);

        gameCamera.BigShake();
        car.realSpeed = Vector3.zero;//使得车车受到爆炸冲击而倒退更厉害
        Main.Sington().Play2DSound("explo");
        PoolManager.Pools["Pool"].Spawn("carExplode", car.transform.position, Quaternion.Euler(0, 0, 0)).GetComponent<CarExplorer>().ClearExplorer(Vector3.zero, 2, false);
        car.gameObject.SetActive(false);

        if (car.inBoostEffect)
        {
            ui.MoverOver();
        }
        car.BoostCtrl();

        Invoke("ResetCar", car.resetTime);
        Debug.LogError("start wait for reset car, resetTime "+ car.resetTime+" -> "+Time.realtimeSinceStartup);
        // The speed cut only applies during a running game, not while the car is parked.
        if (this.gamestate == GameState.Run)
        {
            car.SubSpeed(car.resetTime + 0.5f);
        }

        nowBackFilp = 0;
        nowFrontFlip = 0;

        if (car.moto != null)
        {
            car.moto.Stop();
        }

    }

    /// <summary>
    /// Both return paths call the same loader and differ only in the flag passed.
    /// </summary>
    public void OnGarage()
    {
        LoadingWidget.LoadGameWidget(true);
    }
    public void OnGarageWithoutAd()
    {
        LoadingWidget.LoadGameWidget(false);
    }

    /// <summary>
    /// 复活
    /// </summary>
    public void SaveMe()
    {
        // Undoes what Gameover did to the car, puts the state back to Run, and gives the worm
        // savemeSafeDuration of protection so the game-over check in CarInfoDeal cannot end the
        // run again at once.
        if (recordPreSavemeDistance)
        {
            preSavemeDistance = distance;
        }
        SoundSetting.ResumeMusic();
        car.rigid.isKinematic = false;
        car.transform.localScale = carLocalScale;
        gameCamera.SetCameraState(GameCamera.CameraState.CarRuning);
        if (car.moto != null)
        {
            car.moto.Play();
        }
        gamestate = GameState.Run;
        worm.savemeSaftLeft = worm.savemeSafeDuration;
        worm.SetToNormalFollow();
        worm.PlayAngry();
        ResetCar();
        CarSmallBoost(7);//复活加速7
        ui.ShowUI(1);


    }

    /// <summary>
    /// Cancelling first makes a reset triggered early by SaveMe or a free boost replace the one
    /// CarExplo scheduled, instead of running again later.
    /// </summary>
    void ResetCar()
    {
        CancelInvoke("ResetCar");
        Debug.LogError(" reset car " + Time.realtimeSinceStartup);

        //对重置位置做偏移,保证不落在虫子的手中
        Vector3 resetPosition = car.transform.position;
        // With the worm's follow point at x 10, a car at 11 is moved to 12 and a car at 15 stays
        // at 15; it is also lifted one unit and set upright.
        resetPosition.x = Mathf.Max(worm.followPoint.position.x + 2, resetPosition.x);

        car.ToggleAdditionItems(true,false);
        car.rigid.velocity = Vector2.zero;
        car.rigid.angularVelocity = 0;
        car.transform.position = resetPosition;
        car.transform.localEulerAngles = Vector3.zero;
        car.carAngle = 0;
        car.transform.Translate(0, 1, 0);
        car.gameObject.SetActive(true);

        car.nowFreeBigBoostTime = 0;
        car.nowBigBoostTime = 0;
        car.nowSmallBoostTime = 0;
        // The boost bar and all boost timers start empty after a reset, and the UI bar is redrawn
        // to match.
        car.boostBar = 0;

        //清空boostbar条
        FreshBoostBar(true,0.1f);

        car.FlashBody();

        // Forward drive and the speed cut apply only in Run, so a reset while parked or after game
        // over does not move the car.
        if (gamestate == GameState.Run)
        {
            //增加向前的马力
            car.carMotoDir = 1;
        }
        car.carRotateDir = 0;
        if (gamestate == GameState.Run)
        {
            car.SubNomarlSpeed(0.5f);
        }

        if (car.moto != null)
        {
            car.moto.Play();
            car.moto.loop = true;
        }
        sceneCtrl.SartFreashZombie();
    }
    /// <summary>
    /// 车开出停车场
    /// </summary>
    [ContextMenu("CarExitPark")]
    public void CarExitPark()
    {
        // Mission counters for a single run are reinitialised only when leaving a normal garage,
        // and that flag is cleared at the end, so later park exits in the same run keep their
        // counters.
        if (Garage.single.inNomalGarage)
        {
            //非偷袭类
            missionSystem.ReInitSingleGameCaculateData();
        }

        ui.ClearInput();
        gamestate = GameState.Run;      

        AddGroundEffect();
        car.ToggleAdditionItems(true,false);
        car.LoadDate();
        vehicleTargetDegree = BgCtrl.GetGarageLevel(single.worm.stationIndex - 1);
        ui.HideChangeCar();
        if (Main.Sington().isMuiscOn)
        {
            Main.FadeInMusic();
            Main.PlayNextClip();
        }
        if (Garage.single.inNomalGarage && Main.Sington().GetUserData().nextFreeNosPercent >= 100)
        {
            single.ui.fadeImageDisplay.waitForDisplay = true;
        }
        else
        {
            single.ui.fadeImageDisplay.waitForDisplay = false;
        }

        // The stored percent becomes a bar fraction, Max never lowers a bar the car already has,
        // and the stored percent is consumed.
        car.boostBar = Mathf.Max(car.boostBar, Main.Sington().GetUserData().nextFreeNosPercent / 100);
        Main.Sington().GetUserData().nextFreeNosPercent = 0;
        car.nowFreeBigBoostTime = 0;
        car.nowSmallBoostTime = 0;
        car.nowBigBoostTime = 0;
        FreshBoostBar(true, 0, false);

        car.carMotoDir = 1;
        sceneCtrl.ExitPark();
        gameCamera.SetCameraState(GameCamera.CameraState.CarStatic);

        Garage.single.inNomalGarage = false;

        // Update runs its tutorial checks only while at least one of these four tutorial steps is
        // still pending.
        checkBalanceAndFlipStunTutorial = InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.Blance)
                || InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.FlipStunt)
                || InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.FlipStuntLeft)
                || InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.FlipStuntRight);
    }
    /// <summary>
    /// 车车已经来了
    /// </summary>
    public void CarExitParkFaraway()
    {
        // Camera and UI switch here only once the worm intro has finished (state below zero);
        // during the intro StarAnimateStep2 does this instead.
        sceneCtrl.SartFreashZombie();

        if(showWormAniamtionState < 0)
        {
            gameCamera.SetCameraState(GameCamera.CameraState.CarRuning);
            ui.ShowUI(1);
            worm.SetToNormalFollow();
        }
    }
    /// <summary>
    /// 车车进入停车场
    /// </summary>
    public void CarInPark(float forceTime=3)
    {

        // A second trigger after the run has ended or parked does nothing.
        if(gamestate == GameState.GameOver||gamestate == GameState.InGarage)
        {
            //已经结束了
            return;
        }
        if(worm.stationIndex== Main.Sington().GetData().FirstStationIndex())
        {
            // Time to the first station is stored in raw seconds, unlike the minutes in
            // ApplyAchievementData.
            missionSystem[missionSystem.firstStationTime] = useTime;
        }
        ui.ClearInput();
        gamestate = GameState.InGarage;
        // ForceCar later snaps the car to this x, so the start point has to follow the park stage.
        carStartPoint.transform.SetPX(single.sceneCtrl.parkStage.transform.position.x);
        car.nowFreeBigBoostTime = 0;
        car.nowBigBoostTime = 0;
        car.nowSmallBoostTime = 0;
        car.carRotateDir = 0;
        ui.HideUI(1, 1);
        worm.SetMoveFar();
        worm.SetStationIndex(sceneCtrl.CaculateStationIndex(distance));
        PlayMusic(worm.stationIndex);
        sceneCtrl.StopFreashZombie(false);
        sceneCtrl.ChangeBg();
        gameCamera.SetCameraState(GameCamera.CameraState.CarStatic);
        // Marks that ForceCar is due; ForceCar clears it.
        sceneCtrl.parkStage.forceCarFlag = true;
    }

    public void OnPartsChoose(CarBox item)
    {
    }


    /// <summary>
    /// Parks the car at carStartPoint, which CarInPark moved to the park stage, stops it and
    /// redraws the boost bar; with destoryCarWhenForceCar it swaps in a new car that keeps the old
    /// boostBar.
    /// </summary>
    public void ForceCar()
    {
        sceneCtrl.parkStage.forceCarFlag = false;
        car.carMotoDir = 0;
        car.transform.SetPX(carStartPoint.transform.position.x);
        gameCamera.Init(GameCamera.CameraState.CarStatic, worm, carStartPoint.transform.position.x,ui.BoostEffect);

        if (destoryCarWhenForceCar)
        {
            float savedBoostBar = car.boostBar;
            DestroyCar();
            CreateCar();
            car.boostBar = savedBoostBar;
        }

        //入库取消向前动力
        car.carMotoDir = 0;
        car.rigid.velocity = Vector2.zero;
        FreshBoostBar(true, 0.5f);
        ui.ShowChangeCar();
    }
    /// <summary>
    /// 检测是否有足够多的金币
    /// </summary>
    /// <returns><c>true</c>, if enough money was checked, <c>false</c> otherwise.</returns>
    /// <param name="targetValue">Target value.</param>
    public bool CheckEnoughMoney(int targetValue)
    {
        // Compares the multiplied total, so with coin 40 and coinMulti 2 a cost of 80 is
        // affordable; coin already holds the VIP ratio, which GainCoin applies.
        return coin*coinMulti >= targetValue;
    }
    /// <summary>
    /// 增加金币
    /// </summary>
    /// <param name="count">Count.</param>
    public void GainCoin(int count = 1,bool playSound=true)
    {
        // Short form that never plays the fly animation.
        GainCoin(count, false, playSound);
    }
    /// <summary>
    /// 增加金币
    /// </summary>
    /// <param name="count"></param>
    /// <param name="playFlyAni"></param>
    /// <param name="playSound"></param>
    public void GainCoin(int count, bool playFlyAni, bool playSound)
    {
        // Only gains are scaled by the VIP ratio, so spending a negative count is not; with count
        // 5, VIP ratio 2 and coinMulti 3, coin rises by 10, Main receives 30 and the fly animation
        // shows 30.
        if (count > 0)
        {
            count *= VipSystem.Sington().NowCoinMultiRatio();
        }
        coin += count;
        if (playSound)
        {
            Main.Sington().PlayCoinSound(count);
        }

        ui.SetCoinTxt(coin);
        Main.AddCoin(count * coinMulti);
        if (playFlyAni)
        {
            ui.coinFlyAni.PlayAnim(count * coinMulti);
        }
    }

    /// <summary>
    /// Lottery coins skip the VIP and run multipliers and go straight into user data and the
    /// mission counter.
    /// </summary>
    public void GainLotteryCoin(int count = 1)
    {
        missionSystem[missionSystem.nowGainLotteryCoinCount] += count;
        Main.Sington().GetUserData().lotteryCoin += count;
        Main.Sington().Play2DSound("getitem");
    }
    public void ShowCoinWorldAnimation(bool isLotteryCoin,int count=1)
    {
        ShowCoinWorldAnimation(isLotteryCoin, count, Vector3.zero);
    }
    /// <summary>
    /// 产生金币动画
    /// </summary>
    /// <param name="count"></param>
    public void ShowCoinWorldAnimation(bool isLotteryCoin, int count,Vector3 worldPosition)
    {
        // Lottery coins return before any fly animation; Vector3.zero means no position, so an
        // item exactly at the origin keeps the previous start position.
        if (isLotteryCoin)
        {
            GainLotteryCoin(count);
            return;
        }
        if (worldPosition != Vector3.zero)
        {
            ui.coinFlyAni.SetStartWorldPosition(worldPosition);
        }
        GainCoin(count, true,true);
    }


    /// <summary>
    /// 打死一只僵尸
    /// </summary>
    /// <returns>The one zombie.</returns>
    public int KillOneZombie(int coins, Vector3 worldPosition)
    {
        // With 0.8 s windows, a first kill starts the timer, a second within it adds the double
        // bonus and restarts it, and a third adds the triple bonus; the return is coins +
        // killAddcoin + normalkillRatio + any chain bonus.
        int result = coins+killAddcoin + coinAdditionReward.normalkillRatio;
        missionSystem[missionSystem.nowKill]++;
        if (nowkill == 0)
        {
            nowkill++;
            Invoke("KillTimeLimit", 0.8f);
        }
        else
        {
            nowkill++;
        }

        if (nowkill == 2)
        {
            result += AddDoublekill(worldPosition);
            CancelInvoke("KillTimeLimit");
            Invoke("KillTimeLimit", 0.8f);
        }
        if (nowkill == 3)
        {
            result += AddTriplekill(worldPosition);
            // The chain resets after a triple, so a fourth quick kill starts a new chain instead
            // of counting as a quadruple; the old chain's timer goes with it.
            CancelInvoke("KillTimeLimit");
            nowkill = 0;
        }
        return result;
    }
    /// <summary>
    /// Timer end: the chain starts again from the next kill.
    /// </summary>
    void KillTimeLimit()
    {
        nowkill = 0;
    }

    /// <summary>
    /// Adds the shot bonus, the in-air bonus and the headshot bonus as they apply; shot kills do
    /// not advance the kill chain.
    /// </summary>
    public int AddShotKill(bool headShotFlag, Vector3 worldPosition, bool isShotInAir)
    {
        int reward = 0;
        missionSystem[missionSystem.nowShotKill]++;
        reward += coinAdditionReward.shotKillRatio;
        if(isShotInAir)
        {
            missionSystem[missionSystem.nowInAirShotKill]++;
            reward += coinAdditionReward.inAirShotKillRatio;
        }

        if (headShotFlag)
        {
            reward += AddHeadShot(worldPosition);
        }
        return reward;
    }

    /// <summary>
    /// Each special kill counts in missions, adds one boost point animated from the kill position
    /// when addSpecialKillCarBoost is set, shows its label and returns its coin bonus.
    /// </summary>
    public int AddHeadShot(Vector3 worldPosition)
    {
        missionSystem[missionSystem.nowHeadShot]++;
        if(addSpecialKillCarBoost)
        {
            AddCarBoost(1, worldPosition);
        }
        ui.AddKillInfo("headshot");

        return coinAdditionReward.headShotKillRatio;
    }
    public int AddDecapotation(Vector3 worldPosition)
    {
        missionSystem[missionSystem.nowDecapotation]++;
        if (addSpecialKillCarBoost)
        {
            AddCarBoost(1, worldPosition);
        }
        ui.AddKillInfo("decapotation");

        return coinAdditionReward.decapotationKillRatio;
    }

    /// <summary>
    /// While a big boost runs, the bar is animating over bigBoostTime from CarInfoDeal, so unforced
    /// refreshes are skipped to avoid overwriting it.
    /// </summary>
    public void FreshBoostBar(bool forceFresh=false,float time=0.5f,bool useAnimate=false)
    {
        if (forceFresh|| car.nowBigBoostTime <= 0)
        {
            ui.SetBar(car.boostBar, time,useAnimate);
        }
    }

    public int AddDoublekill(Vector3 worldPosition)
    {
        missionSystem[missionSystem.nowDoubleKill]++;
        if (addSpecialKillCarBoost)
        {
            AddCarBoost(1, worldPosition);
        }
        ui.AddKillInfo("doublekill");

        return coinAdditionReward.doubleKillRatio;
    }
    /// <summary>
    /// The same chain already counted a double on its second kill, so that count is taken back and
    /// the chain is recorded only as a triple.
    /// </summary>
    public int AddTriplekill(Vector3 worldPosition)
    {
        missionSystem[missionSystem.nowDoubleKill]--;
        missionSystem[missionSystem.nowTripKill]++;
        if (addSpecialKillCarBoost)
        {
            AddCarBoost(1, worldPosition);
        }
        ui.AddKillInfo("triplekill");

        return coinAdditionReward.tripKillRatio;
    }

    public void CarSmallBoost(float multiplier = 1)
    {
        car.SmallBoost(multiplier);
    }
    /// <summary>
    /// Does nothing when ingore is true.
    /// </summary>
    public void CarSmallBoost(float multiplier,bool ingore)
    {
        if(!ingore)
        {
            car.SmallBoost(multiplier);
        }
    }

    /// <summary>
    /// A car hidden after an explosion is reset first so the boost applies to an active car.
    /// </summary>
    public void FreeBigBoost(int level=1)
    {
        if(!car.gameObject.activeSelf)
        {
            ResetCar();
        }
        car.FreeBigBoost(level);
    }


    public void StartFreeBigBoost(float targetFreeBoostTime)
    {
        if (!car.gameObject.activeSelf)
        {
            ResetCar();
        }
        car.StartFreeBigBoost(targetFreeBoostTime);
    }

    /// <summary>
    /// 玩家在充能中触发大招
    /// </summary>
    public void CarBigBoost()
    {
        // Passes a very large count to the bar; CarInfoDeal then starts the big boost on a frame
        // when the bar is at least 1 and the worm intro is over.
        AddCarBoost(1000000);
    }
    public void AddCarBoost(int count)
    {
        AddCarBoost(count, Vector3.zero);
    }
    /// <summary>
    /// Vector3.zero means no position, so no boost animation is played.
    /// </summary>
    public void AddCarBoost(int count,Vector3 worldPostion)
    {
        car.AddBoostBar(count);
        FreshBoostBar();

        if (worldPostion != Vector3.zero)
        {
            Vector3 pos = WorldToScreenPoint(worldPostion);
            ui.PlayAddBoostAnim(pos);
        }
    }

    /// <summary>
    /// The intro runs in steps: 2 before the pet is made, 1 while the worm scares, 0 once the worm
    /// is on screen, and -1 when the intro is done.
    /// </summary>
    void ShowBossAnimation()
    {
        showWormAniamtionState = 1;
        ui.ShowSkipButton(true);
        worm.SetScareAnimation(3);
        gameCamera.SetCameraState(GameCamera.CameraState.WormRuning);
    }
    void ShowStarAnimate()
    {
        showWormAniamtionState = 0;
        worm.PlayAngry();
    }

    /// <summary>
    /// The guard lets the final step run once; Skip calls it, and it hands the camera back to the
    /// car with a small boost.
    /// </summary>
    void StarAnimateStep2()
    {
        if (showWormAniamtionState >= 0)
        {
            showWormAniamtionState = -1;
            gameCamera.SetCameraState(GameCamera.CameraState.CarRuning);
            ui.ShowSkipButton(false);

            ui.ShowUI(1);
            // Replaces the camera's worm position for the run; SetExData puts the saved one back.
            gameCamera.wormCameraPosition = gameCamera.wormCenterPosition;
            CarSmallBoost(1);
        }
    }
    public void Skip()
    {
        StarAnimateStep2();
    }
    /// <summary>
    /// Does nothing for a car without a gun.
    /// </summary>
    public void Shot()
    {
        if (car.gun != null)
        {
            car.gun.StartShot();
        }
    }
    public Text testValueInfo;
    string infoFormat = "";
    /// <summary>
    /// Skipped without a text target; the format string is built on first use.
    /// </summary>
    public void FreshTestValueInfoText()
    {
        if (testValueInfo == null)
        {
            return;
        }

        if (string.IsNullOrEmpty(infoFormat))
        {
            infoFormat = " (usetime:{0}, distance:{1}, coin:{2})";
        }

        testValueInfo.text = string.Format(infoFormat, (int)useTime, (int)distance, coin);
    }
    /// <summary>
    /// Seeds the mission type with a fixed key, lets the mission system choose and complete one,
    /// then runs the normal completion check.
    /// </summary>
    public void RandomSimulateDailyFinish()
    {
       GameDataEditor.GDEMissionTypeDataKeys missionType = GameDataEditor.GDEMissionTypeDataKeys.三杀;
        missionSystem.RandomSimulateDailyFinish(ref missionType);
        missionSystem.DetectDailyMissionComplete();
    }
    public void RandomSimulateAchievementFinish()
    {
        GameDataEditor.GDEMissionTypeDataKeys missionType = GameDataEditor.GDEMissionTypeDataKeys.三杀;
        missionSystem.RandomSimulateAchievementFinish(ref missionType);
        missionSystem.DetectAchievementComplete();
    }
    /// <summary>
    /// Per-frame car logic during Run, in this order: tutorial timers, flip detection, big-boost
    /// start, air and landing handling, the worm catch check, then distance.
    /// </summary>
    void CarInfoDeal()
    {
        CheckFlipTutorialTimeLeft();
        if (car.carAngle > flipOffsetAngle)
        {    //车车翻转一周增加一次后摇
            AddBackFlip();
        }
        if (car.carAngle < -flipOffsetAngle)
        {
            AddFrontFlip();
        }

        // Big boosts wait until the worm intro has ended; BoostOver is scheduled to redraw the bar
        // when the boost time runs out.
        if (car.boostBar >= 1&&showWormAniamtionState<0)
        {
            if (car.BigBoost())
            {
                FreshBoostBar(true,car.bigBoostTime,true);
                Invoke("BoostOver", car.bigBoostTime);
            }
        }

        if (car.isground)
        {
            if (carIsAir)
            {
                if (waitForTutorialLandGround)
                {
                    waitForTutorialLandGround = false;
                }
                carIsAir = false;
                // Example with default ratios: 2 back flips, 1 front flip and 2.4 s hang gives a
                // boost of 3, coins 100 + 1 for the back double plus 1 for the front single = 102,
                // and a small boost of 2; three flips in one direction count both the triple and
                // the double.
                if (nowHangTime > 0 || nowFrontFlip > 0 || nowBackFilp > 0)
                {
                    int changeCarHangTimeAsInt = (int)nowHangTime;
                    int targetCarBoost = nowBackFilp + nowFrontFlip;
                    int tutorialSmallBoostAdd = 0;
                    if (tutorialFlipClickCount > 0)
                    {
                        // Two or more forced tutorial flips replace the flip count with a boost of
                        // 1000.
                        if (tutorialFlipClickCount >= 2)
                        {
                            targetCarBoost = 1000;
                            tutorialFlipClickCount = 0;
                        }
                        tutorialSmallBoostAdd += tutorialFlipSmallBoostCount;
                    }
                    int getCoin = 0;
                    if (!ingoreFlipBoostAddWhileBoostEffect || !car.inBoostEffect)
                    {
                        AddCarBoost(targetCarBoost, targetCarBoost > 0 ? car.transform.position : Vector3.zero);
                    }
                    else
                    {
                        if (targetCarBoost > 0 && coinAdditionReward.boostingFlipRatio > 0)
                        {
                            ui.coinFlyAni.SetStartWorldPosition(car.transform.position);
                            ui.coinExplode.iconObj.transform.position = ui.coinFlyAni.iconObj.transform.position;
                            ui.coinExplode.PlayAnim(() =>
                            {
                                GainCoin(coinAdditionReward.boostingFlipRatio * targetCarBoost, false, true);
                            });
                        }
                    }

                    if (nowBackFilp > 0)
                    {
                        if (nowBackFilp >= 3)
                        {
                            missionSystem[missionSystem.nowTripFlip]++;
                            getCoin += coinAdditionReward.tripFlipRatio;
                        }
                        if (nowBackFilp >= 2)
                        {
                            missionSystem[missionSystem.nowDoubleFlip]++;
                            getCoin += coinAdditionReward.doubleFlipRatio;
                        }
                        missionSystem[missionSystem.nowBackFilp] += nowBackFilp;
                        getCoin += coinAdditionReward.singleFlipRatio;
                    }
                    if (nowFrontFlip > 0)
                    {
                        if (nowFrontFlip >= 3)
                        {
                            missionSystem[missionSystem.nowTripFlip]++;
                            getCoin += coinAdditionReward.tripFlipRatio;
                        }
                        if (nowFrontFlip >= 2)
                        {
                            missionSystem[missionSystem.nowDoubleFlip]++;
                            getCoin += coinAdditionReward.doubleFlipRatio;
                        }
                        missionSystem[missionSystem.nowFrontFlip] += nowFrontFlip;
                        getCoin += coinAdditionReward.singleFlipRatio;
                    }
                    if (getCoin > 0)
                    {
                        GainCoin(getCoin,false,false);
                    }

                    if (nowHangTime > 0)
                    {
                        missionSystem[missionSystem.nowHangTime] += nowHangTime;
                    }
                    if (changeCarHangTimeAsInt * hangTimeSmallBoostRatio>0||tutorialSmallBoostAdd>0)
                    {
                        CarSmallBoost(changeCarHangTimeAsInt * hangTimeSmallBoostRatio+ tutorialSmallBoostAdd);
                    }

                    ui.ClearTextInfo();
                    nowBackFilp = 0;
                    nowFrontFlip = 0;
                    nowHangTime = 0;
                }
            }
        }
        else
        {
            // The first airborne frame resets the angle so flips are measured from takeoff; hang
            // time starts on the frame after.
            if (!carIsAir)
            {
                carIsAir = true;
                car.CarAngleReset();
            }
            else
            {
                nowHangTime += Time.deltaTime;
            }
        }

        // A landed car behind the worm ends the run, but only after any save-me protection time
        // has run out.
        if (car.isground && car.transform.position.x < worm.followPoint.position.x && worm.savemeSaftLeft <= 0)
        {
            //车车装到地上，且位置在虫子的下方,并且虫子的保护时间到期
            Gameover();
        }

        FreshDistance();
    }
    /// <summary>
    /// Resetting the angle after each count lets a second full turn in one jump count as another
    /// flip.
    /// </summary>
    void AddBackFlip()
    {
        ui.AddBackFlip();
        nowBackFilp++;
        car.CarAngleReset();
        CreateRotateEffect(Vector3.zero);
    }
    void AddFrontFlip()
    {
        ui.AddFrontFlip();
        nowFrontFlip++;
        car.CarAngleReset();
        // The front-flip effect is turned 180 degrees about Y to mirror the back-flip one.
        CreateRotateEffect(Vector3.up * 180);
    }

    /// <summary>
    /// The effect is parented to the car so it follows it; a null spawn is skipped.
    /// </summary>
    void CreateRotateEffect(Vector3 targetAngle)
    {
        Transform rotateEffect = PoolManager.Pools["Pool"].Spawn("rotateEffect 1", car.transform.position, Quaternion.Euler(targetAngle));
        if (rotateEffect != null)
        {
            rotateEffect.transform.parent = car.transform;
            rotateEffect.transform.localPosition = Vector3.zero;
            rotateEffect.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Shows the gun's cooldown progress, if the car has a gun.
    /// </summary>
    void FreshGunCD()
    {
        if (car.gun != null)
        {
            ui.fileReloadProcess.fillAmount = car.gun.CDProcess;
        }
    }

    /// <summary>
    /// 记录行驶距离
    /// </summary>
    void FreshDistance()
    {
        // With start x 5, car x 105 and distanceScale 0.5, distance is 50.
        distance = GetScalePosition(car.transform.position.x);

        ui.SetDistanceTxt((int)distance);
    }
    /// <summary>
    /// 获取当前缩放后的真实位置
    /// </summary>
    /// <returns></returns>
    public float GetScalePosition(float realPosition)
    {
        // Inverse of GetRealPosition: (105 - 5) * 0.5 = 50.
        return (realPosition - carStartPositionValue.x) * distanceScale;
    }
    /// <summary>
    /// 获取当前距离下的真实偏移
    /// </summary>
    /// <returns></returns>
    public float GetScalePositionOffset(float realOffset)
    {
        // Offsets only scale; the start x is not involved.
        return realOffset * distanceScale;
    }
    /// <summary>
    /// 获取当前在真实场景中的距离
    /// </summary>
    /// <param name="scalePosition"></param>
    /// <returns></returns>
    public float GetRealPosition(float scalePosition)
    {
        // Inverse of GetScalePosition: 50 / 0.5 + 5 = 105; distanceScale must not be zero.
        return scalePosition / distanceScale + carStartPositionValue.x;
    }
    /// <summary>
    /// 获取真实场景对应的偏移
    /// </summary>
    /// <param name="scaleOffset"></param>
    /// <returns></returns>
    public float GetRealOffset(float scaleOffset)
    {
        // Inverse of GetScalePositionOffset.
        return scaleOffset / distanceScale;
    }
    /// <summary>
    /// Skips the frame without a car; the next-station readout gets the distance left and the full
    /// span between the two station markers.
    /// </summary>
    private void Update()
    {
        if(IsNullItem)
        {
            return;
        }
        CountAdIntervalTime();

        ui.FreshNextStationProperty(sceneCtrl.nextstation.targetScalePosition - distance,
                sceneCtrl.nextstation.targetScalePosition - sceneCtrl.nextstation.preScalePosition);

        //begin need show tutorial 
        if (checkBalanceAndFlipStunTutorial)
        {
            if (car.InShow() && gamestate == GameState.Run)
            {
                // The balance tutorial appears once the car is high enough during a run, and the
                // flip tutorial then waits for the landing.
                if (car.heighOffset > tutorialBalanceHeiRequireOffset
                    && InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.Blance))
                {
                    UnlockTypePanel.ToggleOjectActive(ui.balanceButtons, true);
                    waitForTutorialLandGround = true;
                    InGameTutorial.ShowTutorial(InGameTutorial.TutorialTarget.Blance, false);
                }
            }
            // A new forced flip needs both the previous one and its cooldown to have ended; after
            // clicks it needs more height, so with a threshold of 4 one click needs 6 and two need
            // 8.
            if (forceStuntFlipTimeLeft <= 0 && tutorialForceStuntIntervalLeft <= 0)
            {
                if ((!waitForTutorialLandGround && car.heighOffset > tutorialFlipHeiRequireOffset) ||
                    (waitForTutorialLandGround && tutorialFlipClickCount > 0 && car.heighOffset > tutorialFlipHeiRequireOffset * (1 + tutorialFlipClickCount * 0.5f)))
                {
                    if (car.InShow() && gamestate == GameState.Run)
                    {
                        // The flip tutorial is held back while the rotation-upgrade tutorial is
                        // still pending.
                        if (!InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.UpgradeRotation))
                        {
                            if (waitForNextFlipTutorialFinish || InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.FlipStunt))
                            {
                                if (waitForNextFlipTutorialFinish)
                                {
                                    UnlockTypePanel.ToggleOjectActive(ui.balanceButtons, true);
                                    InGameTutorial.ShowTutorial(InGameTutorial.TutorialTarget.FlipStuntRight, false);
                                    checkBalanceAndFlipStunTutorial = false;
                                }
                                else
                                {
                                    UnlockTypePanel.ToggleOjectActive(ui.balanceButtons, true);
                                    InGameTutorial.ShowTutorial(InGameTutorial.TutorialTarget.FlipStunt, false);
                                }
                            }
                        }
                    }
                }
            }
        }

        //end need show tutorial

        if (gamestate == GameState.Run
            && worm.stationIndex == Main.Sington().GetData().FirstStationIndex()
            && (car.transform.position.x- carStartPositionValue.x)> Mathf.Abs(parkStageWidth.x))
        {
            // Fires on the first station once the car is more than |parkStageWidth.x| (8 by
            // default) past the start; CreatPet itself runs only in state 2.
            CreatPet();
        }

        if (gamestate == GameState.Run && showWormAniamtionState == 1)
        {
            // The worm's appearance on screen moves the intro from state 1 to 0.
            if (worm.wormInScreenFlag)
            {
                ShowStarAnimate();
            }
        }
        if(gameCamera.cameraState==GameCamera.CameraState.WormRuning)
        {
            // During the worm camera the car's speed is capped with its direction kept, so a speed
            // of 12 becomes 8 by default.
            if(car.rigid.velocity.magnitude>wormAnimationCarSpeed)
            {
                car.rigid.velocity = car.rigid.velocity.normalized * wormAnimationCarSpeed;
            }
        }
        CheckAutoCollect();

        FreshTestValueInfoText();
        FreshGunCD();
        if (gamestate == GameState.Run)
        {
            // Steering input reaches the car only during Run.
            car.carRotateDir = ui.dir;
            CarInfoDeal();
        }
        if (gamestate == GameState.GameOver)
        {
            // Holds the car still each frame while the game-over tween pulls it in.
            car.rigid.velocity = Vector2.zero;
        }

        if (gamestate == GameState.Run)
        {
            useTime += Time.deltaTime;
        }

        //fresh Boss distance

        ui.SetBossDistanceText((int)worm.distanceOffset);
        ui.ShowBossDistanceText(!worm.InDangerState());
        ui.ShowDanger(worm.GetDangeLocalScale());

        if (updateDistanceCoinRealTime)
        {
            UpdateCoinPreDistance();
        }
    }
    /// <summary>
    /// Cooldown between forced flips, starting at 2 s and reset to tutorialForceStuntInterval after
    /// each forced flip.
    /// </summary>
    [SerializeField,ReadOnly]
    float tutorialForceStuntIntervalLeft=2;
    /// <summary>
    /// Turns per forced flip; its sign sets the direction, with front flips using it negated.
    /// </summary>
    public int tutorialFlipCircleCount = 1;
    public int tutorialFlipSmallBoostCount = 7;
    public float tutorialFlipTween = 0.5f;
    public float tutorialFlipStuntAdditionAngle = 30;
    public float tutorialForceStuntInterval = 1;
    public float tutorialBalanceHeiRequireOffset=1;
    public float tutorialFlipHeiRequireOffset=4;
    public bool checkBalanceAndFlipStunTutorial = true;
    /// <summary>
    /// Releases both steering inputs so no held direction carries into the flip tutorial.
    /// </summary>
    public void InitStuntFlipTutorial()
    {
        tutorialFlipClickCount = 0;
        ui.OnLeftUp();
        ui.OnRightUp();
        InGameTutorial.ShowTutorial(InGameTutorial.TutorialTarget.FlipStuntLeft, false);
    }
    /// <summary>
    /// Front flips pass a negative count, which ForceStuntFlip treats as the clockwise direction.
    /// </summary>
    public void ForceStuntFlipFront()
    {
        ForceStuntFlip(-tutorialFlipCircleCount, tutorialFlipTween, AddFrontFlip);
        tutorialFlipClickCount++;
    }
    /// <summary>
    /// The next landing clears waitForTutorialLandGround, and Update shows the other-direction step
    /// when waitForNextFlipTutorialFinish is set.
    /// </summary>
    public void SetWaitForNextTutorialFlipDirection()
    {
        waitForTutorialLandGround = true;
        waitForNextFlipTutorialFinish = true;
    }
    public void ClearWaitForNextTutorialFlipDirection()
    {
        waitForNextFlipTutorialFinish = false;
    }
    public void ForceStuntFlipRear()
    {
        ForceStuntFlip(tutorialFlipCircleCount, tutorialFlipTween, AddBackFlip);
        tutorialFlipClickCount++;
    }
    //顺时针为负数
    public void ForceStuntFlip(int rotationDirectioAndCircleCount, float tweenTime, Action flipMethod)
    {
        // With count 1, an extra 30 degrees and carAngle 20, the target is 360 + 30 - 20 = 370
        // degrees, and a 0.5 s tween asks for 740 degrees per second; a count of 0 does nothing.
        if (rotationDirectioAndCircleCount == 0)
        {
            return;
        }
        int flipDirection = Math.Sign(rotationDirectioAndCircleCount);
        float flipAngle = rotationDirectioAndCircleCount * 360 + flipDirection * tutorialFlipStuntAdditionAngle;
        Debug.Log("eulerAngles.z" + car.transform.eulerAngles.z + "--> Normal rotation " + flipAngle + " --> old Offset " + car.carAngle + "  --> after adjust " + (flipAngle - car.carAngle) + " --> " + Time.realtimeSinceStartup);

        flipAngle -= car.carAngle;

        StartForceFlipTutorial(flipAngle / tweenTime, tweenTime);
    }
    /// <summary>
    /// Time left is chosen so the total angle stays the same if the speed is raised: 740 deg/s over
    /// 0.5 s raised to 1000 runs for 0.37 s; the cooldown restarts.
    /// </summary>
    public void StartForceFlipTutorial( float flipAngularVelocity, float flipTweenTime)
    {
        // The speed magnitude is at least rotateMaxSpeed. Math.Sign keeps the direction.
        car.tutorialFlipAngularVelocity = Math.Sign(flipAngularVelocity) * Mathf.Max(Mathf.Abs(flipAngularVelocity), car.rotateMaxSpeed);
        forceStuntFlipTimeLeft = Mathf.Abs((flipTweenTime * flipAngularVelocity) / car.tutorialFlipAngularVelocity);
        // Upward velocity is kept and downward velocity removed so the car does not fall during
        // the flip.
        car.rigid.velocity = new Vector2(car.rigid.velocity.x, Mathf.Max(0, car.rigid.velocity.y));//避免向下的加速度
        car.rigid.angularVelocity = car.tutorialFlipAngularVelocity;
        tutorialForceStuntIntervalLeft = tutorialForceStuntInterval;
    }
    /// <summary>
    /// Runs each frame from CarInfoDeal; when the forced flip ends, the car's flip override is
    /// cleared and downward velocity removed again.
    /// </summary>
    public void CheckFlipTutorialTimeLeft()
    {
        if (forceStuntFlipTimeLeft > 0)
        {
            forceStuntFlipTimeLeft -= Time.deltaTime;
            if (forceStuntFlipTimeLeft <= 0)
            {
                car.tutorialFlipAngularVelocity = 0;
                car.rigid.velocity = new Vector2(car.rigid.velocity.x, Mathf.Max(0, car.rigid.velocity.y));//避免向下的加速度
            }
        }
        if (tutorialForceStuntIntervalLeft > 0)
        {
            tutorialForceStuntIntervalLeft -= Time.deltaTime;
        }
    }
    /// <summary>
    /// Pays a coin for each full 1 / distanceRatio step beyond coinPreDistance, using a strict
    /// comparison; per frame at most max(ratio, 2) coins are paid, and the final flush allows the
    /// whole gap plus 10, so a gap of 3.4 at ratio 1 pays 3 coins.
    /// </summary>
    [ContextMenu("UpdateCoinPreDistance")]
    void UpdateCoinPreDistance(bool loop = false)
    {
        int maxCount = loop ? (int)((distance - coinPreDistance) * coinAdditionReward.distanceRatio+10) : Mathf.Max((int)coinAdditionReward.distanceRatio, 2);
        if(loop)
        {
            Debug.Log("UpdateCoinPreDistance loop Count : " + maxCount);
        }
        while (distance - coinPreDistance > 1f / coinAdditionReward.distanceRatio && maxCount > 0)
        {
            GainCoin(1, false,false);
            coinPreDistance += 1f / coinAdditionReward.distanceRatio;
            maxCount--;
        }
    }
    /// <summary>
    /// Compared with each item's DistanceOffset(); at -1 the distance rule passes only for offsets
    /// below -1.
    /// </summary>
    public float autoCollectItemDistances = -1;
    /// <summary>
    /// Gives items without a target the car as target, then moves reward items when
    /// autoGetRewardedItem is set and any item whose offset is under the distance limit.
    /// </summary>
    public void CheckAutoCollect()
    {
        for (int i = 0; i < autoCollectItemList.Count; i++)
        {
            if (autoCollectItemList[i] != null)
            {
                if (autoCollectItemList[i].target == null)
                {
                    autoCollectItemList[i].target = car.transform;
                }
                if ((autoGetRewardedItem && autoCollectItemList[i].isRewardItem) || autoCollectItemDistances > autoCollectItemList[i].DistanceOffset())
                {
                    autoCollectItemList[i].MoveDelta();
                }
            }
        }
    }
    public bool autoGetRewardedItem = true;
    public List<AutoCollectItem> autoCollectItemList = new List<AutoCollectItem>();
    /// <summary>
    /// Purges destroyed entries first so the list does not keep growing, and gives the new item the
    /// current car as its target.
    /// </summary>
    public void AddAutoCollectItem(AutoCollectItem item)
    {
        ExtensityMethodLibrary.ExtensityMethod.ClearNullItem(ref autoCollectItemList);
        item.target = car.transform;
        autoCollectItemList.Add(item);
    }
    /// <summary>
    /// When the point is off screen and an offset is given, it also tries the point shifted right
    /// and then left, returning true if any of the three is inside.
    /// </summary>
    public bool CheckInScreen(Vector3 worldPosition,float ignoreOffset)
    {
        bool inScreen = CheckInScreen(worldPosition);
        if(!inScreen&&Mathf.Abs(ignoreOffset)>0)
        {
            inScreen = CheckInScreen(worldPosition + Vector3.right * ignoreOffset);
            if(!inScreen)
            {
                inScreen = CheckInScreen(worldPosition - Vector3.right * ignoreOffset);
            }
        }
        return inScreen;
    }
    /// <summary>
    /// Only the horizontal position is tested, strictly between 0 and the screen width; height and
    /// depth are ignored.
    /// </summary>
    public bool CheckInScreen(Vector3 worldPosition)
    {
        bool inScreen = false;
        Vector3 screenPosition = WorldToScreenPoint(worldPosition);
        if (screenPosition.x > 0 && screenPosition.x < Screen.width)
        {
            inScreen = true;
        }
        return inScreen;
    }
    public Vector3 ScreenToWorldPoint(Vector3 position)
    {
        return gameCamera.ScreenToWorldPoint(position);
    }
    public Vector3 WorldToScreenPoint(Vector3 position)
    {
        return gameCamera.WorldToScreenPoint(position);
    }
    /// <summary>
    /// 虫子狂暴追击模式
    /// </summary>
    public void FreshWormCrazyAcceleration(bool inCrazyAcceleration)
    {
        // Forwards the worm's frenzy state to the angry indicator.
        ui.ShowBossAngry(inCrazyAcceleration);
    }


    /// <summary>
    /// Scheduled from CarInfoDeal for the end of a big boost; forces a bar redraw, which
    /// FreshBoostBar otherwise skips during the boost.
    /// </summary>
    void BoostOver()
    {
        FreshBoostBar(true, 0);
    }
    /// <summary>
    /// Requests an interstitial ad, pauses the mixer and sets TimeManager.scale to 0; HidePause
    /// undoes the audio and time parts.
    /// </summary>
    public void ShowPause()
    {
        SDKManager.ShowInterstitialAdByCheckAllAdTypes(false);
        MasterAudio.PauseMixer();
        TimeManager.scale = 0;
        ui.ShowPause();
    }

    public void HidePause()
    {
        MasterAudio.UnpauseMixer();
        TimeManager.scale = 1;
        ui.HidePause();
    }
    /// <summary>
    /// Called each time the car leaves a park; the old effect is destroyed first so effects do not
    /// stack, and each new one is placed under the root's parent rather than the root.
    /// </summary>
    [ContextMenu("AddGroundEffect")]
    public void AddGroundEffect()
    {
        //地面特效
        JianRoot[] jianList = GameObject.FindObjectsOfType<JianRoot>();
        for (int i = 0; i < jianList.Length; i++)
        {
            if (jianList[i].effect != null)
            {
                GameObject.Destroy(jianList[i].effect.gameObject);
            }
            if (jianList[i] == null)
            {
                Debug.LogError("jianList[" + i + "] is snull");
            }
            if (sceneCtrl == null)
            {
                Debug.LogError(" sceneCtrl is  snull");
            }
            if (sceneCtrl.sceneData == null)
            {
                Debug.LogError(" sceneCtrl.sceneDate is  snull");
            }
            if(sceneCtrl.sceneData.groundEffect==null)
            {
                Debug.LogError(" sceneCtrl.sceneDate.groundEffect is  snull");
            }

            jianList[i].effect = Instantiate(sceneCtrl.sceneData.groundEffect).transform;
            
            jianList[i].effect.parent = jianList[i].transform.parent;
        }
    }

    /// <summary>
    /// Searches the scene only when the reference is empty and logs each search, so failed editor
    /// wiring shows up in the log.
    /// </summary>
    public static void CheckAndFindObjectOfType<T>(ref T target)where T:Component
    {
        if (target == null)
        {
            target = GameObject.FindObjectOfType<T>();
            Debug.LogError("FindObjectOfType " + typeof(T) + " " + Time.realtimeSinceStartup);
        }
    }
    /// <summary>
    /// The static checks below test each link in order, so callers can check an instance, car, gun,
    /// scene controller or worm without a null error.
    /// </summary>
    public static bool CheckSingleExsit()
    {
        return single != null;
    }
    public static bool CheckCarExsit()
    {
        return single != null && single.car != null;
    }
    public static bool CheckGunExsit()
    {
        return single != null && single.car != null && single.car.gun != null;
    }
    public static bool CheckSceneCtrlExsit()
    {
        return single != null && single.sceneCtrl != null;
    }
    public static bool CheckWormExsit()
    {
        return single != null && single.worm != null;
    }
    /// <summary>
    /// Intro step value described at ShowBossAnimation; starts at 2 and is negative once the intro
    /// is over.
    /// </summary>
    public int showWormAniamtionState = 2;
    /// <summary>
    /// Whether the car was airborne on the previous frame, used to find takeoff and landing frames.
    /// </summary>
    [SerializeField,ReadOnly]
    bool carIsAir;
    /// <summary>
    /// Scale recorded by CreateCar and restored by SaveMe.
    /// </summary>
    Vector3 carLocalScale = Vector3.one;
    /// <summary>
    /// Speed cap used by Update while the camera shows the worm.
    /// </summary>
    public float wormAnimationCarSpeed=8;


    /// <summary>
    /// 停车场向右移动地址，目的让玩家看到加满气后前进的效果
    /// </summary>
    public Vector3 parkStageWidth = -Vector3.right*8;
    /// <summary>
    /// Starting length of the ad countdown in unscaled seconds.
    /// </summary>
    public float gameStartAdInterval = 180f;
}
