/*
 * Drives an endlessly scrolling level from LateUpdate. It keeps a window of road pieces ahead of
 * and behind the camera, and it spawns zombies ahead of the camera, fly items on a cooldown and
 * foreground sprites by camera travel. When the distance since leaving a station nears
 * changeDistance, it swaps to the next scene's data. InitLevelScene must run first to pick the
 * opening scene and fill road, because the per-frame road step reads both ends of that list.
 * Station positions are cumulative sums of station distances from the game data, converted to
 * world x through InGame, and ResetState empties roads, items and scene history so the next
 * InitLevelScene rebuilds.
 */
using System.Collections.Generic;
using UnityEngine;
using ExtensityMethodLibrary;
using GameDataEditor;
using BRAVONIA.UI;
using PathologicalGames;

public class BgCtrl : GameDataInit
{
    /// <summary>
    /// Captured by GetExData and written back by SetExData, so nextstation returns to where it
    /// stood when the data was read.
    /// </summary>
    Vector3 nextStationInitPosition;
    /// <summary>
    /// Number of normal roads built with the special flag once CheckCreateSpecialRoad finds a
    /// balance or flip tutorial pending.
    /// </summary>
    public int specialRoadCreateCount = 2;
    /// <summary>
    /// Only a lower bound; InitLevelScene raises it to cover the car's start position.
    /// </summary>
    public int initRoadCount = 3;
    public bool debug_ForceCreateFlat;
    public bool debug_ForceCreateSpecial;
    public bool debug_ForceCreateCoin;
    /// <summary>
    /// RoadFreash treats the last entry as the frontmost piece and the first as the rearmost, so
    /// the list must not be empty while LateUpdate runs.
    /// </summary>
    public List<Road> road = new List<Road>();
    public ParkStage parkStage;
    public GameObject scenePai;
    public Station parkStation;
    public NestStation nextstation;
    public GameCamera cameraTarget;
    public BgMover bg;
    public LayerMask rayLayer;
    /// <summary>
    /// Counts down once per normal road built in RoadFreash; while above zero those roads are
    /// requested as special.
    /// </summary>
    [SerializeField, ReadOnly]
    public int specialRoadCreateLeft;
    [SerializeField, ReadOnly]
    bool requireBalanceSpecial;
    [SerializeField, ReadOnly]
    bool requireFlipSpecial;
    public int totalRoadCount;
    public SceneData sceneData;//当前场景数据
    public SceneData sceneData2;//下一个场景数据
    [Header("是否切换场景:")]
    public bool changeScene;
    public int changeCount = 0;
    public float maxY;
    public float minY;
    public float changeSceneDetectOffset = 110F;//斑马线的出现位置
    public float roadUnitLength = 100;
    public GameObject[] zombiePrefabs;
    public GameObject[] flyItemPrefabs;
    public float flyItemRate = 1;
    List<FlyItem> flyItemList = new List<FlyItem>();
    /// <summary>
    /// Relative weights in the same order as flyItemPrefabs; refilled from each FlyItem's change
    /// only when flyItemList no longer matches the prefab count.
    /// </summary>
    public List<float> flyItemChanceList = new List<float>();
    /// <summary>
    /// Cumulative band, start to end within 0..1, for each prefab; rebuilt by CaculateItemChange
    /// and searched by GetItem.
    /// </summary>
    List<Vector2> flyItemChanceVectorList = new List<Vector2>();
    /// <summary>
    /// When set, weights are divided by their real sum; otherwise the sum is floored at 1, so
    /// weights adding up to less than 1 leave part of 0..1 uncovered.
    /// </summary>
    public bool recaculateFlyItemChange;
    [System.Serializable]
    public class ZombieIntervalConfig
    {
        public Vector2 scaleDistanceRange;
        public Vector2 intervaleRange;
        /// <summary>
        /// Both bounds are inclusive, so a distance on a shared edge matches whichever config comes
        /// first in the list.
        /// </summary>
        public bool IsTargetConfig(float currentScaleDistance)
        {
            return scaleDistanceRange.x <= currentScaleDistance && currentScaleDistance <= scaleDistanceRange.y;
        }
        public float GetInterval(float currentScaleDistance)
        {
            // InverseLerp clamps to 0..1, so distances outside the range give an endpoint
            // interval. Example: range (0, 1000), intervals (60, 20) and distance 250 give t =
            // 0.25 and 60 + (20 - 60) * 0.25 = 50.
            var value = Mathf.InverseLerp(scaleDistanceRange.x, scaleDistanceRange.y, currentScaleDistance);
            return Mathf.Lerp(intervaleRange.x, intervaleRange.y, value);
        }
    }
    /// <summary>
    /// Searched in order by GetZombieDistanceInterval; the last entry also serves any distance that
    /// no earlier entry covers.
    /// </summary>
    public List<ZombieIntervalConfig> zombieIntervalConfig = new List<ZombieIntervalConfig>();

