using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An egg spat by the worm after the car (target). A hit by a bullet or a bomb breaks it
/// (ToggleState); an egg that reaches the car slows it down and breaks.
/// </summary>
public class Egg : MonoBehaviour
{
    public static List<Egg> allEggs = new List<Egg>();
    public Rigidbody2D rigid;
    public Transform target;
    public GameObject normalState;
    public GameObject breakState;
    public float hitRange = 1f;
    public float carSubSpeedTime = 0.5f;
    [ReadOnly]
    public bool isBreak;

    void Awake()
    {
        if (rigid == null)
        {
            rigid = GetComponent<Rigidbody2D>();
        }
    }

    void OnEnable()
    {
        allEggs.Add(this);
    }

    void OnDisable()
    {
        allEggs.Remove(this);
    }

    public static void CheckHitEggItem(Transform hitItem, float radius)
    {
        for (int i = allEggs.Count - 1; i >= 0; i--)
        {
            if (allEggs[i] != null && !allEggs[i].isBreak
                && Vector3.Distance(allEggs[i].transform.position, hitItem.position) < allEggs[i].hitRange + radius)
            {
                allEggs[i].ToggleState(true);
            }
        }
    }

    /// <summary>
    /// True breaks the egg: the broken look replaces the whole one and it no longer hits.
    /// </summary>
    public void ToggleState(bool broken)
    {
        isBreak = broken;
        UnlockTypePanel.ToggleOjectActive(normalState, !broken);
        UnlockTypePanel.ToggleOjectActive(breakState, broken);
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (!isBreak && Car.isCarItem(coll.collider))
        {
            Car car = coll.gameObject.GetComponentInParent<Car>();
            if (car != null)
            {
                car.SubSpeed(carSubSpeedTime);
            }
            ToggleState(true);
        }
    }
}
