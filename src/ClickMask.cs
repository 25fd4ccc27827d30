// A full-screen mask that takes the clicks for a while.
using System;
using DG.Tweening;
using UnityEngine;

public class ClickMask : MonoBehaviour
{
    public GameObject mask;
    float maskTimeLeft;

    /// <summary>
    /// Shows the mask for time seconds of real time (a longer mask already running is kept).
    /// </summary>
    public void SetMaskTime(float time)
    {
        maskTimeLeft = Mathf.Max(maskTimeLeft, time);
        mask.SetActive(true);
    }

    void Update()
    {
        if (maskTimeLeft > 0)
        {
            maskTimeLeft -= Time.unscaledDeltaTime;
            if (maskTimeLeft <= 0)
            {
                mask.SetActive(false);
            }
        }
    }

    public static void DelayActionWithoutMask(float delay, Action action)
    {
        DOVirtual.DelayedCall(delay, () => action(), true);
    }
}
