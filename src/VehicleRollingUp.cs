/*
 * While applied, adds value to the car's rotatePower and takes it away in OutData. hasApplyTime
 * makes repeat calls do nothing. Without a car, both calls leave the power and the flag unchanged.
 */
using UnityEngine;

public class VehicleRollingUp : CarHullAdd
{
    public float value = 100;

    public override void AddData()
    {
        if (!hasApplyTime)
        {
            if (InGame.CheckCarExsit())
            {
                hasApplyTime = true;
                InGame.single.car.rotatePower += value;
            }
        }
    }
    public override void OutData()
    {
        if (hasApplyTime)
        {
            if (InGame.CheckCarExsit())
            {
                hasApplyTime = false;
                InGame.single.car.rotatePower -= value;
            }
        }
    }
}
