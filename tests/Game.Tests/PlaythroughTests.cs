/*
 * Plays whole sessions from game start: a fresh player's tutorial into the first run, and a
 * returning player's run through every results panel and back to the garage. Each step waits with
 * StandIn.RunSeconds and then clicks the buttons the game itself shows, so the clicks follow the
 * order in which the panels open. A run's end is detected by polling gamestate once a second, up
 * to a limit, until the worm ends it.
 */
using System;
using System.Collections.Generic;
using BRAVONIA.UI;
using GameDataEditor;
using milaTor.Widget;
using UnityEngine;
using Xunit;

public class PlaythroughTests : StandInTest
{
    /// <summary>
    /// Returns the live widget for id. The Null check after loading relies on it giving null once
    /// that widget is gone.
    /// </summary>
    static Widget Open(WidgetName id)
    {
        return WidgetManager.Instance.GetWidget(id);
    }

    /// <summary>
    /// A fresh player's first start: the start tutorial shows its hint instead of the garage UI, and a click on it
    /// sets off the first run, which (each later hint clicked as it shows) the worm ends.
    /// </summary>
    [Fact]
    public void FreshPlayerClicksTheStartTutorialIntoTheFirstRun()
    {
        Scenes.Start();
        StandIn.RunSeconds(3);
        GameObject hint = UnityEngine.Object.FindObjectOfType<InGameTutorial>().transform.Find("GameStart").gameObject;
        Assert.True(hint.activeInHierarchy && InGameTutorial.IsInTutorial(InGameTutorial.TutorialTarget.GameStart));
        Assert.Equal(InGame.GameState.InGarage, InGame.single.gamestate);

        StandIn.Click(hint);
        StandIn.RunSeconds(2);
        Assert.False(hint.activeSelf);
        Assert.Equal(InGame.GameState.Run, InGame.single.gamestate);
        Assert.True(InGame.single.distance > 0);
        // Every second, each child of the tutorial root is clicked so that hints appearing mid-run
        // are dismissed. The loop stops as soon as the state leaves Run, or after 45 seconds.
        for (int i = 0; i < 45 && InGame.single.gamestate == InGame.GameState.Run; i++)
        {
            StandIn.RunSeconds(1);
            foreach (Transform shown in hint.transform.parent) StandIn.Click(shown.gameObject);
        }
        Assert.Equal(InGame.GameState.GameOver, InGame.single.gamestate);
    }

    /// <summary>
    /// A returning player (tutorials seen, today's missions include "100 coins in one run") plays a run from
    /// the garage to the results and starts the next one, through the host's scene and the game's own buttons.
    /// </summary>
    [Fact]
    public void GarageRunWormGameOverResultsAndBackToTheGarage()
    {
        // Today's missions are set before the garage starts. The coin check at the end adds only
        // the money reward of dailyMission69, so that mission is expected to complete in this run.
        GDEDataManager.SetStringList("UserData_dailyMission", new List<string> { "dailyMission69", "dailyMission9" });
        StartInTheGarage();
        Assert.Equal(InGame.GameState.InGarage, InGame.single.gamestate);
        Assert.True(WidgetManager.Instance.CheckTopWidget(WidgetName.Cover));
        int money = Main.Sington().coins;

        PlayFromTheGarage();
        int zombies = 0;
        for (int i = 0; i < 60 && InGame.single.gamestate == InGame.GameState.Run; i++)
        {
            StandIn.RunSeconds(1);
            // Tracks the highest zombie count seen at any point in the run.
            zombies = Math.Max(zombies, InGame.single.sceneCtrl.sceneZombieList.Count);
        }
        Assert.Equal(InGame.GameState.GameOver, InGame.single.gamestate);
        float distance = InGame.single.distance;
        Assert.True(distance > 100 && zombies > 0 && InGame.single.sceneCtrl.totalRoadCount > 3);
        // At game over the car is less than 5 units ahead of the worm's followPoint.
        Assert.True(InGame.single.car.transform.position.x - InGame.single.worm.followPoint.position.x < 5);

        StandIn.RunSeconds(3);
        // Giving up on the save-me offer grants lottery coins. The following panels (prize wheel,
        // daily missions, extra reward) are then closed in the order they open.
        StandIn.Click(Open(WidgetName.SaveMePanel).GetComponent<SaveMePanel>().giveUpButton.gameObject);
        Assert.True(Main.Sington().GetUserData().lotteryCoin > 0);
        StandIn.RunSeconds(0.5f);
        StandIn.Click(Open(WidgetName.SpinPrizeWheelPanel).GetComponent<SpinPrizeWheelPanelControl>().closeButton);
        StandIn.RunSeconds(4);
        StandIn.Click(Open(WidgetName.DailyMissionPanel).GetComponent<DailyMissionPanel>().nextButton.gameObject);
        StandIn.RunSeconds(1);
        StandIn.Click(InGame.single.ui.additionResultReward.transform.Find("NoThanks").gameObject);
        StandIn.RunSeconds(5);
        // The shown coin total is coin times coinMulti. Saved money must equal the money before
        // the run plus these coins plus the mission reward, and PlayerPrefs must hold the same
        // number.
        int coins = InGame.single.coin * InGame.single.coinMulti;
        Assert.True(InGame.single.ui.gameOver.activeSelf);
        Assert.Equal(((int)distance).ToString(), InGame.single.ui.distanceText.text);
        Assert.Equal(coins.ToString(), InGame.single.ui.coinsText.text);
        Assert.Equal((int)distance, (int)MissionSystem.Sington()[MissionSystem.Sington().totalDistance]);
        Assert.Equal(money + coins + Main.TryGetCustom<GDEDailyMissionData>("dailyMission69").money, Main.Sington().coins);
        Assert.Equal(Main.Sington().coins, PlayerPrefs.GetInt("UserData_money"));

        StandIn.Click(InGame.single.ui.garageButton_Over.gameObject);
        StandIn.RunSeconds(1);
        Assert.NotNull(Open(WidgetName.LoadingWidget));
        StandIn.RunSeconds(3);
        Assert.Null(Open(WidgetName.LoadingWidget));
        Assert.Equal(InGame.GameState.InGarage, InGame.single.gamestate);
        Assert.False(InGame.single.ui.gameOver.activeSelf);
        // The sum check expects the run's coins and distance to be reset. The car is back at x =
        // 20, compared to one decimal place.
        Assert.Equal(0, InGame.single.coin + (int)InGame.single.distance);
        Assert.Equal(20f, InGame.single.car.transform.position.x, 1);
        Assert.Empty(InGame.single.sceneCtrl.sceneZombieList);

        PlayFromTheGarage();
        StandIn.RunSeconds(3);
        Assert.Equal(InGame.GameState.Run, InGame.single.gamestate);
        // Three seconds into a second run, the car has covered between 10 and 100 distance units
        // with the worm still behind it.
        Assert.InRange(InGame.single.distance, 10f, 100f);
        Assert.True(InGame.single.worm.transform.position.x < InGame.single.car.transform.position.x);
    }
}
