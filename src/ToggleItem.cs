/*
 * Moves one property of a transform (anchored position, world or local position, rotation, or
 * scale) between a show value and a hide value. Toggle sets inShowing, and Update calls FreshItem
 * every frame, which steps nowValue toward targetValue at targetSpeed using unscaled time, so the
 * motion continues while the time scale is zero. Passing withoutTween, or running outside play
 * mode, snaps straight to the target. Static helpers toggle whole lists and test whether an item
 * has settled.
 */
using System.Collections.Generic;
using UnityEngine;
using DG;
using DG.Tweening;
using ExtensityMethodLibrary;
using System;

public class ToggleItem:MonoBehaviour
{

    private RectTransform _tweenItemRectRoot;
    public RectTransform tweenItemRectRoot
    {
        get
        {
            // The cast result is cached; if tweenItemRoot is not a RectTransform, it stays null
            // and the cast is retried on each read.
            if (_tweenItemRectRoot == null && tweenItemRoot != null)
            {
                _tweenItemRectRoot = tweenItemRoot as RectTransform;
            }
            return _tweenItemRectRoot;
        }

    }
    public Transform tweenItemRoot;
    public ItemType itemType = ItemType.AnchoredPosition3D;
    

    [SerializeField,ReadOnly]
    bool _inActioning = false;
    public bool inActioning
    {
        get
        {
            return _inActioning;
        }
        private set
        {
            _inActioning = value;
        }
    }


    public Vector3 showValue;

    public Vector3 targetValue
    {
        get
        {
            if (!inShowing)
            {
                return hideValue;
            }
            return showValue;
        }
    }
    public float showSpeed = 500;

    public float targetSpeed
    {
        get
        {
            // When hiding, a hideSpeed of zero or less falls back to showSpeed, so the default of
            // 0 still moves.
            if (inShowing || hideSpeed <=0)
            {
                return showSpeed;
            }
            return hideSpeed;
        }
    }

    public void SetSpeed(float duration,bool isShowSpeed)
    {
        if (isShowSpeed)
        {
            // Speed is distance over duration; for example, show (0, 300, 0) and hide (0, 0, 0)
            // over 0.6 seconds gives 500 units per second. A zero duration gives infinity, which
            // MoveTowards treats as an instant jump.
            showSpeed = (showValue - hideValue).magnitude/duration;
        }else
        {
            hideSpeed = (showValue - hideValue).magnitude / duration;
        }
    }

    public Vector3 hideValue;
    public float hideSpeed;

    public Vector3 nowValue
    {
        get
        {
            if (tweenItemRoot == null)
            {
                _cacheValue = Vector3.zero;
                return _cacheValue;
            }
            if (itemType == ItemType.AnchoredPosition3D)
            {
                _cacheValue = tweenItemRectRoot.anchoredPosition3D;
            }
            else if (itemType == ItemType.Position)
            {
                _cacheValue = tweenItemRoot.position;
            }
            else if (itemType == ItemType.EulerAngle)
            {
                // In play mode the rotation is read from the transform only while the cache is
                // zero, so later reads return the last written Euler values instead of wrapped
                // readback (for example, -30 reading back as 330), which would send MoveTowards
                // the long way round.
                if (!Application.isPlaying || _cacheValue == Vector3.zero)
                {
                    _cacheValue = tweenItemRoot.rotation.eulerAngles;
                }
            }
            else if (itemType == ItemType.LocalPosition)
            {
                _cacheValue = tweenItemRoot.localPosition;
            }
            else if (itemType == ItemType.LocalEulerAngle)
            {
                if (!Application.isPlaying || _cacheValue == Vector3.zero)
                {
                    _cacheValue = tweenItemRoot.localRotation.eulerAngles;
                }
            }
            else if (itemType == ItemType.LocalScale)
            {
                _cacheValue = tweenItemRoot.localScale;
            }
            else
            {
                _cacheValue = Vector3.zero;
                Debug.Log("Unknow Type");
            
            }
            return _cacheValue;
        }
        set
        {
            if (tweenItemRoot == null)
            {
                return;
            }
            // The cache is set before the write so that rotation reads in play mode return exactly
            // this value.
            _cacheValue = value;
            if (itemType == ItemType.AnchoredPosition3D)
            {
                tweenItemRectRoot.anchoredPosition3D = value;
            }
            else if (itemType == ItemType.Position)
            {
                tweenItemRoot.position = value;
            }
            else if (itemType == ItemType.EulerAngle)
            {
                tweenItemRoot.rotation = Quaternion.Euler(value);
            }
            else if (itemType == ItemType.LocalPosition)
            {
                tweenItemRoot.localPosition = value;
            }
            else if (itemType == ItemType.LocalEulerAngle)
            {
                tweenItemRoot.localRotation = Quaternion.Euler(value);
            }
            else if (itemType == ItemType.LocalScale)
            {
                tweenItemRoot.localScale = value;
            }
            else
            {
                Debug.Log("Unknow Type",gameObject);
            }
            
        }
    }

