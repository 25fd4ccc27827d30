using System.Collections.Generic;
using BRAVONIA.UI;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The garage as its scene holds it: the car carousel, the arm that swaps the car, the garage UI root with the
/// play, ad and fold-out menu buttons, the ad card, the refit panel's close button and red dots, the level lights.
/// </summary>
public static partial class Scenes
{
    /// <summary>The garage's fold-out menu, which the menu tutorial opens.</summary>
    static MenuButton garageMenu;

    /// <summary>A list cell template: a prefab, not in the scene, copied by the list's scroller.</summary>
    static T CellPrefab<T>(string name) where T : Component
    {
        GameObject go = StandIn.NewPrefab(name);
        go.AddComponent<RectTransform>();
        return go.AddComponent<T>();
    }

    /// <summary>Blank images: bars or lights, one per level.</summary>
    static Image[] Lights(Component parent, string name)
    {
        var lights = new Image[5];
        for (int i = 0; i < lights.Length; i++)
        {
            lights[i] = Child<Image>(parent, name + (i + 1), false);
        }
        return lights;
    }

    /// <summary>A button with a selected look and a red dot; its (de)select events are there, empty, as Unity serializes them.</summary>
    static ThreeStateButton ThreeState(Component parent, string name)
    {
        ThreeStateButton button = Child<ThreeStateButton>(parent, name, false);
        button.choosedEvent = new UnityEngine.Events.UnityEvent();
        button.unChoosedEvent = new UnityEngine.Events.UnityEvent();
        return button;
    }

    /// <summary>A ToggleItem that scales its own object in when shown and out when hidden.</summary>
    static List<ToggleItem> ScaleToggle(Component parent, string name)
    {
        ToggleItem item = Child<ToggleItem>(parent, name, false);
        item.tweenItemRoot = item.transform;
        item.itemType = ToggleItem.ItemType.LocalScale;
        item.showValue = Vector3.one;
        item.hideValue = Vector3.zero;
        return new List<ToggleItem> { item };
    }

    /// <summary>
    /// The garage's pieces that the code drives: the car list scrolls sideways (a ScrollRect moving its content,
    /// whose drag end selects the car in the middle); one garage UI (the in-game port uses the garage's), whose root
    /// the game hides during a run holds the play, ad and menu buttons, the menu's one step scaling its six buttons
    /// in and out; the ad card switches between ad and car info;
    /// the refit panel closes; levels are drawn; a watched ad buys the shown car.
    /// </summary>
    static void BuildGarage(Garage garage)
    {
        Filler.FillAll(garage.carControl.cellViewPrefab.gameObject);
        Filler.FillAll(garage.gunControl.cellViewPrefab.gameObject);
        Filler.FillAll(garage.sawControl.cellViewPrefab.gameObject);
        EnhancedScroller scroller = garage.carControl.scroller = Child<EnhancedScroller>(garage.carControl, "Scroller", false);
        scroller.scrollDirection = EnhancedScroller.ScrollDirectionEnum.Horizontal;
        ScrollRect scroll = scroller.gameObject.AddComponent<ScrollRect>();
        scroll.vertical = false;
        scroll.content = (RectTransform)Child<Transform>(scroller, "Content", false);
        scroll.content.anchorMin = scroll.content.anchorMax = scroll.content.pivot = new Vector2(0f, 0.5f);

        GarageUIShowHideManage ui = garage.uiManager = Child<GarageUIShowHideManage>(garage, "GarageUI");
        garage.GetComponent<GaragePort>().garageUIShowHideManage = ui;
        ui.garageRoot = Child<ScaleHideAndShow>(ui, "GarageRoot", false);
        Transform root = (ui.garageRoot.itemRoot = Child<Transform>(ui.garageRoot, "Items", false).gameObject).transform;
        garage.playButton = Child<Button>(root, "PlayButton", false);
        garage.playButton.gameObject.AddComponent<Image>();
        ADButton ad = Child<ADButton>(root, "ADButton", false);
        ad.adButton = ThreeState(ad, "Button");
        ui.adButton = ad.adButton;
        garageMenu = Child<MenuButton>(root, "MenuButton", false);
        garageMenu.threeStateButton = ThreeState(garageMenu, "Button");
        Transform menu = Child<Transform>(garageMenu, "Items", false);
        AddTween(menu.gameObject, "Menu");
        garageMenu.animtionSequence = garageMenu.gameObject.AddComponent<AnimtionSequence>();
        garageMenu.animtionSequence.steps.Add(new AnimSequenceItems { animSequenceItem = new List<AnimSequenceItem> { new AnimSequenceItem { tween = menu.GetComponent<UITween>() } } });
        ui.settingButton = Child<Image>(menu, "Setting", false).gameObject.AddComponent<Button>();
        ui.dailyMissionButton = Child<Image>(menu, "DailyMission", false).gameObject.AddComponent<Button>();
        ui.dailyBonusButton = Child<Image>(menu, "DailyBonus", false).gameObject.AddComponent<Button>();
        ui.achievementButton = Child<Image>(menu, "Achievement", false).gameObject.AddComponent<Button>();
        ui.highScoreButton = Child<Image>(menu, "HighScore", false).gameObject.AddComponent<Button>();
        ui.firstPurchaseButton = Child<Image>(menu, "FirstPurchase", false).gameObject.AddComponent<Button>();
        garage.GarageADCard = Child<GarageAD>(garage, "GarageADCard");
        garage.GarageADCard.adStateItems = ScaleToggle(garage.GarageADCard, "Ad");
        garage.GarageADCard.carInfoStateItems = ScaleToggle(garage.GarageADCard, "CarInfo");

        RefitButton refit = garage.refitPanelControl.refitButton;
        Clickable(Child<Transform>(garage.refitPanelControl, "Close", false), refit.OnClose);
        refit.refitRedPointRoot = Child<Transform>(refit, "RedPoints", false).gameObject;
        refit.choosed_red = Child<RefitRedPoint>(refit.refitRedPointRoot.transform, "ChoosedRed", false);
        refit.left_Red = Child<RefitRedPoint>(refit.refitRedPointRoot.transform, "LeftRed", false);
        refit.right_red = Child<RefitRedPoint>(refit.refitRedPointRoot.transform, "RightRed", false);
        foreach (UpgradeButton upgrade in garage.upgradePanel.upgradeButtons)
        {
            upgrade.lightImages = Lights(upgrade, "Light");
        }
        garage.carCardShow = Child<CarCardShow>(garage, "CarCard");
        garage.carCardShow.levelBars = Lights(garage.carCardShow, "Bar");
        garage.BuyCarLock = Child<BuyCarPanel>(garage, "BuyCarLock");
        garage.BuyCarLock.watchAdButton = Child<WatchAdButtonWithTwoStates>(garage.BuyCarLock, "WatchAd", false);
        garage.BuyCarLock.watchAdButton.onRewardAdCompleted.AddListener(garage.BuyCarLock.UnlocVehicleSuccess);
    }

