using System.Collections;
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;

/// <summary>
/// The player's vehicle. Its motor wheels (Wheel on the bodies its WheelJoint2D motors turn) drive
/// it along the road towards its current speed: carSpeed from the car data and the motor upgrade,
/// raised by boosts and lowered for a while after hits. In the air the steering input turns it;
/// the rotation since takeoff (carAngle), the ground contact and the height are read by InGame
/// every frame. Hull bonuses (CarHullAdd) under the car are applied and taken back through
/// ToggleAdditionItems.
/// </summary>
public class Car : MonoBehaviour
{
    [Header("基础数值:")]
    public LevelUp baseData = new LevelUp
    {
        carSpeed = 20, wheelFriction = 1, rotatePower = 720, rotateMaxSpeed = 360, motoForceAddSpeed = 10, motoMaxForce = 1000,
        addBoostSpeed = 0.1f, bigBoostTime = 3, smallBoostTime = 0.5f, bigBoostSpeed = 10, smallBoostSpeed = 5, resetTime = 2, subSpeedScale = 0.5f,
    };
    [Header("每级升级增加:")]
    public LevelUp levelUpData = new LevelUp
    {
        carSpeed = 1, wheelFriction = 0.1f, rotatePower = 60, rotateMaxSpeed = 30, motoForceAddSpeed = 1, motoMaxForce = 100,
        addBoostSpeed = 0.01f, bigBoostTime = 0.5f, smallBoostTime = 0.1f, bigBoostSpeed = 1, smallBoostSpeed = 0.5f,
    };
    public float baseLuck = 10f;
    public float luckLevelUp = 5f;
    public GDECarData cardata;

    [ReadOnly]
    public float carSpeed;
    [ReadOnly]
    public float wheelFriction;
    [ReadOnly]
    public float rotatePower;
    [ReadOnly]
    public float rotateMaxSpeed;
    [ReadOnly]
    public float motoForceAddSpeed;
    [ReadOnly]
    public float motoMaxForce;
    [ReadOnly]
    public float addBoostSpeed;
    [ReadOnly]
    public float bigBoostTime;
    [ReadOnly]
    public float smallBoostTime;
    [ReadOnly]
    public float bigBoostSpeed;
    [ReadOnly]
    public float smallBoostSpeed;
    [ReadOnly]
    public float resetTime;
    [ReadOnly]
    public float subSpeedScale;
    [ReadOnly]
    public float luck;

    public Rigidbody2D rigid;
    public AudioSource moto;
    public AudioSource boostSound;
    public Gun gun;
    public Transform gunPoint;
    public Transform sawPointTransform;
    public GameObject upgradeEffect;
    public BloodShowOut[] bloods = new BloodShowOut[0];
    public LayerMask roadLayer;
    public float groundDistance = 0.2f;
    public float rollOverAngle = 110f;
    public float rollOverTime = 0.5f;

    public int carMotoDir;
    public int carRotateDir;
    [ReadOnly]
    public float boostBar;
    [ReadOnly]
    public float nowBigBoostTime;
    [ReadOnly]
    public float nowSmallBoostTime;
    [ReadOnly]
    public float nowFreeBigBoostTime;
    [ReadOnly]
    public bool inBoostEffect;
    [ReadOnly]
    public float nowSubSpeedTime;
    [ReadOnly]
    public float carAngle;
    [ReadOnly]
    public float tutorialFlipAngularVelocity;
    [ReadOnly]
    public Vector3 realSpeed;
    [ReadOnly]
    public bool isground;
    [ReadOnly]
    public float heighOffset;

    List<Wheel> wheels = new List<Wheel>();
    List<Saw> saws = new List<Saw>();
    GameObject hull;
    float groundOffset;
    float lastAngle;
    float rollOverTimeLeft;
    Coroutine flashCoroutine;

    public static bool IsTargetLayer(Collider2D c, string layerName)
    {
        return c != null && LayerMask.LayerToName(c.gameObject.layer) == layerName;
    }

    public static bool isCarLayer(Collider2D c)
    {
        return IsTargetLayer(c, "Car");
    }

    public static bool isCarBodyLayer(Collider2D c)
    {
        return IsTargetLayer(c, "CarBody");
    }

