/*
 * Drives a coin pickup: it is launched on spawn, bounces a set number of times, then freezes and
 * hands off to auto-collection. It is collected when a car collider enters its trigger.
 * ChangeToCoinLine instead places it on a tween path and makes it collectable at once; that path
 * skips the launch only if it runs before Start.
 */
using System;
using UnityEngine;

public class ZombieCoin : MonoBehaviour
{
    public bool isCanEat;
    public int jumpCount = 1;
    public int coinCount = 1;

    public bool isLotteryCoin;

    public AutoCollectItem coinAutoCollectItem;
    public UITween coinLineTween;
    private bool coinLineFlag;

    void Start()
    {
        if (!coinLineFlag)
        {
            // The integer ranges give an x speed of 10 to 14 and a y speed of 0 to 5.
            GetComponent<Rigidbody2D>().velocity = new Vector2(UnityEngine.Random.Range(10, 15), UnityEngine.Random.Range(0, 6));
            // The 0.1 s wait keeps the car from collecting the coin on the frame it spawns.
            Invoke("SetToCanEat", 0.1f);
        }

        if (!isLotteryCoin)
            coinAutoCollectItem.enabled = false;
    }
    void SetToCanEat()
    {
        isCanEat = true;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // Each collision spends one bounce. The first one after they run out makes the coin
        // kinematic and turns auto-collection on.
        if (jumpCount > 0)
        {
            jumpCount--;
        }
        else
        {
            GetComponent<Rigidbody2D>().isKinematic = true;
            coinAutoCollectItem.enabled = true;
        }

    }
    void Dispose()
    {
        // Destroy takes effect at the end of the frame, so a second car collider in the same step
        // must not collect the coin again.
        isCanEat = false;
        // The coin reports its lottery flag, value and position to InGame, which shows the pickup.
        InGame.single.ShowCoinWorldAnimation(isLotteryCoin, coinCount, transform.position);

        Destroy(this.gameObject);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (isCanEat)
        {
            if (Car.isCarLayer(other) || Car.isCarBodyLayer(other))
            {
                if (!Car.isBulletItem(other))
                    Dispose();
            }
        }

    }
    public void ChangeToCoinLine(int coinMulti = 1, float delayTime = 0)
    {
        coinLineFlag = true;
        // For example, a coin worth 2 with coinMulti 3 becomes worth 6.
        coinCount *= coinMulti;

        SetToCanEat();
        GetComponent<Rigidbody2D>().isKinematic = true;
        GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        if (coinLineTween != null)
        {
            coinLineTween.showDelayTime = delayTime;
            coinLineTween.isRelated = false;
            // The tween runs from the coin's current local position to that position plus the
            // configured target offset, and hiding returns it to the start.
            coinLineTween.showStartPosition = coinLineTween.transform.localPosition;
            coinLineTween.showTargetPosition += coinLineTween.showStartPosition;
            coinLineTween.hidePosition = coinLineTween.showStartPosition;

            coinLineTween.SetShow();
            coinLineTween.SetShow();
            coinLineTween.SetShow();
            coinLineTween.Show();
        }

        coinAutoCollectItem.isRewardItem = false;


    }
}
