/*
 * Base for item-chance bonuses: AddData passes +value and OutData passes -value, each with
 * targetType, to sceneCtrl.AdjustItemChange, so a matched pair nets zero. hasApplyTime and the
 * sceneCtrl check gate both calls. Subclasses set targetType right before calling the base.
 */
using UnityEngine;

public class FlyItemChanceAdjust : CarHullAdd
{
    public float value=0.2f;
    public ItemType targetType=ItemType.Nos;
    public override void AddData()
    {
        if (!hasApplyTime)
        {
            if (InGame.CheckSceneCtrlExsit())
            {
                hasApplyTime = true;
                InGame.single.sceneCtrl.AdjustItemChange(value, targetType);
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
                InGame.single.sceneCtrl.AdjustItemChange(-value, targetType);
            }
        }
    }
}
