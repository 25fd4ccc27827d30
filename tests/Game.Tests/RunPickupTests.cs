using System;
using BRAVONIA.UI;
using GameDataEditor;
using milaTor.Widget;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The run's pickups and the worm's eggs in normal play, through the host scene.
/// </summary>
public class RunPickupTests : StandInTest
{
    /// <summary>A returning player (tutorials seen) in the garage presses play, then go on the pet panel.</summary>
    static void Play()
    {
        StartInTheGarage();
        PlayFromTheGarage();
    }

    /// <summary>
    /// With the car's luck upgraded, fly items come in from behind; the fire button shoots one down and its boost,
    /// dropped onto the road, is taken by the car.
    /// </summary>
    [Fact]
    public void AShotFlyItemDropsABoostThatTheCarTakes()
    {
        GDEDataManager.SetInt("carbody1_lucklevel", 5);
        Play();
        Item dropped = null;
        bool taken = false;
        // The fire button four times a second; the boost is watched every frame, as one dropped on the car goes at once.
        for (int i = 0; i < 3600 && !taken && InGame.single.gamestate == InGame.GameState.Run; i++)
        {
            if (i % 15 == 0)
            {
                StandIn.Click(InGame.single.ui.fireButton.gameObject);
            }
            StandIn.RunFrames(1);
            taken = dropped is object && dropped == null && InGame.single.car.nowSmallBoostTime > 0f;
            foreach (Item item in Object.FindObjectsOfType<Item>())
            {
                if (item.transform.parent == BgCtrl.otherParents)
                {
                    dropped = item;
                }
            }
        }
        Assert.True(taken);
    }

    /// <summary>A flying zombie that meets the car drops a lottery coin, which comes to the car and is saved.</summary>
    [Fact]
    public void AFlyingZombiesLotteryCoinIsCollectedAndSaved()
    {
        Play();
        for (int i = 0; i < 60 && Main.Sington().GetUserData().lotteryCoin == 0 && InGame.single.gamestate == InGame.GameState.Run; i++)
        {
            StandIn.RunSeconds(1);
        }
        Assert.True(PlayerPrefs.GetInt("UserData_lotteryCoin") > 0);
    }

    /// <summary>A flying zombie right over the car steers down to the car's height.</summary>
    [Fact]
    public void AFlyingZombieOverTheCarSteersDownToIt()
    {
        Play();
        StandIn.RunSeconds(2);
        GameObject flyer = Array.Find(Prefabs.zombies, z => z.GetComponent<Zombie>().type == Zombie.ZombieType.fly);
        Transform car = InGame.single.car.transform;
        Transform zombie = PathologicalGames.PoolManager.Pools["Pool"].Spawn(flyer, car.position + new Vector3(0f, 20f, 0f), Quaternion.identity);
        zombie.position = new Vector3(car.position.x, zombie.position.y, 0f);
        StandIn.RunFrames(2);
        float speed = zombie.GetComponent<Rigidbody2D>().velocity.y;
        Assert.True(float.IsFinite(speed) && speed < 0f, "vertical speed " + speed);
    }

    /// <summary>A coin that the car's body and a wheel reach in the same step is collected once.</summary>
    [Fact]
    public void ACoinTouchedByTheCarsBodyAndWheelAtOnceCountsOnce()
    {
        Play();
        StandIn.RunSeconds(2);
        int coins = InGame.single.coin;
        Transform car = InGame.single.car.transform;
        GameObject coin = Object.Instantiate(Prefabs.zombies[0].GetComponent<Zombie>().coins, car.TransformPoint(1f, -0.4f, 0f), Quaternion.identity);
        coin.GetComponent<ZombieCoin>().ChangeToCoinLine();
        StandIn.RunSeconds(0.1f);
        Assert.True(coin == null, "coin at " + coin?.transform.position + ", car at " + car.position);
        Assert.Equal(coins + 1, InGame.single.coin);
    }

    /// <summary>The worm that closes in on a car left to itself comes into view and spits an egg after it.</summary>
    [Fact]
    public void TheWormSpitsAnEggInNormalPlay()
    {
        Play();
        for (int i = 0; i < 60 && Object.FindObjectOfType<Egg>() == null && InGame.single.gamestate == InGame.GameState.Run; i++)
        {
            StandIn.RunSeconds(1);
        }
        Assert.NotNull(Object.FindObjectOfType<Egg>());
        Assert.True(InGame.single.worm.wormInScreenFlag);
    }
}
