using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The run's pickups beyond the zombies' coins: the flying zombies of the zombie data, which BgCtrl sends in once
/// the gun tutorial is done, and the lottery coin that each of them drops.
/// </summary>
public static partial class Prefabs
{
    /// <summary>
    /// The flying zombies (nzombiefly…) after the four walkers: they hover, need no gravity, steer at the car and
    /// drop a lottery coin, which comes to the car at once.
    /// </summary>
    static void PickupPrefabs(GameObject ragdoll)
    {
        GameObject lotteryCoin = New("lotteryCoin");
        lotteryCoin.AddComponent<Rigidbody2D>();
        lotteryCoin.AddComponent<CircleCollider2D>();
        lotteryCoin.AddComponent<ZombieCoin>().isLotteryCoin = true;
        NewCoin(lotteryCoin);
        var all = new List<GameObject>(zombies);
        foreach (string key in Keys("Zombie"))
        {
            if (key.Contains("fly"))
            {
                GameObject go = NewZombie(key, ragdoll, lotteryCoin);
                go.GetComponent<Rigidbody2D>().gravityScale = 0f;
                go.GetComponent<Zombie>().type = Zombie.ZombieType.fly;
                all.Add(go);
            }
        }
        zombies = all.ToArray();
    }

    /// <summary>
    /// The bullet prefab is pinned to no shot point (the filler's blank one is taken off), so it flies at the gun's
    /// speed plus its own and the car does not overtake it.
    /// </summary>
    static void UnpinBullet()
    {
        Bullet bullet = Resources.Load<GameObject>("Gun/ngun1").GetComponent<Gun>().bullet.GetComponent<Bullet>();
        bullet.fixTarget = null;
    }
}
