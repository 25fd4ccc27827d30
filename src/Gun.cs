/*
 * Fires bullet prefabs from one or more spawn transforms in bursts, then waits out a cooldown.
 * StartShot schedules Shot through InvokeRepeating at shotinterval. Each call fires from every
 * spawn point, or from one chosen in order or at random, and plays tweens and a sound; after
 * shotBulletCounts bullets it cancels itself and starts the reload timer. Update tracks the gun's
 * velocity for new bullets, counts down the reload and auto-fire timers, and calls StartShot
 * itself when auto-fire is on and allowed. InitGunTweens separates spawn-point tweens from the
 * gun's own tweens.
 */
using System.Collections.Generic;
using UnityEngine;

public class Gun : MonoBehaviour {
    public GameObject bullet;

    public Transform[] creatPosition;

    [Header("枪声:")] public string shotSoundName = "gun1";
    [Header("射击完冷却时间:")] public float shotTime = 1f;

    [Header("自动射击冷却时间: -1 表示不自动射击")]
    public float autoShotInterval = -1;

    float autoShotIntervalLeft = -1;
    /// <summary>
    /// Counts down in Update only while positive; -1 means no reload is pending.
    /// </summary>
    [SerializeField] [ReadOnly] float reloadTimeLeft =-1;
    [Header("单次射击的子弹个数:")] public int shotBulletCounts = 1;
    [Header("单次射击每发子弹之间的时间间隔:")] public float shotinterval = 0.1f;
    bool isCanShot = true;
    public Vector2 speedVec;

    List<UITween> gunTweens = new List<UITween>();
    List<List<UITween>> creatPositionTweens = new List<List<UITween>>();
    public bool canAdjustBulletCount ;

    /// <summary>
    /// Auto-fire needs InGame.IsNullItem false, the park stage's isCarin false and the car's
    /// InShow() true.
    /// </summary>
    public bool canAutoShotNow => !InGame.IsNullItem &&  !GaragePort.single.garage.station.parkStage.isCarin && InGame.single.car.InShow();

    public ZombieDetect detect;
    public bool isChooseOnCreatPoint;
    public bool shotByOrderPosiiton;
    int lastShotIndex = 0;
    public bool isTLS;
    public bool isInCD => !isCanShot;

    void Start() {
        // Detached from the gun, so Update copies the gun's position to it each unfrozen frame and
        // OnDestroy destroys it.
        if (isTLS) detect.transform.parent = null;
        InitGunTweens();
    }

    bool inited = false;
    public void InitGunTweens() {
        // Guards against a second call adding the child tweens again.
        if (inited)return;
        inited = true;
        if (gunTweens == null || gunTweens.Count == 0) gunTweens.AddRange(transform.GetComponentsInChildren<UITween>());
        for (int i = 0; i < gunTweens.Count; i++)gunTweens[i].SetShow();

        for (int i = 0; i < creatPosition.Length; i++) {
            List<UITween> creatTweens = new List<UITween>();
            creatTweens.AddRange(creatPosition[i].GetComponentsInChildren<UITween>());
            // Tweens under a spawn point leave the gun-wide list, so they play only when that
            // point fires.
            for (int j = 0; j < creatTweens.Count; j++)gunTweens.Remove(creatTweens[j]);
            creatPositionTweens.Add(creatTweens);
        }
    }
    void ShotAnimate() => ShowShotAnimate(gunTweens);

    static void ShowShotAnimate(List<UITween> list) {
        for (int i = 0; i < list.Count; i++) {
            list[i].SetShow();
            list[i].Show();
        }
    }

    Vector3 oldPosition;

    void Update() {
        if (!TimeManager.IsTimeFreeze){
            // World units per second: moving 0.2 in a 0.02 s frame gives 10. During a freeze,
            // neither this nor oldPosition changes.
            speedVec = (transform.position - oldPosition) / Time.deltaTime;
            if (isTLS)detect.transform.position = transform.position;
            oldPosition = transform.position;
        }
        if (reloadTimeLeft > 0) {
            reloadTimeLeft -= Time.deltaTime;
            if (reloadTimeLeft <= 0) CDOver();
        }
        if (autoShotInterval > 0 && canAutoShotNow) {
            // Once the counter drops below zero, StartShot runs and resets it to autoShotInterval.
            if (autoShotIntervalLeft >= 0) autoShotIntervalLeft -= Time.deltaTime;
            if (isCanShot && autoShotIntervalLeft < 0) StartShot();
        }
    }

