/*
 * Slides the bar left by moveOffset with an overshoot ease, holds it for keepTime, fades the icon
 * and extra graphics, then sets isDispose for an owner to poll.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ItemInfoBar : MonoBehaviour
{
    public Image icon;
    public float tweenTime = 0.5f;
    public float keepTime = 1.0f;
    public float moveOffset = 150f;
    public List<Graphic> additionGraphics = new List<Graphic>();
    public bool isDispose;
    public bool iskeep;
    public void Show(Sprite info)
    {
        icon.sprite = info;

        this.transform.DOLocalMoveX(-moveOffset, tweenTime).SetRelative().SetEase(Ease.OutBack).OnComplete(Hide);
    }
    public void Hide()
    {
        // Only the icon fade's completion sets isDispose, so the extra graphics share its timing
        // but not its callback.
        icon.DOFade(0, tweenTime).SetDelay(keepTime).OnComplete(Dispose);
        for (int i = 0; i < additionGraphics.Count; i++)
        {
            additionGraphics[i].DOFade(0, tweenTime).SetDelay(keepTime);
        }

    }
    void Dispose()
    {
        isDispose = true;
    }
}
