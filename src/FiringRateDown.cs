/*
 * Hull add-on that lowers the car gun's fire rate by value and restores it in OutData.
 * hasApplyTime keeps each step from running twice in a row.
 */
using UnityEngine;

public class FiringRateDown:CarHullAdd{
    public float value = 0.05f;

    public override void AddData()
    {
        if (hasApplyTime == false && InGame.CheckGunExsit())
        {
            hasApplyTime = true;
            InGame.single.car.gun.AdjustFireRate(-value);
        }
    }

    public override void OutData()
    {
        if (hasApplyTime == true && InGame.CheckGunExsit())
        {
            hasApplyTime = false;
            InGame.single.car.gun.AdjustFireRate(value);
        }
    }
}
