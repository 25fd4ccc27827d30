/*
 * Shifts the chance for Nos items through FlyItemChanceAdjust, setting targetType before each base
 * call.
 */
using UnityEngine;

public class BoostChanceUp : FlyItemChanceAdjust
{
    public override void AddData()
    {
        targetType = ItemType.Nos;
        base.AddData();
    }
    public override void OutData()
    {
        targetType = ItemType.Nos;
        base.OutData();
    }
}
