/*
 * Reward tip widget driven by a chain of DOTween delays that ignore time scale. Start waits
 * itemAnimDelay and calls PlayAnim, which starts uiAnimation and after infoShowDuration calls
 * PlayItemAnim. That plays the reward animations and after itemAnimDuration calls
 * PlayItemAnimFinish, which pops the widget, so with the defaults the tip closes 0.5 + 4 + 2 = 6.5
 * seconds after Start. The static ShowItemsTipW helpers push the widget, fetch it from
 * WidgetManager, attach the caller's callback to OnHide and optionally fill the icons.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using milaTor.Widget;
using GameDataEditor;
using BRAVONIA.UI;

public class ItemsTipW : Widget
{
    public float infoShowDuration = 4f;
    public float itemAnimDelay = 0.5f;
    public float itemAnimDuration = 2f;

    public Image[] icons;
    public UiAnimation uiAnimation;
    public GetRewardAnim[] anims;
    public GameObject[] particl;
    public string hideItemTweenName = "Congratulation";

    protected override void Awake() { }

    protected virtual void Start()
    {
        DOVirtual.DelayedCall(itemAnimDelay,
             () =>
             {
                 PlayAnim();
             }
             , true);
    }

    void OnDestroy()
    {
        base.DestroyWidget();
    }

    /// <summary>
    /// Needs at least as many icons as sprites. An ImageSpriteSizeSetter on the icon takes over
    /// sizing; without one, the sprite is set and the image resized to native size.
    /// </summary>
    public virtual void SetIcons(params Sprite[] targetIcons)
    {
        for (int i = 0; i < targetIcons.Length; i++)
        {
            ImageSpriteSizeSetter setter = icons[i].GetComponent<ImageSpriteSizeSetter>();
            if (setter!=null)
            {
                setter.SetSprite( targetIcons[i]);
            }
            else
            {
                icons[i].sprite = targetIcons[i];
                icons[i].SetNativeSize();
            }
        }
        // Passes i < sprite count to ToggleOjectActive: with 5 icons and 2 sprites, icons 0 and 1
        // get true and 2 to 4 get false.
        for (int i = 0; i < icons.Length; i++)
        {
            icons[i].ToggleOjectActive(i < targetIcons.Length);
        }
    }

    public void SetAnimTypeTarget(bool onlyFly, bool onlyMoveUp)
    {
        for (int i = 0; i < anims.Length; i++)
        {
            if (anims[i]!=null)
            {
                SetFlyToTarget(anims[i], onlyFly, onlyMoveUp);
            }
        }
    }
    /// <summary>
    /// onlyMoveUp clears playAnim2 and onlyFly zeroes moveUpDistance and moveUpTimePecent; a later
    /// call with onlyFly false leaves those zeroed values in place.
    /// </summary>
    void SetFlyToTarget(GetRewardAnim anim, bool onlyFly, bool onlyMoveUp)
    {
        if (anim==null)
        {
            return;
        }
        anim.playAnim2 = !onlyMoveUp;
        if (onlyFly)
        {
            anim.moveUpDistance = 0;
            anim.moveUpTimePecent = 0;
        }
    }

    [ContextMenu("PlayAnim")]
    public void PlayAnim()
    {
        if (uiAnimation!=null)
        {
            uiAnimation.StartPlay();
        }

        DOVirtual.DelayedCall(infoShowDuration,
                                () => {
                                    PlayItemAnim();
                                  }
            , true).SetId(gameObject);
    }

    public virtual void PlayItemAnim()
    {
        PlayItemAnimStart();

        DOVirtual.DelayedCall(itemAnimDuration, () =>
        {
            PlayItemAnimFinish();
        }, true).SetId(gameObject);
    }

       protected void PlayItemAnimStart()
    {


        for (int i = 0; i < anims.Length; i++)
        {
            if (anims[i]!=null)
            {
                // Only anims with an active GameObject are played, and each is deactivated right
                // after PlayAnim; null slots are logged with their index.
                if (anims[i].gameObject.activeSelf)
                {
                    anims[i].PlayAnim();
                    anims[i].gameObject.SetActive(false);
                }
            }
            else
            {
                Debug.LogError(gameObject.name + " hase Null Amis At " + i, gameObject);
            }
        }

        for (int i = 0; i < particl.Length; i++)
        {
            if (particl[i]!=null)
            {
                particl[i].SetActive(false);
            }
            else
            {
                Debug.LogError(gameObject.name + " hase Null particl At " + i, gameObject);
            }
        }

        // A null or empty name skips the UITween call.
        if (!string.IsNullOrEmpty(hideItemTweenName))
        {
            UITween.HideTween(hideItemTweenName);
        }
    }

    protected virtual void PlayItemAnimFinish()
    {
        CloseTip();
    }

    public void CloseTip()
    {
        WidgetManager.Instance.Pop(Id, false);
    }



    public static ItemsTipW ShowItemsTipW(WidgetName id, System.Action callback, params Sprite[] iconSprites)
    {
        ItemsTipW tipW =ShowItemsTipW(id, callback);
        tipW.SetIcons(iconSprites);
        return tipW;
    }

    public static ItemsTipW ShowItemsTipW(WidgetName id, System.Action callback)
    {
        WidgetManager.Instance.Push(id, true, true, false, false, true);

        ItemsTipW _ItemsTipW = WidgetManager.Instance.GetWidget(id) as ItemsTipW;

        // Wrapped and added to OnHide, so the callback runs when the widget is hidden, not when
        // its animations finish.
        if (callback != null)
        {
			_ItemsTipW.OnHide.AddListener(() => { callback();});
        }
        return _ItemsTipW;
    }
}