    /// <summary>
    /// Bullets fly on the car layers; they must not collect or trigger what the car does.
    /// </summary>
    public static bool isBulletItem(Collider2D c)
    {
        return c != null && c.gameObject.tag == "Bullet";
    }

    /// <summary>
    /// A collider of the car itself: on a car layer and not a bullet.
    /// </summary>
    public static bool isCarItem(Collider2D c)
    {
        return (isCarLayer(c) || isCarBodyLayer(c)) && !isBulletItem(c);
    }

    void Awake()
    {
        if (rigid == null)
        {
            rigid = GetComponent<Rigidbody2D>();
        }
        if (roadLayer.value == 0)
        {
            roadLayer = LayerMask.GetMask("Road");
        }
        foreach (WheelJoint2D joint in GetComponentsInChildren<WheelJoint2D>())
        {
            Wheel wheel = joint.connectedBody != null ? joint.connectedBody.GetComponent<Wheel>() : null;
            if (wheel != null)
            {
                wheel.GetDataWithWheelJoint(joint);
                wheels.Add(wheel);
            }
        }
        // A prefab holds a blank record (no key) until the car's data is read.
        if (cardata == null || string.IsNullOrEmpty(cardata.Key))
        {
            cardata = Main.Sington().GetCarDate(name.Replace("(Clone)", ""));
        }
        LoadStats();
    }

    void Start()
    {
        // The distance from the pivot down to the lowest collider, for the height over the road.
        float bottom = transform.position.y;
        foreach (Collider2D c in GetComponentsInChildren<Collider2D>())
        {
            if (!c.isTrigger)
            {
                bottom = Mathf.Min(bottom, c.bounds.min.y);
            }
        }
        groundOffset = transform.position.y - bottom;
        lastAngle = transform.eulerAngles.z;
        ApplySpeedPerformance();
    }

    /// <summary>
    /// Current values from the base values, the car data's speed and the upgrade levels.
    /// </summary>
    void LoadStats()
    {
        int wheelLevel = cardata != null ? cardata.wheellevel : 0;
        int motoLevel = cardata != null ? cardata.motolevel : 0;
        int nosLevel = cardata != null ? cardata.noslevel : 0;
        int rotateLevel = cardata != null ? cardata.rotatelevel : 0;
        carSpeed = (cardata != null && cardata.carSpeed > 0 ? cardata.carSpeed : baseData.carSpeed) + motoLevel * levelUpData.carSpeed;
        motoForceAddSpeed = baseData.motoForceAddSpeed + motoLevel * levelUpData.motoForceAddSpeed;
        motoMaxForce = baseData.motoMaxForce + motoLevel * levelUpData.motoMaxForce;
        wheelFriction = baseData.wheelFriction + wheelLevel * levelUpData.wheelFriction;
        rotatePower = baseData.rotatePower + rotateLevel * levelUpData.rotatePower;
        rotateMaxSpeed = baseData.rotateMaxSpeed + rotateLevel * levelUpData.rotateMaxSpeed;
        addBoostSpeed = baseData.addBoostSpeed + nosLevel * levelUpData.addBoostSpeed;
        bigBoostTime = baseData.bigBoostTime + nosLevel * levelUpData.bigBoostTime;
        smallBoostTime = baseData.smallBoostTime + nosLevel * levelUpData.smallBoostTime;
        bigBoostSpeed = baseData.bigBoostSpeed + nosLevel * levelUpData.bigBoostSpeed;
        smallBoostSpeed = baseData.smallBoostSpeed + nosLevel * levelUpData.smallBoostSpeed;
        resetTime = baseData.resetTime;
        subSpeedScale = baseData.subSpeedScale;
        luck = baseLuck + (cardata != null ? cardata.lucklevel : 0) * luckLevelUp;
    }

    /// <summary>
    /// Loads the car's values before it drives off: the bonuses are taken back, the values are
    /// read again, the car data's hull is mounted and the bonuses are applied once more.
    /// </summary>
    public void LoadDate()
    {
        ToggleAdditionItems(false, false);
        LoadStats();
        string hullName = cardata != null ? cardata.nowHull : "";
        if (hull != null && hull.name != hullName)
        {
            hull.transform.parent = null;
            Destroy(hull);
            hull = null;
        }
        if (hull == null && !string.IsNullOrEmpty(hullName))
        {
            GameObject prefab = Resources.Load("CarHull/" + hullName) as GameObject;
            if (prefab != null)
            {
                hull = Instantiate(prefab, transform);
                hull.name = hullName;
            }
        }
        ToggleAdditionItems(true, false);
        ApplySpeedPerformance();
    }

