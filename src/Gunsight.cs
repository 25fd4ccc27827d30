/*
 * Once a gun exists, loads the "line" prefab from Resources and attaches it to the car's gun at
 * the gun's first creatPosition; hasApplyTime stops a second copy.
 */
using UnityEngine;

public class Gunsight : CarHullAdd
{
    public override void AddData()
    {
        if (!hasApplyTime)
        {
            if (InGame.CheckGunExsit())
            {
                hasApplyTime = true;
                GameObject go=(GameObject)Instantiate(Resources.Load("line"));
                go.transform.position = InGame.single.car.gun.creatPosition[0].position;
                // Setting parent after the position keeps the world position at creatPosition[0],
                // so the object then follows the gun.
                go.transform.parent = InGame.single.car.gun.transform;
            }
        }
    }
    public override void OutData()
    {
        
    }
}
