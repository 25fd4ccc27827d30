using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The run's prefabs as their files would hold them: the physics layers they collide on, zombies standing on
/// the road with their ragdoll and gore, the guns' bullets, bombs and zombie detectors, the saws, the coins
/// with their magnet, the fly items and the worm's egg.
/// </summary>
public static partial class Prefabs
{
    static void RunPrefabs()
    {
        // The project's physics settings: OnlyWithRoad meets the road only; the car's parts and saws pass the car.
        for (int layer = 0; layer < 32; layer++)
        {
            Physics2D.IgnoreLayerCollision(OnlyWithRoadLayer, layer, layer != RoadLayer);
        }
        Physics2D.IgnoreLayerCollision(CarLayer, CarBodyLayer);

        Zombie first = zombies[0].GetComponent<Zombie>();
        NewRagdoll(first.deadBody.GetComponent<ZombieDoll>());
        NewCoin(first.coins);
        foreach (GameObject go in zombies)
        {
            // The pivot is the zombie's feet on the road.
            go.GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0.9f);
            go.GetComponent<Rigidbody2D>().mass = 0.1f;
            Zombie zombie = go.GetComponent<Zombie>();
            zombie.headHitLayer = (1 << CarLayer) | (1 << CarBodyLayer);
            zombie.headDown = New<Transform>("HeadDown", go.transform);
            zombie.headDown.localPosition = new Vector3(0f, 1.35f, 0f);
            zombie.headUp = New<Transform>("HeadUp", go.transform);
            zombie.headUp.localPosition = new Vector3(0f, 1.8f, 0f);
        }

        Bomb spark = NewBomb("hitSpark", false);
        Bomb explosion = NewBomb("bulletExplosion", true);
        Bullet bullet = Resources.Load<GameObject>("Gun/ngun1").GetComponent<Gun>().bullet.GetComponent<Bullet>();
        bullet.expo = explosion.gameObject;
        bullet.hitItemEffect = spark.gameObject;
        bullet.hitRoadEffect = spark.gameObject;
        GameObject beam = New("tlsBullet");
        beam.tag = "Bullet";
        beam.layer = CarLayer;
        beam.AddComponent<Bullet>().isTLS = true;
        foreach (string key in Keys("Item", "Gun"))
        {
            Gun gun = Resources.Load<GameObject>("Gun/" + key).GetComponent<Gun>();
            gun.detect = New<ZombieDetect>("ZombieDetect", gun.transform);
            gun.detect.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
            BoxCollider2D range = gun.detect.gameObject.AddComponent<BoxCollider2D>();
            range.isTrigger = true;
            range.size = new Vector2(16f, 8f);
            range.offset = new Vector2(8f, 0f);
            // Every third gun aims its beam at the detected target.
            if (int.Parse(key.Substring("ngun".Length)) % 3 == 0)
            {
                gun.isTLS = true;
                gun.bullet = beam;
            }
        }