    /// <summary>
    /// Passes the tuning values to the wheels after they changed.
    /// </summary>
    public void ApplySpeedPerformance()
    {
        foreach (Wheel wheel in wheels)
        {
            wheel.SetFriction(wheelFriction);
        }
    }

    /// <summary>
    /// True applies the hull bonuses under the car, false takes them back; the second flag also
    /// shows or hides the bonus objects.
    /// </summary>
    public void ToggleAdditionItems(bool flag, bool toggleActive)
    {
        foreach (CarHullAdd add in GetComponentsInChildren<CarHullAdd>(true))
        {
            if (flag)
            {
                add.AddData();
            }
            else
            {
                add.OutData();
            }
            if (toggleActive)
            {
                add.gameObject.SetActive(flag);
            }
        }
    }

    public bool InShow()
    {
        return gameObject.activeInHierarchy && !rigid.isKinematic;
    }

    float NowSpeed()
    {
        float speed = carSpeed;
        if (nowSubSpeedTime > 0)
        {
            speed *= Mathf.Clamp01(1 - subSpeedScale);
        }
        if (nowBigBoostTime > 0 || nowFreeBigBoostTime > 0)
        {
            speed += bigBoostSpeed;
        }
        else if (nowSmallBoostTime > 0)
        {
            speed += smallBoostSpeed;
        }
        return speed * carMotoDir;
    }

    void FixedUpdate()
    {
        CheckGround();
        float speed = NowSpeed();
        bool hasMoto = false;
        foreach (Wheel wheel in wheels)
        {
            wheel.motoDir = carMotoDir;
            if (wheel.isMoto)
            {
                hasMoto = true;
                // Clockwise turns drive to the right, so the motor speed is negative; without
                // drive the motor holds the wheels as a brake.
                wheel.SetMotoBySpeed(speed);
                wheel.SetMoto(motoMaxForce, -wheel.needMotoSpeed);
            }
        }
        if (!hasMoto && isground && carMotoDir != 0)
        {
            Vector2 v = rigid.velocity;
            v.x = Mathf.MoveTowards(v.x, speed, motoForceAddSpeed * Time.fixedDeltaTime);
            rigid.velocity = v;
        }
        if (tutorialFlipAngularVelocity != 0)
        {
            rigid.angularVelocity = tutorialFlipAngularVelocity;
        }
        else if (!isground && carRotateDir != 0)
        {
            // Left (-1) leans back, turning counterclockwise.
            rigid.angularVelocity = Mathf.MoveTowards(rigid.angularVelocity, -carRotateDir * rotateMaxSpeed, rotatePower * Time.fixedDeltaTime);
        }
        nowSubSpeedTime -= Time.fixedDeltaTime;
        realSpeed = rigid.velocity;
    }

