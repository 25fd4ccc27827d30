/*
 * While applied, raises sceneCtrl.zombieAddDistanceAdjust by value and lowers it in OutData. It
 * checks for sceneCtrl rather than the car, and hasApplyTime changes only when sceneCtrl exists.
 */
using UnityEngine;

public class ZombieIntervalAdd : CarHullAdd
{
    public float value = 0.001f;
    public override void AddData()
    {
        if (!hasApplyTime)
        {
            if (InGame.CheckSceneCtrlExsit())
            {
                hasApplyTime = true;
                InGame.single.sceneCtrl.zombieAddDistanceAdjust += value;
            }
        }
    }
    public override void OutData()
    {
        if (hasApplyTime)
        {
            if (InGame.CheckSceneCtrlExsit())
            {
                hasApplyTime = false;
                InGame.single.sceneCtrl.zombieAddDistanceAdjust -= value;
            }
        }
    }
}