    public void Reset()
    {
        tweenItemRoot = this.GetComponent<RectTransform>();
        // Expects a RectTransform on this object; both poses start at its current anchored
        // position.
        showValue = this.tweenItemRectRoot.anchoredPosition3D;
        hideValue = this.tweenItemRectRoot.anchoredPosition3D;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, so the item keeps easing toward its target after any Toggle call.
        FreshItem();
    }

    public bool inShowing = false;
    public void ToggleInverse()
    {
        ToggleInverse(false);
    }
    public void ToggleInverse(bool withoutTween)
    {
        Toggle(!inShowing, withoutTween);
    }

    public void Toggle(bool flag)
    {
        Toggle(flag, false);
    }
    public void Toggle(bool flag,bool withoutTween)
    {
        inShowing = flag;
        FreshItem(withoutTween);
    }
    public void FreshItem(bool withoutTween = false)
    {
        if (!withoutTween && Application.isPlaying)
        {
            // For example, a speed of 500 and an unscaled delta of 0.02 move at most 10 units this
            // frame, stopping on the target without overshoot.
            nowValue = Vector3.MoveTowards(nowValue, targetValue, targetSpeed * Time.unscaledDeltaTime);
            // Stays true until MoveTowards has landed on the target.
            inActioning = nowValue != targetValue;
        }
        else
        {
            nowValue = targetValue;
            inActioning = false;
        }
    }

    public void GetShowValue()
    {
        // Records the current property value as the show pose; SetToShowValue snaps back to it.
        showValue = nowValue;
    }
    public void SetToShowValue()
    {
        Toggle(true, true);
    }
    public void GetHideValue()
    {
        // Records the current property value as the hide pose; SetToHideValue snaps back to it.
        hideValue = nowValue;
    }
    public void SetToHideValue()
    {
        Toggle(false, true);
    }


    private Vector3 _cacheValue;


    public static void Toggle(List<ToggleItem> list,bool flag,bool withoutTween = false)
    {
        if (list == null || list.Count == 0)
        {
            return;
        }
        // Copies the list to an array and delegates; null entries are skipped by ToggleItemState.
        Toggle(list.ToArray(), flag, withoutTween);
    }
    public static void Toggle(ToggleItem[] list, bool flag, bool withoutTween = false)
    {
        for (int i = 0; i < list.Length; i++)
        {
            ToggleItemState(list[i], flag, withoutTween);
        }

    }
    public static void ToggleItemState(ToggleItem item,bool flag,bool withoutTween = false)
    {
        if (item != null)
        { 
            item.Toggle(flag, withoutTween);
        }
    }

    /// <summary>
    /// Returns true when the item is within epsilon of its target, so 0.0005 away gives true; a
    /// null item gives false.
    /// </summary>
    public static bool InActioning(ToggleItem item,float epsilonValue = 0.001f)
    {
        if (item == null)
        {
            return false;
        }
        if ((item.nowValue - item.targetValue).magnitude < epsilonValue)
        {
            return true;
        }
        return false;
    }

    public enum ItemType
    {
        AnchoredPosition3D,
        Position,
        EulerAngle,
        LocalPosition,
        LocalEulerAngle,
        LocalScale,
    }
}
