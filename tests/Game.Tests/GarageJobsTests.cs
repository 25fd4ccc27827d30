using System;
using BRAVONIA.UI;
using milaTor.Widget;
using UnityEngine;
using Widget = milaTor.Widget.Widget;
using Xunit;

/// <summary>
/// The garage's jobs as a player does them, through the host scene and the garage's own buttons.
/// </summary>
public class GarageJobsTests : StandInTest
{
    /// <summary>A returning player in the garage: every tutorial seen but the given ones.</summary>
    static Garage Enter(int money = 1000, params InGameTutorial.TutorialTarget[] unseen)
    {
        SeeEveryTutorialBut(unseen);
        Scenes.Start();
        StandIn.RunSeconds(2);
        Main.Sington().GetUserData().money = money;
        return Garage.single;
    }

    static Widget Open(WidgetName id)
    {
        return WidgetManager.Instance.GetWidget(id);
    }

    static GameObject Hint(InGameTutorial.TutorialTarget target)
    {
        return UnityEngine.Object.FindObjectOfType<InGameTutorial>().transform.Find(target.ToString()).gameObject;
    }

    static void TapCover()
    {
        StandIn.Click(Open(WidgetName.Cover).transform.Find("Tap").gameObject);
    }

    static void Play()
    {
        PlayFromTheGarage();
        StandIn.RunSeconds(2);
    }

    /// <summary>
    /// A drag moves the carousel to the next car, a locked one: the arm brings it onto the station and its buy panel
    /// shows instead of play. Bought with coins, it is the player's car; a click on the first car's cell swaps back,
    /// a click on the bought one again, and play runs with it.
    /// </summary>
    [Fact]
    public void DragBuyAndClickCarsOntoTheStationThenPlayWithOne()
    {
        Garage garage = Enter(3000);
        BuyCarControl list = garage.carControl;
        StandIn.Drag(list.GetElement(0).gameObject, new Vector2(-list.scroller.ScrollRectSize, 0f));
        StandIn.RunSeconds(1.5f);
        Assert.Equal(1, garage.nowCar);
        Assert.StartsWith("carbody2", InGame.single.car.name);
        Assert.False(garage.playButton.gameObject.activeSelf);
        Assert.Equal("carbody1", Main.Sington().GetUserData().nowcar);

        StandIn.Click(garage.BuyCarLock.cashBuyCarButton.gameObject);
        StandIn.RunSeconds(0.5f);
        Assert.Equal(1000, Main.Sington().coins);
        Assert.Equal("carbody2", PlayerPrefs.GetString("UserData_nowcar"));
        Assert.True(garage.playButton.gameObject.activeSelf);

        StandIn.Click(list.GetElement(0).gameObject);
        // The arm lets the new car drop one unit onto the station; on its wheels it has settled two seconds later.
        StandIn.RunSeconds(2f);
        Assert.StartsWith("carbody1", InGame.single.car.name);
        Assert.Equal("carbody1", PlayerPrefs.GetString("UserData_nowcar"));
        Assert.Equal(20f, InGame.single.car.transform.position.x, 0);
        Assert.Equal(0f, InGame.single.car.GetComponent<Rigidbody2D>().velocity.y, 1);

        StandIn.Click(list.GetElement(1).gameObject);
        StandIn.RunSeconds(1f);
        Assert.Equal("carbody2", PlayerPrefs.GetString("UserData_nowcar"));
        Assert.True(garage.playButton.interactable);
        Play();
        Assert.Equal(InGame.GameState.Run, InGame.single.gamestate);
        Assert.StartsWith("carbody2", InGame.single.car.name);
        Assert.True(InGame.single.distance > 0);
    }

