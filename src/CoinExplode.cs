/*
 * Plays a coin burst: copies of a hidden icon object scatter in random directions while spinning,
 * then fly into a FinalPosition anchor if one exists for finalPositionType, and are hidden and
 * destroyed on arrival. The PlayAnim overloads all reach the (count, callback) version, and
 * CoinRewardWithExplodeEffect uses it to credit coins through Main.AddCoin once the animation
 * callback fires. Every tween and delayed call follows ignoreTimeScale.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class CoinExplode : MonoBehaviour
{
    public FinalPosition.PositionType finalPositionType;

    public string soundEffect = "";
    public string coinDestorySoundEffect = "";
    /// <summary>
    /// 使用 UnityEngine.Time.realtimeSinceStartup 进行计时
    /// </summary>
    public bool ignoreTimeScale = true;

    /// <summary>
    /// 硬币爆炸产生的 UI 对象。
    /// </summary>
    public GameObject iconObj;

    /// <summary>
    /// 硬币爆炸范围
    /// </summary>
    public Vector2 explodeRange = new Vector2(100, 200);

    /// <summary>
    /// 硬币爆炸个数
    /// </summary>
    public int explodeCount = 3;

    /// <summary>
    /// Timing settings; each coin's scatter lasts explodeDuration plus a random offset from
    /// explodeDurationOffsetRange, and its final fly lasts finalFlyDuration plus a random value
    /// from flyIntervalDelayRange.
    /// </summary>
    public float explodeDuration = 1;
    public float rotationIntervalDuration = 0.1f;
    public Vector2 explodeDurationOffsetRange = new Vector2(0, 1);
    public Vector2 flyIntervalDelayRange = new Vector2(0, 1);
    public float finalFlyDuration = 1;

    public Ease explodeTweenType = Ease.Linear;
    public Ease finalFlyTweenType = Ease.Linear;

    // Use this for initialization
    void Start()
    {
        // iconObj is only a template for the copies, so it is hidden at start.
        UnlockTypePanel.ToggleOjectActive(iconObj, false);
    }

    private void Update()
    {
    }
    public void CoinRewardWithExplodeEffect(int coin)
    {
        PlayAnim(() => {
            Main.AddCoin(coin);
        });
    }

    [ContextMenu("PlayAnim")]

    public void PlayAnim()
    {
        PlayAnim(null);
    }

    public void PlayAnim(System.Action _callBack)
    {
        PlayAnim(explodeCount,_callBack);
    }

    /// <summary>
    /// multiNumber sets how many coins are spawned; the parameterless overloads pass explodeCount.
    /// </summary>
    public void PlayAnim(int multiNumber,System.Action _callBack)
    {
        SoundSetting.PlaySound(soundEffect, 1, 1, 0);


        // Without a template the sound still plays and the callback runs at once, with no
        // animation.
        if (iconObj == null)
        {
            if (_callBack != null)
            {
                _callBack();
            }
            return;
        }

        var finalTarget = FinalPosition.GetFinalPosition(finalPositionType);

        var tempLocalPositions = new List<Vector3>();

        // Holds the smallest finish time over all coins; with a count of zero or less it stays
        // float.MaxValue, and the callback is scheduled that far away.
        float delayTime = float.MaxValue;
        for (int i = 0; i < multiNumber; i++)
        {
            tempLocalPositions.Clear();
            GameObject coin = BRAVONIA.UI.FlyingMoneyManage.CopyObj(iconObj);

            float explodeExtraDuration = Random.Range(explodeDurationOffsetRange.x, explodeDurationOffsetRange.y);
            // Scatter target is the template position plus a random distance in explodeRange along
            // a random whole-degree angle; for example 90 degrees and 150 turn Vector3.up into
            // (-150, 0, 0).
            coin.transform.DOLocalMove(iconObj.transform.localPosition +  (Quaternion.Euler(0,0,Random.Range(0, 360))) *(Vector3.up * Random.Range(explodeRange.x, explodeRange.y)), explodeDuration + explodeExtraDuration, false).SetEase(explodeTweenType).SetUpdate(ignoreTimeScale);

            // The integer Random.Range gives 1 to 4 half-turns about Y, lasting
            // rotationIntervalDuration longer than the scatter.
            coin.transform.DOLocalRotate(Vector3.up * (float)Random.Range(1, 5) * 180, explodeDuration + explodeExtraDuration + rotationIntervalDuration, RotateMode.LocalAxisAdd).SetUpdate(ignoreTimeScale);


            // Zero when there is no anchor, so the finish time is just the scatter time.
            float targetDuration = finalTarget!=null?finalFlyDuration + Random.Range(flyIntervalDelayRange.x,flyIntervalDelayRange.y):0;

            if (finalTarget != null)
            {
                DOVirtual.DelayedCall(explodeDuration + explodeExtraDuration , () =>
                {
                    MoveToFinalPosition(finalTarget, coin, targetDuration);
                }, ignoreTimeScale);
            }

            // Example: scatter 1 s, offset 0.3 s, fly 1.5 s gives 2.8 s; the callback fires when
            // the quickest coin finishes.
            delayTime = Mathf.Min(delayTime, explodeDuration + explodeExtraDuration + targetDuration);
        }

        DOVirtual.DelayedCall(delayTime, () =>
        {
            if (_callBack != null)
            {
                _callBack();
            }
        },ignoreTimeScale);
    }

    void MoveToFinalPosition(FinalPosition finalTarget, GameObject item, float duration)
    {
        if (finalTarget == null || item == null)
        {
            return;
        }

        if (item != null)
        {
            // Reparenting before the world-space move keeps the coin inside the anchor's hierarchy
            // until it is destroyed.
            item.transform.SetParent(finalTarget.transform);
        }

        item.transform.DOMove(finalTarget.transform.position, duration).SetEase(finalFlyTweenType).SetUpdate(ignoreTimeScale).OnComplete(() =>
        {
            DelayDestroy(item);
        });
    }

    public void DelayDestroy(GameObject item)
    {
        if (item == null)
        {
            return;
        }
        SoundSetting.PlaySound(coinDestorySoundEffect, 1, 1, 0);
        // The coin disappears at once and the object is destroyed 0.1 s later, skipped if
        // something already destroyed it.
        item.SetActive(false);
        DOVirtual.DelayedCall(0.1f, () =>
        {
            if (item != null)
            {
                Destroy(item);
            }
        },ignoreTimeScale);
    }
}
