using System;
using System.Linq;
using BRAVONIA.UI;
using milaTor.Widget;
using UnityEngine;
using Xunit;
using Target = InGameTutorial.TutorialTarget;

/// <summary>
/// The run's view, steering, tutorials and pause, played through the host scene.
/// </summary>
public class RunUiJobsTests : StandInTest
{
    /// <summary>A player who has seen every tutorial but the given ones starts the game and drives off from the garage.</summary>
    static void PlayAsPlayerWhoHasNotSeen(params Target[] unseen)
    {
        StartInTheGarage(unseen);
        // The worm keeps to its first stage, which a car at full speed outruns, so the run reaches the tutorial road;
        // zombies, whose crashes halve the car's speed, are spread far apart.
        InGame.single.worm.speedPerformanceList.RemoveRange(1, InGame.single.worm.speedPerformanceList.Count - 1);
        InGame.single.sceneCtrl.zombieAddDistanceAdjust = 10000;
        PlayFromTheGarage();
    }

    static bool RunUntil(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += 1f / 60f)
        {
            StandIn.RunFrames(1);
        }
        return done();
    }

    static void ClickHint(Target target)
    {
        StandIn.Click(UnityEngine.Object.FindObjectOfType<InGameTutorial>().transform.Find(target.ToString()).gameObject);
    }

    static bool OnScreen(Vector3 world)
    {
        float x = InGame.single.WorldToScreenPoint(world).x;
        return x > 0 && x < Screen.width;
    }

    static float Mission(Func<MissionSystem, GameDataEditor.GDEMissionTypeDataKeys> id)
    {
        return MissionSystem.Sington()[id(MissionSystem.Sington())];
    }

    /// <summary>
    /// The worm's intro keeps the worm and the car in view; then the camera runs ahead of the car, the road is
    /// built ahead, the park's ground effect is laid and the background shows the scene and scrolls slower than the road.
    /// </summary>
    [Fact]
    public void DriveShowsTheWormIntroThenScrollsRoadAndBackground()
    {
        PlayAsPlayerWhoHasNotSeen();
        InGame game = InGame.single;
        Assert.True(RunUntil(() => game.gameCamera.cameraState == GameCamera.CameraState.WormRuning, 10));
        StandIn.RunSeconds(0.5f);
        while (game.gameCamera.cameraState == GameCamera.CameraState.WormRuning)
        {
            Assert.True(OnScreen(game.car.transform.position), "car at " + game.WorldToScreenPoint(game.car.transform.position));
            Assert.True(game.worm.wormInScreenFlag || game.showWormAniamtionState == 1);
            StandIn.RunSeconds(0.1f);
        }
        Assert.Equal(GameCamera.CameraState.CarRuning, game.gameCamera.cameraState);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<JianRoot>().effect);

        StandIn.RunSeconds(2);
        BgSpriteScroll layer = game.sceneCtrl.bg.spriteScrolls[0];
        SpriteRenderer[] tiles = layer.bgRenders.ToArray();
        float[] before = tiles.Select(r => r.transform.position.x).ToArray();
        float camera = game.gameCamera.transform.position.x;
        StandIn.RunSeconds(0.25f);
        float moved = game.gameCamera.transform.position.x - camera;
        Assert.True(moved > 3 && OnScreen(game.car.transform.position));
        Assert.Contains(tiles.Select((r, i) => r.transform.position.x - before[i]), d => d > 0.2f * moved && d < 0.9f * moved);
        Assert.All(layer.bgRenders, r => Assert.Equal(Main.Sington().nowScene + "_bg1", r.sprite.name));
        Assert.True(game.sceneCtrl.road.Last().transform.position.x > game.car.transform.position.x + 50);
    }

    /// <summary>
    /// The tutorials on the tutorial road: the steering stays hidden until the car flies off the first jump and the
    /// balance tutorial shows it; holding Left then turns the car over backwards, a back flip on landing; a tap on Fire
    /// meanwhile shoots, and Left's release still stops the turning. On the next
    /// jump the flip tutorial's hint leads to the left hint, which flips the car backwards, and higher up the right
    /// hint, which flips it forwards.
    /// </summary>
    [Fact]
    public void TutorialsShowTheSteeringThatFlipsTheCarThenFlipItBothWays()
    {
        PlayAsPlayerWhoHasNotSeen(Target.Blance, Target.FlipStunt, Target.FlipStuntLeft, Target.FlipStuntRight);
        InGame game = InGame.single;
        StandIn.RunSeconds(2);
        Assert.False(game.ui.balanceButtons[0].activeInHierarchy);
        Assert.True(RunUntil(() => InGameTutorial.IsInTutorial(Target.Blance), 40), Scenes.Status());
        Assert.True(game.ui.balanceButtons[0].activeInHierarchy && game.car.heighOffset > 1);
        ClickHint(Target.Blance);
        StandIn.PointerDown(game.ui.balanceButtons[0]);
        Assert.True(RunUntil(() => game.nowBackFilp > 0, 2));
        StandIn.Click(game.ui.fireButton.gameObject);
        StandIn.PointerUp(game.ui.balanceButtons[0]);
        Assert.True(RunUntil(() => game.car.gun.isInCD, 1) && game.ui.dir == 0);
        Assert.True(RunUntil(() => game.car.isground, 3));
        StandIn.RunSeconds(0.1f);
        Assert.Equal(1, Mission(m => m.nowBackFilp));

        Assert.True(RunUntil(() => InGameTutorial.IsInTutorial(Target.FlipStunt), 10), Scenes.Status());
        ClickHint(Target.FlipStunt);
        Assert.True(InGameTutorial.IsInTutorial(Target.FlipStuntLeft));
        ClickHint(Target.FlipStuntLeft);
        Assert.True(RunUntil(() => game.nowBackFilp > 0, 1));
        Assert.True(RunUntil(() => InGameTutorial.IsInTutorial(Target.FlipStuntRight), 1), Scenes.Status());
        ClickHint(Target.FlipStuntRight);
        Assert.True(RunUntil(() => game.nowFrontFlip > 0, 1));
    }

    /// <summary>
    /// Pause, once the worm's intro is over: its buttons show only on the pause panel; the run stands still until
    /// Continue. Going to the garage from pause throws the run away: no save-me or results over the garage. Exiting
    /// the next run from pause shows the results with the exit's items. In the run after, once the worm has caught
    /// the car, the pause button is gone with the rest of the HUD: a tap on it pauses nothing.
    /// </summary>
    [Fact]
    public void PauseResumesGoesToTheGarageOrExitsTheRun()
    {
        PlayAsPlayerWhoHasNotSeen();
        InGame game = InGame.single;
        GameUI ui = game.ui;
        Assert.True(RunUntil(() => game.gameCamera.cameraState == GameCamera.CameraState.CarRuning, 10));
        Assert.Equal(InGame.GameState.Run, game.gamestate);
        Assert.False(ui.continue_Pause.gameObject.activeInHierarchy || ui.garage_Pause.gameObject.activeInHierarchy);

        StandIn.Click(ui.pauseButton.gameObject);
        StandIn.RunSeconds(1);
        float x = game.car.transform.position.x;
        Assert.True(ui.pause.activeInHierarchy && ui.pause.transform.localScale == Vector3.one);
        StandIn.RunSeconds(1);
        Assert.Equal(x, game.car.transform.position.x);
        StandIn.Click(ui.continue_Pause.gameObject);
        StandIn.RunSeconds(1);
        Assert.False(ui.pause.activeSelf);
        Assert.True(game.car.transform.position.x > x + 5);

        StandIn.Click(ui.pauseButton.gameObject);
        StandIn.RunSeconds(1);
        StandIn.Click(ui.garage_Pause.gameObject);
        StandIn.RunSeconds(6);
        Assert.Equal(InGame.GameState.InGarage, game.gamestate);
        Assert.Null(WidgetManager.Instance.GetWidget(WidgetName.SaveMePanel));
        Assert.False(ui.pause.activeSelf || ui.gameOver.activeSelf);

        PlayFromTheGarage();
        Assert.True(RunUntil(() => game.gameCamera.cameraState == GameCamera.CameraState.CarRuning, 10));
        StandIn.Click(ui.pauseButton.gameObject);
        StandIn.RunSeconds(1);
        StandIn.Click(ui.exitGame_Pause.gameObject);
        StandIn.RunSeconds(1);
        Assert.True(ui.gameOver.activeSelf && !ui.pause.activeSelf);
        Assert.True(ui.garageButton_Over_withoutAd.gameObject.activeSelf && !ui.restartButton_Over.gameObject.activeSelf);

        StandIn.Click(ui.garageButton_Over_withoutAd.gameObject);
        StandIn.RunSeconds(4);
        PlayFromTheGarage();
        Assert.True(RunUntil(() => game.gameCamera.cameraState == GameCamera.CameraState.CarRuning, 10));
        game.worm.speedPerformanceList.Add(new Lastbullets.Ingames.Utils.WormSpeedConfigure { speedMaxPercent = 3f, speedMinPercent = 2f });
        Assert.True(RunUntil(() => game.gamestate == InGame.GameState.GameOver, 40), Scenes.Status());
        StandIn.Click(ui.pauseButton.gameObject);
        StandIn.RunSeconds(1);
        Assert.False(ui.pause.activeSelf);
    }
}
