/*
 * Drives a ground-bound chaser that pursues the target car. Each LateUpdate it measures its
 * horizontal gap to the car, picks a speed-performance entry and its speed limits, and adjusts
 * nowSpeed with whichever handler matches the current WormType. It then moves along the ground
 * slope found by raycasts. Per-station distance settings supply acceleration steps and gap
 * thresholds, and while following on screen at a mid-range gap it periodically spits eggs.
 * SetTarget must be called before LateUpdate runs, because UpdateLimitSpeed and
 * UpdateDistanceOffset dereference the target every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;
using GAF.Core;
using UnityEngine.UI;
using DG.Tweening;
using Lastbullets.Ingames.Utils;

public class Worm :GameDataInit {
    /// <summary>
    /// Holds the freeEmergencyCount snapshot taken by GetExData, matched to speedPerformanceList by
    /// position.
    /// </summary>
    private List<int> freeEmergencyValues = new List<int> ();
    string freeEmergencyCountKeyHeader = "freeEmergencyCount";

    /// <summary>
    /// Snapshots each entry's freeEmergencyCount into freeEmergencyValues so SetExData can restore
    /// them by index; the restore relies on speedPerformanceList keeping the same order, up to the shorter list's length.
    /// </summary>
    public override void GetExData() {
        base.GetExData ();
        this.RegisterValue (startPositionDistanceOffset, "startPositionDistanceOffset");
        this.RegisterValue (spitTimeLeft, "spitTimeLeft");

        for (int i = 0; i < speedPerformanceList.Count; i++) {
            freeEmergencyValues.Add (speedPerformanceList[i].freeEmergencyCount);
        }
    }

    public override void SetExData(List<EasyPrefabsStringData> list) {
        base.SetExData (list);
        for (int i = 0; i < speedPerformanceList.Count && i < freeEmergencyValues.Count; i++) {
            speedPerformanceList[i].freeEmergencyCount = freeEmergencyValues[i];
        }
    }

    public override void ResetState () {
        base.ResetState ();
        // Eggs from CreatEgg are tracked in eggList and handed to BgCtrl here. Clearing
        // inHurtState lets OnBulletHit register hits again at once.
        BgCtrl.DestroyAndClearList (ref eggList);
        inHurtState = false;
    }

    [ReadOnly]
    public float nowSpeed;
    [Header ("加速度速度:")]
    [ReadOnly]
    public float addSpeed = 0.1f;
    [ReadOnly]
    public float crazyAddSpeed = 0.1f;

    [Header ("汽车被撞增加速度:")]
    public float carHitAddSpeed = 0.1f;
    [Header ("汽车加速减少速度:")]
    public float carBoostSubSpeed = 0.1f;

    /// <summary>
    /// While crazy acceleration is on, speedLimitCurrentAdjustValue equals this value and raises
    /// the follow limit; otherwise it is 0.
    /// </summary>
    public float speedLimitAdjustValue = 10f;
    [ReadOnly]
    public float speedLimitCurrentAdjustValue = 0f;

    /// <summary>
    /// Recomputed every frame by UpdateLimitSpeed, which zeroes it first and then sets it from the
    /// chosen performance entry scaled by car speed.
    /// </summary>
    [ReadOnly]
    public float speedLimitValue = 2f;
    [ReadOnly]
    public float speedLimitMinValue;
    [ReadOnly]
    public Vector3 moveDir;
    [ReadOnly]
    public Vector3 moveSpeedVector = Vector3.zero;

    [Header ("Boss 速度性能配置")]
    public List<WormSpeedConfigure> speedPerformanceList = new List<WormSpeedConfigure> ();
    [Header ("距离范围配置(站点序号)")]
    public List<WormDistanceConfigure> stationDistanceStateValue = new List<WormDistanceConfigure> ();

    /// <summary>
    /// speedPerformanceList序列号
    /// </summary>
    [ReadOnly]
    public int speedPerformanceIndex = 0;

    public WormDistanceConfigure distanceStateValue;
    public int stationIndex = 0;
    [ReadOnly]
    public bool inHurtState = false;
    public float startPositionDistanceOffset = 10f;

    public float savemeSafeDuration = 2f;
    /// <summary>
    /// Rescue window in seconds, counted down in LateUpdate while non-negative. During the window,
    /// emergency braking costs no free count; a negative value means the window is inactive.
    /// </summary>
    public float savemeSaftLeft = -1f;
    /// <summary>
    /// Subtracted from nowSpeed once per accepted bullet hit. Further hits are ignored for
    /// hurtMinInterval seconds.
    /// </summary>
    public float hurtSpeedDecrease = 3f;
    public float hurtMinInterval = 10f;
    /// <summary>
    /// 追随点
    /// </summary>
    public Transform followPoint;
    /// <summary>
    /// Ground layers for the downward rays. The y part of offset lifts the origin of the ray below
    /// the chaser; the full offset places the ahead probe.
    /// </summary>
    public LayerMask layer;
    public Vector3 offset = Vector3.zero;
    [ReadOnly]
    public WormType wormType = WormType.Animate;
    [ReadOnly]
    public WormType oldwormType = WormType.Animate;
    public GameObject eatEffect;
    public GameObject blood;
    public GAFMovieClip movieClip;
    private Car target;
    [ReadOnly]
    public float distanceOffset;
    public float scareAnimationSpeedOffset =10f;
    [ReadOnly]
    public float scareAnimationTimeLeft;
    public Egg eggPrefab;
    public List<GameObject> eggList = new List<GameObject>();
    /// <summary>
    /// 吐出蛋的随机角度
    /// </summary>
    public float randomEggRoationRange = 15f;
    /// <summary>
    /// 吐부蛋的剩余时间
    /// </summary>
    public float spitTimeLeft = 20f;
    /// <summary>
    /// 吐出小怪圈距离
    /// </summary>
    public float spitDistanceOffset = 8f;
    /// <summary>
    /// 每次吐出蛋的换之前时间
    /// </summary>
    public float splitEggeOnceInterval;

    /// <summary>
    /// boss 在屏幕内的标记
    /// </summary>
    [ReadOnly]
    public bool wormInScreenFlag = false;
    /// <summary>
    /// 提速300预判结算的偏移值
    /// </summary>
    public float wormInScreenOffsetAdjust = 1f;
    /// <summary>
    /// 屏幕内boss 位置
    /// </summary>
    public Vector3 workFollowScreenPosition = Vector3.zero;


    /// <summary>
    /// 紧急状态减速
    /// </summary>
    public float emergencySpeedDecrease = 10f;
    /// <summary>
    /// Gaps below this count as emergency; this value is also the lower bound of the gap for
    /// spitting eggs.
    /// </summary>
    public float emergencyDistanceOffset = 4f;

    [ContextMenu ("LogSpeedPerformanceList")]
    void LogSpeedPerformanceList () {
        string template = "Index:{0}\t{1}{2}";
        string info = "";
        for (int i = 0; i < speedPerformanceList.Count; i++) {
            info += string.Format (template, i, speedPerformanceList[i].ToString (), "\n");
        }
        Debug.Log (info);
    }

    public bool InEmergencyState () {
        // True when the car is closer than emergencyDistanceOffset, including when the car is
        // level with or behind the follow point.
        if (distanceOffset < emergencyDistanceOffset) return true;
        return false;
    }

    public bool InDangerState () {
        if (distanceOffset < distanceStateValue.dangeDistance) return true;
        return false;
    }

    /// <summary>
    /// 获取得到警示图标大小
    /// </summary>
    public float GetDangeLocalScale () {
        // Maps the gap linearly to an icon scale of 0 to 1.5 and hides it (0) below 0.5. Example:
        // gap 10 gives (1 - 10/35) * 1.5 ≈ 1.07, gap 30 gives ≈ 0.21 and so 0, and a negative gap
        // clamps to 1.5. The icon vanishes beyond a gap of about 23.3.
        Vector2 desireScaleRange = new Vector2 (0.5f, 1.5f);

        float desireScale = (1f - distanceOffset / 35) * desireScaleRange.y;
        desireScale = Mathf.Clamp (desireScale, 0, desireScaleRange.y);
        if (desireScale < desireScaleRange.x) desireScale = 0;
        return desireScale;
    }

    public bool InCrazyAccelerate () {
        return !(speedLimitCurrentAdjustValue <= 0);
    }

    public void ToggleCrazyAccelerate (bool isOn) {
        // The state is compared before it is changed, so InGame is notified only on real
        // transitions, even though this runs every frame.
        bool changeFlag = InCrazyAccelerate () != isOn;
        if (isOn) speedLimitCurrentAdjustValue = speedLimitAdjustValue;
        else speedLimitCurrentAdjustValue = 0;
        if (changeFlag) {
            InGame.single.FreshWormCrazyAcceleration (isOn);
        }
    }

    public int GetFreeEmergencyCount () {
        return speedPerformanceList[Mathf.Clamp (speedPerformanceIndex, 0, speedPerformanceList.Count - 1)].freeEmergencyCount;
    }

    public void CheckUseFreeEmergency () {
        if (InEmergencyState ()) {
            // A rescue window brakes for free. Otherwise each call made in the emergency state
            // while counts remain spends one count from the current performance entry.
            if (savemeSaftLeft >= 0 || GetFreeEmergencyCount () > 0) {
                ApplyEmergencySpeed ();
                if (savemeSaftLeft < 0) {
                    speedPerformanceList[Mathf.Clamp (speedPerformanceIndex, 0, speedPerformanceList.Count - 1)].freeEmergencyCount--;
                }
            }
        }
    }

    private void ApplyEmergencySpeed () {
        // Clamped to at most the current nowSpeed, so it can only slow down. Example: car x speed
        // 15 and decrease 10 give 5, unless nowSpeed is already below 5.
        nowSpeed = Mathf.Clamp (target.realSpeed.x - emergencySpeedDecrease, 0, nowSpeed);
    }

    [ContextMenu ("UpdateWormScreenState")]
    void UpdateWormScreenState () {
        // The probe is shifted right by wormInScreenOffsetAdjust. The chaser counts as on screen
        // once that point's screen x is positive.
        workFollowScreenPosition = InGame.single.WorldToScreenPoint (followPoint.position + Vector3.right * wormInScreenOffsetAdjust);
        wormInScreenFlag = workFollowScreenPosition.x > 0;
    }


    void Start () {
        Main.Sington ().PlaySound ("wormrun", this.transform.position, this.transform, true, 0.0f, 1f, 0, 0);
    }

    /// <summary>
    /// Matches Spine's animation-event signature. It spawns a pooled explosion at eatEffect's
    /// position and sets it up there.
    /// </summary>
    void Tu (Spine.AnimationState state, int trackIndex, Spine.Event e) {
        var explosion = PathologicalGames.PoolManager.Pools["Pool"].Spawn ("carExplode", eatEffect.transform.position, Quaternion.Euler (0, 0, 0));
        explosion.GetComponent<CarExplorer> ().ClearExplorer (eatEffect.transform.position, 3, true);
    }

    public void SetToNormalFollow () {
        // Calls InGame.Skip when showWormAniamtionState is non-negative, the same value that gates
        // the tutorial branch of UpdateLimitSpeed.
        if (InGame.single.showWormAniamtionState >= 0)
            InGame.single.Skip ();
        SetWormType (WormType.Follow);
    }
    public void SetToAnimate () {
        SetWormType (WormType.Animate);
    }
    private void SetWormType (WormType type) {
        // oldwormType changes only on a real switch, so repeated calls keep the last distinct
        // previous mode.
        if (wormType != type) {
            oldwormType = wormType;
        }
        wormType = type;
    }
    public void SetMoveFar () {
        SetWormType (WormType.MoveTofar);
        // Fades the run sound group started in Start down to silence over one second.
        FadeRunSound (0f, 1f);
    }

    public void FadeRunSound (float newVolume, float fadeTime) {
        MasterAudio.FadeSoundGroupToVolume ("wormrun", newVolume, fadeTime);
    }
    public void SetScareAnimation (float time) {
        scareAnimationTimeLeft = time;
        SetWormType (WormType.ScareAnimation);
        FadeRunSound (1f, 1f);
    }
    public void SetTarget (Car targetCar) {
        target = targetCar;
    }
    void SetXSpeedSample (float xSpeed) {
        // Turns a horizontal speed into speed along the slope so that nowSpeed * moveDir.x equals
        // xSpeed. Example: 12 with moveDir.x 0.8 gives 15. With moveDir.x 0 the result is
        // float.MaxValue, or NaN for 0/0, which MoveDiretion then zeroes.
        nowSpeed = Mathf.Clamp (xSpeed / moveDir.x, 0f, float.MaxValue);
    }

    public void SetStationIndex (int stationTargetIndex) {
        stationIndex = stationTargetIndex;
        FreshDistanceStateInfos ();
    }

    [ContextMenu ("FreshDistanceStateInfos")]
    public void FreshDistanceStateInfos () {
        // Out-of-range stations reuse the nearest end entry. Example: with 3 entries, station 5
        // uses entry 2.
        int index = Mathf.Clamp (stationIndex, 0, stationDistanceStateValue.Count - 1);
        distanceStateValue = stationDistanceStateValue[index];
        addSpeed = distanceStateValue.addSpeed;
        crazyAddSpeed = distanceStateValue.crazyAddSpeed;
        InGame.single.sceneCtrl.zombieAddDistance = distanceStateValue.zombieDistanceInterval;
        List<GameDataEditor.GDEStationData> stationList = Main.Sington ().GetData ().stationList;
        // Station game data is clamped on its own, so its length may differ from
        // stationDistanceStateValue.
        var station = stationList[Mathf.Clamp (stationIndex, 0, stationList.Count - 1)];
        InGame.single.sceneCtrl.changeDistance = station.distance;
    }

    public void AdjustAddSpeed (float adjustValue) {
        // Changes the stored station entries for good. The live addSpeed field only changes on the
        // next FreshDistanceStateInfos call.
        for (int i = 0; i < stationDistanceStateValue.Count; i++) {
            stationDistanceStateValue[i].addSpeed += adjustValue;
        }
    }

    /// <summary>
    /// 安装距离排序速度数据
    /// </summary>
    [ContextMenu ("UpdateLimitSpeed")]
    public void UpdateLimitSpeed () {
        speedLimitValue = 0f;

        // Tutorial phase (no intro animation, FreeNos triggered, Gun not yet): takes the first
        // entry whose max limit exceeds 110% of car speed, else the last entry. Example: carSpeed
        // 20 needs a max above 22.
        if (InGame.single.showWormAniamtionState < 0 &&
            InGameTutorial.CheckTutorialTrigger (InGameTutorial.TutorialTarget.FreeNos) &&
            !InGameTutorial.CheckTutorialTrigger (InGameTutorial.TutorialTarget.Gun)) {
            int finalUsablePerformanceSpeedIndex = speedPerformanceList.Count - 1;

            for (int i = 0; i < speedPerformanceList.Count; i++) {
                if (speedPerformanceList[i].GetLimitMaxValue (target.carSpeed) > 1.1f * target.carSpeed) {
                    finalUsablePerformanceSpeedIndex = i;
                    break;
                }
            }

            SetSpeedPerformance (finalUsablePerformanceSpeedIndex);
        } else if (target.cardata.garageLevel < InGame.single.vehicleTargetDegree &&
            InGame.single.vehicleTargetDegreeMaxOffset < speedPerformanceList.Count) {

            // Under-levelled car: needs as many entries with max limit ≥ car speed as the level
            // shortfall. Example: target degree 5, garage level 3, and qualifying entries 1 and 4
            // give index 4; with too few qualifiers the last entry is used.
            int targetDengeeFitInx = InGame.single.vehicleTargetDegree - target.cardata.garageLevel;

            int finalUsablePerformanceSpeedIndex = speedPerformanceList.Count - 1;
            for (int i = 0; i < speedPerformanceList.Count; i++) {
                if (speedPerformanceList[i].GetLimitMaxValue (target.carSpeed) >= 1f * target.carSpeed) {
                    targetDengeeFitInx--;
                }

                if (targetDengeeFitInx <= 0) {
                    finalUsablePerformanceSpeedIndex = i;
                    break;
                }
            }

            // Steps back by the max offset, but never below the normal distance/time index.
            // Example: 4 with offset 1 and normal index 2 gives 3.
            if (InGame.single.vehicleTargetDegreeMaxOffset >= 0) {
                finalUsablePerformanceSpeedIndex = Mathf.Max (finalUsablePerformanceSpeedIndex - InGame.single.vehicleTargetDegreeMaxOffset, GetNormalSpeedPerformance ());
            }

            SetSpeedPerformance (finalUsablePerformanceSpeedIndex);
        } else {
            SetSpeedPerformance (GetNormalSpeedPerformance ());
        }
    }

    private int GetNormalSpeedPerformance () {
        float distanceValue = InGame.single.distance;
        float currentUseTime = InGame.single.currentUseTime;

        int index = 0;
        // Scans down to index 1 only, so index 0 is the fallback and its thresholds are never
        // checked. Example: distance 500 and distanceStart values [0, 300, 800] with unreached
        // times give 1.
        for (int i = speedPerformanceList.Count - 1; i > 0; i--) {
            if (speedPerformanceList[i].distanceStart <= distanceValue || speedPerformanceList[i].timeStart <= currentUseTime) {
                index = i;
                break;
            }
        }
        return index;
    }

    /// <summary>
    /// 设置速度表现记录
    /// </summary>
    private void SetSpeedPerformance (int index) {
        this.speedPerformanceIndex = index;
        // index must be a valid index into speedPerformanceList. Both limits are scaled by the car's
        // current speed.
        speedLimitValue = speedPerformanceList[index].GetLimitMaxValue (target.carSpeed);
        speedLimitMinValue = speedPerformanceList[index].GetLimitMinValue (target.carSpeed);
    }

    void MoveToFarSpeedDeal () {
        if (wormType != WormType.MoveTofar) return;
        // Closer than the follow distance it stops so the car pulls away. Beyond that it is
        // snapped to exactly that gap behind the car and matched to the car's horizontal speed.
        if (distanceOffset < distanceStateValue.followDistanceValue) {
            nowSpeed = 0;
        } else {
            nowSpeed = Mathf.MoveTowards (nowSpeed, 0, crazyAddSpeed * 2 * Time.deltaTime);
            TansfromEx.SetPX (transform, target.transform.position.x - distanceStateValue.followDistanceValue);
            SetXSpeedSample (target.realSpeed.x);
        }
    }

    void AnimateSpeedDeal () {
        if (wormType != WormType.Animate) return;
    }

    void FollowSpeedDeal () {
        if (wormType != WormType.Follow) return;
        // Above the limit or in crazy mode it moves to the limit in crazyAddSpeed steps. If the
        // car is ahead, has carMotoDir 0 and is slower, it eases toward the car's speed but not
        // below the minimum limit. Otherwise it accelerates toward the limit, and with the car
        // level or behind it brakes to 0. The emergency check runs after this.
        UpdateCrazyAccelerateState ();

        if (nowSpeed > speedLimitValue + speedLimitCurrentAdjustValue || InCrazyAccelerate ()) {
            nowSpeed = Mathf.MoveTowards (nowSpeed, speedLimitValue + speedLimitCurrentAdjustValue, crazyAddSpeed);
        } else {
            if (distanceOffset > 0) {
                if (target.carMotoDir == 0 && target.realSpeed.x < nowSpeed) {
                    nowSpeed = Mathf.MoveTowards (nowSpeed, Mathf.Max (target.realSpeed.x, speedLimitMinValue), crazyAddSpeed); //靠近刹车时，boss速度跟随汽车速度变化
                } else {
                    nowSpeed = Mathf.MoveTowards (nowSpeed, speedLimitValue + speedLimitCurrentAdjustValue, addSpeed); //根据当前路程距离，调整boss 当前速度上限
                }
            } else {
                nowSpeed = Mathf.MoveTowards (nowSpeed, 0, crazyAddSpeed);
            }
        }

        CheckUseFreeEmergency ();
    }
    void UpdateCrazyAccelerateState () {
        // Hysteresis: on when farther than the follow distance, off only once closer than the
        // midpoint of the near and follow distances. Example: follow 20 and near 10 switch on
        // above 20 and off below 15; between them the state is kept.
        if (distanceOffset > distanceStateValue.followDistanceValue) {
            ToggleCrazyAccelerate (true);
        } else if (speedLimitCurrentAdjustValue > 0 && distanceOffset < distanceStateValue.followDistanceValue) {
            if (distanceOffset < (distanceStateValue.nearDistanceValue + distanceStateValue.followDistanceValue) / 2) {
                ToggleCrazyAccelerate (false);
            }
        }
    }

    void ScareAnimationSpeedDeal () {
        // Example with car speed 20 and offset 10: beyond the near distance nowSpeed becomes 30
        // directly; between near and the danger/emergency midpoint the chaser matches 25
        // horizontally; closer than that midpoint it matches 20.
        if (wormType != WormType.ScareAnimation) return;
        ToggleCrazyAccelerate (true);
        startPositionDistanceOffset = 0;
        if (distanceOffset > distanceStateValue.nearDistanceValue) {
            nowSpeed = Mathf.Clamp (target.realSpeed.x + scareAnimationSpeedOffset, 0, float.MaxValue);
        } else if (distanceOffset < (distanceStateValue.dangeDistance + emergencyDistanceOffset) / 2) {
            SetXSpeedSample (target.realSpeed.x);
        } else {
            SetXSpeedSample (target.realSpeed.x + scareAnimationSpeedOffset / 2);
        }

        // The timer only runs while close and on screen, then hands control to normal following.
        if (InDangerState () && wormInScreenFlag) {
            scareAnimationTimeLeft -= Time.deltaTime;
            if (scareAnimationTimeLeft <= 0) {
                SetToNormalFollow ();
            }
        }
    }

    void MoveDiretion () {

        if (double.IsNaN (nowSpeed)) nowSpeed = 0;
        if (nowSpeed < 0) nowSpeed = 0;
        var position = transform.position;
        position.y += offset.y;

        // Both rays must hit ground within 100 units below the chaser before it snaps to the
        // ground and takes the slope from the below-point to the ahead-point.
        RaycastHit2D[] groundHits = Physics2D.RaycastAll (position, -Vector2.up, 1000f, layer);
        RaycastHit2D[] aheadHits = Physics2D.RaycastAll (transform.position + offset, -Vector2.up, 1000f, layer);
        if (groundHits.Length != 0 && groundHits[0].point.y > transform.position.y - 100 && aheadHits.Length != 0 && aheadHits[0].point.y > transform.position.y - 100) {
            var aheadPoint = (Vector3) aheadHits[0].point;
            var groundPoint = (Vector3) groundHits[0].point;
            position = transform.position;
            position.y = groundHits[0].point.y;
            transform.position = position;
            moveDir = (aheadPoint - groundPoint).normalized;
        }
        if (aheadHits.Length != 0) {
            moveSpeedVector.x = nowSpeed * moveDir.x;
            moveSpeedVector.y = nowSpeed * moveDir.y;
        }
        // Translate moves along the object's local axes by default.
        transform.Translate (moveSpeedVector * Time.deltaTime);
    }
    public bool CheckSpitEggCondition () {
        bool spitEggState = false;
        // The timer counts down only while non-negative and stays at or below zero until SpitEgg
        // resets it. Spitting then happens on the first frame that passes these checks: Run state,
        // Follow mode, performance index above 0, on screen, and a gap between the emergency and
        // spit distances (e.g. 6 with 4 and 8).
        if (spitTimeLeft >= 0) {
            spitTimeLeft -= Time.deltaTime;
        }
        if (spitTimeLeft <= 0 &&
            InGame.single.gamestate == InGame.GameState.Run) {
            spitEggState = true;
        }
        if (spitEggState) {
            if (wormType != WormType.Follow || speedPerformanceIndex <= 0 || !wormInScreenFlag) {
                spitEggState = false;
            }
        }

        if (spitEggState) {
            if (distanceOffset > spitDistanceOffset || distanceOffset < emergencyDistanceOffset) {
                spitEggState = false;
            }
        }
        return spitEggState;
    }
    public void SpitEgg () {
        spitTimeLeft = distanceStateValue.spitEggInterval;
        // Schedules stationIndex + 1 spits spaced splitEggeOnceInterval apart, e.g. station 2
        // gives delays 0, i and 2i. DOTween's third argument makes these delays ignore time scale,
        // unlike the inner delays in SplitEggeOnce.
        for (int i = 0; i <= stationIndex; i++) {
            DOVirtual.DelayedCall (splitEggeOnceInterval * i, SplitEggeOnce, true);
        }
    }
    private void SplitEggeOnce () {
        movieClip.setSequence ("pentu", true);
        DOVirtual.DelayedCall (0.333333f, CreatEgg, false);
        DOVirtual.DelayedCall (0.6666666f, () => {
            movieClip.setSequence ("zoulu", true);
        }, false);
    }
    private void CreatEgg () {
        // The random roll only sets the launch direction: velocity follows the rotated right axis
        // at the car's speed plus 20, and then the rotation is reset.
        Egg egg = Instantiate (eggPrefab, eatEffect.transform.position, eatEffect.transform.rotation);
        eggList.Add (egg.gameObject);
        egg.transform.Rotate (0, 0, Random.Range (-randomEggRoationRange, randomEggRoationRange), Space.Self);
        egg.rigid.velocity = egg.transform.right * ((target.rigid.velocity.magnitude) + 20);
        egg.transform.rotation = Quaternion.identity;
        egg.target = target.transform;
        Main.Sington ().PlaySound ("wormeat", this.transform.position, this.transform, 1f, 1f, 0, 0);
    }
    void LateUpdate () {
        // Order matters: screen state feeds limits and spitting, the gap feeds the mode handlers,
        // and nowSpeed is final before MoveDiretion uses it. Each handler returns unless its mode
        // is active. The S key forces a spit regardless of conditions.
        if (InGame.IsNullItem) return;
        if (savemeSaftLeft >= 0) {
            savemeSaftLeft -= Time.deltaTime;
        }
        UpdateWormScreenState ();
        UpdateLimitSpeed ();
        UpdateDistanceOffset ();
        MoveToFarSpeedDeal ();
        AnimateSpeedDeal ();
        FollowSpeedDeal ();
        ScareAnimationSpeedDeal ();
        MoveDiretion ();
        if (CheckSpitEggCondition () || Input.GetKeyDown (KeyCode.S)) {
            SpitEgg ();
        }
    }
    public void UpdateDistanceOffset () {
        // Example: car at x 50 and follow point at x 42 give 8.
        distanceOffset = target.transform.position.x - followPoint.position.x;
    }

    public void PlayAngry () {
        Main.Sington ().PlaySound ("wormangry", this.transform.position, this.transform, false, 1, 1, 0, 0);
        movieClip.setSequence ("zoulu", true);
    }
    public void PlayEat () {
        Main.Sington ().PlaySound ("wormeat", this.transform.position, this.transform, 1f, 1f, 0, 0);
        movieClip.setSequence ("yao", true);
        DOVirtual.DelayedCall (0.6666666f, () => {
            movieClip.setSequence ("daiji", true);
        }, false);
    }
    public void OnBulletHit (GameObject targetBullet) {
        // Cancelling first keeps a single pending reset. A hit can drive nowSpeed negative;
        // MoveDiretion clamps it to 0.
        if (inHurtState || !wormInScreenFlag) return;
        inHurtState = true;
        nowSpeed -= hurtSpeedDecrease;
        CancelInvoke ("ResetHurtState");
        Invoke ("ResetHurtState", hurtMinInterval);
    }
    public void ResetHurtState () {
        inHurtState = false;
    }
    void OnCollisionEnter2D (Collision2D coll) {
        // Car or car-body colliders end the game unless tagged Bullet or Pet. Zombie-layer objects
        // need a Zombie component.
        if (Car.isCarLayer (coll.collider) || Car.isCarBodyLayer (coll.collider)) {
            if (coll.gameObject.tag == "Bullet" || coll.gameObject.tag == "Pet") return;
            InGame.single.Gameover ();
        }
        if (LayerMask.LayerToName (coll.gameObject.layer) == "Zombie") {
            coll.gameObject.GetComponent<Zombie> ().Dead ();
            Main.Sington ().PlaySound ("wormeat", this.transform.position, this.transform, 1f, 1f, 0, 0);
            Instantiate (blood, coll.gameObject.transform.position, Quaternion.Euler (0, 0, 0));
        }
    }

    public enum WormType {
        MoveTofar,
        Animate,
        Follow,
        ScareAnimation
    }
}
