/*
 * Runs one pooled zombie: it snaps to the road when enabled, moves or homes on the car while
 * active, and on a bullet, car, pet or saw hit it spawns a pooled ragdoll, tallies the reward from
 * InGame and dies. Each kill path adds to totalRewardCoin before calling Dead. Dead turns that
 * tally into coin pickups plus a direct coin gain, or counts a mission kill when the tally is
 * zero, then despawns the zombie. The static doll field is not used here.
 */
using System;
using PathologicalGames;
using UnityEngine;

public class Zombie : MonoBehaviour
{
    public enum ZombieType
    {
        walk,
        fly,
    }

    [Header("车子减慢的时间:")] public float breakspeed = 5f;
    [Header("行走速度:")] public float walkSpeed = 1f;
    public float heightWalkDurationScale = 1;
    public bool isCanBreak = true;
    public bool showDebug;
    public static ZombieDoll doll;
    public int coin = 1;
    public int notRewardCoinCount = 0;
    public string zombiesound = "zombiemini";
    /// <summary>
    /// Reward earned by the current kill. Dead resets it to zero because the pooled object is
    /// reused.
    /// </summary>
    [SerializeField]
    [ReadOnly]
    private int _totalRewardCoin = 0;
    private int totalRewardCoin
    {
        get
        {
            return _totalRewardCoin;
        }
        set
        {
            if (showDebug)
            {
                Debug.LogError("Set totalRewardCoin Value TO: " + value);
            }
            _totalRewardCoin = value;
        }
    }
    public LayerMask headHitLayer;
    public LayerMask roadLayer;
    public GameObject deadBody;
    public Transform target;
    public string sortingLayerName = "zombie";
    public float detectScreenOffset = 2f;
    public ZombieType type;
    public Transform headUp;
    public Transform headDown;
    private GameObject deadBodySave;
    public GameObject coins;