    /// <summary>
    /// The refit panel: its button opens the gun list (the red dots under it hide), a side button turns to the
    /// upgrades, a bought wheel level lights the button's first light and fills the car card's wheel bar, and the
    /// close button shuts the panel (the dots come back).
    /// </summary>
    [Fact]
    public void RefitOpensTurnsToUpgradesBuysALevelAndCloses()
    {
        Garage garage = Enter(5000);
        RefitButton refit = garage.refitPanelControl.refitButton;
        StandIn.Click(refit.gameObject);
        StandIn.RunSeconds(1);
        Assert.True(refit.isInOpenState);
        Assert.False(refit.refitRedPointRoot.activeSelf);
        StandIn.Click(refit.left.gameObject);
        StandIn.RunSeconds(1.5f);
        Assert.Equal(RefitButton.RefitType.Upgarde, refit.ButttonStates[refit.nowButtonStateNumber].choosedType);

        UpgradeButton wheel = garage.upgradePanel.upgradeButtons[0];
        Assert.False(wheel.lightImages[0].enabled);
        StandIn.Click(wheel.gameObject);
        StandIn.RunSeconds(0.5f);
        StandIn.Click(garage.refitBuyButton.cashBuyButton.gameObject);
        StandIn.RunSeconds(0.5f);
        Assert.True(Main.Sington().coins < 5000);
        Assert.True(wheel.lightImages[0].enabled && !wheel.lightImages[1].enabled);
        Assert.Equal(0.2f, garage.carCardShow.levelBars[0].fillAmount, 2);

        StandIn.Click(garage.refitPanelControl.transform.Find("Close").gameObject);
        StandIn.RunSeconds(1);
        Assert.False(refit.isInOpenState);
        Assert.True(refit.refitRedPointRoot.activeSelf);
    }

    /// <summary>
    /// A gun and a saw bought with coins from the refit's lists are on the car of the run that follows, and the saw
    /// shows and hides without an error.
    /// </summary>
    [Fact]
    public void AGunAndASawBoughtFromTheRefitAreOnTheRunCar()
    {
        Garage garage = Enter(100000);
        RefitButton refit = garage.refitPanelControl.refitButton;
        StandIn.Click(refit.gameObject);
        StandIn.RunSeconds(1);
        StandIn.Click(garage.gunControl.GetElement(1).gameObject);
        StandIn.RunSeconds(0.5f);
        StandIn.Click(garage.refitBuyButton.cashBuyButton.gameObject);
        StandIn.RunSeconds(0.5f);
        StandIn.Click(refit.right.gameObject);
        StandIn.RunSeconds(1.5f);
        StandIn.Click(garage.sawControl.GetElement(2).gameObject);
        StandIn.RunSeconds(0.5f);
        StandIn.Click(garage.refitBuyButton.cashBuyButton.gameObject);
        StandIn.RunSeconds(0.5f);
        StandIn.Click(garage.refitPanelControl.transform.Find("Close").gameObject);
        StandIn.RunSeconds(1);

        Play();
        Assert.True(Main.Sington().coins < 100000);
        Assert.StartsWith("ngun2", InGame.single.car.gun.name);
        Saw saw = UnityEngine.Object.FindObjectOfType<Saw>();
        Assert.StartsWith("saw3", saw.name);
        Assert.True(saw.target.IsChildOf(InGame.single.car.transform));
        Assert.DoesNotContain(StandIn.Log, l => l.StartsWith("[error]"));
    }

    /// <summary>
    /// The refit button's red dots follow what the player can buy for the shown car: none with no coins and no ad,
    /// the gun, saw and upgrade dots with plenty of coins.
    /// </summary>
    [Fact]
    public void RefitRedDotsFollowTheCoins()
    {
        IronSource.Agent.fill = false;
        try
        {
            Garage garage = Enter(0);
            StandIn.RunSeconds(1);
            RefitButton refit = garage.refitPanelControl.refitButton;
            RefitRedPoint[] dots = { refit.choosed_red, refit.left_Red, refit.right_red };
            Assert.All(dots, d => Assert.False(d.gameObject.activeSelf));
            Main.Sington().GetUserData().money = 100000;
            StandIn.RunSeconds(1);
            Assert.All(dots, d => Assert.True(d.gameObject.activeSelf));
        }
        finally
        {
            IronSource.Agent.fill = true;
        }
    }

