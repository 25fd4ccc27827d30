using System;
using BRAVONIA.UI;
using GameDataEditor;
using milaTor.Widget;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class RunJobsTests : StandInTest
{
    /// <summary>A returning player (tutorials seen) in the garage presses play, then go on the pet panel.</summary>
    static void Play()
    {
        StartInTheGarage();
        PlayFromTheGarage();
    }

    /// <summary>
    /// With a saw on the car and the fire button pressed, zombies die to the crash, the gun and the saw, fall apart
    /// bleeding, count for the kill missions and drop coins that land, are pulled to the car by
    /// their magnet and collected, their icons flying to the run's coin counter.
    /// </summary>
    [Fact]
    public void ZombiesDieToTheCarTheGunAndTheSawAndTheirCoinsComeToTheCar()
    {
        GDEDataManager.SetString("carbody1_nowSaw", "saw1");
        Play();
        MissionSystem missions = MissionSystem.Sington();
        bool sawHit = false, pulled = false;
        Vector3? iconEnd = null;
        for (int i = 0; i < 150 && InGame.single.gamestate == InGame.GameState.Run; i++)
        {
            StandIn.Click(InGame.single.ui.fireButton.gameObject);
            StandIn.RunSeconds(0.2f);
            sawHit |= Object.FindObjectOfType<Saw>().showout.GetComponent<SpriteRenderer>().color.a > 0f;
            foreach (ZombieCoin coin in Object.FindObjectsOfType<ZombieCoin>())
            {
                pulled |= coin.coinAutoCollectItem.enabled && coin.coinAutoCollectItem.preDistance > 0f;
            }
            // A collected coin's icon, followed to the end of its flight.
            GameObject template = InGame.single.ui.coinFlyAni.iconObj;
            Transform icon = iconEnd.HasValue ? null : template.transform.parent.Find(template.name + "(Clone)");
            for (int f = 0; icon != null && f < 600; f++, StandIn.RunFrames(1))
            {
                iconEnd = icon.position;
            }
        }
        Assert.True(missions[missions.nowCrashKill] > 0 && missions[missions.nowShotKill] > 0 && sawHit);
        Assert.True(missions[missions.nowKill] >= missions[missions.nowCrashKill] + missions[missions.nowShotKill]);
        Assert.NotEmpty(Object.FindObjectsOfType<Blood>());
        Assert.True(pulled);
        Vector3 counter = InGame.single.ui.coinstxt.transform.position;
        Assert.True(iconEnd.HasValue && Vector3.Distance(counter, iconEnd.Value) < 5f, "coin icon ends at " + iconEnd + ", coin counter at " + counter);
    }

    /// <summary>
    /// The worm's spit key sends an egg after the car: it breaks on the car and rolls on along the road, not under the car,
    /// which runs on upright. The worm then catches the car left to itself; paying coins on the save-me panel revives the
    /// car ahead of the worm, level, and past the worm's safe time it still runs upright in the run.
    /// </summary>
    [Fact]
    public void TheWormsEggBreaksOnTheCarThenSaveMeRevivesTheCaughtCarAheadOfTheWorm()
    {
        Play();
        StandIn.RunSeconds(6);
        StandIn.PressKey(KeyCode.S);
        StandIn.RunSeconds(0.1f);
        StandIn.ReleaseKey(KeyCode.S);
        StandIn.RunSeconds(3);
        Egg egg = Object.FindObjectOfType<Egg>();
        Assert.True(egg.isBreak);
        Vector2 road = Physics2D.Raycast(egg.transform.position + Vector3.up * 10f, Vector2.down, 100f, 1 << Prefabs.RoadLayer).point;
        Assert.InRange(egg.transform.position.y - road.y, 0.3f, 0.5f);
        Assert.True(InGame.single.car.transform.up.y > 0.7f);

        for (int i = 0; i < 60 && InGame.single.gamestate == InGame.GameState.Run; i++)
        {
            StandIn.RunSeconds(1);
        }
        Assert.Equal(InGame.GameState.GameOver, InGame.single.gamestate);
        StandIn.RunSeconds(3.5f);
        int money = Main.Sington().coins;
        StandIn.Click(WidgetManager.Instance.GetWidget(WidgetName.SaveMePanel).GetComponent<SaveMePanel>().coinButton.gameObject);
        Assert.True(Main.Sington().coins < money);
        // With its wheels where they were, the revived car drops level.
        StandIn.RunSeconds(0.5f);
        Car car = InGame.single.car;
        Assert.InRange(Mathf.DeltaAngle(0f, car.transform.eulerAngles.z), -5f, 5f);
        StandIn.RunSeconds(3.5f);
        Assert.Equal(InGame.GameState.Run, InGame.single.gamestate);
        Assert.True(car.transform.up.y > 0.7f && car.rigid.velocity.x > 1f);
        Assert.True(car.transform.position.x > InGame.single.worm.followPoint.position.x);
    }

    /// <summary>
    /// A car kept clear of zombies outruns the worm to the first station, the road it has left behind recycled: the park takes it
    /// in (the run stands in the garage state, the first station's time counted) and fixes it at the park, where it stands.
    /// </summary>
    [Fact]
    public void TheCarReachesTheFirstStationAndIsParkedThere()
    {
        Play();
        InGame game = InGame.single;
        // Zombies, whose crashes halve the car's speed, are spread far apart: the car keeps its speed.
        game.sceneCtrl.zombieAddDistanceAdjust = 10000;
        for (int i = 0; i < 60 && game.gamestate == InGame.GameState.Run; i++)
        {
            StandIn.RunSeconds(1);
        }
        Assert.Equal(InGame.GameState.InGarage, game.gamestate);
        Assert.True(game.distance > 780 && game.sceneCtrl.totalRoadCount > game.sceneCtrl.road.Count);
        Assert.True(MissionSystem.Sington()[MissionSystem.Sington().firstStationTime] > 0);
        StandIn.RunSeconds(4);
        Assert.InRange(game.car.transform.position.x - game.sceneCtrl.parkStage.transform.position.x, -3f, 3f);
        Assert.True(game.car.rigid.velocity.magnitude < 0.5f);
        Assert.Equal(GameCamera.CameraState.CarStatic, game.gameCamera.cameraState);
    }
}
