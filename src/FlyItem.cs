using UnityEngine;

/// <summary>
/// A flying carrier that crosses the screen from behind the car with a pickup (item). While it
/// flies it is listed for the bullets and for the gun's target detector; when shot it drops the
/// pickup onto the road.
/// </summary>
public class FlyItem : MonoBehaviour
{
    public Item item;
    /// <summary>
    /// Base spawn weight among the fly item prefabs.
    /// </summary>
    public float change = 1f;
    public float bulletHitRange = 1f;
    /// <summary>
    /// Speed over the car's speed, so the carrier overtakes the car.
    /// </summary>
    public float flySpeed = 5f;
    [ReadOnly]
    public bool ishit;

    void OnEnable()
    {
        Bullet.allFlyItems.Add(this);
        if (InGame.CheckGunExsit() && InGame.single.car.gun.detect != null)
        {
            InGame.single.car.gun.detect.waitForFlyItems.Add(this);
        }
    }

    void OnDisable()
    {
        Bullet.allFlyItems.Remove(this);
    }

    void Update()
    {
        float carSpeed = InGame.CheckCarExsit() ? InGame.single.car.realSpeed.x : 0;
        transform.position += Vector3.right * (carSpeed + flySpeed) * Time.deltaTime;
    }

    public void OnHit()
    {
        if (ishit)
        {
            return;
        }
        ishit = true;
        if (item != null)
        {
            item.transform.parent = transform.parent;
            Rigidbody2D body = item.GetComponent<Rigidbody2D>();
            if (body != null)
            {
                body.isKinematic = false;
            }
        }
        Destroy(gameObject);
    }
}
