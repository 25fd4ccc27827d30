using UnityEngine;

/// <summary>
/// A pet that saves the car once per run: when the worm comes within its danger distance, the
/// pet gives a free big boost. While such a pet is waiting, the free boost button is not offered.
/// </summary>
public class Pet3 : MonoBehaviour
{
    public static Pet3 emergencyBoostPet;
    public int boostLevel = 1;

    void OnEnable()
    {
        emergencyBoostPet = this;
    }

    void OnDisable()
    {
        if (emergencyBoostPet == this)
        {
            emergencyBoostPet = null;
        }
    }

    void Update()
    {
        if (emergencyBoostPet == this && CheckEmergencyBoost())
        {
            emergencyBoostPet = null;
            InGame.single.FreeBigBoost(boostLevel);
        }
    }

    /// <summary>
    /// True while a running car without a boost has the worm within danger distance.
    /// </summary>
    public static bool CheckEmergencyBoost()
    {
        return InGame.CheckCarExsit() && InGame.CheckWormExsit() && InGame.single.gamestate == InGame.GameState.Run
            && InGame.single.car.InShow() && !InGame.single.car.inBoostEffect && InGame.single.worm.InDangerState();
    }
}
