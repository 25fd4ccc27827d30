/*
 * A car-mounted weapon that follows a target transform and hurts objects on the Zombie layer when
 * they touch it. Start registers it through InGame.single.car.AddSaw, and Update repeats that
 * while target is null, then copies target's position and right axis unless inCustom is set. Fist
 * and chainsaw types switch their collider with Invoke. A chainsaw alternates ShowSaw and HideSaw
 * without end. A fist is armed after loadTime and, after each hit, disarms for keepTime plus
 * loadTime. Show and Hide messages go to animatorCtrl to drive the visuals.
 */
using UnityEngine;

public class Saw : MonoBehaviour
{
    public enum SawType
    {
        nomarl,
        fist,
        chainsaw,
        shoticon
    }

    public Transform target;

    public SawPointData pointData;

    public float keepTime;

    public float loadTime;

    public SawType type;

    public BloodShowOut showout;

    public GameObject animatorCtrl;

    private SpriteRenderer[] bodyImageList;

    private bool isflash;

    /// <summary>
    /// When set, Update neither registers the saw nor moves it onto target.
    /// </summary>
    public bool inCustom;

    public float subPercent = 0.5f;

    public string hitSound = "saw";

    public Vector2 speedAdd = Vector2.zero;

    private void Start()
    {
        bodyImageList = base.transform.GetComponentsInChildren<SpriteRenderer>();
        if (InGame.single != null)
        {
            InGame.single.car.AddSaw(this);
        }
        if (type == SawType.fist || type == SawType.chainsaw)
        {
            Invoke("HideSaw", 0.1f);
        }
    }

    public void ShowSaw()
    {
        if (type == SawType.fist)
        {
            GetComponent<Collider2D>().enabled = false;
        }
        if (type == SawType.chainsaw)
        {
            GetComponent<Collider2D>().enabled = true;
        }
        if (animatorCtrl != null)
        {
            animatorCtrl.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
        }
        // With keepTime zero or less there is no hide phase, and the collider is turned on again
        // at once.
        if (keepTime > 0f)
        {
            Invoke("HideSaw", keepTime);
        }
        else
        {
            FistLoadOver();
        }
    }

    private void HideSaw()
    {
        if (type == SawType.fist)
        {
            Invoke("FistLoadOver", loadTime);
        }
        if (type == SawType.chainsaw)
        {
            GetComponent<Collider2D>().enabled = false;
            Invoke("ShowSaw", loadTime);
        }
        if (animatorCtrl != null)
        {
            animatorCtrl.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
        }
    }

    private void FistLoadOver()
    {
        GetComponent<Collider2D>().enabled = true;
    }

    private void Update()
    {
        if (!inCustom)
        {
            if (target == null && InGame.single != null)
            {
                InGame.single.car.AddSaw(this);
            }
            FixPosition();
        }
    }

    public void FixPosition()
    {
        if (!(target == null))
        {
            base.transform.right = target.right;
            base.transform.position = target.position;
        }
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (!(InGame.single.gamestate == InGame.GameState.GameOver) && Car.IsTargetLayer(coll.collider, "Zombie"))
        {
            coll.gameObject.SendMessageUpwards("SawHurt", this, SendMessageOptions.DontRequireReceiver);
            showout.ShowBlood();
            if (!string.IsNullOrEmpty(hitSound))
            {
                Main.Sington().Play2DSound(hitSound, 1f, 1f, 0f, 0f);
            }
            // Example for a fist with keepTime 0.3 and loadTime 1: after a hit its collider stays
            // off for 1.3 seconds.
            if (type == SawType.fist)
            {
                ShowSaw();
            }
        }
    }
}
