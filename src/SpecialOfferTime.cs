using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The limited-time special-offer panel: tells whether it is open (banners stay away while it is),
/// closes it, and formats the offer countdowns.
/// </summary>
public class SpecialOfferTime : MonoBehaviour
{
    public static SpecialOfferTime single;

    public GameObject panelRoot;

    public bool isShowSpecialOffsetPanel
    {
        get { return panelRoot != null && panelRoot.activeSelf; }
    }

    void Awake()
    {
        single = this;
    }

    public void OnClose()
    {
        panelRoot.SetActive(false);
    }

    public static void SetTime(List<Text> texts, float secondsLeft)
    {
        for (int i = 0; i < texts.Count; i++)
        {
            SetTime(texts[i], secondsLeft);
        }
    }

    /// <summary>
    /// "mm:ss", or "h:mm:ss" from one hour up; a passed deadline shows "00:00".
    /// </summary>
    public static void SetTime(Text text, float secondsLeft)
    {
        if (text == null)
        {
            return;
        }
        int seconds = Mathf.Max(0, Mathf.CeilToInt(secondsLeft));
        text.text = seconds >= 3600
            ? string.Format("{0}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60)
            : string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
    }
}
