using System;
using System.Linq;
using BRAVONIA.UI;
using GameDataEditor;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class OfferAndScreenJobsTests : StandInTest
{
    static GameObject Find(Component parent, string path)
    {
        return parent.transform.Find(path).gameObject;
    }

    /// <summary>
    /// The limited-time offer, the rotating offer and the shop show their prices, and each real-money buy answers
    /// unpaid: no coins, the offer's gun stays locked, the offers stay up. The limited-time offer stays the same over
    /// starts the same day and turns to the next two days on.
    /// </summary>
    [Fact]
    public void GarageOffersAndShopShowTheirPricesAndUnpaidBuysGrantNothing()
    {
        PlayerPrefs.SetInt("UserData_money", 0);
        StartInTheGarage();
        SpecialChangeInTurn limited = SpecialOfferTime.single.panelRoot.GetComponent<SpecialChangeInTurn>();
        Assert.True(limited.gameObject.activeInHierarchy);
        Assert.Equal("$ 2.99", limited.priceText.text);
        Assert.Equal("10000", limited.coinValue1.text);
        Assert.Equal("51%", limited.promotValue1.text);
        StandIn.Click(limited.specialOfferButton.gameObject);
        Assert.Equal(0, Main.Sington().coins);
        Assert.True(limited.gameObject.activeSelf);
        StandIn.Click(Find(limited, "Close"));
        Assert.False(limited.gameObject.activeSelf);

        SpecialOfferScroll scroll = SpecialOfferScroll.Instance;
        Assert.True(scroll.specialTimerRoot.activeInHierarchy);
        Assert.Equal(Vector3.zero, scroll.specialItemsPanelRoot.transform.localScale);
        StandIn.Click(scroll.specialTimerRoot);
        StandIn.RunSeconds(1);
        Assert.Equal(Vector3.one, scroll.specialItemsPanelRoot.transform.localScale);
        Assert.Equal("$ 4.99", scroll.unlockPanel.dollarPrice.text);
        Assert.Equal("+20000", scroll.layouts[0].itemInfoTexts[0].text);
        StandIn.Click(scroll.unlockPanel.dollarUnlockRoot);
        Assert.Equal(0, Main.Sington().coins);
        Assert.DoesNotContain(Main.Sington()._allGunList, g => g.unLockItem.Key == "gunUnlock22" && g.isUnlock);
        Assert.Equal("offer1", scroll.currentOffsetData.Key);

        UpgradeButton upgrade = Garage.single.upgradePanel.upgradeButtons[0];
        StandIn.Click(upgrade.gameObject);
        StandIn.Click(Garage.single.refitBuyButton.cashBuyButton.gameObject);
        StandIn.Click(InfoWindowsCtrl.single.okButton.gameObject);
        StandIn.RunSeconds(1);
        ShopW shop = (ShopW)WidgetManager.Instance.GetWidget(WidgetName.ShopPanle);
        Assert.Equal(6, shop.IngameShow.Length);
        UnlockTypePanel pack = shop.IngameShow[0].GetComponent<UnlockTypePanel>();
        Assert.Equal("$ 0.99", pack.dollarPrice.text);
        StandIn.Click(pack.dollarUnlockRoot);
        Assert.Equal(0, Main.Sington().coins);

        // Started again the same day the limited-time offer is the same; two days on it is the next one.
        Func<string> restart = () =>
        {
            Scenes.Start();
            StandIn.RunSeconds(3);
            return SpecialOfferTime.single.panelRoot.GetComponent<SpecialChangeInTurn>().priceText.text;
        };
        Assert.Equal("$ 2.99", restart());
        PlayerPrefs.SetInt("LastDay", DateTime.Now.DayOfYear - 2);
        Assert.Equal("$ 4.99", restart());
    }

    /// <summary>
    /// The garage's first-purchase button opens its panel; an unpaid buy grants nothing and keeps the button, a
    /// paid one (the test's own store) grants the pack and hides the button.
    /// </summary>
    [Fact]
    public void FirstPurchaseButtonOpensItsPanelAndGoesAwayOnlyAfterAPaidPurchase()
    {
        StartInTheGarage();
        OpenTheGarageMenu();
        GameObject button = Garage.single.uiManager.firstPurchaseButton.gameObject;
        Assert.True(button.activeSelf);
        StandIn.Click(button);
        StandIn.RunSeconds(1);
        Widget panel = WidgetManager.Instance.GetWidget(WidgetName.FirstPurchasePanel);
        UnlockTypePanel pack = panel.GetComponentsInChildren<UnlockTypePanel>()[0];
        Assert.Equal("cashPackUnlock3_FirstPurchase", pack.unLockItem.Key);
        Assert.Equal("$ 4.99", pack.dollarPrice.text);
        int coins = Main.Sington().coins;
        StandIn.Click(pack.dollarUnlockRoot);
        Assert.Equal(coins, Main.Sington().coins);
        Assert.True(button.activeSelf);

        using (StandInStore.PaidForTest())
        {
            StandIn.Click(pack.dollarUnlockRoot);
        }
        Assert.Equal(coins + 60000, Main.Sington().coins);
        Assert.False(button.activeSelf);
    }

    /// <summary>
    /// The setting panel's toggles mute music and sound, and its language buttons switch the language, which the
    /// garage's name follows.
    /// </summary>
    [Fact]
    public void SettingPanelSwitchesMusicSoundAndLanguage()
    {
        StartInTheGarage();
        OpenTheGarageMenu();
        StandIn.Click(Garage.single.uiManager.settingButton.gameObject);
        StandIn.RunSeconds(1);
        Widget panel = WidgetManager.Instance.GetWidget(WidgetName.SettingPanel);
        SoundSetting sound = panel.GetComponentInChildren<SoundSetting>();
        Assert.True(sound.music.isOn && sound.sound.isOn);
        StandIn.Click(sound.music.gameObject);
        StandIn.Click(sound.sound.gameObject);
        Assert.True(SoundSetting.MusicMuted && SoundSetting.MixerMuted);

        var languages = panel.GetComponentsInChildren<I2.Loc.SetLanguageUGUIButton>();
        Assert.Equal(I2.Loc.LocalizationManager.GetAllLanguages(), languages.Select(l => l.name));
        StandIn.Click(languages[1].gameObject);
        StandIn.RunFrames(1);
        Assert.Equal(languages[1]._Language, I2.Loc.LocalizationManager.CurrentLanguage);
        Assert.True(Find(languages[1], "Selected").activeSelf);
        Assert.False(Find(languages[0], "Selected").activeSelf);
        Assert.Equal(I2.Loc.LocalizationManager.GetTranslation("C Garage"), Garage.single.garageNameText.text);
        Assert.NotEqual("C Garage", Garage.single.garageNameText.text);
    }

    /// <summary>
    /// The garage banner shows in the garage and the running one in a run, again after the checker is turned off and
    /// on; the cover's more-games button shows its idle face (nothing to promote) and its tips change.
    /// </summary>
    [Fact]
    public void BannersFollowGarageAndRunAndTheCoverShowsMoreGamesAndTips()
    {
        StartInTheGarage();
        BannerChecker banners = UnityEngine.Object.FindObjectOfType<BannerChecker>();
        Assert.True(banners.garageBannerItem.gameObject.activeSelf);
        Assert.False(banners.gameRuningBannerItem.gameObject.activeSelf);
        Assert.Contains("[ads] banner displayed", StandIn.Log);

        Widget cover = WidgetManager.Instance.GetWidget(WidgetName.Cover);
        MoreGameAnimation more = cover.GetComponentInChildren<MoreGameAnimation>();
        Assert.True(more.noObject.activeSelf);
        Assert.False(more.hasObject.activeSelf);
        ChangeTips tips = cover.GetComponentInChildren<ChangeTips>();
        Sprite tip = tips.tipsImage.sprite;
        StandIn.RunSeconds(2.5f);
        Assert.NotEqual(tip, tips.tipsImage.sprite);

        PlayFromTheGarage();
        StandIn.RunSeconds(2);
        Assert.Equal(InGame.GameState.Run, InGame.single.gamestate);
        Assert.True(banners.gameRuningBannerItem.gameObject.activeSelf);
        Assert.False(banners.garageBannerItem.gameObject.activeSelf);

        // The checker turned off and on again loads the running banner again.
        banners.gameObject.SetActive(false);
        StandIn.RunFrames(1);
        banners.gameObject.SetActive(true);
        StandIn.RunFrames(2);
        Assert.True(banners.gameRuningBannerItem.gameObject.activeSelf);
    }

    /// <summary>
    /// The ads test screen and the daily bonus example start as scenes of their own: the ads screen's buttons log into
    /// its console and its toggles set the ads manager; the example opens the daily bonus canvas, whose claim pays day 1
    /// once, even after the day's first reward notice, after the stored day is moved back one pays day 2 (more), and
    /// after missed days pays day 1 again.
    /// </summary>
    [Fact]
    public void ScreensOfTheirOwnStartByNameAndTheirButtonsWork()
    {
        Scenes.Start("AdsTestDemo");
        StandIn.RunSeconds(0.5f);
        AdsTestDemo demo = UnityEngine.Object.FindObjectOfType<AdsTestDemo>();
        Assert.True(demo.autoRefetch.isOn);
        StandIn.Click(Find(demo, "FetchAds"));
        StandIn.Click(Find(demo, "ShowRewardVideo"));
        StandIn.RunSeconds(0.5f);
        Assert.Contains(demo.console.messages, m => m.EndsWith("OnRewardAdCompleted"));
        Assert.Contains("fetch interstitial", demo.console.text.text);
        StandIn.Click(demo.autoRefetch.gameObject);
        Assert.False(demo.manager.autoRefetchWhileFetchFail);

        Scenes.Start("DailyBonusExample");
        StandIn.RunSeconds(0.5f);
        Assert.Null(UnityEngine.Object.FindObjectOfType<AdsTestDemo>());
        DailyBonusExample example = UnityEngine.Object.FindObjectOfType<DailyBonusExample>();
        int coins = Main.Sington().coins;
        Func<int> claimToday = () =>
        {
            StandIn.Click(Find(example, "Open"));
            StandIn.RunFrames(1);
            StandIn.Click(UnityEngine.Object.FindObjectsOfType<DailyBonusControl>().Last().getRewardButton.gameObject);
            StandIn.RunSeconds(3.5f);
            return Main.Sington().coins - coins;
        };
        Assert.Equal(100, claimToday());
        // The reward notice, as the garage first checks it today after the claim, leaves today claimed.
        DailyBonusControl.CheckRewardNotice();
        Assert.Equal(100, claimToday());
        StandIn.Click(Find(example, "OneDayLater"));
        Assert.Equal(DateTime.Now.AddDays(-1).DayOfYear, PlayerPrefs.GetInt(DailyBonusControl.NowDayPrefsKey));
        Assert.False(DailyBonusControl.hasGot_NomalReward);
        Assert.Equal(300, claimToday());
        PlayerPrefs.SetInt(DailyBonusControl.NowDayPrefsKey, DateTime.Now.AddDays(-2).DayOfYear);
        Assert.Equal(400, claimToday());
    }

    /// <summary>
    /// The designer's tuning window stays scaled away until its button shows it (pausing the game), adds a worm speed
    /// stage by its button, takes a typed value into it, switches tabs, and its hide button closes it and resumes the
    /// game; in the run the worm uses the typed stage, and the live field beside the window shows its speed limit; the
    /// window's restart button then brings the garage back.
    /// </summary>
    [Fact]
    public void TuningWindowOpensFromItsButtonPausesAndCloses()
    {
        StartInTheGarage();
        WormConfigureWindow window = UnityEngine.Object.FindObjectOfType<WormConfigureWindow>();
        Assert.Equal(Vector3.zero, window.transform.localScale);
        StandIn.Click(Find(InGame.single.ui, "WormConfigureButton"));
        StandIn.RunSeconds(1);
        Assert.Equal(Vector3.one, window.transform.localScale);
        Assert.Equal(0f, TimeManager.scale);
        Worm worm = InGame.single.worm;
        Assert.Equal(worm.speedPerformanceList, window.speedConfigureWindow.elementList);
        StandIn.Click(Find(window.speedConfigureWindow, "AddAfter"));
        Assert.Equal(3, worm.speedPerformanceList.Count);
        InputField typed = window.speedConfigureWindow.speedPercentInputField;
        typed.text = "0.2";
        typed.onEndEdit.Invoke(typed.text);
        StandIn.Click(Find(window, "DistanceWindowTab"));
        Assert.Equal(window.transform.childCount - 1, window.distanceConfigureWindow.transform.GetSiblingIndex());

        StandIn.Click(Find(window, "Hide"));
        StandIn.RunSeconds(1);
        Assert.Equal(Vector3.zero, window.transform.localScale);
        Assert.Equal(1f, TimeManager.scale);
        PlayFromTheGarage();
        StandIn.RunSeconds(2);
        Assert.Equal(1, worm.speedPerformanceIndex);
        Assert.Equal(Vector3.one, window.bossLimitSpeedText.transform.lossyScale);
        Assert.Equal((0.2f * InGame.single.car.carSpeed + worm.speedLimitCurrentAdjustValue).ToString("f2"), window.bossLimitSpeedText.text);
        StandIn.Click(Find(InGame.single.ui, "WormConfigureButton"));
        StandIn.RunSeconds(1);
        StandIn.Click(Find(window, "TestRestart"));
        StandIn.Click(Find(window, "Hide"));
        StandIn.RunSeconds(6);
        Assert.Equal(InGame.GameState.InGarage, InGame.single.gamestate);
    }
}