        // Saw N is the Nth of the four saw kinds, cycling.
        Saw.SawType[] kinds = { Saw.SawType.nomarl, Saw.SawType.fist, Saw.SawType.chainsaw, Saw.SawType.shoticon };
        foreach (string key in Keys("Item", "Saw"))
        {
            Saw saw = Resources.Load<GameObject>("saw/" + key).GetComponent<Saw>();
            saw.gameObject.layer = CarBodyLayer;
            saw.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
            saw.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 1.2f);
            saw.type = kinds[(int.Parse(key.Substring("saw".Length)) - 1) % kinds.Length];
            saw.keepTime = 0.5f;
            saw.loadTime = 0.5f;
            saw.speedAdd = new Vector2(10f, 5f);
            saw.showout = New<BloodShowOut>("Blood", saw.transform);
            saw.showout.gameObject.AddComponent<SpriteRenderer>();
            GameObject animator = saw.animatorCtrl = New("Animator", saw.transform);
            UITween spin = New<UITween>("Spin", animator.transform);
            spin.tweenType = UITween.UITweenType.uiRotate;
            animator.AddComponent<SawTweenCtrl>().list = new[] { spin };
            EasySpriteFrame frames = New<EasySpriteFrame>("Frames", animator.transform);
            frames.spriteRenderer = frames.gameObject.AddComponent<SpriteRenderer>();
            frames.spriteDatas = frames.gameObject.AddComponent<SpriteAnimationData>();
            frames.spriteDatas.spriteList = new List<Sprite> { Resources.Load<Sprite>("saw/" + key + "_1"), Resources.Load<Sprite>("saw/" + key + "_2") };
            frames.spriteDatas.CaculateAnimationInfo();
            animator.AddComponent<SawTweenCtrl2>().list = new[] { frames };
        }

        // Each car holds each saw at its front.
        foreach (string car in Keys("Car"))
        {
            SawPoint point = Resources.Load<GameObject>("CarBody/" + car).GetComponentInChildren<SawPoint>();
            foreach (string key in Keys("Item", "Saw"))
            {
                point.date.Add(new SawPointData { sawName = key, localPosition = new Vector3(2f, 0f, 0f) });
            }
        }

        NewFlyItem(flyItems[0].GetComponent<FlyItem>());
        // The whole egg hits the car; the broken one meets the road only.
        egg.normalState = New("normalState", egg.transform);
        egg.normalState.AddComponent<CircleCollider2D>().radius = 0.4f;
        egg.breakState = New("breakState", egg.transform);
        egg.breakState.layer = OnlyWithRoadLayer;
        egg.breakState.AddComponent<CircleCollider2D>().radius = 0.4f;
        egg.breakState.SetActive(false);
        GameObject shell = New("eggAnimatte", egg.transform);
        shell.layer = ZombieLayer;
        CircleCollider2D shellCollider = shell.AddComponent<CircleCollider2D>();
        shellCollider.isTrigger = true;
        shellCollider.radius = 0.5f;
    }

    /// <summary>An effect that plays its sound, hurts what it covers when applyHurt, and goes after its life.</summary>
    static Bomb NewBomb(string name, bool hurt)
    {
        GameObject go = New(name);
        go.tag = "Bullet";
        go.layer = CarLayer;
        CircleCollider2D area = go.AddComponent<CircleCollider2D>();
        area.isTrigger = true;
        area.radius = 1.5f;
        Bomb bomb = go.AddComponent<Bomb>();
        bomb.applyHurt = hurt;
        if (!hurt)
        {
            bomb.bombSound = "";
        }
        return bomb;
    }

    /// <summary>
    /// The ragdoll: body, head and legs held by hinges that a death breaks, each put back by ZombieBodyReset; the body
    /// leaves blood where it hits the road, the head bursts into chips and blood drops, a shot leaves gun blood.
    /// </summary>
    static void NewRagdoll(ZombieDoll doll)
    {
        GameObject body = Part(doll, "boy_boby", new Vector2(0f, 0.9f), new Vector2(0.6f, 0.8f));
        GameObject head = Part(doll, "head", new Vector2(0f, 1.55f), new Vector2(0.5f, 0.5f));
        GameObject legs = Part(doll, "legs", new Vector2(0f, 0.26f), new Vector2(0.5f, 0.5f));
        doll.bodylist = new[] { body, head, legs };
        doll.breakJointList = new[] { Hinge(head, body, new Vector2(0f, -0.25f)), Hinge(legs, body, new Vector2(0f, 0.25f)) };
        body.AddComponent<BloodMaker>().blood = blood;
        doll.particle = new[] { New<ParticleSystem>("Gore", doll.transform) };
        doll.shotBlood = New<GunBlood>("gunBlood").gameObject;
        ZombieHead zombieHead = doll.head = head.AddComponent<ZombieHead>();
        zombieHead.breakEffect = New("HeadBlood", doll.transform);
        zombieHead.breakEffect.transform.localPosition = new Vector3(0f, 1.55f, 0f);
        zombieHead.breakEffect.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            GameObject drop = Piece(zombieHead.breakEffect.transform, "Drop" + i, 0.1f);
            BloodK bloodK = drop.AddComponent<BloodK>();
            bloodK.blood = blood;
            bloodK.image = New<Transform>("Image", drop.transform);
        }
        zombieHead.headChips = new[] { Piece(doll.transform, "Chip1", 0.15f), Piece(doll.transform, "Chip2", 0.15f) };
        foreach (GameObject chip in zombieHead.headChips)
        {
            chip.transform.localPosition = new Vector3(0f, 1.55f, 0f);
            chip.SetActive(false);
        }
    }

    static GameObject Part(ZombieDoll doll, string name, Vector2 position, Vector2 size)
    {
        GameObject go = New(name, doll.transform);
        // The parts fall away behind the car: they meet the road only.
        go.layer = OnlyWithRoadLayer;
        go.transform.localPosition = position;
        go.AddComponent<Rigidbody2D>().mass = 0.5f;
        go.AddComponent<BoxCollider2D>().size = size;
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<ZombieBodyReset>();
        return go;
    }

    static HingeJoint2D Hinge(GameObject part, GameObject body, Vector2 anchor)
    {
        HingeJoint2D hinge = part.AddComponent<HingeJoint2D>();
        hinge.connectedBody = body.GetComponent<Rigidbody2D>();
        hinge.anchor = anchor;
        return hinge;
    }

    /// <summary>A small loose piece that meets only the road.</summary>
    static GameObject Piece(Transform parent, string name, float radius)
    {
        GameObject go = New(name, parent);
        go.layer = OnlyWithRoadLayer;
        go.AddComponent<Rigidbody2D>().mass = 0.1f;
        go.AddComponent<CircleCollider2D>().radius = radius;
        return go;
    }

    /// <summary>
    /// A coin bounces on the road (it meets only the road), then stops and its magnet pulls it to the car, whose
    /// touch on its trigger collects it.
    /// </summary>
    static void NewCoin(GameObject coin)
    {
        coin.layer = OnlyWithRoadLayer;
        CircleCollider2D solid = coin.GetComponent<CircleCollider2D>();
        solid.isTrigger = false;
        solid.radius = 0.3f;
        solid.sharedMaterial = new PhysicsMaterial2D { bounciness = 0.5f };
        GameObject eat = New("Eat", coin.transform);
        eat.layer = ItemLayer;
        CircleCollider2D trigger = eat.AddComponent<CircleCollider2D>();
        trigger.isTrigger = true;
        trigger.radius = 0.6f;
        ZombieCoin zombieCoin = coin.GetComponent<ZombieCoin>();
        zombieCoin.coinAutoCollectItem = coin.AddComponent<AutoCollectItem>();
        zombieCoin.coinAutoCollectItem.isRewardItem = true;
    }

    /// <summary>
    /// The fly item: a carrier on the item layer that bullets hit, holding a boost pickup that drops onto the road when
    /// the carrier is shot and is taken when the car touches it.
    /// </summary>
    static void NewFlyItem(FlyItem flyItem)
    {
        GameObject go = flyItem.gameObject;
        go.layer = ItemLayer;
        go.AddComponent<Rigidbody2D>().isKinematic = true;
        CircleCollider2D hit = go.AddComponent<CircleCollider2D>();
        hit.isTrigger = true;
        hit.radius = flyItem.bulletHitRange;
        flyItem.item = New<Item>("Nos", go.transform);
        flyItem.item.gameObject.layer = ItemLayer;
        flyItem.item.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
        flyItem.item.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
    }
}
