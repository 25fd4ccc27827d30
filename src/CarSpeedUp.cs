/*
 * While applied, raises the car's carSpeed by value and subtracts it in OutData. hasApplyTime
 * makes repeat calls do nothing. Without a car, neither call changes the speed or the flag.
 */
using UnityEngine;

public class CarSpeedUp : CarHullAdd
{
    public float value = 1f;
    public override void AddData()
    {
        if (!hasApplyTime)
        {
            if (InGame.CheckCarExsit())
            {
                hasApplyTime = true;
                InGame.single.car.carSpeed += value;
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
                InGame.single.car.carSpeed -= value;
            }
        }
    }
}
