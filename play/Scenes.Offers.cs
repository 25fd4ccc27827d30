using System.Collections.Generic;
using BRAVONIA.UI;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The garage's offers and banners, the designer's tuning window, and the two screens of their own
/// (the ads test screen and the daily bonus example).
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Registers the screens that are scenes of their own.
    /// </summary>
    static void RegisterScreens()
    {
        StandIn.RegisterScene("AdsTestDemo", BuildAdsTestDemo);
        StandIn.RegisterScene("DailyBonusExample", BuildDailyBonusExample);
    }

    /// <summary>
    /// Starts the program on the named scene.
    /// </summary>
    public static void Start(string scene)
    {
        Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
    }

    static Button NewButton(Component parent, string name, UnityEngine.Events.UnityAction handler)
    {
        Button button = Child<Button>(parent, name, false);
        button.gameObject.AddComponent<Image>();
        button.onClick.AddListener(handler);
        return button;
    }

    /// <summary>
    /// The garage's first-purchase button, limited-time offer, rotating offer and banners, and the game's tuning
    /// window; built once the rest of the scene is filled, since they point at the garage's filled UI.
    /// </summary>
    static void BuildOffers(Garage garage, GameUI ui)
    {
        garage.uiManager.firstPurchaseButton.gameObject.AddComponent<FirstPurchaseCheckButton>();
        var built = new List<GameObject>();
        Transform garageUI = garage.uiManager.garageRoot.itemRoot.transform;

        // The limited-time offer, in the garage's UI: open until bought or closed; one offer per special-offer cash pack.
        SpecialOfferTime time = Child<SpecialOfferTime>(garageUI, "SpecialOfferTime");
        SpecialChangeInTurn turn = Child<SpecialChangeInTurn>(time, "SpecialOfferPanel");
        time.panelRoot = turn.gameObject;
        var offers = new List<SpecialChangeInTurn.SpecialOfferData>();
        foreach (string key in new[] { GDEItemKeys.UnLockItem_SpecialOfferCash1, GDEItemKeys.UnLockItem_SpecialOfferCash2 })
        {
            GDEUnLockItemData item = GDEDataExtensions.TryGetCustom<GDEUnLockItemData>(key);
            var offer = new SpecialChangeInTurn.SpecialOfferData { purchaseID = item.purchaseId, itemAnalyticsKey = key, coins = item.coin, price = item.usd };
            offer.oldPrice = (2 * UnlockTypePanel.GetUsdPriceValue(item.usd) + 0.01f).ToString("0.00");
            offer.showItems.Add(Child<Transform>(turn, key, false).gameObject);
            offers.Add(offer);
        }
        turn.specialOfferDatas = offers.ToArray();
        turn.promotValue1 = Child<Text>(turn, "PromotValue", false);
        turn.specialOfferButton = Child<SpecialOfferButton>(turn, "Buy", false);
        Clickable(turn.specialOfferButton, turn.specialOfferButton.ClickBuy);
        NewButton(turn, "Close", time.OnClose);
        built.Add(time.gameObject);

        // The rotating offer: its timer opens the offer's items, whose unlock panel buys them.
        SpecialOfferScroll scroll = Child<SpecialOfferScroll>(garageUI, "SpecialOfferScroll");
        scroll.specialTimerRoot = NewButton(scroll, "Timer", scroll.showSpecialOfferItems).gameObject;
        scroll.showingTimeRemains.Add(Child<Text>(scroll.specialTimerRoot.transform, "TimeRemain", false));
        var items = Child<milaTor.Widget.UITween>(scroll, "Items", false);
        items.tweenType = UITween.UITweenType.uiScale;
        items.tweenName = "SpecialOfferItems";
        items.showTargetScale = Vector3.one;
        scroll.specialItemsPanelRoot = items.gameObject;
        scroll.unlockPanel = Child<UnlockTypePanel>(items, "UnlockPanel", false);
        UnlockButton(scroll.unlockPanel);
        NewButton(items, "Close", scroll.hideSpecialOfferItems);
        foreach (int count in new[] { 2, 3 })
        {
            var layout = new SpecialOfferItemsLayout { layoutRoot = Child<Transform>(items, "Layout" + count, false).gameObject };
            for (int i = 0; i < count; i++)
            {
                Image icon = Child<Image>(layout.layoutRoot.transform, "Icon" + (i + 1), false);
                layout.iconImages.Add(icon.gameObject.AddComponent<ImageSpriteSizeSetter>());
                layout.itemInfoTexts.Add(Child<Text>(layout.layoutRoot.transform, "Info" + (i + 1), false));
            }
            scroll.layouts.Add(layout);
        }
        built.Add(scroll.gameObject);

        // Banners: the garage one in the garage, the running one in a run, the toggler while banners are unlocked.
        BannerChecker banners = Child<BannerChecker>(garage, "BannerChecker");
        banners.garageUIManager = garage.uiManager;
        banners.bannerLocker = Child<BannerToggler>(banners, "BannerToggler");
        banners.garageBannerItem = Child<SDKBannerAdComponent>(banners, "GarageBanner", false);
        banners.gameRuningBannerItem = Child<SDKBannerAdComponent>(banners, "GameRunningBanner", false);
        built.Add(banners.gameObject);

        // The designer's tuning window: scaled away until its button shows it; showing pauses the game.
        WormConfigureWindow window = Child<WormConfigureWindow>(ui, "WormConfigureWindow");
        UITween tween = window.gameObject.AddComponent<UITween>();
        tween.tweenType = UITween.UITweenType.uiScale;
        tween.tweenName = "WormConfigureWindow";
        tween.showTargetScale = Vector3.one;
        window.transform.localScale = Vector3.zero;
        window.speedConfigureWindow = Child<WormSpeedWindow>(window, "SpeedWindow");
        window.distanceConfigureWindow = Child<WormDistanceWindow>(window, "DistanceWindow");
        window.carConfigureWindow = Child<CarConfigureWindow>(window, "CarWindow");
        foreach (Component tab in new Component[] { window.speedConfigureWindow, window.distanceConfigureWindow, window.carConfigureWindow })
        {
            Button button = null;
            button = NewButton(window, tab.name + "Tab", () => window.ChangeTab(button));
            window.tabButtons.Add(button);
            window.tabPannels.Add(tab.transform);
        }
        NewButton(window, "Hide", window.Hide);
        NewButton(ui, "WormConfigureButton", window.Show);
        // The designer's test buttons: a kill's and a revive's small boost, a kill's and a full bar's boost charge.
        foreach (int value in new[] { 1, 7 })
        {
            NewButton(window, "CarSmallBoost" + value, () => window.CarSmallBoost(value));
        }
        foreach (int value in new[] { 1, 10 })
        {
            NewButton(window, "AddCarBoost" + value, () => window.AddCarBoost(value));
        }
        NewButton(window, "TestSaveMe", window.TestSaveMe);
        NewButton(window, "TestRestart", window.TestRestart);
        NewButton(window.speedConfigureWindow, "AddAfter", window.speedConfigureWindow.AddAfterElement);
        NewButton(window.speedConfigureWindow, "InsertBefore", window.speedConfigureWindow.InsertBeforeElement);
        NewButton(window.speedConfigureWindow, "Delete", window.speedConfigureWindow.DeleteElement);
        NewButton(window.distanceConfigureWindow, "AddAfter", window.distanceConfigureWindow.AddAfterElement);
        NewButton(window.distanceConfigureWindow, "InsertBefore", window.distanceConfigureWindow.InsertBeforeElement);
        NewButton(window.distanceConfigureWindow, "Delete", window.distanceConfigureWindow.DeleteElement);
        built.Add(window.gameObject);

        // The live values, beside the window so that they show while it is scaled away and the game runs.
        window.infoRoot = Child<Transform>(ui, "WormConfigureInfo", false);
        window.playerFullSpeedText = Child<InputField>(window.infoRoot, "PlayerFullSpeed", false);
        window.playerSpeedText = Child<InputField>(window.infoRoot, "PlayerSpeed", false);
        window.bossLimitSpeedText = Child<InputField>(window.infoRoot, "BossLimitSpeed", false);
        window.bossSpeedText = Child<InputField>(window.infoRoot, "BossSpeed", false);
        window.distanceOffsetText = Child<InputField>(window.infoRoot, "DistanceOffset", false);
        window.gameTimeText = Child<InputField>(window.infoRoot, "GameTime", false);
        window.distanceText = Child<InputField>(window.infoRoot, "Distance", false);
        window.speedIndexText = Child<InputField>(window.infoRoot, "SpeedIndex", false);
        window.stationIndexText = Child<InputField>(window.infoRoot, "StationIndex", false);
        built.Add(window.infoRoot.gameObject);

        foreach (GameObject go in built)
        {
            Filler.FillAll(go);
        }
        foreach (InputField field in window.speedConfigureWindow.GetComponentsInChildren<InputField>(true))
        {
            field.onEndEdit.AddListener(text => window.speedConfigureWindow.EndInput());
        }
        foreach (InputField field in window.distanceConfigureWindow.GetComponentsInChildren<InputField>(true))
        {
            field.onEndEdit.AddListener(text => window.distanceConfigureWindow.EndInput());
        }
        foreach (InputField field in window.carConfigureWindow.GetComponentsInChildren<InputField>(true))
        {
            field.onEndEdit.AddListener(text => window.carConfigureWindow.EndInput());
        }
        window.speedConfigureWindow.preElementButton.onClick.AddListener(() => window.speedConfigureWindow.Step(-1));
        window.speedConfigureWindow.nextElementButton.onClick.AddListener(() => window.speedConfigureWindow.Step(1));
        window.distanceConfigureWindow.preElementButton.onClick.AddListener(() => window.distanceConfigureWindow.Step(-1));
        window.distanceConfigureWindow.nextElementButton.onClick.AddListener(() => window.distanceConfigureWindow.Step(1));
    }

    /// <summary>
    /// An unlock panel's real-money route: its button buys, its text shows the price.
    /// </summary>
    static void UnlockButton(UnlockTypePanel panel)
    {
        panel.dollarUnlockRoot = NewButton(panel, "Dollar", panel.UnLockByPurchassItem).gameObject;
        panel.dollarPrice = Child<Text>(panel.dollarUnlockRoot.transform, "Price", false);
    }

    /// <summary>
    /// The ads test screen: a console the ads manager logs into, its three toggles and a button per test.
    /// </summary>
    static void BuildAdsTestDemo()
    {
        roots.Clear();
        Filler.shared.Clear();
        AdsTestDemo demo = Root<AdsTestDemo>("AdsTestDemo", typeof(Canvas));
        demo.manager = IronSourceAdsManagers.Instance();
        demo.console = Child<ScrollableText>(demo, "Console");
        demo.console.text = demo.console.gameObject.AddComponent<Text>();
        demo.ironsourceDebugLog = Child<Toggle>(demo, "IronSourceDebugLog", false);
        demo.ironsourceDebugLog.onValueChanged.AddListener(demo.ToggleIronSourceDebug);
        demo.autoRefetch = Child<Toggle>(demo, "AutoRefetch", false);
        demo.autoRefetch.onValueChanged.AddListener(demo.ToggleAutoFetch);
        demo.showHouseadWhileNoAds = Child<Toggle>(demo, "ShowHouseAdWhileNoAds", false);
        demo.showHouseadWhileNoAds.onValueChanged.AddListener(demo.ToggleShowHouseAdsWhileNoInterstitialAd);
        foreach (Toggle toggle in demo.GetComponentsInChildren<Toggle>(true))
        {
            toggle.gameObject.AddComponent<Image>();
        }
        NewButton(demo, "ValidateIntegration", demo.ValidateIntegration);
        NewButton(demo, "FetchAds", demo.FetchAds);
        NewButton(demo, "LoadBanner", () => demo.LoadBannerAd());
        NewButton(demo, "ShowBanner", demo.ShowBannerAd);
        NewButton(demo, "DisplayBannerWithoutLoad", demo.DisplayBanenrWithoutLoad);
        NewButton(demo, "HideBanner", demo.HideBannerAd);
        NewButton(demo, "DestroyBanner", demo.DestoryBanner);
        NewButton(demo, "ShowInterstitial", demo.ShowInterstitialAd);
        NewButton(demo, "ShowInterstitialHouseAd", demo.ShowInterstitialHouseAd);
        NewButton(demo, "ShowRewardVideo", demo.ShowRewardVideo);
        Activate("AdsTestDemo");
    }

    /// <summary>
    /// The daily bonus example: a button opening the daily bonus canvas, one moving the stored day back, and the
    /// coin flight that the canvas's claims pay through.
    /// </summary>
    static void BuildDailyBonusExample()
    {
        roots.Clear();
        Filler.shared.Clear();
        DailyBonusExample example = Root<DailyBonusExample>("DailyBonusExample", typeof(Canvas));
        NewButton(example, "Open", example.OnOpen);
        NewButton(example, "OneDayLater", example.OneDayLater);
        FlyingMoneyManage flying = Root<FlyingMoneyManage>("FlyingMoneyManage");
        flying.paths.Add(new FlyingMoneyManage.FlyPath { type = FlyPathType.Coin, target = Child<Transform>(example, "Money", false) });
        Activate("DailyBonusExample");
    }

    static void Activate(string scene)
    {
        foreach (GameObject root in roots)
        {
            Filler.FillAll(root);
        }
        foreach (GameObject root in roots)
        {
            root.SetActive(true);
        }
        Debug.Log("Scene " + scene + ": " + roots.Count + " root objects");
    }
}
