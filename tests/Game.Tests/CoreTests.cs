/*
 * Builds a physics car on a flat road and drives it through the game code. MakeCar builds the road
 * and car. The first test runs the car at two motor levels and then hits it. The second turns a
 * hull bonus on and off through InGame. The third checks which Worm values InitData restores only
 * after GameDataInit.NewGame.
 */
using UnityEngine;
using Xunit;

public class CoreTests : StandInTest
{
    // A flat road (layer "Road") and a car "carbody1" with two motor wheels, as the car prefabs hold them.
    static Car MakeCar(int motoLevel)
    {
        // Layer 8 is named "Road" before the road is put on it, so a lookup of that layer by name
        // finds this collider.
        LayerMask.layerNames[8] = "Road";
        var road = new GameObject("road");
        road.layer = 8;
        road.AddComponent<EdgeCollider2D>().points = new[] { new Vector2(-1000, 0), new Vector2(1000, 0) };
        var go = new GameObject("carbody1");
        // The car starts one unit up. Wheels at local y -0.5 with radius 0.4 reach down to 0.1, so
        // the car drops a little onto the road.
        go.transform.position = new Vector3(0, 1, 0);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(3, 0.6f);
        foreach (float x in new[] { -1f, 1f })
        {
            var wheel = new GameObject("wheel");
            wheel.transform.SetParent(go.transform, false);
            wheel.transform.localPosition = new Vector3(x, -0.5f, 0);
            wheel.AddComponent<CircleCollider2D>().radius = 0.4f;
            wheel.AddComponent<Wheel>();
            WheelJoint2D joint = go.AddComponent<WheelJoint2D>();
            joint.connectedBody = wheel.AddComponent<Rigidbody2D>();
            // The anchor equals the wheel's local position, so each joint holds its wheel where it
            // was placed.
            joint.anchor = new Vector2(x, -0.5f);
            joint.useMotor = true;
        }
        Car car = go.AddComponent<Car>();
        // The level is set before LoadDate so that the loaded car data uses it.
        car.cardata.motolevel = motoLevel;
        car.LoadDate();
        return car;
    }

    [Fact]
    public void TheCarDrivesFasterWithItsMotorLevelAndAHitSlowsIt()
    {
        Car slow = MakeCar(0);
        slow.carMotoDir = 1;
        StandIn.RunSeconds(8);
        Assert.True(slow.isground);
        Assert.True(slow.transform.position.x > 3, "x " + slow.transform.position.x);
        float slowSpeed = slow.realSpeed.x;
        // The slow car is removed before the second car is built, so only one car drives during
        // the next eight seconds.
        Object.DestroyImmediate(slow.gameObject);
        Car fast = MakeCar(5);
        fast.carMotoDir = 1;
        StandIn.RunSeconds(8);
        Assert.True(fast.realSpeed.x > slowSpeed + 2, slowSpeed + " / " + fast.realSpeed.x);

        float before = fast.rigid.velocity.x;
        // SubSpeed must cut the velocity at once to under 60%. Half a second later, realSpeed must
        // still be under 75% of the speed before the hit.
        fast.SubSpeed(1);
        Assert.True(fast.rigid.velocity.x < before * 0.6f);
        StandIn.RunSeconds(0.5f);
        Assert.True(fast.realSpeed.x < before * 0.75f, before + " / " + fast.realSpeed.x);
    }

    [Fact]
    public void AHullBonusIsAppliedOnceAndTakenBackWhenTheRunEnds()
    {
        new GameObject("CarCreatPosition");
        InGame inGame = new GameObject("InGame").AddComponent<InGame>();
        GameObject hull = StandIn.NewPrefab("carHull1");
        hull.AddComponent<CarSpeedUp>().value = 2;
        StandIn.RegisterPrefab("CarHull/carHull1", hull);
        inGame.car = MakeCar(0);
        float speed = inGame.car.carSpeed;

        inGame.car.LoadDate();
        inGame.car.ToggleAdditionItems(true, false);
        // The hull prefab's CarSpeedUp value of 2 is added once when toggled on and taken off
        // again when toggled off.
        Assert.Equal(speed + 2, inGame.car.carSpeed);
        inGame.car.ToggleAdditionItems(false, false);
        Assert.Equal(speed, inGame.car.carSpeed);
    }

    [Fact]
    public void ANewGameRestoresWhatTheLastRunChanged()
    {
        Worm worm = new GameObject("worm").AddComponent<Worm>();
        worm.InitData();
        worm.spitTimeLeft = 3;
        worm.startPositionDistanceOffset = 99;
        worm.InitData();
        // A second InitData keeps the values the run changed. Only after NewGame does InitData
        // bring back 20 and 10.
        Assert.Equal(3, worm.spitTimeLeft);

        GameDataInit.NewGame();
        worm.InitData();
        Assert.Equal(20, worm.spitTimeLeft);
        Assert.Equal(10, worm.startPositionDistanceOffset);
    }
}
