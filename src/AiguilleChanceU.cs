/*
 * Shifts the chance for Saw items through FlyItemChanceAdjust, setting targetType before each base
 * call.
 */
using UnityEngine;

public class AiguilleChanceU : FlyItemChanceAdjust
{
    public override void AddData()
    {
        targetType = ItemType.Saw;
        base.AddData();
    }
    public override void OutData()
    {
        targetType = ItemType.Saw;
        base.OutData();
    }
}
