using System;
using System.Collections.Generic;
using System.Reflection;
using BRAVONIA.Share;
using BRAVONIA.UI;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Builds the game's scenes in code, as Unity's scene files would, and registers them by name.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Registers the prefab templates and every scene, and returns the name of the first one.
    /// </summary>
    public static string Register()
    {
        Prefabs.Register();
        StandIn.RegisterScene("Game", BuildGame);
        RegisterScreens();
        return "Game";
    }

    /// <summary>
    /// What a player sees now: the game state, the open widgets (top last), the car, the run's distance and coins.
    /// </summary>
    public static string Status()
    {
        var widgets = new List<string>();
        foreach (milaTor.Widget.Widget w in UnityEngine.Object.FindObjectsOfType<milaTor.Widget.Widget>())
        {
            widgets.Add(w.name);
        }
        InGame game = InGame.single;
        if (game == null)
        {
            return "no game";
        }
        string car = game.car != null ? game.car.name + " at x " + game.car.transform.position.x.ToString("f1") : "none";
        string tutorial = "";
        foreach (InGameTutorial t in InGameTutorial.tutorials)
        {
            if (t != null && t.currentTutorial != InGameTutorial.TutorialTarget.None)
            {
                tutorial = ", tutorial " + t.currentTutorial;
            }
        }
        return "state " + game.gamestate + ", widgets [" + string.Join(", ", widgets) + "]" + tutorial + ", car " + car
            + ", distance " + (int)game.distance + ", coins " + game.coin + ", saved money " + Main.Sington().coins;
    }

    /// <summary>
    /// Starts the program as Unity starts the player: registers everything and loads the first scene.
    /// </summary>
    public static void Start()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(Register());
    }

    static readonly List<GameObject> roots = new List<GameObject>();

    /// <summary>
    /// A scene root, inactive until the scene is wired, so Awake runs after the wiring as in Unity.
    /// </summary>
    static T Root<T>(string name, params Type[] more) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        roots.Add(go);
        foreach (Type t in more)
        {
            Filler.shared[t] = go.AddComponent(t);
        }
        T c = go.AddComponent<T>();
        Filler.shared[typeof(T)] = c;
        return c;
    }

    static T Child<T>(Component parent, string name, bool share = true) where T : Component
    {
        GameObject go = Filler.Child(parent.gameObject, name);
        T c = typeof(T) == typeof(Transform) ? (T)(Component)go.transform : go.AddComponent<T>();
        if (share)
        {
            Filler.shared[typeof(T)] = c;
        }
        return c;
    }

    /// <summary>
    /// A button on the object, its click calling the handler, as the scene's button would.
    /// </summary>
    static void Clickable(Component target, UnityEngine.Events.UnityAction handler)
    {
        if (target.GetComponent<UnityEngine.UI.Image>() == null)
        {
            target.gameObject.AddComponent<UnityEngine.UI.Image>();
        }
        target.gameObject.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(handler);
    }

    static RefitButton.ButttonState RefitState(RefitButton.RefitType type, Component view, RefitButton.RefitType left, RefitButton.RefitType right)
    {
        return new RefitButton.ButttonState { displayName = type.ToString(), choosedType = type, viewObj = view.gameObject, leftType = left, rightType = right, snap = type != RefitButton.RefitType.Upgarde };
    }

    /// <summary>
    /// The garage's panels: the car list, the refit panel turning between the gun list, the upgrades and the saw list.
    /// </summary>
    static void BuildGarageUI(Garage garage)
    {
        garage.carControl = Child<BuyCarControl>(garage, "CarList");
        garage.carControl.cellViewPrefab = CellPrefab<BuyCarItemView>("CarCell");
        Clickable(garage.carControl.cellViewPrefab, garage.carControl.cellViewPrefab.OnClick);
        garage.gunControl = Child<BuyCarWeaponControl>(garage, "GunList", false);
        garage.sawControl = Child<BuyCarWeaponControl>(garage, "SawList", false);
        garage.gunControl.cellViewPrefab = CellPrefab<WeaponItemView>("GunCell");
        garage.sawControl.cellViewPrefab = CellPrefab<WeaponItemView>("SawCell");
        garage.sawControl.cellViewPrefab.type = WeaponItemView.WeaponType.Saw;
        Clickable(garage.gunControl.cellViewPrefab, garage.gunControl.cellViewPrefab.OnClick);
        Clickable(garage.sawControl.cellViewPrefab, garage.sawControl.cellViewPrefab.OnClick);
        garage.upgradePanel = Child<UpgradePanel>(garage, "UpgradePanel");
        var upgrades = new List<UpgradeButton>();
        foreach (UpgradeButton.upgradeType type in Enum.GetValues(typeof(UpgradeButton.upgradeType)))
        {
            UpgradeButton upgrade = Child<UpgradeButton>(garage.upgradePanel, type.ToString(), false);
            upgrade.type = type;
            upgrade.typeName = type.ToString();
            Clickable(upgrade, upgrade.OnClick);
            upgrades.Add(upgrade);
        }
        garage.upgradePanel.upgradeButtons = upgrades.ToArray();
        garage.refitBuyButton = Child<RefitBuyButton>(garage, "RefitBuy");
        RefitBuyButton buy = garage.refitBuyButton;
        buy.watchAdButton = Child<WatchAdButtonWithTwoStates>(Child<Transform>(buy, "WatchAdRoot", false), "WatchAd", false);
        buy.watchAdButton.onRewardAdCompleted.AddListener(buy.BuySucceed);
        buy.watchAdFullUpgradeButton = Child<WatchAdButtonWithTwoStates>(Child<Transform>(buy, "WatchAdFullUpgradeRoot", false), "WatchAdFullUpgrade", false);
        buy.watchAdFullUpgradeButton.onRewardAdCompleted.AddListener(buy.FullUpgradeSuccess);
        garage.refitPanelControl = Child<RefitPanelControl>(garage, "RefitPanel");
        RefitButton refit = garage.refitPanelControl.refitButton = Child<RefitButton>(garage.refitPanelControl, "RefitButton");
        Clickable(refit, refit.OnButtonClick);
        refit.left = Child<UnityEngine.UI.Image>(refit, "Left", false);
        Clickable(refit.left, refit.OnLeftClick);
        refit.right = Child<UnityEngine.UI.Image>(refit, "Right", false);
        Clickable(refit.right, refit.OnRightClick);
        refit.ButttonStates = new[]
        {
            RefitState(RefitButton.RefitType.Gun, garage.gunControl, RefitButton.RefitType.Upgarde, RefitButton.RefitType.Saw),
            RefitState(RefitButton.RefitType.Upgarde, garage.upgradePanel, RefitButton.RefitType.Saw, RefitButton.RefitType.Gun),
            RefitState(RefitButton.RefitType.Saw, garage.sawControl, RefitButton.RefitType.Gun, RefitButton.RefitType.Upgarde),
        };
    }

    /// <summary>
    /// A press-and-hold button of the HUD: its EventTrigger calls down and up.
    /// </summary>
    static GameObject Held(Component parent, string name, UnityEngine.Events.UnityAction down, UnityEngine.Events.UnityAction up)
    {
        var trigger = Child<UnityEngine.EventSystems.EventTrigger>(parent, name, false);
        trigger.gameObject.AddComponent<UnityEngine.UI.Image>();
        foreach (var (id, call) in new[] { (UnityEngine.EventSystems.EventTriggerType.PointerDown, down), (UnityEngine.EventSystems.EventTriggerType.PointerUp, up) })
        {
            var entry = new UnityEngine.EventSystems.EventTrigger.Entry { eventID = id };
            entry.callback.AddListener(data => call());
            trigger.triggers.Add(entry);
        }
        return trigger.gameObject;
    }

    /// <summary>
    /// The HUD, under the run's root that the game shows and hides with the run: the pause, fire and NOS buttons,
    /// the steering buttons, the boost bar and the coin counter that flip coins fly to; the distance format, and the
    /// results' reward comparison: the watched ad takes the extra reward, "no thanks" keeps the normal one; either
    /// closes the comparison.
    /// </summary>
    static void BuildHud(GameUI ui)
    {
        ui.gameRun = Child<ScaleHideAndShow>(ui, "GameRun", false);
        GameObject hud = ui.gameRun.itemRoot = Child<Transform>(ui.gameRun, "Items", false).gameObject;
        ui.pauseButton = PanelButton(hud, "PauseButton");
        ui.fireButton = PanelButton(hud, "FireButton");
        ui.nosButton = PanelButton(hud, "NosButton");
        ui.balanceButtons = new List<GameObject> { Held(hud.transform, "Left", ui.OnLeftDown, ui.OnLeftUp), Held(hud.transform, "Right", ui.OnRightDown, ui.OnRightUp) };
        ui.boostBar = Child<UnityEngine.UI.Image>(hud.transform, "BoostBar", false);
        ui.coinstxt = Child<UnityEngine.UI.Text>(hud.transform, "Coins", false);
        // At the top of the screen, as the garage's balance.
        ui.coinstxt.transform.localPosition = new Vector3(-500f, 320f, 0f);
        ui.coinstxt.gameObject.AddComponent<FinalPosition>().positionType = FinalPosition.PositionType.Money;
        ui.coinFlyAni = Child<FlyingAni>(ui, "CoinFlyAni", false);
        ui.coinFlyAni.target = ui.coinstxt.transform;
        ui.distanceValueFormat = Child<UnityEngine.UI.Text>(ui, "DistanceFormat", false);
        ui.distanceValueFormat.text = "{0}m";
        AdditionResultReward compare = ui.additionResultReward = Child<AdditionResultReward>(ui, "ResultCompare");
        ui.inGameWatchAdControl = Child<InGameWatchAdControl>(ui, "WatchAd");
        ui.inGameWatchAdControl.watchAdButtonState = Child<WatchAdButtonWithTwoStates>(ui.inGameWatchAdControl, "Button");
        ui.inGameWatchAdControl.watchAdButtonState.onRewardAdCompleted.AddListener(() =>
        {
            compare.ShowRightSide();
            compare.GetAdditionReward(0f);
            compare.Finish(0.5f);
        });
        Child<UnityEngine.UI.Button>(compare, "NoThanks", false).onClick.AddListener(() =>
        {
            compare.ShowLeftSide();
            compare.Finish(0f);
        });
    }

    /// <summary>
    /// The tutorials: one item per target, each showing its blank hint on show and hiding it on finish; a click on
    /// the hint finishes the tutorial, and the start tutorial's finish sets off the run, as the check-in start does.
    /// </summary>
    static void BuildTutorials(Garage garage)
    {
        InGameTutorial tutorial = Root<InGameTutorial>("InGameTutorial");
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
        var leads = TutorialLeads(garage);
        foreach (InGameTutorial.TutorialTarget target in Enum.GetValues(typeof(InGameTutorial.TutorialTarget)))
        {
            var item = new InGameTutorial.TutorialItems { target = target, displayName = target.ToString() };
            GameObject hint = Child<Transform>(tutorial, target.ToString(), false).gameObject;
            hint.SetActive(false);
            Clickable(hint.transform, () => InGameTutorial.FinishTutorial(target));
            ((UnityEngine.Events.UnityEvent)typeof(InGameTutorial.TutorialItems).GetField("showEvent", flags).GetValue(item)).AddListener(() => hint.SetActive(true));
            var finish = (UnityEngine.Events.UnityEvent)typeof(InGameTutorial.TutorialItems).GetField("finishEvent", flags).GetValue(item);
            finish.AddListener(() => hint.SetActive(false));
            FlipTutorialEvents(target, finish);
            if (target == InGameTutorial.TutorialTarget.GameStart)
            {
                finish.AddListener(garage.OnPlay);
            }
            if (leads.TryGetValue(target, out UnityEngine.Events.UnityAction lead))
            {
                finish.AddListener(lead);
            }
            tutorial.items.Add(item);
        }
    }

    /// <summary>
    /// The game scene: the garage, the road with its worm and zombies, the HUD, and the shared objects.
    /// </summary>
    static void BuildGame()
    {
        roots.Clear();
        Filler.shared.Clear();
        GameCamera gameCamera = Root<GameCamera>("GameCamera", typeof(Camera));
        gameCamera.tag = "MainCamera";
        gameCamera.GetComponent<Camera>().orthographic = true;
        // The wide running view: the worm shows from 8 units behind the car, where it spits its eggs, and the fly items
        // sent in 4 below the camera cross at the gun's height.
        gameCamera.GetComponent<Camera>().orthographicSize = 9f;
        gameCamera.carRuningOffset = new Vector3(6f, 5f, 0f);
        InGame inGame = Root<InGame>("InGame");
        inGame.carStartPoint = Child<Transform>(inGame, "CarCreatPosition");
        inGame.carStartPoint.position = new Vector3(20f, 1f, 0f);
        inGame.musicList = new List<string> { "Garage", "Road" };
        GameUI ui = Root<GameUI>("GameUI", typeof(Canvas));
        BuildHud(ui);
        Garage garage = Root<Garage>("Garage", typeof(GaragePort));
        garage.garageLevelNames = new List<string> { "C Garage", "B Garage", "A Garage", "S Garage" };
        BuildGarageUI(garage);
        BuildGarage(garage);
        Station station = Root<Station>("Station");
        station.changeCarHand = Child<Hand>(station, "ChangeCarHand");
        BuildCarHand(station.changeCarHand);
        station.changeGunHand = Child<MachineHandControl>(station, "ChangeGunHand", false);
        station.changeSawHand = Child<MachineHandControl>(station, "ChangeSawHand", false);
        station.changeGunHand.gameObject.AddComponent<Spine.Unity.SkeletonAnimation>();
        station.changeSawHand.gameObject.AddComponent<Spine.Unity.SkeletonAnimation>();
        garage.station = station;
        station.scenePai = Child<SpriteRenderer>(station, "ScenePai", false).gameObject;
        station.parkStage = Child<ParkStage>(station, "ParkStage");
        var parkTrigger = station.parkStage.gameObject.AddComponent<BoxCollider2D>();
        parkTrigger.isTrigger = true;
        parkTrigger.size = new Vector2(16f, 20f);
        BgCtrl bgCtrl = Root<BgCtrl>("BgCtrl");
        bgCtrl.parkStation = station;
        bgCtrl.zombiePrefabs = Prefabs.zombies;
        bgCtrl.flyItemPrefabs = Prefabs.flyItems;
        bgCtrl.rayLayer = 1 << Prefabs.RoadLayer;
        bgCtrl.zombieIntervalConfig.Add(new BgCtrl.ZombieIntervalConfig { scaleDistanceRange = new Vector2(0f, 100000f), intervaleRange = new Vector2(40f, 20f) });
        bgCtrl.nextstation = Child<NestStation>(bgCtrl, "NextStation");
        Worm worm = Root<Worm>("Worm");
        worm.layer = 1 << Prefabs.RoadLayer;
        worm.offset = new Vector3(1f, 2f, 0f);
        worm.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
        var wormBody = worm.gameObject.AddComponent<BoxCollider2D>();
        wormBody.size = new Vector2(4f, 3f);
        wormBody.offset = new Vector2(-2f, 1.5f);
        worm.eggPrefab = Prefabs.egg;
        worm.blood = Prefabs.blood;
        BuildRun(ui, worm);
        worm.stationDistanceStateValue.Add(new Lastbullets.Ingames.Utils.WormDistanceConfigure());
        // The worm runs a little slower than the car drives, so only a car slowed by hits is caught; from 100 m (or 60 s)
        // it runs faster than a car slowed by crashes, so it closes in, spits eggs and catches it; a car kept clear of
        // zombies drives at full speed and outruns it to the first station (800 m).
        worm.speedPerformanceList.Add(new Lastbullets.Ingames.Utils.WormSpeedConfigure { speedMaxPercent = 0.35f, speedMinPercent = 0.25f });
        worm.speedPerformanceList.Add(new Lastbullets.Ingames.Utils.WormSpeedConfigure { timeStart = 60f, distanceStart = 100f, speedMaxPercent = 0.55f, speedMinPercent = 0.4f });
        Root<SoundSetting>("SoundSetting");
        Root<FlyingMoneyManage>("FlyingMoneyManage").paths.Add(new FlyingMoneyManage.FlyPath { type = FlyPathType.BoostUse, target = ui.boostBar.transform });
        BuildRedDots(Root<GarageUnlockCheck>("GarageUnlockCheck"), garage);
        Root<UIParticlesManage>("UIParticlesManage");
        Root<InfoWindowsCtrl>("InfoWindowsCtrl");
        Root<FadeEffect>("FadeEffect");
        SpawnPool pool = PoolManager.Pools["Pool"];
        foreach (Transform prefab in Prefabs.poolPrefabs)
        {
            pool.prefabs[prefab.name] = prefab;
        }
        Root<EventManager>("EventManager");
        BuildTutorials(garage);
        Root<Loading>("Loading");
        BuildRunUi(ui, gameCamera, worm, bgCtrl, station);
        foreach (GameObject root in roots)
        {
            Filler.FillAll(root);
        }
        BuildCounters(garage);
        BuildOffers(garage, ui);
        foreach (GameObject root in roots)
        {
            root.SetActive(true);
        }
        Debug.Log("Scene Game: " + roots.Count + " root objects");
    }
}
