using BRAVONIA.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The run's view and panels, as the game scene holds them: the worm's camera points and segments, the
/// ground-effect anchor, the background layers, and the pause, game-over and result panels with their
/// buttons and UI tweens.
/// </summary>
public static partial class Scenes
{
    static void BuildRunUi(GameUI ui, GameCamera gameCamera, Worm worm, BgCtrl bgCtrl, Station station)
    {
        // The intro camera looks ahead of the worm's head, so the worm and the car it chases are both in view, and
        // stands as high over the road as the running view, so the fly items sent in below it cross above the road;
        // at the catch it centres on the worm.
        gameCamera.wormCameraPosition = Child<Transform>(worm, "CameraPoint", false);
        gameCamera.wormCameraPosition.localPosition = new Vector3(9f, 6f, 0f);
        gameCamera.wormCenterPosition = Child<Transform>(worm, "CenterPoint", false);
        gameCamera.wormCenterPosition.localPosition = new Vector3(0f, 2f, 0f);
        for (int i = 1; i <= 3; i++)
        {
            WormBone bone = Child<WormBone>(worm, "Bone" + i, false);
            bone.transform.localPosition = new Vector3(-1.5f * i, 0f, 0f);
            bone.layer = worm.layer;
            bone.offset = worm.offset;
        }
        Child<JianRoot>(station.parkStage, "JianRoot", false);
        // The backgrounds of the scene behind and the scene ahead meet at the station.
        station.sceneJointPosition = Child<Transform>(station.parkStage, "SceneJoint", false);
        BuildBackground(bgCtrl);
        BuildRunPanels(ui);
    }

    /// <summary>
    /// Two background layers of three tiles each, scrolling slower than the road; each shows the scene's
    /// background sprite whose name ends with its id.
    /// </summary>
    static void BuildBackground(BgCtrl bgCtrl)
    {
        BgMover bg = bgCtrl.bg = Child<BgMover>(bgCtrl, "Bg");
        for (int i = 1; i <= 2; i++)
        {
            BgSpriteScroll layer = Child<BgSpriteScroll>(bg, "Layer" + i, false);
            layer.bgSpriteId = "bg" + i;
            layer.normalWidth = 20f;
            layer.speedScale = new Vector2(-0.3f * i, 0f);
            layer.upLimit = new Vector2(0f, -2f * i);
            layer.topPoint = Child<Transform>(layer, "Top", false);
            layer.topPoint.localPosition = new Vector3(0f, 12f, 0f);
            for (int t = 0; t < 3; t++)
            {
                layer.bgRenders.Add(Child<SpriteRenderer>(layer, layer.name + "_" + t, false));
            }
            layer.ResetPosition();
            bg.spriteScrolls.Add(layer);
        }
    }

    static GameObject Panel(Component parent, string name, string tweenName)
    {
        GameObject panel = Filler.Child(parent.gameObject, name);
        AddTween(panel, tweenName);
        return panel;
    }

    static Button PanelButton(GameObject panel, string name)
    {
        GameObject go = Filler.Child(panel, name);
        go.AddComponent<Image>();
        return go.AddComponent<Button>();
    }

    /// <summary>
    /// The pause panel with its buttons; the game-over panel with the comparison, the results, and the items
    /// of a caught run (restart, garage) or of an exit (garage without an ad); the result panel.
    /// </summary>
    static void BuildRunPanels(GameUI ui)
    {
        ui.pause = Panel(ui, "Pause", "Pause");
        ui.continue_Pause = PanelButton(ui.pause, "Continue");
        ui.restartButton_Pause = PanelButton(ui.pause, "Restart");
        ui.garage_Pause = PanelButton(ui.pause, "Garage");
        ui.dailyMission_Pause = PanelButton(ui.pause, "DailyMission");
        ui.exitGame_Pause = PanelButton(ui.pause, "ExitGame");

        ui.gameOver = Panel(ui, "GameOver", "GameOverPanel");
        AddTween(ui.additionResultReward.gameObject, "GameOverPanel1");
        ui.additionResultReward.transform.SetParent(ui.gameOver.transform, false);
        GameObject results = Panel(ui.gameOver.transform, "Results", "GameOverPanel2");
        ui.coinsText = Child<Text>(results.transform, "Coins", false);
        ui.scoreText = Child<Text>(results.transform, "Score", false);
        ui.distanceText = Child<Text>(results.transform, "Distance", false);
        ui.restartButton_Over = PanelButton(ui.gameOver, "Restart");
        ui.garageButton_Over = PanelButton(ui.gameOver, "Garage");
        ui.garageButton_Over_withoutAd = PanelButton(ui.gameOver, "GarageWithoutAd");
        ui.gameOverNormalItems.Add(ui.restartButton_Over.gameObject);
        ui.gameOverNormalItems.Add(ui.garageButton_Over.gameObject);
        ui.gameOverResultItems.Add(ui.garageButton_Over_withoutAd.gameObject);

        ui.resultPanel = Panel(ui, "ResultPanel", "ResultPanel");
        ui.garage_Result = PanelButton(ui.resultPanel, "Garage");
        ui.submitButton_result = PanelButton(ui.resultPanel, "Submit");
        ui.highScoreButton_result = PanelButton(ui.resultPanel, "HighScore");
    }

    /// <summary>A UI tween of that name scaling the object from zero to one on show and back on hide.</summary>
    static void AddTween(GameObject go, string tweenName)
    {
        UITween tween = go.AddComponent<UITween>();
        tween.tweenType = UITween.UITweenType.uiScale;
        tween.tweenName = tweenName;
        tween.showStartScale = Vector3.zero;
        tween.showTargetScale = Vector3.one;
        tween.hideScale = Vector3.zero;
    }

    /// <summary>
    /// The flip tutorials' finish events: the flip stunt's starts the forced-flip tutorial (its left hint),
    /// the left hint's flips the car backwards and waits for the next jump, the right hint's flips it forwards.
    /// </summary>
    static void FlipTutorialEvents(InGameTutorial.TutorialTarget target, UnityEvent finish)
    {
        var inGame = (InGame)Filler.shared[typeof(InGame)];
        switch (target)
        {
            case InGameTutorial.TutorialTarget.FlipStunt:
                finish.AddListener(inGame.InitStuntFlipTutorial);
                break;
            case InGameTutorial.TutorialTarget.FlipStuntLeft:
                finish.AddListener(inGame.ForceStuntFlipRear);
                finish.AddListener(inGame.SetWaitForNextTutorialFlipDirection);
                break;
            case InGameTutorial.TutorialTarget.FlipStuntRight:
                finish.AddListener(inGame.ForceStuntFlipFront);
                finish.AddListener(inGame.ClearWaitForNextTutorialFlipDirection);
                break;
        }
    }
}
