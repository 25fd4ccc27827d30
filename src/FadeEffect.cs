// Screen fade: covers the screen, runs the action while covered, then uncovers it.
using System;
using DG.Tweening;
using UnityEngine;

public class FadeEffect : MonoBehaviour
{
    static FadeEffect single;
    public CanvasGroup cover;

    void Awake()
    {
        single = this;
    }

    /// <summary>
    /// After delay the cover fades in over duration, onMid runs, and the cover fades out again.
    /// Without a FadeEffect in the scene onMid runs at the same moment.
    /// </summary>
    public static void DoFade(float duration, Action onMid, float delay)
    {
        if (single == null)
        {
            DOVirtual.DelayedCall(delay + duration, () => onMid(), true);
            return;
        }
        single.cover.gameObject.SetActive(true);
        single.cover.alpha = 0;
        single.cover.DOFade(1, duration).SetDelay(delay).SetUpdate(true).OnComplete(() =>
        {
            onMid();
            if (single != null)
            {
                single.cover.DOFade(0, duration).SetUpdate(true);
            }
        });
    }
}
