using System;
using BRAVONIA.UI;
using GameDataEditor;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelJobsTests : StandInTest
{
    static Widget Open(WidgetName id)
    {
        return WidgetManager.Instance.GetWidget(id);
    }

    static GameObject Close(Widget w)
    {
        return w.transform.Find("Close").gameObject;
    }

    /// <summary>
    /// Each panel the garage opens closes with its own button (the daily missions with their back and their
    /// background, the achievements with the back their list shows), and so does the shop that the not-enough-cash
    /// dialog of a locked car opens: none stays behind on the widget stack.
    /// </summary>
    [Fact]
    public void EveryPanelOfTheGarageClosesWithItsOwnButton()
    {
        StartInTheGarage();
        GarageUIShowHideManage ui = Garage.single.uiManager;
        var panels = new (Button open, WidgetName id, Func<Widget, GameObject> close)[]
        {
            (ui.dailyMissionButton, WidgetName.DailyMissionPanel, w => w.GetComponent<DailyMissionPanel>().backButton.gameObject),
            (ui.dailyMissionButton, WidgetName.DailyMissionPanel, w => w.GetComponent<DailyMissionPanel>().BgCloseButton.gameObject),
            (ui.achievementButton, WidgetName.AchievementPanel, w => w.GetComponentInChildren<MissionSystemCtrl>().ingameBackButton),
            (ui.highScoreButton, WidgetName.RankPanel, Close),
            (ui.dailyBonusButton, WidgetName.DailyBonusPanel, Close),
            (ui.settingButton, WidgetName.SettingPanel, Close),
            (ui.firstPurchaseButton, WidgetName.FirstPurchasePanel, Close),
        };
        int stack = WidgetManager.Instance.nowStackSize;
        OpenTheGarageMenu();
        foreach (var (open, id, close) in panels)
        {
            StandIn.Click(open.gameObject);
            StandIn.RunSeconds(0.5f);
            Assert.True(WidgetManager.Instance.CheckTopWidget(id), id.ToString());
            StandIn.Click(close(Open(id)));
            StandIn.RunSeconds(0.5f);
            Assert.Null(Open(id));
            Assert.Equal(stack, WidgetManager.Instance.nowStackSize);
        }

        StandIn.Click(Garage.single.carControl.GetElement(4).gameObject);
        StandIn.RunSeconds(0.5f);
        StandIn.Click(Garage.single.BuyCarLock.cashBuyCarButton.gameObject);
        StandIn.Click(InfoWindowsCtrl.single.okButton.gameObject);
        StandIn.RunSeconds(0.5f);
        Assert.True(WidgetManager.Instance.CheckTopWidget(WidgetName.ShopPanle));
        StandIn.Click(Close(Open(WidgetName.ShopPanle)));
        StandIn.RunSeconds(0.5f);
        Assert.Null(Open(WidgetName.ShopPanle));
        Assert.Equal(stack, WidgetManager.Instance.nowStackSize);
    }

    /// <summary>
    /// The rank panel from the garage shows the ten rows of the table (no form, no score to enter); after a run
    /// left from the pause menu with a new high score, the results' submit button opens the form alone, and
    /// submitting the name shows the table with the run on its first row.
    /// </summary>
    [Fact]
    public void TopTenFromTheGarageShowsTheTableAndAfterAHighScoreRunTheForm()
    {
        StartInTheGarage();
        OpenTheGarageMenu();
        StandIn.Click(Garage.single.uiManager.highScoreButton.gameObject);
        StandIn.RunSeconds(0.5f);
        var rank = (Top10PanelW)Open(WidgetName.RankPanel);
        Transform table = rank.transform.Find("Table");
        Assert.True(table.gameObject.activeSelf);
        Assert.Equal(10, table.childCount);
        Assert.False(rank.transform.Find("NewScore").gameObject.activeSelf);
        StandIn.Click(Close(rank));
        StandIn.RunSeconds(0.5f);

        PlayFromTheGarage();
        StandIn.RunSeconds(7);
        StandIn.Click(InGame.single.ui.pauseButton.gameObject);
        StandIn.RunSeconds(1);
        StandIn.Click(InGame.single.ui.exitGame_Pause.gameObject);
        StandIn.RunSeconds(5);
        StandIn.Click(InGame.single.ui.submitButton.gameObject);
        StandIn.RunSeconds(0.5f);
        rank = (Top10PanelW)Open(WidgetName.RankPanel);
        GameObject form = rank.transform.Find("NewScore").gameObject;
        Assert.True(form.activeSelf);
        Assert.False(rank.transform.Find("Table").gameObject.activeSelf);
        NewScore newScore = form.GetComponent<NewScore>();
        Assert.Equal(InGame.single.score.ToString(), newScore.scoreText.text);
        newScore.nameInput.text = "Ace";
        StandIn.Click(newScore.submitButton.gameObject);
        Assert.False(form.activeSelf);
        Assert.True(rank.transform.Find("Table").gameObject.activeSelf);
        Assert.Equal("Ace", rank.transform.Find("Table/Row1/Name").GetComponent<Text>().text);
    }

    /// <summary>
    /// A player who reached the first game-time goal claims it from the achievement panel: it pays once, the claim is
    /// saved, and the bar shows the next goal.
    /// </summary>
    [Fact]
    public void AReachedAchievementIsClaimedOnceAndTheNextGoalShows()
    {
        GDEDataManager.SetFloat("archimentMission9_currentValue", 12);
        GDEDataManager.SetBool("archimentMission9_isUnlock", true);
        StartInTheGarage();
        int money = Main.Sington().coins;
        OpenTheGarageMenu();
        StandIn.Click(Garage.single.uiManager.achievementButton.gameObject);
        StandIn.RunSeconds(2);
        MissionBar bar = Array.Find(Open(WidgetName.AchievementPanel).GetComponentsInChildren<MissionBar>(), b => b.missionData[0].Key == "archimentMission9");
        StandIn.Click(bar.claimButton.gameObject);
        StandIn.RunSeconds(1);
        StandIn.Click(bar.claimButton.gameObject);
        Assert.Equal(money + 500, Main.Sington().coins);
        Assert.True(GDEDataManager.GetBool("archimentMission9_isReward", false));
        Assert.Equal("0/60", bar.goal.text);
    }

    /// <summary>
    /// The prize wheel (opened by the designer's PushTest) spun with a ticket pays its prize into the balance
    /// even when the player closes it as soon as Close shows again.
    /// </summary>
    [Fact]
    public void PrizeWheelPaysItsPrizeWhenClosedRightAfterTheSpin()
    {
        StartInTheGarage();
        Main.Sington().GetUserData().lotteryCoin = 1;
        int money = Main.Sington().coins;
        InGame.single.ui.PushTest();
        StandIn.RunSeconds(0.5f);
        var wheel = Open(WidgetName.SpinPrizeWheelPanel).GetComponent<SpinPrizeWheelPanelControl>();
        StandIn.Click(wheel.normalPlayButton);
        StandIn.RunSeconds(1);
        Assert.False(wheel.closeButton.activeInHierarchy);
        for (int i = 0; i < 100 && !wheel.closeButton.activeInHierarchy; i++)
        {
            StandIn.RunSeconds(0.1f);
        }
        StandIn.Click(wheel.closeButton);
        StandIn.RunSeconds(4);
        Assert.Null(Open(WidgetName.SpinPrizeWheelPanel));
        Assert.Equal(0, Main.Sington().GetUserData().lotteryCoin);
        Assert.True(Main.Sington().coins >= money + 100);
    }

    /// <summary>
    /// The garage shows the balance and the lottery tickets; for a player who owns infinite money the balance is
    /// topped up after a few seconds, and a car the 1000 coins could not pay is then bought with cash.
    /// </summary>
    [Fact]
    public void CountersShowTheBalanceAndInfiniteMoneyTopsUp()
    {
        GDEDataManager.SetBool("UserData_isInfiniteMoney", true);
        StartInTheGarage();
        Transform counters = Garage.single.uiManager.garageRoot.itemRoot.transform;
        Text money = counters.Find("MoneyShow").GetComponent<moneyShow>().text;
        Assert.Equal("1000", money.text);
        Assert.Equal("0", counters.Find("LotteryCoinShow").GetComponent<LotterryCoinShow>().text.text);

        StandIn.Click(Garage.single.carControl.GetElement(4).gameObject);
        StandIn.RunSeconds(0.5f);
        StandIn.Click(Garage.single.BuyCarLock.cashBuyCarButton.gameObject);
        StandIn.Click(InfoWindowsCtrl.single.closeButton.gameObject);
        Assert.False(Main.Sington().GetCarDataList()[4].isUnlock);
        StandIn.RunSeconds(5);
        Assert.True(Main.Sington().coins > 8000);
        Assert.InRange(int.Parse(money.text), 1001, Main.Sington().coins);
        StandIn.Click(Garage.single.BuyCarLock.cashBuyCarButton.gameObject);
        Assert.True(Main.Sington().GetCarDataList()[4].isUnlock);
    }

    /// <summary>
    /// The daily bonus claim's coin flies from the panel up to the garage's balance, which takes the day's coins as
    /// it lands.
    /// </summary>
    [Fact]
    public void DailyBonusCoinFliesToTheBalance()
    {
        StartInTheGarage();
        OpenTheGarageMenu();
        StandIn.Click(Garage.single.uiManager.dailyBonusButton.gameObject);
        StandIn.RunSeconds(0.5f);
        Widget bonus = Open(WidgetName.DailyBonusPanel);
        StandIn.Click(bonus.GetComponent<DailyBonusControl>().getRewardButton.gameObject);
        StandIn.RunFrames(1);
        Transform coin = bonus.transform.Find("cashIcon(Clone)");
        Vector3 last = coin.position;
        while (coin != null)
        {
            last = coin.position;
            StandIn.RunFrames(1);
        }
        Vector3 balance = Garage.single.uiManager.garageRoot.itemRoot.transform.Find("MoneyShow").position;
        Assert.True(Vector3.Distance(balance, last) < 1f, "coin ends at " + last + ", balance at " + balance);
        Assert.Equal(1100, Main.Sington().coins);
    }
}