    public SpriteRenderer movieClip;
    /// <summary>
    /// Caches the first SpriteRenderer in the children, which OnEnable restyles and CreatDeadBody
    /// copies from.
    /// </summary>
    private void Awake()
    {
        movieClip = transform.GetComponentInChildren<SpriteRenderer>();
    }
    private void OnEnable()
    {
        if (movieClip)
        {
            // Random.Range with ints excludes the top value, so the layer is one of four names,
            // "zombie1" to "zombie4".
            sortingLayerName = "zombie" + UnityEngine.Random.Range(1, 5);
            movieClip.sortingLayerName = sortingLayerName;
        }
        if (this.type == ZombieType.walk)
        {
            // A zero hit point is taken to mean no road within 1000 units below, and the position
            // is then left as it is.
            RaycastHit2D hit = Physics2D.Raycast(this.transform.position, -Vector2.up, 1000f, roadLayer);
            if (hit.point != Vector2.zero)
            {
                this.transform.position = hit.point;
            }
        }
        if (this.type == ZombieType.fly)
        {
            if (InGame.single != null && InGame.single.car != null)
                target = InGame.single.car.transform;
            RaycastHit2D hit = Physics2D.Raycast(this.transform.position, -Vector2.up, 1000f, roadLayer);
            if (hit.point != Vector2.zero)
            {
                // The integer range puts a flyer 3 to 9 units above the road.
                this.transform.position = new Vector3(hit.point.x, hit.point.y + UnityEngine.Random.Range(3, 10), 0);
            }
        }
    }
    public bool inActionFlag;
    private void FixedUpdate()
    {
        CheckActionFlag();
        if (inActionFlag)
        {
            if (this.type == ZombieType.walk)
            {
                // Only the x velocity is set, so gravity keeps acting on y.
                GetComponent<Rigidbody2D>().velocity = new Vector2(-this.walkSpeed, GetComponent<Rigidbody2D>().velocity.y);
            }
            if (type == ZombieType.fly)
            {
                if (target == null && InGame.single != null && InGame.single.car != null)
                    target = InGame.single.car.transform;
                if (target != null)
                {
                    // Steering starts only once the flyer is less than 15 units to the right of
                    // the target, and it goes on for any position to its left.
                    if (this.transform.position.x - target.position.x < 15f)
                    {
                        // closeTime is the time to close the horizontal gap, e.g. a gap of 10 at
                        // walkSpeed 2 gives closeTime = 5; a height gap of 4 with scale 1 then gives a
                        // vertical speed of 0.8 toward the target. A flyer behind the target steers
                        // the same way, and at the target's x the gap is closed in one step.
                        float closeTime = Mathf.Max(Mathf.Abs(this.transform.position.x - target.position.x) / (walkSpeed), Time.fixedDeltaTime);
                        var verticalSpeed = (this.transform.position.y - target.position.y) / (closeTime * heightWalkDurationScale);
                        // The target's x velocity is added, so the flyer always closes on the
                        // target at walkSpeed whatever the car's speed.
                        GetComponent<Rigidbody2D>().velocity = new Vector2(target.GetComponent<Rigidbody2D>().velocity.x - this.walkSpeed, -verticalSpeed);
                    }
                }
            }
        }
        else
        {
            // Zombies that are off screen while the game is not running are held still.
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
    }
    [ContextMenu("CheckActionFlag")]
    public void CheckActionFlag()
    {
        // Active while the game runs; otherwise only when the zombie is on screen, with
        // detectScreenOffset as the margin.
        inActionFlag = InGame.single.gamestate == InGame.GameState.Run //静止的时候，僵尸跳进去看到的transform.position就不准了
			|| InGame.single.CheckInScreen(transform.position, detectScreenOffset)
			;
    }
    private ZombieDoll CreatDeadBody()
    {
        // The ragdoll comes from the same "Pool" as the zombie. It takes the zombie's scale and
        // sorting layer so it replaces it in place, and Reset schedules its own despawn.
        GameObject go = PoolManager.Pools["Pool"].Spawn(deadBody, this.transform.position, this.transform.rotation).gameObject;
        go.transform.localScale = this.transform.localScale;
        var body = go.GetComponent<ZombieDoll>();
        body.Reset();
        body.SetSortingLayer(sortingLayerName);
        return body;
    }
    public void Dead()
    {
		if (showDebug)
		{
            Debug.LogError(this.name + " -> Dead  -> totalRewardCoin " + totalRewardCoin + " -> coins " + coins + " -> " + Time.realtimeSinceStartup);
		}

        // The zombie is despawned first; the reward steps below still use its position and fields.
        PoolManager.Pools["Pool"].Despawn(this.transform);
        if (totalRewardCoin > 0)
        {
            // Spawns coin pickups equal to coin and credits the rest directly; for example a tally
            // of 5 with coin 1 gives one pickup and GainCoin(4).
            AddCoinsToScene(coin);

            if (notRewardCoinCount > 0)
            {
                AddCoinsToScene(notRewardCoinCount, true);
            }
            InGame.single.GainCoin(totalRewardCoin - coin);
            totalRewardCoin = 0;
        }
        else
        {
            // A zombie that earned no reward is counted at the index held in nowLeapZombieCount.
            BRAVONIA.UI.MissionSystem.Sington()[BRAVONIA.UI.MissionSystem.Sington().nowLeapZombieCount] += 1;//记录击杀
        }
    }
    public void AddCoinsToScene(int count = 0, bool isNotRewardCoin = false)
    {
        for (int i = 0; i < count; i++)
        {
            // Pickups spawn at headUp, are listed in waitForClearItems for later clearing, and are
            // parented to BgCtrl.otherParents.
            GameObject go = Instantiate(coins, this.headUp.position, Quaternion.Euler(0f, 0f, 0));
            InGame.single.sceneCtrl.waitForClearItems.Add(go);
            go.transform.parent = BgCtrl.otherParents;
            if (isNotRewardCoin)
            {
                // Zero-value pickups still fly and can be collected, but add nothing.
                go.GetComponent<ZombieCoin>().coinCount = 0;
            }

        }
    }
    private void OnBulletHit(GameObject bullet)
    {
        var deadBody = CreatDeadBody();
        bool isRangeHit = false;
        // The bullet's y in this zombie's local space is compared with the local y of headDown and
        // headUp; a value strictly between them counts as a headshot.
        if (this.transform.InverseTransformPoint(bullet.transform.position).y > headDown.transform.localPosition.y
            && this.transform.InverseTransformPoint(bullet.transform.position).y < headUp.transform.localPosition.y)
        {
            //子弹打头部
            deadBody.GunShotHead();
            Main.Sington().Play2DSound("hitbig");
            isRangeHit = true;
        }
        else
        {
            //子弹打身体部
            deadBody.GunShot();
            Main.Sington().Play2DSound(zombiesound);
            Main.Sington().Play2DSound("carhit");
        }

        // The aerial-shot flag comes from the bullet's name containing Bullet.ShotInAirKeyWord. A
        // headshot passes Vector3.zero instead of the hit position to KillOneZombie.
        totalRewardCoin += InGame.single.AddShotKill(isRangeHit, bullet.transform.position, bullet.name.Contains(Bullet.ShotInAirKeyWord));
        totalRewardCoin += InGame.single.KillOneZombie(coin, isRangeHit ? Vector3.zero : bullet.transform.position);
        this.Dead();
    }
    private void OnCollisionEnter2D(Collision2D coll)
    {
        // Once the game is over, contacts neither kill nor reward.
        if (InGame.single.gamestate == InGame.GameState.GameOver)
        {
            return;
        }

        if (coll.gameObject.tag == "Bullet")
        {
            this.OnBulletHit(coll.gameObject);
            // The bullet is destroyed after OnBulletHit has read its position and name.
            Destroy(coll.gameObject);
        }
        else
        {
            // The first contact point serves as the reward position, with Vector3.zero when there
            // is no contact.
            Vector3 point = coll.contacts.Length > 0 ? new Vector3(coll.contacts[0].point.x, coll.contacts[0].point.y, 0) : Vector3.zero;
            // A car-body collider whose name contains "pet" kills the zombie without slowing or
            // healing the car. Its ragdoll takes the zombie's velocity and always gets a crash
            // death.
            if (Car.isCarBodyLayer(coll.collider) && coll.collider.gameObject.name.Contains("pet"))
            {
                totalRewardCoin += InGame.single.KillOneZombie(coin, point);
                var deadbody = this.CreatDeadBody();
                deadbody.transform.localScale = this.transform.localScale;

                deadbody.SetBodySpeed(GetComponent<Rigidbody2D>().velocity);
                deadbody.SetCanNotShot();
                this.CrashDeath(deadbody);
                Dead();
                return;
            }
            //是否撞击到车
            if (Car.isCarLayer(coll.collider) || Car.isCarBodyLayer(coll.collider) && coll.collider.gameObject.GetComponent<Saw>() == null)
            {
                BRAVONIA.UI.MissionSystem.Sington()[BRAVONIA.UI.MissionSystem.Sington().nowCrashKill] += 1;

                RaycastHit2D upHit = Physics2D.Raycast(this.transform.position, Vector2.up, 100f, headHitLayer);//检查头顶是否碰到车
                bool isRangeHit = false;
                // A decapitation needs a headHitLayer collider somewhere above the zombie and a
                // colliding object higher than the zombie's position. The reward point then moves
                // to where the upward ray hit.
                if (upHit.point != Vector2.zero && coll.gameObject.transform.position.y > this.transform.position.y)
                {
                    isRangeHit = true;
                    point = (Vector3)upHit.point;
                }
                

                Car car = coll.gameObject.GetComponentInParent<Car>();
                if (car != null)
                {
                    // Each car crash slows the car by breakspeed and calls AddBlood, whether or
                    // not it is a decapitation.
                    car.SubSpeed(this.breakspeed); //减少车速
                    car.AddBlood();
                }
                var body = this.CreatDeadBody();




                body.transform.localScale = this.transform.localScale;
                body.SetBodySpeed(GetComponent<Rigidbody2D>().velocity);
                body.SetCanNotShot();


                // As with headshots, a decapitation passes Vector3.zero to KillOneZombie and
                // reports its point to AddDecapotation instead.
                totalRewardCoin += InGame.single.KillOneZombie(coin, isRangeHit ?Vector3.zero: point);

                if (isRangeHit)
                {
                    InGame.single.CarSmallBoost(1.0f,true);
                    // A decapitated ragdoll breaks at once, and CrashDeath is skipped, so only
                    // this branch's sounds play.
                    body.BreakAndChangeLayerNow();
                    Main.Sington().Play2DSound("carhit");
                    Main.Sington().Play2DSound("hitbig");
                    totalRewardCoin += InGame.single.AddDecapotation(point);
                }
                else
                {
                    this.CrashDeath(body);
                }
                this.Dead();
            }


        }

    }
    private void CrashDeath(ZombieDoll _deadbody)
    {
        if (this.isCanBreak)
        {
            // Random.Range(0, 10) yields 0 to 9, so 8 of 10 crashes use the delayed break and 2 of
            // 10 break at once.
            if (UnityEngine.Random.Range(0, 10) < 8)
            {
                _deadbody.BreakBody();
            }
            else
            {
                _deadbody.BreakAndChangeLayerNow();
            }
        }
        else
        {
            // Zombies with isCanBreak false always stay whole.
            _deadbody.NoBreakBody();
        }
        Main.Sington().Play2DSound("carhit");
        Main.Sington().Play2DSound(this.zombiesound);
    }
    private void SawHurt(Saw saw)
    {
        BRAVONIA.UI.MissionSystem.Sington()[BRAVONIA.UI.MissionSystem.Sington().nowCrashKill] += 1;
        totalRewardCoin += InGame.single.KillOneZombie(coin, this.transform.position);
        var body = this.CreatDeadBody();

        body.transform.localScale = this.transform.localScale;
        body.SetCanNotShot();//锯子不能触发僵尸死亡
        // A saw slows the car by breakspeed times the car's saw percentage rather than by the full
        // amount.
        InGame.single.car.SubSpeed(breakspeed * InGame.single.car.GetSawSubPercent()); //减少车速

        Main.Sington().Play2DSound("carhit");
        Main.Sington().Play2DSound("hitbig");
        // With the second argument true only the torso part is pushed, by the saw's speedAdd, as
        // an impulse.
        body.SetBodySpeed(saw.speedAdd, true);

        // Fist and shoticon saws leave the body whole and chainsaws break it at once; any other
        // saw type leaves the ragdoll without a break or a layer change.
        if (saw.type == Saw.SawType.fist)
        {
            body.NoBreakBody();
        }
        if (saw.type == Saw.SawType.chainsaw)
        {
            body.BreakAndChangeLayerNow();
        }
        if (saw.type == Saw.SawType.shoticon)
        {
            body.NoBreakBody();
        }
        Main.Sington().Play2DSound(zombiesound);
        this.Dead();
    }
}
