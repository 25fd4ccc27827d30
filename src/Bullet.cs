/*
 * Moves a projectile along its local x axis until lifeTime passes, or lifeDistance at its base
 * speed. Hits come from trigger contacts on the Road, Zombie and Item layers and from distance
 * checks against the shared allFlyItems list. Ordinary bullets are destroyed on impact, while
 * bouncing (istan) and laser bullets keep going. Dispose spawns a miss effect when nothing was hit
 * and a child bullet at each active child of childBulletPositionParent. TLS bullets instead stay
 * tied to a target and deliver their hit after a delay.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public bool debugLog = false;

    public Bullet childBulletPrefab;
    public Transform childBulletPositionParent;
    public const string ShotInAirKeyWord = "ShotInAir";

    [Header("子弹生命:")]
    public float lifeDistance = -1;
    public float lifeTime = 3;
    [Header("子弹速度:")]
    public float speed = 10.0f;
    [Header("子弹威力:")]
    public float power = 20.0f;

    private float gunMoveSpeed = 0;

    public Vector2 speedVec;

    [Header("射击角度偏移:")]
    public float randomAngle = 0;

    public float keepInShotPointTime = 0;
    [Header("电击效果子弹")]
    public bool isTLS = false;
    [Header("镭射光线子弹")]
    public bool islazer = false;

    [Header("屏幕内来回弹射")]
    public bool istan = false;
    [ReadOnly]
    [SerializeField]
    private bool hasHitItem = false;
    [Header("没有击中物体自然销毁时的效果")]
    public GameObject expo;

    [Header("击中道路之外的其他物体时的效果")]
    public GameObject hitItemEffect;

    [Header("击中道路时的效果")]
    public GameObject hitRoadEffect;

    private Vector3 gunVelocity = Vector3.zero;

    public int changeDirectionLimit = 10;

    private Vector3 oldPosition;

    public Transform fixTarget;
    public Transform connectTarget;

    public bool isChildBullet = false;
    public bool isInAirShot;

    /// <summary>
    /// Static list read by every bullet and by Bomb; stale entries are dropped during hit checks.
    /// </summary>
    public static List<FlyItem> allFlyItems = new List<FlyItem>();

    public void CheckHitFlyItem() => CheckHitFlyItem(transform);

    /// <summary>
    /// Removes null or already-hit items in place, stepping i back so none is skipped. Calls OnHit
    /// on each remaining item closer than its bulletHitRange plus additionRange.
    /// </summary>
    public static bool CheckHitFlyItem(Transform bulletItem, float additionRange = 0)
    {
        bool hasResult = true;
        for (int i = 0; i < allFlyItems.Count; i++)
        {
            if (allFlyItems[i] == null || allFlyItems[i].ishit)//剔除无效的
            {
                allFlyItems.RemoveAt(i);
                i--;
                continue;
            }
            if (Vector3.Distance(allFlyItems[i].transform.position, bulletItem.position) < allFlyItems[i].bulletHitRange + additionRange)
            {
                allFlyItems[i].OnHit();
                hasResult = true;
            }
        }

        return hasResult;
    }

    void Start()
    {
        // Only top-level bullets check the car's ground state; child bullets get the in-air flag
        // from their parent in Dispose.
        if (!isChildBullet && !InGame.single.car.isground)
        {
            
            SetInAirShotKeyWord();
        }

        transform.Rotate(0f, 0f, Random.Range(-randomAngle, randomAngle));
        // Distance is turned into time using speed alone: lifeDistance 15 at speed 10 gives 1.5 s.
        if (lifeDistance > 0)
        {
            lifeTime = lifeDistance / speed;
        }
        Invoke("Dispose", lifeTime);
    }

    public void SetInAirShotKeyWord()
    {
        isInAirShot = true;
        // The suffix is appended on each call, so a second call adds it twice.
        this.gameObject.name += ShotInAirKeyWord;
    }

    public Vector2 GetPowerForce()
    {
        return transform.right*power;
    }

    private void CheckHitDispose()
    {
        if (!istan && !islazer)
        {
            Dispose();
        }
    }

    private void Dispose()
    {
        // The miss effect appears only if no hit effect was requested, since InstantiateEffect
        // sets hasHitItem even with a null prefab.
        if (!hasHitItem && expo != null)
        {
            Instantiate(expo, transform.position, transform.rotation);
        }

        if (childBulletPrefab != null && childBulletPositionParent!=null)
        {
            for (int i = 0; i < childBulletPositionParent.childCount; i++)
            {
                Transform targetEffectTransform = childBulletPositionParent.GetChild(i);
                if (targetEffectTransform.gameObject.activeSelf)
                {
                    // Each child starts at an active marker's position and rotation and moves at
                    // this bullet's speed plus its gun speed. It is flagged so its own Start skips
                    // the ground check.
                    Bullet bullet = Instantiate(childBulletPrefab, targetEffectTransform.position, targetEffectTransform.rotation);
                    bullet.speed = speed + gunMoveSpeed;
                    bullet.isChildBullet = true;
                    if (isInAirShot)
                    {
                        bullet.SetInAirShotKeyWord();
                    }
                }
            }
        }
        Destroy(gameObject);
    }

    void Update()
    {
        if (istan)
        {
            // Bounces are tested against the main camera's screen. Only leaving past the right
            // edge counts toward changeDirectionLimit, and the bullet is disposed once the count
            // drops below zero.
            Vector3 screenPoint = Camera.main.WorldToScreenPoint(transform.position);
            bool ontan = false;
            if (screenPoint.x > Screen.width)
            {
                transform.eulerAngles = new Vector3(0, 0, Random.Range(230, 120));
                ontan = true;
            }

            if (screenPoint.x < 0)
            {
                transform.eulerAngles = new Vector3(0, 0, Random.Range(290, 410));
            }

            if (screenPoint.y > Screen.height)
            {
                transform.eulerAngles = new Vector3(0, 0, Random.Range(210, 310));
            }

            if (screenPoint.y < 0)
            {
                transform.eulerAngles = new Vector3(0, 0, Random.Range(60, 100));
            }
            if (ontan)
            {
                changeDirectionLimit--;
                if (changeDirectionLimit < 0)
                {
                    Dispose();
                }
            }

            // A bouncing bullet is also removed while the car is in the park stage or the game is
            // in the garage state.
            if (InGame.single.sceneCtrl.parkStage.isCarin || InGame.single.gamestate == InGame.GameState.InGarage)
            {
                Dispose();
            }
        }

        if (!isTLS)
        {
            // Gun speed is added along the bullet's own x only while it is not pinned to a target.
            if (fixTarget==null && gunMoveSpeed != 0)
            {
                transform.Translate(gunMoveSpeed * Time.deltaTime, 0, 0);
            }
            transform.Translate(speed * Time.deltaTime, 0, 0);
        }
        else if (fixTarget != null)
        {
            // A TLS bullet follows fixTarget and stretches along z to reach connectTarget. A
            // target destroyed meanwhile leaves the bullet where it is until TimeToKill.
            transform.position = fixTarget.transform.position;
            transform.LookAt(connectTarget);
            transform.localScale = new Vector3(1, 1, Vector3.Distance(transform.position, connectTarget.position));
        }
        // Velocity measured over the last frame from the change in position.
        speedVec = (transform.position - oldPosition) / Time.deltaTime;
        oldPosition = transform.position;
    }

    public void SetBullet(Vector2 speedVec)
    {
        // NaN or infinite components count as 0, and only the magnitude is kept, so (3, 4) gives a
        // gun speed of 5 applied along the bullet's heading.
        gunVelocity.x = (float.IsNaN(speedVec.x) || float.IsInfinity(speedVec.x) ? 0 : speedVec.x);
        gunVelocity.y = (float.IsNaN(speedVec.y) || float.IsInfinity(speedVec.y) ? 0 : speedVec.y);
        gunVelocity.z = 0;
        gunMoveSpeed = gunVelocity.magnitude;
    }

    public void TLSShot(Transform hittarget, Transform conTarget, float killTime = 0.5f)
    {
        fixTarget = hittarget;
        connectTarget = conTarget;
        // The Dispose scheduled in Start stays pending, so whichever timer fires first removes the
        // bullet.
        Invoke("TimeToKill", killTime);
    }

    private void TimeToKill()
    {
        // The hit is delivered after killTime, unless the target was destroyed meanwhile, and the
        // bullet is then destroyed without Dispose, so neither the miss effect nor child bullets
        // appear.
        if (fixTarget != null)
        {
            fixTarget.SendMessageUpwards("OnBulletHit", gameObject, SendMessageOptions.DontRequireReceiver);
        }
        Destroy(gameObject);
    }

    public void SetFixTarget(Transform fTarget)
    {
        // Pinning happens only when keepInShotPointTime is positive; the bullet then rides as a
        // child of the target until FixOver detaches it.
        if (keepInShotPointTime > 0)
        {
            fixTarget = fTarget;
            transform.parent = fTarget;
            Invoke("FixOver", keepInShotPointTime);
        }
    }
    private void FixOver()
    {
        fixTarget = null;
        transform.parent = null;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Road hits spawn hitRoadEffect when set. Without it nothing marks hasHitItem, so an
        // ordinary bullet still shows its miss effect as it is disposed.
        if (LayerMask.LayerToName(other.gameObject.layer) == "Road")
        {
            if (hitRoadEffect != null)
            {
                InstantiateEffect(hitRoadEffect);
            }
            CheckHitDispose();
        }
        if (LayerMask.LayerToName(other.gameObject.layer) == "Zombie")
        {
            Egg connectEgg = null;
            // A collider named eggAnimatte under an Egg switches the egg's state instead of taking
            // damage, and the bullet survives.
            if (other.name == "eggAnimatte")
            {
                connectEgg = other.gameObject.GetComponentInParent<Egg>();
            }
            if (connectEgg!=null)
            {
                connectEgg.ToggleState(true);
            }
            else
            {
                // Dispose only schedules Destroy, so the gameObject sent with OnBulletHit is still
                // valid for the receiver in this frame.
                InstantiateEffect();
                CheckHitDispose();
                other.SendMessage("OnBulletHit", gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            if (Car.IsTargetLayer(other, "Item"))
            {
                FlyItem flyItem = other.gameObject.GetComponent<FlyItem>();
                if (flyItem != null)
                {
                    flyItem.OnHit();
                    InstantiateEffect();
                    CheckHitDispose();
                }
            }
        }
    }

    private GameObject InstantiateEffect()
    {
        // Prefers hitItemEffect and falls back to hitRoadEffect.
        return InstantiateEffect(hitItemEffect!=null? hitItemEffect: hitRoadEffect);
    }

    private GameObject InstantiateEffect(GameObject hitEffectPrefab)
    {
        hasHitItem = true;

        if (hitEffectPrefab == null)
        {
            return null;
        }


        // Effects spawn with no rotation, whatever the bullet's heading.
        return Instantiate(hitEffectPrefab, transform.position, Quaternion.Euler(0, 0, 0));
    }
}