    /// <summary>The red dots' check: the refit button's three dots and the upgrades, with the gun and saw checks on.</summary>
    static void BuildRedDots(GarageUnlockCheck check, Garage garage)
    {
        RefitButton refit = garage.refitPanelControl.refitButton;
        check.RefitRedPoints = new[] { refit.choosed_red, refit.left_Red, refit.right_red };
        check.upgradeButton = new List<UpgradeButton>(garage.upgradePanel.upgradeButtons);
        check.checkGunBuyEnough = check.checkSawBuyEnough = true;
    }

    /// <summary>
    /// What the tutorials' finish events lead on to: the customisation views; each upgrade tutorial to the next, the
    /// last to the start hint, which plays; the fold-out menu, held open for the achievement button's tutorial, whose
    /// finish opens the achievement panel and lets the menu fold by itself again.
    /// </summary>
    static Dictionary<InGameTutorial.TutorialTarget, UnityEngine.Events.UnityAction> TutorialLeads(Garage garage)
    {
        return new Dictionary<InGameTutorial.TutorialTarget, UnityEngine.Events.UnityAction>
        {
            { InGameTutorial.TutorialTarget.ChangeGunCustom, garage.OpenGunCustomView },
            { InGameTutorial.TutorialTarget.ChangeSawCustom, garage.OpenSawCustomView },
            { InGameTutorial.TutorialTarget.ChangeUpgradeCustom, garage.OpenUpgradeCustomView },
            { InGameTutorial.TutorialTarget.MenuButton, () => { garageMenu.OpenForTutorail(); garage.CheckAndShowAchievementButtonTutorial(); } },
            { InGameTutorial.TutorialTarget.AchievementButton, () => { garageMenu.SetFinishTutorialFlag(); garage.uiManager.OnAchievementButton(); } },
            { InGameTutorial.TutorialTarget.UpgradeWheel, garage.CheckInitShowUpgradeTutorial_Moto },
            { InGameTutorial.TutorialTarget.UpgradeMoto, garage.CheckInitShowUpgradeTutorial_Nos },
            { InGameTutorial.TutorialTarget.UpgradeNos, garage.CheckInitShowUpgradeTutorial_Rotation },
            { InGameTutorial.TutorialTarget.UpgradeRotation, garage.CheckInitShowUpgradeTutorial_Luck },
            { InGameTutorial.TutorialTarget.UpgradeLuck, garage.CheckAndShowGameStartAfterUpgradeTutorial },
            { InGameTutorial.TutorialTarget.GameStartAfterUpgrade, garage.OnPlay },
        };
    }

    /// <summary>
    /// The arm that swaps the car: its grip hangs under the two pivots the hand moves, and its animator plays the
    /// TakeIn and TakeOut clips, whose events grab the car (TakeInOK), swap it (TakeInOver), let the new one go
    /// (TakeOutOK) and end the swap (TakeOutOver).
    /// </summary>
    static void BuildCarHand(Hand hand)
    {
        hand.tpx = Child<Transform>(hand, "tpx", false);
        hand.tpy = Child<Transform>(hand.tpx, "tpy", false);
        hand.fix = Child<Transform>(hand.tpy, "fix", false);
        hand.animator = hand.gameObject.AddComponent<Animator>();
        StandIn.AddClip(hand.animator, "TakeIn", 0.3f, (0.15f, "TakeInOK"), (0.3f, "TakeInOver"));
        StandIn.AddClip(hand.animator, "TakeOut", 0.3f, (0.15f, "TakeOutOK"), (0.3f, "TakeOutOver"));
    }
}
