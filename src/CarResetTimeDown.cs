/*
 * While applied, lowers the car's resetTime by value and adds it back in OutData. hasApplyTime
 * makes repeat calls do nothing. Without a car, neither call changes the time or the flag.
 */
using UnityEngine;

public class CarResetTimeDown : CarHullAdd
{
    public float value = 1f;
    public override void AddData()
    {
        if (!hasApplyTime)
        {
            if (InGame.CheckCarExsit())
            {
                hasApplyTime = true;
                InGame.single.car.resetTime -= value;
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
                InGame.single.car.resetTime += value;
            }
        }
    }
}
