/*
 * Builds every prefab template the game later loads or spawns from empty GameObjects and
 * components, filing each under its load path. Register drives the build: it clears any earlier
 * run, names the layers, initialises game data, then makes one car, gun, saw, pet and hull per
 * matching game-data entry found by Keys, followed by widgets, the data list, pool effects,
 * zombies and pickups. New makes either a root, recorded in templates, or a child of a given
 * parent; Register<T> files a root under a path. The static fields hand spawn templates to the
 * scene, and Filler.FillAll runs over every recorded root last.
 */
using System;
using System.Collections.Generic;
using BRAVONIA.UI;
using GameDataEditor;
using milaTor.Widget;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The prefab templates the code loads (Resources.Load paths, widget prefabs) or spawns (pools, the
/// scene's prefab lists), as the project's prefab files would hold them; all art is blank.
/// </summary>
public static partial class Prefabs
{
    /// <summary>
    /// Physics layer indices 8 to 13; Register names them, and code that needs a mask shifts them,
    /// as NewZombie does.
    /// </summary>
    public const int RoadLayer = 8, CarLayer = 9, CarBodyLayer = 10, ZombieLayer = 11, ItemLayer = 12, OnlyWithRoadLayer = 13;

    /// <summary>
    /// Every root built by New without a parent, in creation order; Register empties it at the
    /// start and passes each one to Filler.FillAll at the end.
    /// </summary>
    static readonly List<GameObject> templates = new List<GameObject>();

    /// <summary>The zombie prefabs the scene's BgCtrl spawns.</summary>
    public static GameObject[] zombies;
    /// <summary>The fly-item prefabs the scene's BgCtrl spawns.</summary>
    public static GameObject[] flyItems;

    /// <summary>The prefabs the scene's "Pool" spawn pool holds by name.</summary>
    public static Transform[] poolPrefabs;

    /// <summary>The egg the worm spits and the blood it leaves.</summary>
    public static Egg egg;
    /// <summary>
    /// Like the other static fields, null until Register has run.
    /// </summary>
    public static GameObject blood;

    /// <summary>
    /// A root is created through StandIn.NewPrefab and recorded; a child is a plain GameObject
    /// attached to parent, so templates lists each prefab once rather than its parts.
    /// </summary>
    static GameObject New(string name, Transform parent = null)
    {
        GameObject go = parent == null ? StandIn.NewPrefab(name) : new GameObject(name);
        if (parent != null)
        {
            // worldPositionStays false keeps the child's local position, rotation and scale as the
            // builders set them.
            go.transform.SetParent(parent, false);
        }
        else
        {
            templates.Add(go);
        }
        return go;
    }

    /// <summary>
    /// Every GameObject already has a Transform, so asking for Transform returns that one instead
    /// of adding a component; any other T is added fresh.
    /// </summary>
    static T New<T>(string name, Transform parent = null) where T : Component
    {
        GameObject go = New(name, parent);
        return typeof(T) == typeof(Transform) ? (T)(Component)go.transform : go.AddComponent<T>();
    }

    /// <summary>
    /// Returns the same component so a build can be registered and used in one expression, as the
    /// hull loop does.
    /// </summary>
    static T Register<T>(string path, T c) where T : Component
    {
        StandIn.RegisterPrefab(path, c.gameObject);
        return c;
    }

    /// <summary>
    /// Lists the keys of game-data entries whose "_gdeSchema" equals schema and, when type is
    /// given, whose "type" field equals it too, in the dictionary's enumeration order; entries
    /// whose value is not a field dictionary are skipped, and no match gives an empty list.
    /// Keys("Item", "Gun") yields only gun items, Keys("Car") every car.
    /// </summary>
    static List<string> Keys(string schema, string type = null)
    {
        var keys = new List<string>();
        foreach (KeyValuePair<string, object> entry in GDEDataManager.DataDictionary)
        {
            var fields = entry.Value as Dictionary<string, object>;
            // The casts throw if either field holds a non-string value; both comparisons are exact
            // and case-sensitive.
            if (fields != null && fields.TryGetValue("_gdeSchema", out object s) && (string)s == schema
                && (type == null || fields.TryGetValue("type", out object t) && (string)t == type))
            {
                keys.Add(entry.Key);
            }
        }
        return keys;
    }

    public static void Register()
    {
        // Both lists are cleared so a second Register starts from nothing instead of keeping the
        // previous templates.
        templates.Clear();
        Filler.shared.Clear();
        string[] layers = LayerMask.layerNames;
        layers[RoadLayer] = "Road";
        layers[CarLayer] = "Car";
        layers[CarBodyLayer] = "CarBody";
        layers[ZombieLayer] = "Zombie";
        layers[ItemLayer] = "Item";
        layers[OnlyWithRoadLayer] = "OnlyWithRoad";
        // Must run before the first Keys call, which reads GDEDataManager.DataDictionary.
        GDEDataExtensions.InitGDEDataManager();

        foreach (string key in Keys("Car"))
        {
            // One car prefab per Car entry, loaded as "CarBody/" plus the entry's key.
            Register("CarBody/" + key, NewCar(key));
        }
        // Built before the gun loop because every gun points at this one bullet template.
        GameObject bullet = New("bullet");
        bullet.tag = "Bullet";
        bullet.layer = CarLayer;
        // Zero gravity keeps fired bullets from falling; the trigger collider reports overlaps
        // without pushing bodies.
        bullet.AddComponent<Rigidbody2D>().gravityScale = 0f;
        bullet.AddComponent<CircleCollider2D>().isTrigger = true;
        bullet.AddComponent<Bullet>();
        foreach (string key in Keys("Item", "Gun"))
        {
            Gun gun = New<Gun>(key);
            gun.bullet = bullet;
            gun.canAdjustBulletCount = true;
            gun.creatPosition = new[] { New<Transform>("Muzzle", gun.transform) };
            Register("Gun/" + key, gun);
        }
        foreach (string key in Keys("Item", "Saw"))
        {
            Register("saw/" + key, New<Saw>(key));
        }
        foreach (string key in Keys("Item", "Pet"))
        {
            Register("Pet/" + key, New<Pet3>(key));
        }
        // Hull N carries the Nth of the fifteen hull bonuses, cycling.
        Type[] bonuses =
        {
            typeof(FiringRateDown), typeof(CarResetTimeDown), typeof(VehicleRollingUp), typeof(CarSpeedUp), typeof(FlyItemChanceAdjust),
            typeof(GunBulletUp), typeof(BoostBarUp), typeof(ZombieIntervalAdd), typeof(SpeedLossDown), typeof(CoinsAddUp),
            typeof(Gunsight), typeof(BoostTimeUp), typeof(MonsterWormSpeedDow), typeof(AiguilleChanceU), typeof(BoostChanceUp),
        };
        foreach (string key in Keys("Item", "CarHull"))
        {
            Transform hull = Register("CarHull/" + key, New<Transform>(key));
            // The number after the seven-character "carHull" prefix picks the bonus, counting from
            // 1 and wrapping every fifteen: carHull3 gets index 2, VehicleRollingUp, and carHull16
            // gets (16 − 1) % 15 = 0, FiringRateDown. The rest of the key must parse as a whole
            // number, and carHull0 would ask for index −1.
            hull.gameObject.AddComponent(bonuses[(int.Parse(key.Substring("carHull".Length)) - 1) % bonuses.Length]);
        }
        Register("line", New<Transform>("line"));
        Register("DailyBonusCanvas", NewDailyBonusCanvas());
        RegisterWidgets();
        GameObject coin = New("coin");
        coin.layer = ItemLayer;
        coin.AddComponent<Rigidbody2D>();
        coin.AddComponent<CircleCollider2D>().isTrigger = true;
        coin.AddComponent<ZombieCoin>();
        Register("GameDate/DataList", NewDataList(coin));
        // Both effects are roots, so they also join templates; the pool finds them by these names.
        poolPrefabs = new[] { New<CarExplorer>("carExplode").transform, New<Transform>("rotateEffect 1") };

        // One ragdoll template is shared by all four zombie prefabs, as is the coin built above.
        ZombieDoll ragdoll = New<ZombieDoll>("ragdoll");
        zombies = new GameObject[4];
        for (int i = 0; i < zombies.Length; i++)
        {
            zombies[i] = NewZombie("nzombie" + (i + 1), ragdoll.gameObject, coin);
        }
        flyItems = new[] { New<FlyItem>("flyItem").gameObject };
        egg = New<Rigidbody2D>("egg").gameObject.AddComponent<Egg>();
        blood = New<Blood>("blood").gameObject;
        PickupPrefabs(ragdoll.gameObject);
        RunPrefabs();

        // Runs only after every builder, so each root is passed with the children later steps
        // attached, including the parts RegisterWidgets adds to loaded panels.
        foreach (GameObject template in templates)
        {
            Filler.FillAll(template);
        }
        UnpinBullet();
    }

    /// <summary>
    /// Builds a car root on the car layer with a 3 × 1 box collider, a gun point child at local (1,
    /// 0.8) and a SawPoint child, whose transforms the car holds; NewCarSounds and NewCarWheels
    /// then add to the same car.
    /// </summary>
    static Car NewCar(string key)
    {
        GameObject go = New(key);
        go.layer = CarLayer;
        go.AddComponent<Rigidbody2D>();
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(3f, 1f);
        Car car = go.AddComponent<Car>();
        car.gunPoint = New<Transform>("GunPoint", go.transform);
        car.gunPoint.localPosition = new Vector3(1f, 0.8f, 0f);
        car.sawPointTransform = New<SawPoint>("SawPoint", go.transform).transform;
        NewCarSounds(car);
        NewCarWheels(car);
        return car;
    }

    /// <summary>
    /// A walking zombie on the zombie layer that falls onto the road, with its ragdoll and coin prefabs.
    /// </summary>
    static GameObject NewZombie(string name, GameObject ragdoll, GameObject coin)
    {
        GameObject go = New(name);
        go.layer = ZombieLayer;
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 1.8f);
        Zombie zombie = go.AddComponent<Zombie>();
        // A layer mask, not an index: 1 << 8 is 256, the bit for the road layer only.
        zombie.roadLayer = 1 << RoadLayer;
        zombie.deadBody = ragdoll;
        zombie.coins = coin;
        return go;
    }

    /// <summary>
    /// Makes one root per WidgetName with a RectTransform, a CanvasGroup and the classes the map
    /// lists for it, or plain Widget when it has no entry, then fills the loaded panels with their
    /// child parts and adds the close buttons and offers.
    /// </summary>
    static void RegisterWidgets()
    {
        var classes = new Dictionary<WidgetName, Type[]>
        {
            { WidgetName.LoadingWidget, new[] { typeof(LoadingWidget) } },
            { WidgetName.ShopPanle, new[] { typeof(ShopW) } },
            { WidgetName.DailyMissionPanel, new[] { typeof(DailyMissionW), typeof(DailyMissionPanel) } },
            { WidgetName.AchievementPanel, new[] { typeof(AchievementPanelW) } },
            { WidgetName.RankPanel, new[] { typeof(Top10PanelW) } },
            { WidgetName.PetBuyPanel, new[] { typeof(PetBuyW), typeof(PetBuyPanel) } },
            { WidgetName.SpinPrizeWheelPanel, new[] { typeof(SpinePizzaWheelPanelW), typeof(SpinPrizeWheelPanelControl) } },
            { WidgetName.SaveMePanel, new[] { typeof(SaveMePanelW), typeof(SaveMePanel) } },
        };
        foreach (WidgetName id in Enum.GetValues(typeof(WidgetName)))
        {
            // None and NullWidget get no prefab.
            if (id == WidgetName.None || id == WidgetName.NullWidget)
            {
                continue;
            }
            GameObject go = New(id.ToString());
            go.AddComponent<RectTransform>();
            go.AddComponent<CanvasGroup>();
            if (!classes.TryGetValue(id, out Type[] types))
            {
                types = new[] { typeof(Widget) };
            }
            foreach (Type t in types)
            {
                go.AddComponent(t);
            }
            StandIn.RegisterPrefab(WidgetManager.PrefabFolder + id, go);
        }
        // These loads come after the loop because they fetch the panels just registered;
        // GetComponent finds DailyMissionPanel only because the map adds it to that widget.
        GameObject missions = Resources.Load<GameObject>(WidgetManager.PrefabFolder + WidgetName.DailyMissionPanel);
        missions.GetComponent<DailyMissionPanel>().barPrefab = New<DailyMissionBar>("Bar", missions.transform).gameObject;
        NewAchievements(Resources.Load<GameObject>(WidgetManager.PrefabFolder + WidgetName.AchievementPanel));
        // DailyBonusPanel is passed both here and to NewDayRow below, so both build into the same
        // panel.
        NewDailyBonus(Resources.Load<GameObject>(WidgetManager.PrefabFolder + WidgetName.DailyBonusPanel));
        NewPrizeWheel(Resources.Load<GameObject>(WidgetManager.PrefabFolder + WidgetName.SpinPrizeWheelPanel));
        NewCover(Resources.Load<GameObject>(WidgetManager.PrefabFolder + WidgetName.Cover));
        NewDayRow(Resources.Load<GameObject>(WidgetManager.PrefabFolder + WidgetName.DailyBonusPanel));
        NewTopTen(Resources.Load<GameObject>(WidgetManager.PrefabFolder + WidgetName.RankPanel));
        NewPanelCloses();
        RegisterOffers();
    }

    /// <summary>
    /// The prize wheel: one slot per lottery entry, each paying its coins through RewardResponses and then
    /// letting the panel check for another spin; the play, watch-ad and close buttons.
    /// </summary>
    static void NewPrizeWheel(GameObject panel)
    {
        // Found only because the widget map adds SpinPrizeWheelPanelControl to this panel; both
        // wheel fields below point at the one wheel.
        SpinPrizeWheelPanelControl control = panel.GetComponent<SpinPrizeWheelPanelControl>();
        RewardResponses responses = panel.AddComponent<RewardResponses>();
        I2.MiniGames.PrizeWheel wheel = New<I2.MiniGames.PrizeWheel>("Wheel", panel.transform);
        control.pizzaWheel = control._pizzaWheel = wheel;
        SpineItemData slots = wheel.gameObject.AddComponent<SpineItemData>();
        slots.bgColorList.Add(Color.white);
        var rewards = new List<I2.MiniGames.PrizeWheel_Reward>();
        // The entry count is read once; with N LotteryData entries the wheel gets Slot1 to SlotN,
        // each also listed in prizeItems.
        for (int i = 0, count = Keys("LotteryData").Count; i < count; i++)
        {
            I2.MiniGames.PrizeWheel_Reward reward = New<I2.MiniGames.PrizeWheel_Reward>("Slot" + (i + 1), wheel.transform);
            // reward is declared inside the loop, so each slot's listener pays its own slot's
            // value.
            RewardResponses target = responses;
            SpinPrizeWheelPanelControl panelControl = control;
            // The prize is paid when its coin (a child of the panel) lands; only then may the wheel offer Close again.
            reward._OnRewarded.AddListener(() => target.PlayAnim(() =>
            {
                DarkTonic.MasterAudio.MasterAudio.PlaySound("buy");
                // infoValue must hold a whole number when the reward fires, or int.Parse throws
                // before CheckRewardOver runs.
                target.CheckVipAddCoin(int.Parse(reward.data.infoValue));
                panelControl.CheckRewardOver();
            }));
            rewards.Add(reward);
            wheel._Rewards.Add(reward);
        }
        slots.prizeItems = rewards.ToArray();
        // Play calls ValidateRound, a completed rewarded ad calls ValidateRound_NotSpendCash and
        // Close calls RewardOverWithoutCheck; the watch-ad object is kept as a GameObject.
        control.normalPlayButton = Clickable(panel, "Play", control.ValidateRound);
        control.closeButton = Clickable(panel, "Close", control.RewardOverWithoutCheck);
        WatchAdButtonWithTwoStates watchAd = New<WatchAdButtonWithTwoStates>("PlayWatchAd", panel.transform);
        watchAd.onRewardAdCompleted.AddListener(control.ValidateRound_NotSpendCash);
        control.playWatchAdButton = watchAd.gameObject;
    }

    /// <summary>
    /// The achievement panel: its list control with a scrolling page and the bar prototype, whose title and
    /// info show their terms with the goal filled in.
    /// </summary>
    static void NewAchievements(GameObject panel)
    {
        MissionSystemCtrl control = New<MissionSystemCtrl>("Missions", panel.transform);
        control.scrollRect = New<ScrollRect_M>("Scroll", panel.transform);
        control.page = New<RectTransform>("Page", control.scrollRect.transform);
        control.page.gameObject.AddComponent<UnityEngine.UI.VerticalLayoutGroup>();
        // The bar prototype sits directly under the panel, not in the scrolling page, and serves
        // as both the control's item and its target.
        MissionBar bar = New<MissionBar>("Bar", panel.transform);
        // Gives each bar at least 100 units of height in the page's vertical layout.
        bar.gameObject.AddComponent<UnityEngine.UI.LayoutElement>().minHeight = 100f;
        bar.achievementSystemControl = control;
        bar.title = ParamsText(bar, "Title");
        bar.info = ParamsText(bar, "Info");
        control.item = bar.gameObject;
        control.target = bar;
    }

    /// <summary>A text whose Localize hands its translation to InfoParamsLocalize to fill the parameters in.</summary>
    static UnityEngine.UI.Text ParamsText(Component parent, string name)
    {
        UnityEngine.UI.Text text = New<UnityEngine.UI.Text>(name, parent.transform);
        I2.Loc.InfoParamsLocalize info = text.gameObject.AddComponent<I2.Loc.InfoParamsLocalize>();
        // The parameter filler is pointed at the Localize added beside it on the same text object.
        info.item = text.gameObject.AddComponent<I2.Loc.Localize>();
        return text;
    }

    static GameObject Clickable(GameObject parent, string name, UnityEngine.Events.UnityAction handler)
    {
        GameObject go = New(name, parent.transform);
        // The Image gives the Button a graphic for UI raycasts to hit.
        go.AddComponent<UnityEngine.UI.Image>();
        go.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(handler);
        return go;
    }

    /// <summary>
    /// The daily bonus panel: fifteen days of coins, each day's reward events answered by the panel's RewardResponses.
    /// </summary>
    static void NewDailyBonus(GameObject panel)
    {
        RewardResponses responses = panel.AddComponent<RewardResponses>();
        var days = new List<OneDayItem>();
        for (int day = 1; day <= 15; day++)
        {
            CoinItem item = New<CoinItem>("Day" + day, panel.transform);
            RewardResponses target = responses;
            // Day d pays 100 × d coins, so Day 7 pays 700 and Day 15 pays 1500.
            item.coinRewardValue = 100 * day;
            item.todayReward = new UnityEngine.Events.UnityEvent();
            // item is declared inside the loop, so each listener answers for its own day; the
            // watch-ad listener reads coinRewardValue when it fires, so a later change to it is
            // honoured.
            item.todayReward.AddListener(() => target.DailyRewardItem(item));
            item.watchADsReward = new UnityEngine.Events.UnityEvent();
            item.watchADsReward.AddListener(() => target.CoinReward(item.coinRewardValue));
            days.Add(item);
        }
        // Added after the days are built and handed the whole list in day order.
        DailyBonusControl control = panel.AddComponent<DailyBonusControl>();
        control.dayList = days;
    }

    /// <summary>
    /// Builds the root DataList with one child data object per hull, car, gun and saw key, each
    /// pointing at its key, plus one SceneData per Scene entry using the shared coin template.
    /// </summary>
    static DataList NewDataList(GameObject coin)
    {
        GameObject go = New("DataList");
        var hulls = new List<HullItemDate>();
        foreach (string key in Keys("Item", "CarHull"))
        {
            HullItemDate d = New<HullItemDate>(key, go.transform);
            d.resouceName = key;
            hulls.Add(d);
        }
        var cars = new List<CarDate>();
        foreach (string key in Keys("Car"))
        {
            CarDate d = New<CarDate>(key, go.transform);
            d.resouceName = key;
            cars.Add(d);
        }
        DataList list = go.AddComponent<DataList>();
        list.hullDateList = hulls.ToArray();
        list.carDateList = cars.ToArray();
        list.gunDateList = WeaponDates(go, "Gun");
        list.sawDataList = WeaponDates(go, "Saw");
        Road road = NewRoad("road");
        Road tutorialRoad = NewTutorialRoad("tutorialRoad");
        foreach (string key in Keys("Scene"))
        {
            // Scene data objects are roots, so they join templates instead of hanging under
            // DataList.
            SceneData scene = New<SceneData>(key);
            scene.roadName = key;
            // Every scene shares the single road and tutorial road built above.
            scene.normalRoads = new[] { road };
            scene.specialRoads = new[] { tutorialRoad.gameObject };
            scene.bgSprites = BgSprites(key);
            scene.coinPrefab = coin;
            list.sceneDateList.Add(scene);
        }
        return list;
    }

    /// <summary>
    /// Guns and saws both use GunDate; only the item type filter differs.
    /// </summary>
    static GunDate[] WeaponDates(GameObject parent, string type)
    {
        var dates = new List<GunDate>();
        foreach (string key in Keys("Item", type))
        {
            GunDate d = New<GunDate>(key, parent.transform);
            d.resouceName = key;
            dates.Add(d);
        }
        return dates.ToArray();
    }

    /// <summary>
    /// A road piece of 100 units: flat, a low hill to jump from (the car flies under the balance tutorial's 1 m off it, so
    /// that tutorial waits for the tutorial road), flat again, as a Ferr2D path whose collider is the road.
    /// </summary>
    static Road NewRoad(string name)
    {
        GameObject go = New(name);
        go.layer = RoadLayer;
        Ferr2D_Path path = go.AddComponent<Ferr2D_Path>();
        path.pathVerts = new List<Vector2> { new Vector2(0, 0), new Vector2(50, 0), new Vector2(65, 1.5f), new Vector2(80, 0), new Vector2(100, 0) };
        Ferr2DT_PathTerrain terrain = go.AddComponent<Ferr2DT_PathTerrain>();
        // Rebuilt only after the path vertices are set, so the collider follows them.
        terrain.RecreateCollider();
        Road road = go.AddComponent<Road>();
        road.path = path;
        road.terrain = terrain;
        // The single segment flags all of 0 to 100 as Flat, hill included, and the coin segment
        // state is computed only once that list is filled.
        road.roadSegmentState.Add(new Road.RoadSegmentState(0f, 100f, Road.RoadSegmentSlopeType.Flat));
        road.CaculateCoinSegmentState();
        return road;
    }
}
