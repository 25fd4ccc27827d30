/*
 * Cycles an image through a sprite array, swapping every changetime seconds and fading each new
 * sprite in from transparent, all in unscaled time.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChangeTips : MonoBehaviour
{
    public string[] strs;
    public int nowIndex;
    public Image tipsImage;
	public Sprite[] tipsSprite;
    public float changetime = 2;
    void Start()
    {
        Change();
    }
    void Change()
    {
        // Unity reports a destroyed component as null, so this ends the self-rescheduling chain
        // once the object is gone.
        if (this == null)
        {
            return;
        }
        // The index advances before display, so the first sprite shown is index 1 when nowIndex
        // starts at 0.
        nowIndex++;
        if (nowIndex >= tipsSprite.Length)
        {
            nowIndex = 0;
        }
        tipsImage.sprite = tipsSprite[nowIndex];
        DOVirtual.DelayedCall(changetime, Change, true);
        tipsImage.color = new Color(tipsImage.color.r, tipsImage.color.g, tipsImage.color.b, 0);
        tipsImage.DOFade(1, 0.5f).SetUpdate(true);
    }
}