    int nowShotCount = 0;


    public void StartShot() {
        // A nonzero count means a burst is running, so a second InvokeRepeating is never stacked.
        if (nowShotCount == 0 && isCanShot) {
            ResetAutoShotIntervalCD();
            InvokeRepeating("Shot", 0.01f, shotinterval);
        }
    }
    public void ResetAutoShotIntervalCD() =>
        autoShotIntervalLeft = autoShotInterval;

    void Shot() {
        // An inactive gun skips the tick without counting it.
        if (!gameObject.activeInHierarchy) {
            return;
        }
        // The extra call after the last bullet ends the burst: with 3 bullets at 0.1, bullets fire
        // near 0.01, 0.11 and 0.21, and the cooldown starts near 0.31.
        if (nowShotCount >= shotBulletCounts) {
            CancelInvoke("Shot");
            nowShotCount = 0;
            lastShotIndex = 0;
            InVokeCD();
            return;
        }

        nowShotCount++;

        ShotAnimate();
        if (!isChooseOnCreatPoint) {
            for (int i = 0; i < creatPosition.Length; i++)ShotAtPosition(i);
        }
        else {
            int nowShotNormalIndex = 0;
            if (shotByOrderPosiiton) {
                // Wraps the index: with 3 points, the order is 0, 1, 2, 0, and so on.
                lastShotIndex = lastShotIndex % creatPosition.Length;
                nowShotNormalIndex = lastShotIndex;
            }
            else nowShotNormalIndex = Random.Range(0, creatPosition.Length);
            ShotAtPosition(nowShotNormalIndex);
        }
        lastShotIndex++;


        if (!string.IsNullOrEmpty(shotSoundName))
            Main.Sington().Play2DSound(shotSoundName);
    }

    private void ShotAtPosition(int bulletIndex) {
        if (!isTLS) {
            var shotBullet = Instantiate(bullet, creatPosition[bulletIndex].position, creatPosition[bulletIndex].rotation).GetComponent<Bullet>();
            shotBullet.SetBullet(speedVec);
            shotBullet.SetFixTarget(creatPosition[bulletIndex]);
        }
        else {
            // In this mode a bullet spawns only if the detector returns a target, which is then
            // marked as taken.
            Transform target = detect.GetShotTarget();
            if (target != null) {
                var shotBullet = Instantiate(bullet, creatPosition[bulletIndex].position, creatPosition[bulletIndex].rotation).GetComponent<Bullet>();
                shotBullet.TLSShot(target, creatPosition[bulletIndex]);
                detect.RemoveHasGet();
            }
        }


        // Plays only this point's tweens, and only if the index has a tween list.
        if (bulletIndex < creatPositionTweens.Count && creatPositionTweens[bulletIndex].Count > 0)
            ShowShotAnimate(creatPositionTweens[bulletIndex]);
    }

    void InVokeCD() {
        isCanShot = false;
        // A shotTime of zero or less makes the gun ready again at once.
        if (shotTime > 0) reloadTimeLeft = shotTime;
        else CDOver();
    }

    public float CDProcess {
        get {
            if (!isCanShot) {
                // The share of the reload still left: with shotTime 1 and 0.25 s left, this
                // returns 0.25.
                return Mathf.Clamp01(reloadTimeLeft / shotTime);
            }
            return 0;
        }
    }

    public void CDOver() {
        reloadTimeLeft = -1;
        isCanShot = true;
    }

    public void AdjustFireRate(float adjustValue) {
        shotTime += adjustValue;
        // Clamped so that a cooldown never goes below zero, which means no wait.
        if (shotTime < 0) shotTime = 0;
    }

    public void AdjustBulletCount(int adjustCount) {
        if (canAdjustBulletCount) shotBulletCounts += adjustCount;
    }

    private void OnDestroy() {
        if (isTLS) {
            // The detached detector goes with the gun; a gun being destroyed takes no new child.
            Destroy(detect.gameObject);
        }
    }
}