    [Header("僵尸每次添加的距离(多少距离加一只):")]
    public float _zombieAddDistance = 10;
    /// <summary>
    /// Added to every spawn gap on top of the configured interval.
    /// </summary>
    public float zombieAddDistanceAdjust;
    public float zombiePositionForwardDistance = 2;

    [Header("前景每次添加的距离(多少距离加一个):")]
    public float topViewAddDistance = 10;
    public float topViewCameraPositionMaxLimit = 6;
    /// <summary>
    /// Tested as an integer roll from 0 to 99 below ratio * 100, so 0.3 gives 30 chances in 100 per
    /// step.
    /// </summary>
    public float topViewCreateRatio = 0.3F;

    [Header("道具刷新的时间间隔(飞起来的时候添加):")]
    public float itemAddTimeDistance = 5;
    [SerializeField, ReadOnly]
    bool isCanCreatItem = true;
    [Header("场景切换的距离:")]
    public float changeDistance = 1500;
    public Transform topViewParent;
    public TopView topViewPrefab;
    /// <summary>
    /// True from ExitPark until ChangeSceneDetect queues the next scene; while false, both scene
    /// detection and foreground spawning stop.
    /// </summary>
    [SerializeField]
    bool hasPassScene = true;
    /// <summary>
    /// Camera x at the last foreground check; zero means the marker is not yet set.
    /// </summary>
    float oldTopWiewX = 0F;

    /// <summary>
    /// Kept in spawn order; only the head is pruned, once per frame, when its object is inactive,
    /// so despawned zombies further back stay until they reach the front.
    /// </summary>
    public List<GameObject> sceneZombieList = new List<GameObject>();
    public bool forceOrderBeforeAllUsed = true;
    /// <summary>
    /// One entry is appended per GetNextScene call, with repeats possible in forced order;
    /// GetNextScene reads the last entry and GetSceneData indexes it by station.
    /// </summary>
    public List<SceneData> useedSceneDataList = new List<SceneData>();


    /// <summary>
    /// Last collider hit by the ground ray in BgFreash; a different hit resets targetPosition.
    /// </summary>
    GameObject nowroad;
    [SerializeField, ReadOnly]
    Vector3 zombieTargetPosition = Vector3.zero;
    /// <summary>
    /// Stays true while the gun tutorial trigger reports true; once it reports false it is not
    /// queried again until ResetState.
    /// </summary>
    bool waitForGunTutorial = true;

    public int detectNullWaitForClearRoadInterval = 10;
    [ReadOnly]
    public List<GameObject> waitForClearItems = new List<GameObject>();

    Vector3 targetPosition;

    bool creatZombie;

    bool hasInit = false;

    [SerializeField]
    float oldDistance;
    [SerializeField, ReadOnly]
    int detectNullWaitForClearRoadIntervalLeft;//用作延迟清理

    #region GameDataInit
    /// <summary>
    /// Must run before SetExData, or the stored station position is still the default.
    /// </summary>
    public override void GetExData()
    {
        base.GetExData();
        CheckRequireObject();
        nextStationInitPosition = nextstation.transform.position;
    }

    public override void SetExData(List<EasyPrefabsStringData> list)
    {
        base.SetExData(list);
        nextstation.transform.position = nextStationInitPosition;
    }