    /// <summary>
    /// The garage's menu: the ad button turns the ad card from car info to the ad and back; the fold-out menu opens
    /// and folds on a click, its buttons showing only while it is open; in a run none of them is there to click.
    /// </summary>
    [Fact]
    public void AdButtonTurnsTheCardAndTheFoldOutMenuOpensAndFolds()
    {
        Garage garage = Enter();
        Transform ad = garage.GarageADCard.transform.Find("Ad"), info = garage.GarageADCard.transform.Find("CarInfo");
        Assert.Equal(Vector3.zero, ad.localScale);
        Assert.Equal(Vector3.one, info.localScale);
        ThreeStateButton adButton = UnityEngine.Object.FindObjectOfType<ADButton>().adButton;
        StandIn.Click(adButton._button.gameObject);
        StandIn.RunSeconds(0.5f);
        Assert.Equal(Vector3.one, ad.localScale);
        Assert.Equal(Vector3.zero, info.localScale);
        Assert.True(adButton.selectedObj.activeSelf);
        StandIn.Click(adButton._button.gameObject);
        StandIn.RunSeconds(0.5f);
        Assert.Equal(Vector3.one, info.localScale);
        Assert.False(adButton.selectedObj.activeSelf);

        MenuButton menu = UnityEngine.Object.FindObjectOfType<MenuButton>();
        GarageUIShowHideManage ui = garage.uiManager;
        var items = new[] { ui.settingButton, ui.dailyMissionButton, ui.dailyBonusButton, ui.achievementButton, ui.highScoreButton, ui.firstPurchaseButton };
        Assert.All(items, b => Assert.Equal(0f, b.transform.lossyScale.x));
        StandIn.Click(menu.threeStateButton._button.gameObject);
        StandIn.RunSeconds(0.5f);
        Assert.True(menu.isOpen && menu.threeStateButton.selectedObj.activeSelf);
        Assert.All(items, b => Assert.True(b.gameObject.activeInHierarchy && b.transform.lossyScale.x > 0f));
        StandIn.Click(menu.threeStateButton._button.gameObject);
        StandIn.RunSeconds(0.5f);
        Assert.False(menu.isOpen || menu.threeStateButton.selectedObj.activeSelf);
        Assert.All(items, b => Assert.Equal(0f, b.transform.lossyScale.x));

        StandIn.Click(menu.threeStateButton._button.gameObject);
        Play();
        Assert.All(items, b => Assert.False(b.gameObject.activeInHierarchy));
    }

    /// <summary>
    /// The cover leaves on a tap and the garage goes on as with no cover on top: with an achievement to claim the
    /// menu tutorial shows, and its hint opens the fold-out menu, held open for the achievement button's tutorial that
    /// follows, whose hint opens the achievement panel, after which the menu folds by itself; else the daily bonus opens by itself, but not over a customisation hint waiting under the cover.
    /// </summary>
    [Fact]
    public void ATapTakesTheCoverOffAndTheGarageGoesOnToTheMenuTutorialOrTheDailyBonus()
    {
        Enter();
        Assert.True(WidgetManager.Instance.CheckTopWidget(WidgetName.Cover));
        TapCover();
        StandIn.RunSeconds(2);
        Assert.Null(Open(WidgetName.Cover));
        Assert.NotNull(Open(WidgetName.DailyBonusPanel));

        StandIn.Reset();
        Enter(1000, InGameTutorial.TutorialTarget.ChangeGunCustom);
        StandIn.RunSeconds(1);
        TapCover();
        StandIn.RunSeconds(2);
        Assert.True(Hint(InGameTutorial.TutorialTarget.ChangeGunCustom).activeSelf);
        Assert.Null(Open(WidgetName.DailyBonusPanel));

        StandIn.Reset();
        GameDataEditor.GDEDataManager.SetBool("archimentMission1_isUnlock", true);
        Enter(1000, InGameTutorial.TutorialTarget.MenuButton, InGameTutorial.TutorialTarget.AchievementButton);
        TapCover();
        StandIn.RunSeconds(2);
        GameObject hint = Hint(InGameTutorial.TutorialTarget.MenuButton);
        Assert.True(hint.activeSelf);
        StandIn.Click(hint);
        StandIn.RunSeconds(0.5f);
        MenuButton menu = UnityEngine.Object.FindObjectOfType<MenuButton>();
        StandIn.RunSeconds(menu.delayFoldSecond);
        Assert.True(menu.isOpen);
        hint = Hint(InGameTutorial.TutorialTarget.AchievementButton);
        Assert.True(hint.activeSelf);
        StandIn.Click(hint);
        Assert.NotNull(Open(WidgetName.AchievementPanel));
        StandIn.RunSeconds(menu.delayFoldSecond);
        Assert.False(menu.isOpen);
    }

