/*
 * While applied, raises InGame's integer killAddcoin by value and lowers it in OutData. Unlike the
 * car bonuses, it needs only InGame.single to exist, not a car.
 */
using UnityEngine;

public class CoinsAddUp : CarHullAdd
{
    public int value = 1;
    public override void AddData()
    {
        if (!hasApplyTime)
        {
            if (InGame.single != null)
            {
                hasApplyTime = true;
                InGame.single.killAddcoin += value;
            }
        }
    }
    public override void OutData()
    {
        if (hasApplyTime)
        {
            if (InGame.single != null)
            {
                hasApplyTime = false;
                InGame.single.killAddcoin -= value;
            }
        }
    }
}