    void CheckGround()
    {
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.down, 1000f, roadLayer);
        heighOffset = hit.collider != null ? hit.distance - groundOffset : 1000f;
        isground = heighOffset < groundDistance;
    }

    void Update()
    {
        float angle = transform.eulerAngles.z;
        carAngle += Mathf.DeltaAngle(lastAngle, angle);
        lastAngle = angle;
        BoostCtrl();
        CheckRollOver();
    }

    /// <summary>
    /// Landing upside down for rollOverTime blows the car up.
    /// </summary>
    void CheckRollOver()
    {
        if (isground && Mathf.Abs(Mathf.DeltaAngle(0, transform.eulerAngles.z)) > rollOverAngle)
        {
            rollOverTimeLeft -= Time.deltaTime;
            if (rollOverTimeLeft <= 0 && InGame.CheckSingleExsit() && InGame.single.car == this && InGame.single.gamestate == InGame.GameState.Run)
            {
                rollOverTimeLeft = rollOverTime;
                InGame.single.CarExplo();
            }
        }
        else
        {
            rollOverTimeLeft = rollOverTime;
        }
    }

    /// <summary>
    /// Counts the boosts down while the car is in play and ends them otherwise; keeps
    /// inBoostEffect and the boost sound in step.
    /// </summary>
    public void BoostCtrl()
    {
        if (InShow())
        {
            nowBigBoostTime = Mathf.Max(0, nowBigBoostTime - Time.deltaTime);
            nowSmallBoostTime = Mathf.Max(0, nowSmallBoostTime - Time.deltaTime);
            nowFreeBigBoostTime = Mathf.Max(0, nowFreeBigBoostTime - Time.deltaTime);
        }
        else
        {
            nowBigBoostTime = 0;
            nowSmallBoostTime = 0;
            nowFreeBigBoostTime = 0;
        }
        bool boosting = nowBigBoostTime > 0 || nowSmallBoostTime > 0 || nowFreeBigBoostTime > 0;
        if (boosting != inBoostEffect)
        {
            inBoostEffect = boosting;
            ToggleBoostSoundEffect(boosting);
        }
    }

    public void ToggleBoostSoundEffect(bool flag)
    {
        if (boostSound == null)
        {
            return;
        }
        if (flag)
        {
            boostSound.Play();
        }
        else
        {
            boostSound.Stop();
        }
    }

    public void AddBoostBar(int count)
    {
        boostBar = Mathf.Clamp01(boostBar + count * addBoostSpeed);
    }

    /// <summary>
    /// Starts the big boost with a full bar, emptying it; false while one is running or the bar
    /// is not full.
    /// </summary>
    public bool BigBoost()
    {
        if (boostBar < 1 || nowBigBoostTime > 0)
        {
            return false;
        }
        boostBar = 0;
        nowBigBoostTime = bigBoostTime;
        return true;
    }

    public void SmallBoost(float x)
    {
        nowSmallBoostTime = Mathf.Max(nowSmallBoostTime, smallBoostTime * x);
    }

    public void FreeBigBoost(int level)
    {
        StartFreeBigBoost(bigBoostTime * level);
    }

    public void StartFreeBigBoost(float time)
    {
        nowFreeBigBoostTime = Mathf.Max(nowFreeBigBoostTime, time);
    }

    /// <summary>
    /// A hit: the car loses subSpeedScale of its speed at once and drives slower for the time.
    /// </summary>
    public void SubSpeed(float time)
    {
        Vector2 v = rigid.velocity;
        v.x *= Mathf.Clamp01(1 - subSpeedScale);
        rigid.velocity = v;
        SubNomarlSpeed(time);
    }

    /// <summary>
    /// Drives slower for the time, without the loss of a hit.
    /// </summary>
    public void SubNomarlSpeed(float time)
    {
        nowSubSpeedTime = Mathf.Max(nowSubSpeedTime, time);
    }

    public void CarAngleReset()
    {
        carAngle = 0;
    }

    public void FlashBody()
    {
        if (flashCoroutine != null)
        {
            StopCoroutine(flashCoroutine);
        }
        flashCoroutine = StartCoroutine(Flash());
    }

    IEnumerator Flash()
    {
        SpriteRenderer[] renders = GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < 6; i++)
        {
            foreach (SpriteRenderer r in renders)
            {
                r.enabled = i % 2 == 1;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void AddBlood()
    {
        foreach (BloodShowOut blood in bloods)
        {
            blood.ShowBlood();
        }
    }

    public Transform GetGunTarget()
    {
        return gunPoint;
    }

    public Transform GetSawTarget()
    {
        return sawPointTransform;
    }

    public void AddSaw(Saw saw)
    {
        if (saw == null)
        {
            return;
        }
        if (!saws.Contains(saw))
        {
            saws.Add(saw);
        }
        SawPoint point = sawPointTransform != null ? sawPointTransform.GetComponent<SawPoint>() : null;
        saw.target = point != null ? point.GetSawPoint(saw.name, saw) : sawPointTransform;
    }

    /// <summary>
    /// Shows or hides the saws on the car; clear also forgets them.
    /// </summary>
    public void ToggleSaws(bool flag, bool clear)
    {
        UnlockTypePanel.ToggleOjectActive(saws, flag);
        if (clear)
        {
            saws.Clear();
        }
    }

    public float GetSawSubPercent()
    {
        foreach (Saw saw in saws)
        {
            if (saw != null)
            {
                return saw.subPercent;
            }
        }
        return 0.5f;
    }

    public void ToggleUpgradeEffect(bool flag)
    {
        UnlockTypePanel.ToggleOjectActive(upgradeEffect, flag);
    }
}
