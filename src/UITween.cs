/*
 * Animates one property of its object with DOTween: anchored or local position, rotation, scale,
 * RectTransform size, or the color of a Graphic or SpriteRenderer, as chosen by tweenType. Show
 * runs from the show start values to the show targets, and Hide runs from the show targets to the
 * hide values. Each first kills the tweener kept in waitForDestroyTweener, sends a show or hide
 * message to the object after its delay, and on completion calls TweenOver, which can start
 * another group by id. A group is every UITween sharing a tweenName, and the static methods reach
 * a group by scanning the scene for matches. SetShow, SetTarget and SetHide jump straight to an
 * end state without animating.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UITween_OldVersion")]
public class UITween : MonoBehaviour
{
    /// <summary>
    /// Selects which property Show, Hide and the Set methods drive, and so which start, target and
    /// hide fields from the region below are read.
    /// </summary>
    public UITweenType tweenType;
    /// <summary>
    /// Group id: the static methods act on every UITween whose tweenName equals the given id
    /// exactly (case-sensitive), so several objects sharing a name animate together.
    /// </summary>
    public string tweenName;
    /// <summary>
    /// Used both as the tween's SetDelay and as the delay of the show message, so the message goes
    /// out when the tween's own delay ends.
    /// </summary>
    public float showDelayTime = 0f;
    public float hideDelayTime = 0f;
    /// <summary>
    /// Length in seconds of one loop: with showLoopTime 3, a 0.5 second tween runs 1.5 seconds
    /// after showDelayTime before OnComplete.
    /// </summary>
    public float showTime = .5f;
    public float hideTime = .5f;
    public Ease showEase = Ease.Linear;
    /// <summary>
    /// When true, Show eases by showAnimationCurve and showEase is ignored; useHideAnmation does
    /// the same for Hide.
    /// </summary>
    public bool useShowAnmation = false;

    public AnimationCurve showAnimationCurve = new AnimationCurve();
    public bool useHideAnmation = false;

    public AnimationCurve hideAnimationgCurve = new AnimationCurve();
    public Ease hideEase = Ease.Linear;

    /// <summary>
    /// Passed to SetUpdate and to the delayed message and chain calls, so with true they keep
    /// running while Time.timeScale is 0.
    /// </summary>
    public bool ignoreTimeScale = true;

    /// <summary>
    /// Passed to SetLoops: Restart jumps back to the start each loop and Yoyo plays back and forth,
    /// so with Yoyo and an even count the property ends at its start value.
    /// </summary>
    public LoopType showLoopType;
    public LoopType hideLoopType;
    /// <summary>
    /// OnComplete, and so TweenOver, runs only after the last loop; with -1, which DOTween treats
    /// as infinite, it never runs and isTweening stays true.
    /// </summary>
    public int showLoopTime = 1;
    public int hideLoopTime = 1;
    public bool autoPlay = false;       //OnEnable时自动播放
    public bool autoPlayThisID = false;  //播放自己id对应的动画
    /// <summary>
    /// Set true by Show and Hide when they build a tweener, and false by TweenOver and by the Set
    /// methods.
    /// </summary>
    public bool isTweening = false;     //目前是否正在播放
    /// <summary>
    /// When true, the start value is not written and the target is added to the value the property
    /// holds when the tween starts: with anchoredPosition3D at (100,0,0) and showTargetPosition
    /// (50,0,0), Show ends at (150,0,0).
    /// </summary>
    public bool isRelated = false;      //是否是相对于目前值
    /// <summary>
    /// For uiPosition, true drives transform.localPosition instead of the RectTransform's
    /// anchoredPosition3D.
    /// </summary>
    public bool isTransfromPosition = false;
    /// <summary>
    /// For uiColor, true tints the SpriteRenderer instead of the UI Graphic.
    /// </summary>
    public bool isSprite = false;
    /// <summary>
    /// Show, Hide, SetTarget and SetHide set isShow and isHide as opposites (SetShow leaves both as
    /// they are); TweenOver reads them to choose the show or the hide chain.
    /// </summary>
    public bool isShow = false;
    public bool isHide = false;
    /// <summary>
    /// Checked only when useTweenOverCall is true; an empty id starts no chain.
    /// </summary>
    public string ShowOverNextIDToPlayer = "";           //播放完毕后播放的下一组UITween的ID
    public string HideOverNextIDToPlayer = "";           //播放完毕后播放的下一组UITween的ID

    public bool showOverIsUseShow = true;       //Show的播放完成后用Show控制还是Hide控制
    public bool HideOverIsUseShow = true;       //Hide的播放完成后用Show控制还是Hide控制
    public bool useTweenOverCall = false;       //是否使用播放完成后播放下一组UITween的功能
    /// <summary>
    /// Zero plays the next group inside the completion callback itself; any other value schedules
    /// it through DOVirtual.DelayedCall.
    /// </summary>
    public float ShowOverNextIDToPlayerDelay = 0;          //Show播放完毕后延时多少秒在开始播放下一组
    public float HideOverNextIDToPlayerDelay = 0;          //Hide播放完毕后延时多少秒在开始播放下一组

    #region 各类

    /// <summary>
    /// Show snaps to the start value unless isRelated and tweens to the target; Hide snaps to the
    /// show target and tweens to the hide value. Angle, scale, size and color fields follow the
    /// same pattern.
    /// </summary>
    public Vector3 showStartPosition;
    public Vector3 showTargetPosition;
    public Vector3 hidePosition;
    public Vector3 showStartAngle;
    public Vector3 showTargetAngle;
    public Vector3 hideAngle;
    public Vector3 showStartScale;
    public Vector3 showTargetScale;
    public Vector3 hideScale;

    public Vector2 showStartSize;
    public Vector2 showTargetSize;
    public Vector2 hideSize;
    /// <summary>
    /// DOColor tweens all four channels, so alpha in these colors fades the object as well.
    /// </summary>
    public Color showStartColor;
    public Color showTargetColor;
    public Color hideColor;

    public UITween saveInPlay;    //保存播放时候临时创建的物体，为了销毁保存下来

    public static bool ShowDebug = true;

    #endregion

    /// <summary>
    /// Each value picks one branch in Show, Hide and the Set methods; uiPosition further splits on
    /// isTransfromPosition and uiColor on isSprite.
    /// </summary>
    public enum UITweenType
    {
        uiPosition,
        uiScale,
        uiRotate,
        uiRectTransfrom,
        uiColor,
    }

    /// <summary>
    /// Cached in Awake; null on an object without a RectTransform.
    /// </summary>
    private RectTransform rectTransform;
    /// <summary>
    /// Filled lazily by GetImage; any Graphic subclass on the object is what uiColor tints when
    /// isSprite is false.
    /// </summary>
    private Graphic image;
    /// <summary>
    /// Holds the most recent tweener from Show or Hide, so the next Show or Hide and OnDestroy can
    /// kill it.
    /// </summary>
    private Tweener waitForDestroyTweener;

    /// <summary>
    /// Clears isTweening so a value saved with the scene does not report a running tween, and
    /// caches the RectTransform before any Show.
    /// </summary>
    private void Awake()
    {
        isTweening = false;
        rectTransform = GetComponent<RectTransform>();
    }

    // Use this for initialization
    void Start()
    {
        if (autoPlay)
        {
            Show();
        }

        // ShowTween plays every object with this tweenName, this one included; with autoPlay also
        // set, this component's Show runs twice and the second call kills the first tweener.
        if (autoPlayThisID)
        {
            ShowTween(tweenName);
        }
    }

    /// <summary>
    /// Queries again whenever the cache is null, so it returns null for as long as the object has
    /// no RectTransform.
    /// </summary>
    public RectTransform GetRectTrandform()
    {
        if (rectTransform == null)
        {
            rectTransform = GetComponent<RectTransform>();
        }
        return rectTransform;
    }

    /// <summary>
    /// Cached after the first successful lookup; with no Graphic on the object, each call queries
    /// again and returns null.
    /// </summary>
    public Graphic GetImage()
    {
        if (image == null)
        {
            image = GetComponent<Graphic>();
        }
        return image;
    }

    /// <summary>
    /// Not cached: each call runs GetComponent, so Show or Hide with isSprite and no isRelated
    /// looks the component up twice.
    /// </summary>
    public SpriteRenderer GetSpriteRender()
    {
        return GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// 发送显示消息
    /// </summary>
    private void SendUIShowMessage()
    {
        SendMessageWithCheck("YILIUIShow");
    }

    /// <summary>
    /// 发送隐藏消息
    /// </summary>
    private void SendUIHideMessage()
    {
        SendMessageWithCheck("YILIUIHide");
    }

    private void SendMessageWithCheck(string message)
    {
        // Unity's overloaded == makes this false once the component is destroyed; the delayed call
        // from Show or Hide is not tied to the tweener and can still fire after that.
        if (this != null)
        {
            // Calls a method of this name on every MonoBehaviour on this GameObject;
            // DontRequireReceiver keeps it silent when none has one.
            SendMessage(message, SendMessageOptions.DontRequireReceiver);
        }
    }

    #region Tween方法

    //播放tween
    public void Show()
    {
        // Exceptions, such as a missing component for the chosen type, are logged rather than
        // thrown, so ShowTween still reaches the remaining group members.
        try
        {
            isShow = true;
            isHide = false;
            // A Hide still running would drive the same property and end the show early.
            if (waitForDestroyTweener != null)
            {
                // Kill does not run OnComplete, so the killed tween's TweenOver, and any chain it
                // would start, never fire.
                waitForDestroyTweener.Kill();
            }

            // Scheduled separately from the tweener, so killing the tween later does not cancel
            // the message.
            DOVirtual.DelayedCall(showDelayTime, SendUIShowMessage, ignoreTimeScale);

            Tweener innerTweener = null;

            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    
                    if (!isTransfromPosition)
                    {
                        if (!isRelated)
                        {
                            GetRectTrandform().anchoredPosition3D = showStartPosition;
                        }

                        // Every branch sets delay, loops, update mode and the relative flag the
                        // same way and ends with OnComplete(TweenOver).
                        innerTweener = GetRectTrandform().
                            DOAnchorPos3D(showTargetPosition, showTime)
                            .SetDelay(showDelayTime)
                            .SetLoops(showLoopTime, showLoopType)
                            .SetUpdate(ignoreTimeScale)
                            .SetRelative(isRelated)
                            .OnComplete(TweenOver);
                        isTweening = true;
                    }
                    else
                    {
                        if (!isRelated)
                        {
                            transform.localPosition = showStartPosition;
                        }

                        innerTweener = transform.DOLocalMove(showTargetPosition, showTime)
                            .SetDelay(showDelayTime)
                            .SetLoops(showLoopTime, showLoopType)
                            .SetUpdate(ignoreTimeScale)
                            .SetRelative(isRelated)
                            .OnComplete(TweenOver);

                        isTweening = true;
                    }
                    break;

                case UITweenType.uiRotate:


                    if (!isRelated)
                    {
                        transform.localEulerAngles = showStartAngle;
                    }
                    innerTweener = transform.DOLocalRotate(showTargetAngle, showTime)
                        .SetDelay(showDelayTime)
                        .SetLoops(showLoopTime, showLoopType)
                        .SetUpdate(ignoreTimeScale)
                        .SetRelative(isRelated)
                        .OnComplete(TweenOver);
                    isTweening = true;
                    break;

                case UITweenType.uiScale:

                    if (!isRelated)
                    {
                        transform.localScale = showStartScale;
                    }
                    innerTweener = transform.DOScale(showTargetScale, showTime)
                        .SetDelay(showDelayTime)
                        .SetLoops(showLoopTime, showLoopType)
                        .SetUpdate(ignoreTimeScale)
                        .SetRelative(isRelated)
                        .OnComplete(TweenOver);
                    isTweening = true;
                    break;

                case UITweenType.uiRectTransfrom:

                    if (!isRelated)
                    {
                        GetRectTrandform().sizeDelta = showStartSize;
                    }
                    innerTweener = GetRectTrandform().
                            DOSizeDelta(showTargetSize, showTime)
                            .SetDelay(showDelayTime)
                            .SetLoops(showLoopTime, showLoopType)
                            .SetRelative(isRelated)
                            .SetUpdate(ignoreTimeScale)
                            .OnComplete(TweenOver);
                    isTweening = true;
                    break;

                case UITweenType.uiColor:


                    if (!isSprite)
                    {
                        if (!isRelated)
                        {
                            GetImage().color = showStartColor;
                        }
                        innerTweener = GetImage().
                            DOColor(showTargetColor, showTime)
                            .SetDelay(showDelayTime)
                            .SetLoops(showLoopTime, showLoopType)
                            .SetUpdate(ignoreTimeScale)
                            .SetRelative(isRelated)
                            .OnComplete(TweenOver);
                        isTweening = true;
                    }
                    else
                    {
                        if (!isRelated)
                        {
                            GetSpriteRender().color = showStartColor;
                        }

                        innerTweener = GetSpriteRender()
                            .DOColor(showTargetColor, showTime)
                            .SetDelay(showDelayTime)
                            .SetLoops(showLoopTime, showLoopType)
                            .SetUpdate(ignoreTimeScale)
                            .SetRelative(isRelated)
                            .OnComplete(TweenOver);
                        isTweening = true;
                    }
                    break;
            }

            // innerTweener stays null only when tweenType matches no case above; the ease is then
            // skipped and waitForDestroyTweener becomes null.
            if (innerTweener != null)
            {
                if (useShowAnmation)
                {
                    innerTweener.SetEase(showAnimationCurve);
                }
                else
                {
                    innerTweener.SetEase(showEase);
                }
            }
            waitForDestroyTweener = innerTweener;
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Mirrors Show with the hide fields but has no try/catch, so a missing component throws to the
    /// caller and, inside HideTween, stops the loop before later group members.
    /// </summary>
    public void Hide()
    {
        isShow = false;
        isHide = true;
        // A Show still running would drive the same property, and its completion would start the
        // hide chain early.
        if (waitForDestroyTweener != null)
        {
            waitForDestroyTweener.Kill();
        }

        // Uses hideDelayTime, matching the tween's SetDelay below.
        DOVirtual.DelayedCall(hideDelayTime, SendUIHideMessage, ignoreTimeScale);

        Tweener innerTweener = null;

        switch (tweenType)
        {
            case UITweenType.uiPosition:
                

                if (!isTransfromPosition)
                {
                    if (!isRelated)
                    {
                        // Without isRelated, the property jumps to the show target first, so a
                        // Hide called midway through a Show starts from the fully shown value, not
                        // from where the Show stopped.
                        GetRectTrandform().anchoredPosition3D = showTargetPosition;
                    }

                    innerTweener = GetRectTrandform().
                       DOAnchorPos3D(hidePosition, hideTime)
           .SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType)
           .SetUpdate(ignoreTimeScale)
           .SetRelative(isRelated)
           .OnComplete(TweenOver);
                    isTweening = true;
                }
                else
                {
                    if (!isRelated)
                    {
                        transform.localPosition = showTargetPosition;
                    }

                    innerTweener = transform.DOLocalMove(hidePosition, hideTime)
                        .SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType)
                        .SetUpdate(ignoreTimeScale)
                        .SetRelative(isRelated)
                        .OnComplete(TweenOver);
                    isTweening = true;
                }

                break;

            case UITweenType.uiRotate:


                if (!isRelated)
                {
                    transform.localEulerAngles = showTargetAngle;
                }

                innerTweener = transform.
                    DOLocalRotate(hideAngle, hideTime)
                    .SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType)
                    .SetUpdate(ignoreTimeScale)
                    .SetRelative(isRelated)
                    .OnComplete(TweenOver);
                isTweening = true;
                break;

            case UITweenType.uiScale:

                if (!isRelated)
                {
                    transform.localScale = showTargetScale;
                }
                innerTweener = transform.
                    DOScale(hideScale, hideTime)
                    .SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType)
                    .SetUpdate(ignoreTimeScale)
                    .SetRelative(isRelated)
                    .OnComplete(TweenOver);
                isTweening = true;
                break;

            case UITweenType.uiRectTransfrom:


                if (!isRelated)
                {
                    GetRectTrandform().sizeDelta = showTargetSize;
                }

                innerTweener = GetRectTrandform().
                        DOSizeDelta(hideSize, hideTime)
                        .SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType)
                        .SetRelative(isRelated)
                        .SetUpdate(ignoreTimeScale)
                        .OnComplete(TweenOver);
                isTweening = true;
                break;

            case UITweenType.uiColor:


                if (!isSprite)
                {
                    if (!isRelated)
                    {
                        GetImage().color = showTargetColor;
                    }

                    innerTweener = GetImage()
                   .DOColor(hideColor, hideTime)
                   .SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType)
                   .SetUpdate(ignoreTimeScale)
                   .SetRelative(isRelated)
                   .OnComplete(TweenOver);
                    isTweening = true;
                }
                else
                {
                    if (!isRelated)
                    {
                        GetSpriteRender().color = showTargetColor;
                    }

                    innerTweener = GetSpriteRender()
                   .DOColor(hideColor, hideTime)
                   .SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType)
                   .SetUpdate(ignoreTimeScale)
                   .SetRelative(isRelated)
                   .OnComplete(TweenOver);
                    isTweening = true;
                }
                break;
        }

        if (innerTweener != null)
        {
            if (useHideAnmation)
            {
                innerTweener.SetEase(hideAnimationgCurve);
            }
            else
            {
                innerTweener.SetEase(hideEase);
            }
        }

        waitForDestroyTweener = innerTweener;
    }

    /// <summary>
    /// Jumps to the show start values with no animation, message or chain. DOKill removes every
    /// tween whose target is that component, not only waitForDestroyTweener.
    /// </summary>
    public void SetShow()
    {
        switch (tweenType)
        {
            case UITweenType.uiPosition:
                // The anchored tween's target is the RectTransform, which is this object's
                // Transform, so transform.DOKill stops that tween as well.
                transform.DOKill();
                if (!isTransfromPosition)
                {
                    GetRectTrandform().anchoredPosition3D = showStartPosition;
                }
                else
                {
                    transform.localPosition = showStartPosition;
                }
                isTweening = false;
                break;

            case UITweenType.uiRotate:
                transform.DOKill();
                transform.localEulerAngles = showStartAngle;
                isTweening = false;
                break;

            case UITweenType.uiScale:
                transform.DOKill();
                transform.localScale = showStartScale;
                isTweening = false;
                break;

            case UITweenType.uiRectTransfrom:
                GetRectTrandform().DOKill();
                GetRectTrandform().sizeDelta = showStartSize;
                isTweening = false;
                break;

            case UITweenType.uiColor:
                if (!isSprite)
                {
                    GetImage().DOKill();
                    GetImage().color = showStartColor;
                    isTweening = false;
                }
                else
                {
                    GetSpriteRender().DOKill();
                    GetSpriteRender().color = showStartColor;
                    isTweening = false;
                }
                break;
        }
    }

    /// <summary>
    /// Jumps to the fully shown values and marks the object as shown, as a finished Show would, but
    /// it calls no TweenOver, so no chain starts.
    /// </summary>
    public void SetTarget()
    {
        isShow = true;
        isHide = false;

        switch (tweenType)
        {
            case UITweenType.uiPosition:
                transform.DOKill();
                if (!isTransfromPosition)
                {
                    GetRectTrandform().anchoredPosition3D = showTargetPosition;
                }
                else
                {
                    transform.localPosition = showTargetPosition;
                }
                isTweening = false;
                break;

            case UITweenType.uiRotate:
                transform.DOKill();
                transform.localEulerAngles = showTargetAngle;
                isTweening = false;
                break;

            case UITweenType.uiScale:
                transform.DOKill();
                transform.localScale = showTargetScale;
                isTweening = false;
                break;

            case UITweenType.uiRectTransfrom:
                GetRectTrandform().DOKill();
                GetRectTrandform().sizeDelta = showTargetSize;
                isTweening = false;
                break;

            case UITweenType.uiColor:
                if (!isSprite)
                {
                    GetImage().DOKill();
                    GetImage().color = showTargetColor;
                    isTweening = false;
                }
                else
                {
                    GetSpriteRender().DOKill();
                    GetSpriteRender().color = showTargetColor;
                    isTweening = false;
                }
                break;
        }
    }

    /// <summary>
    /// Jumps to the hide values and marks the object as hidden; like SetTarget, it sends no message
    /// and starts no chain.
    /// </summary>
    public void SetHide()
    {
        isShow = false;
        isHide = true;

        switch (tweenType)
        {
            case UITweenType.uiPosition:
                transform.DOKill();
                if (!isTransfromPosition)
                {
                    GetRectTrandform().anchoredPosition3D = hidePosition;
                }
                else
                {
                    transform.localPosition = hidePosition;
                }
                isTweening = false;
                break;

            case UITweenType.uiRotate:
                transform.DOKill();
                transform.localEulerAngles = hideAngle;
                isTweening = false;
                break;

            case UITweenType.uiScale:
                transform.DOKill();
                transform.localScale = hideScale;
                isTweening = false;
                break;

            case UITweenType.uiRectTransfrom:
                GetRectTrandform().DOKill();
                GetRectTrandform().sizeDelta = hideSize;
                isTweening = false;
                break;

            case UITweenType.uiColor:
                if (!isSprite)
                {
                    GetImage().DOKill();
                    GetImage().color = hideColor;
                    isTweening = false;
                }
                else
                {
                    GetSpriteRender().DOKill();
                    GetSpriteRender().color = hideColor;
                    isTweening = false;
                }
                break;
        }
    }

    #endregion

    /// <summary>
    /// Kills the last Show or Hide tweener so it stops writing to this object's components once
    /// they are destroyed.
    /// </summary>
    private void OnDestroy()
    {
        if (waitForDestroyTweener != null)
        {
            waitForDestroyTweener.Kill();
        }
    }

    #region 对外接口

    //兼任Show和Hide，会显示或者隐藏
    public void ShowUIByName()
    {
        ShowTween(tweenName);
    }

    public void HideUIByName()
    {
        HideTween(tweenName);
    }

    //此组UITween播放结束
    void TweenOver()
    {
        isTweening = false;
        if (useTweenOverCall)
        {
            // A null id passes this test, but ShowTween and HideTween return early on null or
            // empty.
            if (isShow && ShowOverNextIDToPlayer != "")
            {
                if (ShowOverNextIDToPlayerDelay != 0)
                {
                    DOVirtual.DelayedCall(ShowOverNextIDToPlayerDelay, ShowOverPlayNextTween, ignoreTimeScale);
                }
                else
                {
                    ShowOverPlayNextTween();
                }
            }
            if (isHide && HideOverNextIDToPlayer != "")
            {
                if (HideOverNextIDToPlayerDelay != 0)
                {
                    DOVirtual.DelayedCall(HideOverNextIDToPlayerDelay, HideOverPlayNextTween, ignoreTimeScale);
                }
                else
                {
                    HideOverPlayNextTween();
                }
            }
        }
    }

    /// <summary>
    /// The next id may name this group again or a group whose chain points back, so chains can
    /// alternate or repeat for as long as the tweens complete.
    /// </summary>
    void ShowOverPlayNextTween()
    {
        if (showOverIsUseShow)
        {
            ShowTween(ShowOverNextIDToPlayer);
        }
        else
        {
            HideTween(ShowOverNextIDToPlayer);
        }
    }

    void HideOverPlayNextTween()
    {
        if (HideOverIsUseShow)
        {
            ShowTween(HideOverNextIDToPlayer);
        }
        else
        {
            HideTween(HideOverNextIDToPlayer);
        }
    }

    /// <summary>
    /// FindObjectsOfType skips inactive GameObjects by default, so a member whose object is
    /// inactive is not played; each call searches the whole scene.
    /// </summary>
    public static void ShowTween(string tweenId)
    {
        if (string.IsNullOrEmpty(tweenId))
        {
            return;
        }

        var tweenList = FindObjectsOfType<UITween>();
        foreach (var uiTween in tweenList)
        {
            if (uiTween.tweenName == tweenId)
            {
                uiTween.Show();
            }
        }
    }

    public static void HideTween(string tweenId)
    {
        if (string.IsNullOrEmpty(tweenId))
        {
            return;
        }

        var tweenList = FindObjectsOfType<UITween>();
        foreach (var uiTween in tweenList)
        {
            if (uiTween.tweenName == tweenId)
            {
                uiTween.Hide();
            }
        }
    }

    /// <summary>
    /// Unlike the other static methods, this does not guard against an empty id, so an empty id
    /// matches components whose tweenName is empty. Returns true as soon as any match is mid-tween.
    /// </summary>
    public static bool GetIsTweening(string tweenId)
    {
        var tweenList = FindObjectsOfType<UITween>();
        foreach (var uiTween in tweenList)
        {
            if (uiTween.tweenName == tweenId && uiTween.isTweening)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same scan as ShowTween, snapping each match to its show start values.
    /// </summary>
    public static void SetTweenShow(string tweenId)
    {
        if (string.IsNullOrEmpty(tweenId))
        {
            return;
        }

        var tweenList = FindObjectsOfType<UITween>();
        foreach (var uiTween in tweenList)
        {
            if (uiTween.tweenName == tweenId)
            {
                uiTween.SetShow();
            }
        }
    }

    /// <summary>
    /// Same scan, snapping each match to its show targets and marking it shown.
    /// </summary>
    public static void SetTweenTarget(string tweenId)
    {
        if (string.IsNullOrEmpty(tweenId))
        {
            return;
        }

        var tweenList = FindObjectsOfType<UITween>();
        foreach (var uiTween in tweenList)
        {
            if (uiTween.tweenName == tweenId)
            {
                uiTween.SetTarget();
            }
        }
    }

    /// <summary>
    /// Same scan, snapping each match to its hide values and marking it hidden.
    /// </summary>
    public static void SetTweenHide(string tweenId)
    {
        if (string.IsNullOrEmpty(tweenId))
        {
            return;
        }

        var tweenList = FindObjectsOfType<UITween>();
        foreach (var uiTween in tweenList)
        {
            if (uiTween.tweenName == tweenId)
            {
                uiTween.SetHide();
            }
        }
    }

    #endregion

}