    /// <summary>
    /// The upgrade tutorials follow one another: each hint is taken with the refit's buy button, the next shows, and
    /// after the last the start hint sets off the run, in which the flip tutorial may come.
    /// </summary>
    [Fact]
    public void TheUpgradeHintsFollowOneAnotherIntoTheRun()
    {
        var upgrades = new[] { InGameTutorial.TutorialTarget.UpgradeWheel, InGameTutorial.TutorialTarget.UpgradeMoto, InGameTutorial.TutorialTarget.UpgradeNos, InGameTutorial.TutorialTarget.UpgradeRotation, InGameTutorial.TutorialTarget.UpgradeLuck };
        Garage garage = Enter(1000, InGameTutorial.TutorialTarget.ChangeUpgradeCustom, InGameTutorial.TutorialTarget.GameStartAfterUpgrade,
            upgrades[0], upgrades[1], upgrades[2], upgrades[3], upgrades[4]);
        TapCover();
        StandIn.RunSeconds(2);
        StandIn.Click(Hint(InGameTutorial.TutorialTarget.ChangeUpgradeCustom));
        foreach (InGameTutorial.TutorialTarget upgrade in upgrades)
        {
            StandIn.RunSeconds(2);
            Assert.True(Hint(upgrade).activeSelf, upgrade.ToString());
            StandIn.Click(garage.refitBuyButton.cashBuyButton.gameObject);
        }
        StandIn.RunSeconds(2);
        Assert.All(garage.upgradePanel.upgradeButtons, b => Assert.Equal(5, b.NowLevel));
        Assert.False(InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.UpgradeRotation));
        StandIn.Click(Hint(InGameTutorial.TutorialTarget.GameStartAfterUpgrade));
        StandIn.RunSeconds(0.5f);
        StandIn.Click(Open(WidgetName.PetBuyPanel).GetComponent<PetBuyPanel>().goButton.gameObject);
        StandIn.RunSeconds(2);
        Assert.Equal(InGame.GameState.Run, InGame.single.gamestate);
    }

    /// <summary>
    /// The gun customisation hint leads on: a click on it opens the refit panel at the gun list, and the gun
    /// tutorial follows.
    /// </summary>
    [Fact]
    public void TheGunCustomisationHintOpensTheGunListAndItsTutorial()
    {
        Garage garage = Enter(1000, InGameTutorial.TutorialTarget.ChangeGunCustom, InGameTutorial.TutorialTarget.ChangeGun);
        StandIn.RunSeconds(1);
        GameObject hint = Hint(InGameTutorial.TutorialTarget.ChangeGunCustom);
        Assert.True(hint.activeSelf);
        StandIn.Click(hint);
        StandIn.RunSeconds(2);
        RefitButton refit = garage.refitPanelControl.refitButton;
        Assert.True(refit.isInOpenState);
        Assert.Equal(RefitButton.RefitType.Gun, refit.ButttonStates[refit.nowButtonStateNumber].choosedType);
        Assert.True(Hint(InGameTutorial.TutorialTarget.ChangeGun).activeSelf);
    }

    /// <summary>
    /// A car without a gun, with every gun bought: the gun customisation hint opens the gun list, whose tutorial picks
    /// the first gun, and the arm mounts it on the car.
    /// </summary>
    [Fact]
    public void TheGunTutorialMountsTheFirstGunOnACarWithoutOne()
    {
        GameDataEditor.GDEDataManager.SetString("carbody1_nowGun", "");
        for (int i = 1; i <= 27; i++)
        {
            GameDataEditor.GDEDataManager.SetBool("ngun" + i + "_isUnlock", true);
        }
        Garage garage = Enter(1000, InGameTutorial.TutorialTarget.ChangeGunCustom, InGameTutorial.TutorialTarget.ChangeGun);
        Assert.Null(InGame.single.car.gun);
        StandIn.RunSeconds(1);
        StandIn.Click(Hint(InGameTutorial.TutorialTarget.ChangeGunCustom));
        StandIn.RunSeconds(4);
        Assert.StartsWith("ngun1", InGame.single.car.gun.name);
        Assert.Equal("ngun1", garage.nowGunName_InCustom);
    }

    /// <summary>
    /// The garage shows its level (name, station background); the in-game port drives the garage's one menu, and
    /// play hides it with its play button, so the button cannot be clicked during the run or at game over.
    /// </summary>
    [Fact]
    public void TheStationShowsItsLevelAndPlayHidesTheOneGarageUI()
    {
        Garage garage = Enter();
        Assert.Equal(I2.Loc.LocalizationManager.GetTranslation("C Garage"), garage.garageNameText.text);
        Assert.Same(garage.station.bgSprites[0], garage.station.BG.sprite);
        Assert.Same(garage.uiManager, GaragePort.single.garageUIShowHideManage);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<GarageUIShowHideManage>());

        Play();
        StandIn.RunSeconds(2);
        Assert.False(garage.uiManager.garageRoot.itemRoot.activeSelf);
        Assert.False(garage.playButton.gameObject.activeInHierarchy);
    }
}
