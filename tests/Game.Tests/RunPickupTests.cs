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
