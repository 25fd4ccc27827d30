/*
 * While applied, lowers the car's subSpeedScale by value (0.5 by default) and adds it back in
 * OutData. Without a car, nothing changes, not even hasApplyTime.
 */
using UnityEngine;

public class SpeedLossDown : CarHullAdd
{
    public float value = 0.5f;
    public override void AddData()
    {
        if (!hasApplyTime)
        {
            if (InGame.CheckCarExsit())
            {
                hasApplyTime = true;
                InGame.single.car.subSpeedScale -= value;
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
                InGame.single.car.subSpeedScale += value;
            }
        }
    }
}
