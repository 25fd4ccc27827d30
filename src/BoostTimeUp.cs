/*
 * While applied, lengthens both car boost times: bigBoostTime by value and smallBoostTime by half
 * of it. OutData subtracts the same amounts, so an add and remove pair cancels.
 */
using UnityEngine;

public class BoostTimeUp : CarHullAdd
{

    public float value = 1f;
    public override void AddData()
    {
        if (!hasApplyTime)
        {
            if (InGame.CheckCarExsit())
            {
                hasApplyTime = true;
                InGame.single.car.bigBoostTime += value;
                // Half of value: the default 1 gives 0.5 here and 1 on bigBoostTime, and removal
                // subtracts exactly these amounts.
                InGame.single.car.smallBoostTime += value/2;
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
                InGame.single.car.bigBoostTime -= value;
                InGame.single.car.smallBoostTime -= value/2;
            }
        }
    }
}
