/*
 * While applied, passes -value to the worm's AdjustAddSpeed and passes +value in OutData, so a
 * pair cancels. Both calls need a worm to exist and obey hasApplyTime.
 */
using UnityEngine;

public class MonsterWormSpeedDow : CarHullAdd
{
    public float value = 0.001f;
    public override void AddData()
    {
        if (!hasApplyTime)
        {
            if (InGame.CheckWormExsit())
            {
                hasApplyTime = true;
                InGame.single.worm.AdjustAddSpeed(-value);
            }
        }
    }
    public override void OutData()
    {
        if (hasApplyTime)
        {
            if (InGame.CheckWormExsit())
            {
                hasApplyTime = false;
                InGame.single.worm.AdjustAddSpeed(value);
            }
        }
    }
}
