/*
 * Scrolls a horizontal row of day cells so the current day sits near the left edge of the row.
 * Start finds the control and layout group if they are not assigned, then calls FreshPosition
 * after a short delay, because the cell positions it reads come from the HorizontalLayoutGroup.
 * FreshPosition glides the root to the target with the DoLerp coroutine. When the row already
 * fits, it turns off the ScrollRect instead. If AlwaysUpdatePosition is set, Update recomputes the
 * position every frame from the starting x.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DayLayoutMove : MonoBehaviour
{
    public RectTransform LayoutRoot;
    public DailyBonusControl dailyBonusControl;
    public HorizontalLayoutGroup horizontalLayoutGroup;
    private float LayoutRootX;
    public int showNumber = 5;
    public float offset_XX = 0;
    public bool AlwaysUpdatePosition;
    void Start()
    {
        if (dailyBonusControl == null)
        {
            dailyBonusControl = GetComponent<DailyBonusControl>();
        }
        if (horizontalLayoutGroup == null)
        {
            horizontalLayoutGroup = GetComponentInChildren<HorizontalLayoutGroup>();
        }

        Invoke("FreshPosition", 0.2f);

        // Recorded as the baseline for the absolute position that Update computes. FreshPosition
        // works from the root's current x instead.
        LayoutRootX = LayoutRoot.anchoredPosition.x;
    }

    public void FreshPosition()
    {
        if (doFresh())
        {
            // Moves the root so the chosen cell lands at padding.left plus offset_XX. Example:
            // root 0, cell 650, padding 50, offset 0 gives a target of -600.
            float targetX = (LayoutRoot.anchoredPosition.x - (dailyBonusControl.dayList[Daynumber()].GetComponent<RectTransform>().anchoredPosition.x - horizontalLayoutGroup.padding.left)) + offset_XX;
            StartCoroutine(DoLerp(LayoutRoot, targetX, 1, () =>
            {
            }));
        }
        else
        {
            // When every cell is visible, no scrolling is needed, so the scroll view is turned
            // off.
            if (GetComponentInChildren<ScrollRect>() != null)
            {
                GetComponentInChildren<ScrollRect>().enabled = false;
            }
        }
    }

    public bool doFresh()
    {
        int dayNumber = PlayerPrefs.GetInt(DailyBonusControl.DayNumberPrefsKey);
        // Scrolls only when there are more cells than showNumber.
        if (dailyBonusControl.dayList.Count <= showNumber)
        {
            return false;
        }
        return true;
    }

    public int Daynumber()
    {
        int dayNumber = PlayerPrefs.GetInt(DailyBonusControl.DayNumberPrefsKey);
        if (dayNumber <= 0)
        {
            dayNumber = 0;
        }

        // Early days clamp to the middle of the visible window. With showNumber 5, indexes 0 to 2
        // all map to 2, so the row does not move for them. There is no upper clamp.
        if (dayNumber <= showNumber / 2)
        {
            dayNumber = showNumber / 2;
        }
        return dayNumber;
    }

    public void Update()
    {
        if (AlwaysUpdatePosition)
        {
            float x = (LayoutRootX - (dailyBonusControl.dayList[Daynumber()].GetComponent<RectTransform>().anchoredPosition.x - horizontalLayoutGroup.padding.left))+ offset_XX;
            LayoutRoot.anchoredPosition = new Vector2(x, LayoutRoot.anchoredPosition.y);
        }
    }

    public IEnumerator DoLerp(RectTransform target, float to, float time, System.Action callback)
    {
        var timer = 0f;
        while (timer <= time)
        {
            timer += Time.deltaTime;
            // Interpolates from the current x each frame, not from a fixed start, so the motion
            // slows down as it nears the target.
            float value = Mathf.Lerp(target.anchoredPosition.x, to, timer / time);
            target.anchoredPosition = new Vector2(value, target.anchoredPosition.y);
            yield return null;
        }


        // Snaps to the exact target, because the last step may stop short of it.
        target.anchoredPosition = new Vector2(to, target.anchoredPosition.y);

        if (callback != null)
            callback();
    }
}