    /// <summary>
    /// Clears hasInit and the scene history, so the next InitLevelScene again starts from the scene
    /// named by nowScene and lays fresh roads.
    /// </summary>
    public override void ResetState()
    {
        base.ResetState();
        hasInit = false;
        DestroyAndClearList(ref waitForClearItems);
        DespanRoadAndClearList(ref road);
        road.Clear();
        useedSceneDataList.Clear();
        requireBalanceSpecial = false;
        requireFlipSpecial = false;
        specialRoadCreateLeft = 0;
        totalRoadCount = 0;
        waitForGunTutorial = true;
    }
    /// <summary>
    /// Returns each non-null road to "RoadPool" instead of destroying it, then empties the list.
    /// </summary>
    public void DespanRoadAndClearList(ref List<Road> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null)
            {
                PoolManager.Pools["RoadPool"].Despawn(list[i].transform);
            }
        }
        list.Clear();
    }
    /// <summary>
    /// Destroys each entry's whole GameObject; entries already destroyed compare as null under
    /// Unity's equality and are skipped.
    /// </summary>
    public static void DestroyAndClearList(ref List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null)
            {
                Destroy(list[i].gameObject);
            }
        }
        list.Clear();
    }
    #endregion
    /// <summary>
    /// Returns the first config whose range holds the distance, and uses the last config as a
    /// fallback even when its range does not hold it, so the error path and 60 are reached only
    /// with an empty list.
    /// </summary>
    public float GetZombieDistanceInterval(float currentScaleDistance)
    {
        for (int i = 0; i < zombieIntervalConfig.Count; i++)
        {
            if (i == zombieIntervalConfig.Count - 1 || zombieIntervalConfig[i].IsTargetConfig(currentScaleDistance))
            {
                return zombieIntervalConfig[i].GetInterval(currentScaleDistance);
            }
        }
        Debug.LogError("Error Zombie Interval Config of " + currentScaleDistance + " -> " + Time.realtimeSinceStartup);
        return 60;
    }

    /// <summary>
    /// Every read recomputes the interval from the current game distance and overwrites the backing
    /// field, so a value set through the setter lasts only until the next read.
    /// </summary>
    public float zombieAddDistance
    {
        get
        {
            _zombieAddDistance = GetZombieDistanceInterval(InGame.single.distance);
            return _zombieAddDistance;
        }
        set
        {
            _zombieAddDistance = value;
        }
    }
    public float nextZombieDistanceOffset
    {
        get
        {

            return zombieAddDistance + zombieAddDistanceAdjust;
        }
    }
    /// <summary>
    /// Each holder is created lazily at the origin and rebuilt if destroyed; being static, it is
    /// shared by every BgCtrl, and the three holders below follow the same pattern.
    /// </summary>
    static Transform _roadCoinsParent;
    public static Transform roadCoinsParent
    {
        get
        {
            if (_roadCoinsParent == null)
            {
                _roadCoinsParent = new GameObject("RoadCoinsParent").transform;
                _roadCoinsParent.localScale = Vector3.one;
                _roadCoinsParent.localRotation = Quaternion.identity;
                _roadCoinsParent.position = Vector3.zero;
            }
            return _roadCoinsParent;
        }
    }
    static Transform _roadsParent;
    public static Transform roadsParent
    {
        get
        {
            if (_roadsParent == null)
            {
                _roadsParent = new GameObject("RoadsParent").transform;
                _roadsParent.localScale = Vector3.one;
                _roadsParent.localRotation = Quaternion.identity;
                _roadsParent.position = Vector3.zero;
            }
            return _roadsParent;
        }
    }
    static Transform _zombiesParent;
    public static Transform zombiesParent
    {
        get
        {
            if (_zombiesParent == null)
            {
                _zombiesParent = new GameObject("ZombiesParent").transform;
                _zombiesParent.localScale = Vector3.one;
                _zombiesParent.localRotation = Quaternion.identity;
                _zombiesParent.position = Vector3.zero;
            }
            return _zombiesParent;
        }
    }
    static Transform _otherParents;
    public static Transform otherParents
    {
        get
        {
            if (_otherParents == null)
            {
                _otherParents = new GameObject("OtherParents").transform;
                _otherParents.localScale = Vector3.one;
                _otherParents.localRotation = Quaternion.identity;
                _otherParents.position = Vector3.zero;
            }
            return _otherParents;
        }
    }

    /// <summary>
    /// Restarts the countdown, then strips destroyed entries from this list and from the worm's egg
    /// list.
    /// </summary>
    public void CullNullWaitForClearItemList()
    {
        detectNullWaitForClearRoadIntervalLeft = detectNullWaitForClearRoadInterval;
        ExtensityMethod.ClearNullItem(ref waitForClearItems);
        ExtensityMethod.ClearNullItem(ref InGame.single.worm.eggList);
    }
    /// <summary>
    /// Called once per road despawned in RoadFreash, so with an interval of 10 the cull runs on
    /// every tenth removal.
    /// </summary>
    public void CheckCullNullWaitForClearItemsList()
    {
        detectNullWaitForClearRoadIntervalLeft--;
        if (detectNullWaitForClearRoadIntervalLeft <= 0)
        {
            CullNullWaitForClearItemList();
        }
    }
    void Start()
    {
    }
    /// <summary>
    /// InitData runs on every call, but the scene pick and road fill happen only once until
    /// ResetState clears hasInit.
    /// </summary>
    public void InitLevelScene()
    {
        InitData();
        if (hasInit) { return; }
        hasInit = true;
        sceneData = GetNextScene();
        // Example: a start x of 340 with units of 100 gives RoundToInt(3.4) + 1 = 4, which
        // replaces the default of 3.
        var initPathCountByScreenWidth = Mathf.RoundToInt(InGame.single.carStartPositionValue.x / roadUnitLength) + 1;
        initRoadCount = Mathf.Max(initRoadCount, initPathCountByScreenWidth);
        // Nothing in this loop changes totalRoadCount itself, so it ends only through
        // CreatFlatRoad advancing the count.
        while (totalRoadCount < initRoadCount)
        {
            sceneData.CreatFlatRoad(this, roadUnitLength);
        }
        // The background is anchored at the world position of the current station.
        bg.Init(cameraTarget.cameraTransfrom, sceneData, InGame.single.GetRealPosition(GetNextStationScalePosition(0)));
        BgSeperateFresh();
    }

    /// <summary>
    /// Outside play mode it searches the scene; in play it falls back to the garage's station, the
    /// static next station and the game camera. parkStation must end up non-null, because its
    /// fields are read right after.
    /// </summary>
    [ContextMenu("CheckRequireObject")]
    public void CheckRequireObject()
    {
        if (!Application.isPlaying)
        {
            InGame.CheckAndFindObjectOfType<Station>(ref parkStation);
        }
        if (parkStation == null)
        {
            parkStation = GaragePort.single.garage.station;
        }
        scenePai = parkStation.scenePai;
        parkStage = parkStation.parkStage;
        if (nextstation == null)
        {
            nextstation = NestStation.nextStation;
        }
        InGame.CheckAndFindObjectOfType(ref nextstation);
        if (cameraTarget == null)
        {
            cameraTarget = InGame.single.gameCamera;
        }
        if (!Application.isPlaying)
        {
            InGame.CheckAndFindObjectOfType(ref cameraTarget);
        }
    }
    /// <summary>
    /// Among active zombies ahead of the camera, returns the one with the smallest positive x gap,
    /// or null if there is none.
    /// </summary>
    public GameObject GetNearestzombieWithCar()
    {
        GameObject result = null;
        if (sceneZombieList.Count == 0)
        {
            return result;
        }
        float nearestDistance = float.MaxValue;
        for (int i = 0; i < sceneZombieList.Count; i++)
        {
            var distanceAhead = sceneZombieList[i].transform.position.x - cameraTarget.transform.position.x;
            // Only zombies ahead of the camera count, and not those already despawned to the pool.
            if (sceneZombieList[i].activeSelf && distanceAhead > 0 && distanceAhead < nearestDistance)
            {
                result = sceneZombieList[i];
                nearestDistance = distanceAhead;
            }
        }
        return result;
    }
    /// <summary>
    /// Scene detection runs before RoadFreash, so a scene change queued this frame can be built in
    /// the same frame if the front road is close enough.
    /// </summary>
    void LateUpdate()
    {
        if (InGame.IsNullItem)
        {
            return;
        }
        CheckParkStagePosition();
        ChangeSceneDetect();
        if (!cameraTarget.moveBgScroll)
        {
            BgFreash();
        }
        RoadFreash();
        ZombieFreash();
        TopViewFreash();
        ItemFreash();
    }
    void ItemFreash()
    {
        // At most one item per itemAddTimeDistance seconds, and only while the camera is far and
        // the game is running.
        if (cameraTarget.IsFarState() && isCanCreatItem && InGame.single != null && InGame.single.gamestate == InGame.GameState.Run)
        {
            isCanCreatItem = false;
            // The cooldown starts before the rolls, so a failed roll still uses up the window.
            Invoke("ItemCanCreat", itemAddTimeDistance);
            // Two rolls must both pass: luck against 0..100, then flyItemRate against 0..1.
            if (Random.Range(0, 100F) <= InGame.single.car.luck && (Random.Range(0F, 1F) <= flyItemRate))
            {
                Vector3 itemPostion = cameraTarget.transform.position;
                itemPostion.x -= 10;
                itemPostion.y += Random.Range(-4, -5);
                GameObject flyItem = Instantiate(GetItem(), itemPostion, Quaternion.Euler(0, 0, 0));
                // Tracked so that ResetState destroys the item.
                waitForClearItems.Add(flyItem);
                flyItem.transform.parent = otherParents;
            }
        }
    }
    public GameObject GetItem()
    {
        float randomValue = Random.Range(0F, 1F);
        // Rebuilds the bands when the prefab array has changed size.
        if (flyItemChanceVectorList.Count != flyItemPrefabs.Length)
        {
            CaculateItemChange();
        }
        for (int i = 0; i < flyItemChanceVectorList.Count; i++)
        {
            // Inclusive edges, so a value on a shared boundary picks the earlier prefab. Example:
            // weights 0.2 and 0.3 with recaculateFlyItemChange off give bands 0..0.2 and 0.2..0.5,
            // so a roll of 0.7 matches neither and falls through.
            if (flyItemChanceVectorList[i].x <= randomValue && randomValue <= flyItemChanceVectorList[i].y)
            {
                return flyItemPrefabs[i].gameObject;
            }
        }
        // Fallback when the value falls outside every band: any prefab, the last included, since
        // Random.Range with int arguments excludes the upper bound.
        return flyItemPrefabs[Random.Range(0, flyItemPrefabs.Length)].gameObject;
    }
    /// <summary>
    /// Adds the adjustment to the weight of every prefab whose FlyItem has the given type, then
    /// rebuilds the bands; prefabs without a FlyItem are skipped.
    /// </summary>
    public void AdjustItemChange(float chanceAdjustValue, ItemType targetType)
    {
        if (flyItemList.Count != flyItemPrefabs.Length)
        {
            CaculateItemChange();
        }
        for (int i = 0; i < flyItemList.Count; i++)
        {
            if (flyItemList[i] != null && flyItemList[i].item.itemType == targetType)
            {
                flyItemChanceList[i] += chanceAdjustValue;
            }
        }
        CaculateItemChange();
    }
    [ContextMenu("CaculateItemChange")]
    public void CaculateItemChange()
    {
        // Weights are refilled from the prefabs only on a count mismatch, so adjusted or
        // inspector-set weights survive later calls.
        if (flyItemList.Count != flyItemPrefabs.Length)
        {
            flyItemList.Clear();
            for (int i = 0; i < flyItemPrefabs.Length; i++)
            {
                flyItemList.Add(flyItemPrefabs[i].GetComponent<FlyItem>());
            }
            flyItemChanceList.Clear();
            for (int i = 0; i < flyItemList.Count; i++)
            {
                // A prefab without a FlyItem gets an equal share of 1 / count.
                float itemChange = (flyItemList[i] != null) ? flyItemList[i].change : (1f / flyItemList.Count);
                flyItemChanceList.Add(itemChange);
            }
        }
        float total = 0;
        for (int i = 0; i < flyItemChanceList.Count; i++)
        {
            total += flyItemChanceList[i];
        }
        if (!recaculateFlyItemChange)
        {
            total = Mathf.Max(1, total);
        }
        float cumulativeChance = 0;
        flyItemChanceVectorList.Clear();
        for (int i = 0; i < flyItemChanceList.Count; i++)
        {
            // Each band runs from the running total before this weight to the total after it, both
            // divided by total. Example: weights 1, 1, 2 give total 4 and bands 0..0.25,
            // 0.25..0.5, 0.5..1.
            Vector2 chanceBand = new Vector2(cumulativeChance / total, (cumulativeChance + flyItemChanceList[i]) / total);
            flyItemChanceVectorList.Add(chanceBand);
            cumulativeChance += flyItemChanceList[i];
        }
    }
    void ItemCanCreat()
    {
        isCanCreatItem = true;
    }
    public void SartFreashZombie()
    {
        creatZombie = true;
    }
    /// <summary>
    /// Despawned zombies stay in sceneZombieList as inactive objects until ZombieFreash prunes them
    /// from the head. With ingoreScreen false, only zombies that CheckInScreen reports as off
    /// screen are removed.
    /// </summary>
    public void StopFreashZombie(bool ingoreScreen = true)
    {
        StopCreateZombies();
        for (int i = 0; i < sceneZombieList.Count; i++)
        {
            if (sceneZombieList[i].activeSelf)
            {
                if (ingoreScreen || !InGame.single.CheckInScreen(sceneZombieList[i].transform.position, 1f))
                {
                    PoolManager.Pools["Pool"].Despawn(sceneZombieList[i].transform);
                }
            }
        }
    }
    public void StopCreateZombies()
    {
        creatZombie = false;
    }
    void ZombieFreash() //僵尸刷新
    {
        if (waitForGunTutorial)
        {
            waitForGunTutorial = InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.Gun);
        }
        if (creatZombie)
        {
            // Spawning pauses while the worm animation state is non-negative and the gun tutorial
            // is still pending.
            if (InGame.single.showWormAniamtionState >= 0 && waitForGunTutorial)
            {
                return;
            }
            float distanceOffset = nextZombieDistanceOffset;
            // First guess is 80 to 100 percent of the offset ahead of the camera; it is used as is
            // when no zombie is tracked.
            preDistanceOffset = Random.Range(distanceOffset * .8f, distanceOffset);
            zombieTargetPosition.x = cameraTarget.transform.position.x + preDistanceOffset;
            // y is only a starting height; GetZombiePoint lets a road correct the point.
            zombieTargetPosition.y = 100;
            zombieTargetPosition.z = 0;
            // Only the first four prefabs are used until the gun tutorial clears, so zombiePrefabs
            // must hold at least four.
            GameObject zombiePrefab = waitForGunTutorial ? zombiePrefabs[Random.Range(0, 4)] : zombiePrefabs[Random.Range(0, zombiePrefabs.Length)];
            if (sceneZombieList.Count > 0)
            {
                // A new zombie follows only once the newest one is less than 30 units ahead of the
                // camera, and it goes 25 to 100 percent of the offset beyond that zombie. Example:
                // offset 40 and the newest zombie at camera + 20 place the next one 10 to 40 units
                // past it. Otherwise nothing spawns this frame.
                if (sceneZombieList[sceneZombieList.Count - 1].transform.position.x < cameraTarget.transform.position.x + 30)
                {
                    preDistanceOffset = Random.Range(distanceOffset * .25f, distanceOffset);
                    zombieTargetPosition.x = sceneZombieList[sceneZombieList.Count - 1].transform.position.x + preDistanceOffset;
                }
                else
                {
                    zombiePrefab = null;
                }
            }
            if (zombiePrefab != null)
            {
                zombieTargetPosition = GetZombiePoint(zombieTargetPosition);
                GameObject zombieClone = PoolManager.Pools["Pool"].Spawn(zombiePrefab, zombieTargetPosition, Quaternion.identity).gameObject;
                zombieClone.transform.parent = zombiesParent;
                sceneZombieList.Add(zombieClone);
            }
        }
        // At most one inactive head entry is removed per frame.
        if (sceneZombieList.Count > 0 && !sceneZombieList[0].activeSelf)
        {
            sceneZombieList.RemoveAt(0);
        }
    }
    /// <summary>
    /// Roads are tried in order, and the first that reports a correction ends the search; if none
    /// does, the point comes back unchanged.
    /// </summary>
    public Vector3 GetZombiePoint(Vector3 zombieWorldPosiiton)
    {
        for (int i = 0; i < road.Count; i++)
        {
            if (road[i].CorrectZombieCreatePoint(ref zombieWorldPosiiton, zombiePositionForwardDistance))
            {
                break;
            }
        }
        return zombieWorldPosiiton;
    }
    void ChangeSceneDetect()
    {
        if (!hasPassScene)
        {
            return;
        }
        // The remaining distance, changeDistance minus the distance covered since ExitPark, is
        // turned into a world offset. When it falls within changeSceneDetectOffset +
        // roadUnitLength (210 with the defaults), the next scene is picked early so its sign and
        // roads are ready.
        if (InGame.single.GetRealOffset(changeDistance - (InGame.single.distance - oldDistance)) <= changeSceneDetectOffset + roadUnitLength)
        {
            sceneData2 = GetNextScene();
            if (scenePai != null)
            {
                scenePai.GetComponent<SpriteRenderer>().sprite = sceneData2.paiimage;
            }
            changeScene = true;
            // Latched until ExitPark sets it again, so only one next scene is picked per leg
            // between stations.
            hasPassScene = false;
        }
    }
    void CheckParkStagePosition()
    {
        // Moves the park stage to the next station when its trigger is off or it has fallen more
        // than one road unit behind the car; this repeats each frame while either holds.
        if (!parkStage.triggerCollider.enabled || parkStage.transform.position.x < InGame.single.car.transform.position.x - roadUnitLength)
        {
            SetNextStation();
        }
    }
    SceneData GetNextScene()
    {
        SceneData sceneData = null;
        // The first pick is the scene named by Main's nowScene.
        if (useedSceneDataList.Count > 0)
        {
            List<SceneData> sceneList = Main.Sington().GetData().sceneDateList;
            if (forceOrderBeforeAllUsed)
            {
                // Forced order steps cyclically from the last used scene. Example: four scenes
                // with the last used at index 3 give (1 + 3) % 4 = 0; a last scene missing from
                // the list gives IndexOf -1 and so index 0.
                var lastUsedSceneIndex = sceneList.IndexOf(useedSceneDataList[useedSceneDataList.Count - 1]);
                lastUsedSceneIndex = (1 + lastUsedSceneIndex) % sceneList.Count;
                sceneData = sceneList[lastUsedSceneIndex];
            }
            else if (useedSceneDataList.Count < sceneList.Count)
            {
                // Takes the first scene not yet used; once every scene is used, sceneData stays
                // null and the fallback below applies.
                for (int i = 0; i < sceneList.Count; i++)
                {
                    if (!useedSceneDataList.Contains(sceneList[i]))
                    {
                        sceneData = sceneList[i];
                        break;
                    }
                }
            }
        }
        else
        {
            sceneData = Main.Sington().GetData().GetSceneDateByName(Main.Sington().nowScene);
        }
        if (sceneData == null)
        {
            sceneData = Main.Sington().GetData().ReturnSceneDateExceptName(Main.Sington().nowScene);
        }
        // Recorded even when repeated, and nowScene follows the pick.
        useedSceneDataList.Add(sceneData);
        Main.Sington().nowScene = sceneData.roadName;
        return sceneData;
    }
    void ChangeScene() //场景切换的控制  update调用
    {
        // One flat piece in the old scene and one in the new scene bracket the switch, and the
        // special road count is then recalculated.
        changeScene = false;
        sceneData.CreatFlatRoad(this, roadUnitLength);
        sceneData = sceneData2;
        sceneData.CreatFlatRoad(this, roadUnitLength);
        CheckCreateSpecialRoad();

        GaragePort.single.garageUIShowHideManage.SetSceneName();
    }
    /// <summary>
    /// Restarts the scene change countdown from the current distance and reopens scene detection
    /// and foreground spawning; only the next station marker moves, not the park stage.
    /// </summary>
    public void ExitPark()
    {
        if (GaragePort.single.garage.inNomalGarage)
        {
            CheckCreateSpecialRoad();
        }
        CullNullWaitForClearItemList();
        hasPassScene = true;
        oldDistance = InGame.single.distance;
        SetNextStation(false);
    }
    /// <summary>
    /// The worm's stationIndex selects the station; with setGarageState, the park stage moves to
    /// that station's world x and the garage takes that index's level, with index + 1 passed
    /// alongside.
    /// </summary>
    public void SetNextStation(bool setGarageState = true)
    {
        var stationDistance = GetNextStationScalePosition(0);
        if (setGarageState)
        {
            parkStage.transform.SetPX(InGame.single.GetRealPosition(stationDistance));
            GaragePort.single.SetGarageLevel(GetGarageLevel(InGame.single.worm.stationIndex), InGame.single.worm.stationIndex + 1);
        }
        nextstation.SetStationPosition(stationDistance);
    }
    /// <summary>
    /// The index is clamped to the list, so indices past the end reuse the last station's level.
    /// </summary>
    public static int GetGarageLevel(int stationIndex)
    {
        var stationList = Main.Sington().GetData().stationList;
        return stationList[Mathf.Clamp(stationIndex, 0, stationList.Count - 1)].garageLevel;
    }
    /// <summary>
    /// Sums station distances from the first station up to stationIndex + offset, floored at 0;
    /// indices past the end reuse the last station's distance. Example: distances 300, 400, 500
    /// with stationIndex 1 and offset 1 give 1200; with stationIndex 3 and offset 1 they give 2200.
    /// </summary>
    public float GetNextStationScalePosition(int offset = 0)
    {
        offset += InGame.single.worm.stationIndex;
        if (offset < 0)
        {
            offset = 0;
        }
        var stationList = Main.Sington().GetData().stationList;
        var scalePosition = 0f;
        for (int i = 0; i <= offset; i++)
        {
            var index = Mathf.Clamp(i, 0, stationList.Count - 1);
            scalePosition += stationList[index].distance;
        }
        return scalePosition;
    }
    /// <summary>
    /// Adds station distances until the sum reaches the target plus one road unit, then returns
    /// count - 1. Example: distances 300, 400, 500, target 650 and unit 100 need 750; the sums 300,
    /// 700, 1200 give count 3 and index 2. An empty list gives 0.
    /// </summary>
    public int CaculateStationIndex(float targetScaleDistance)
    {
        var stationList = Main.Sington().GetData().stationList;
        if (targetScaleDistance<0)
        {
            targetScaleDistance = 0;
        }
        float totalDistance = 0;
        int staionIndex = 0;
        int count = 0;
        if (stationList.Count>0)
        {
            while (totalDistance<targetScaleDistance + roadUnitLength)
            {
                totalDistance += stationList[Mathf.Clamp(count, 0, stationList.Count - 1)].distance;
                count++;
            }
            staionIndex = count-1;
        }
        Debug.Log("Current  Distance " + targetScaleDistance + " -->  Taraget Station Index " + staionIndex + " --> total Distance :" + totalDistance);
        return staionIndex;
    }
    /// <summary>
    /// Maps a world position to a station index, then to the entry at that index in the scene usage
    /// list, clamped to its ends.
    /// </summary>
    public SceneData GetSceneData(float realDistancePosition)
    {
        var stationIndex = CaculateStationIndex(InGame.single.GetScalePosition(realDistancePosition));
        return useedSceneDataList[Mathf.Clamp(stationIndex, 0, useedSceneDataList.Count-1)];
    }
    public void ChangeBg()
    {
        // Offset 1 targets the station after the current one.
        var nextStationDistancePosition = GetNextStationScalePosition(1);
        bg.ChangeBg(sceneData, InGame.single.GetRealPosition(nextStationDistancePosition));
    }
    /// <summary>
    /// Balance takes priority, and flip counts only when balance is not required. Either one sets
    /// specialRoadCreateLeft to specialRoadCreateCount; neither sets it to 0.
    /// </summary>
    public void CheckCreateSpecialRoad()
    {
        requireBalanceSpecial = InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.Blance);
        requireFlipSpecial = !requireBalanceSpecial && InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.FlipStunt);

        if (requireBalanceSpecial || requireFlipSpecial)
        {
            specialRoadCreateLeft = specialRoadCreateCount;
        }
        else
        {
            specialRoadCreateLeft = 0;
        }
    }
    [SerializeField, ReadOnly]
    float preDistanceOffset = 0;
    void RoadFreash() //场景建造
    {
        // Example: units of 100, the frontmost road at x 1050 and the camera at 960 leave 90, so
        // one more piece is added; at most one is added per frame.
        if (road[road.Count - 1].transform.position.x - cameraTarget.transform.position.x < roadUnitLength)
        {
            if (changeScene)//判断切换场景
            {
                ChangeScene(); //切换场景
            }
            else
            {
                Road newRoad = null;
                // The special flag holds while specialRoadCreateLeft is above zero, and the count
                // drops once per road built.
                newRoad = sceneData.CreatNormalRoad(this, specialRoadCreateLeft>0);
                if (specialRoadCreateLeft>0)
                {
                    specialRoadCreateLeft--;
                }
                if (Random.Range(0, 100F) <= InGame.single.car.luck)
                {
                    newRoad.CreateCoinLine(sceneData, ref waitForClearItems);
                }
            }
        }

        // Example: the rearmost road at 600 and the camera at 960 give 360, which is more than
        // 300, so that piece returns to the pool; at most one is removed per frame.
        if (cameraTarget.transform.position.x - road[0].transform.position.x > 3 * roadUnitLength) //远离道路自动销毁 销毁过的继续刷新
        {
            PoolManager.Pools["RoadPool"].Despawn(road[0].transform); //对场景的回收
            road.RemoveAt(0);
            CheckCullNullWaitForClearItemsList();
        }
    }
    void TopViewFreash()
    {
        if (!hasPassScene)
        {
            return;
        }
        // Zero marks an unset marker, which takes the camera's current x.
        if (oldTopWiewX == 0)
        {
            oldTopWiewX = cameraTarget.transform.position.x;
        }
        if (sceneData.topView.Length == 0) //前景
        {
            return;
        }
        // The marker advances on each step whether or not a sprite is created.
        if (cameraTarget.transform.position.x - oldTopWiewX >= topViewAddDistance) //要刷新
        {
            oldTopWiewX = cameraTarget.transform.position.x;
            // A sprite is created only when the camera y is below topViewCameraPositionMaxLimit.
            if (Random.Range(0, 100) < topViewCreateRatio * 100 && cameraTarget.transform.position.y < topViewCameraPositionMaxLimit)
            {
                TopView top = Instantiate(topViewPrefab, topViewParent.position, topViewParent.rotation);
                top.transform.parent = topViewParent;
                top.sprite = sceneData.topView[Random.Range(0, sceneData.topView.Length)];
                top.name = "topview_" + top.sprite.name;
                top.transform.localPosition = Vector3.zero;
                // The local transform is copied from the prefab after parenting, then mirrored
                // half the time by negating the x scale.
                top.transform.localRotation = topViewPrefab.transform.localRotation;
                top.transform.localScale = topViewPrefab.transform.localScale;
                if (Random.Range(0, 10) < 5)
                {
                    Vector3 scale = top.transform.localScale;
                    scale.x *= -1;

                    top.transform.localScale = scale;
                }
            }
        }
    }
    /// <summary>
    /// Runs only when the camera's moveBgScroll is off. It casts a ray 1000 units down against
    /// rayLayer from 10 units ahead of the camera, and the hit point feeds the camera's yOffset and
    /// hitPoint.
    /// </summary>
    public void BgFreash()
    {
        BgSeperateFresh(false);
        bg.FreshSpeed(cameraTarget.xSpeed, cameraTarget.ySpeed);
        bg.Move(cameraTarget.cameraTransfrom.position);
        var carPosition = cameraTarget.transform.position;
        carPosition.x += 10;
        var rayResult = Physics2D.Raycast(carPosition, -Vector2.up, 1000, rayLayer);
        if (rayResult.collider != null)
        {
            // A new ground object sets the y this controller eases toward; while the ray hits
            // nothing, targetPosition keeps its last value.
            if (nowroad != rayResult.collider.gameObject || nowroad == null)
            {
                nowroad = rayResult.collider.gameObject;
                targetPosition = new Vector3(transform.position.x, nowroad.transform.position.y, transform.position.z);
            }
            cameraTarget.yOffset = rayResult.point.y - cameraTarget.transform.position.y;
            cameraTarget.hitPoint = rayResult.point;
        }
        // Each frame closes 0.8 * deltaTime of the remaining gap, for example 0.8 * 0.02 = 1.6
        // percent per frame at 50 frames per second.
        transform.position = Vector3.Lerp(transform.position, targetPosition, 0.8F * Time.deltaTime);
    }
    [ContextMenu("BgSeperateFresh")]
    void BgSeperateFresh()
    {
        BgSeperateFresh(true);
    }
    /// <summary>
    /// The refresh is also forced while the car is in the park stage; a forced refresh passes the
    /// screen point of the station's scene joint.
    /// </summary>
    void BgSeperateFresh(bool forcePosition)
    {
        forcePosition = forcePosition || parkStage.isCarin;
        if (forcePosition)
        {
            Vector3 screenPosition = cameraTarget.WorldToScreenPoint(parkStation.sceneJointPosition.position);
            bg.FreshSeperatePosition(screenPosition, cameraTarget.theCamera, forcePosition);
        }
        else
        {
            bg.FreshSeperatePosition();
        }
    }
}
