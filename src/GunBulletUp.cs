/*
 * Hull add-on that adds value bullets to the car's gun and takes them away in OutData. AddData
 * also applies again when no gun has been recorded yet.
 */
using UnityEngine;


//増加幾顆子彈
public class GunBulletUp : CarHullAdd {

    Gun adjustGun;

    public int value=2;
    public override void AddData()
    {
        if (!hasApplyTime || adjustGun == null)
        {
            if (InGame.CheckGunExsit())
            {
                hasApplyTime = true;
                adjustGun = InGame.single.car.gun;
                adjustGun.AdjustBulletCount(value);
            }
        }
    }
    public override void OutData()
    {
        if (hasApplyTime && InGame.CheckGunExsit())
        {
            hasApplyTime = false;
            InGame.single.car.gun.AdjustBulletCount(-value);
        }
    }
}
