using System;
using BRAVONIA.UI;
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

    /// <summary>A returning player (tutorials seen) in the garage.</summary>
    static void StartInTheGarage()
    {
        foreach (InGameTutorial.TutorialTarget t in Enum.GetValues(typeof(InGameTutorial.TutorialTarget)))
        {
            InGameTutorial.SetTutorialTrigger(t);
        }
        Scenes.Start();
        StandIn.RunSeconds(3);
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
}
