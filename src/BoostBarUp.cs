/*
 * While applied, raises the car's addBoostSpeed by value and takes it back in OutData.
 * hasApplyTime makes repeat calls do nothing. Without a car, neither call changes the speed or the
 * flag.
 */
using UnityEngine;

public class BoostBarUp : CarHullAdd
{
    public float value = 0.02f;
    public override void AddData()
    {
        if (!hasApplyTime)
        {
            if (InGame.CheckCarExsit())
            {
                hasApplyTime = true;
                InGame.single.car.addBoostSpeed += value;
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
                InGame.single.car.addBoostSpeed -= value;
            }
        }
    }
}
