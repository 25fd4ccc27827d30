// Widget system: the stack of open widgets, each created from its prefab.
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace milaTor.Widget
{
    /// <summary>
    /// A widget is created from the prefab Resources.Load&lt;GameObject&gt;("Widget/" + id), e.g. "Widget/DailyMissionPanel",
    /// whose root carries the Widget subclass; it lives under this object, which survives scene loads.
    /// The five Push flags mean the same in both forms (the WidgetPushData names, the Garage names in brackets):
    /// isPlayHideTween (isFmWidget): the widget scales out when it is popped with a tween, else it goes at once;
    /// lastActive (isShowMask): the widget below stays shown under it, else it is hidden until this one pops;
    /// lastInteractive (isHidePrivious): the widget below stays clickable, else it takes no clicks until this one pops;
    /// firstChild (useCameraCache): the widget is placed behind the other widgets;
    /// isPlayShowTween (isMeanwhileFm): the widget scales in when pushed.
    /// </summary>
    public class WidgetManager : wSingleton<WidgetManager>
    {
        public const string PrefabFolder = "Widget/";
        const float tweenTime = 0.25f;

        readonly List<Widget> stack = new List<Widget>();
        WidgetName popOverId = WidgetName.None;
        Widget popOverOwner;

        public int nowStackSize
        {
            get { return stack.Count; }
        }

        public Widget Push(WidgetName id, bool isFmWidget = true, bool isShowMask = true, bool isHidePrivious = false, bool useCameraCache = false, bool isMeanwhileFm = true)
        {
            return Push(WidgetName.None, id, isFmWidget, isShowMask, isHidePrivious, useCameraCache, isMeanwhileFm);
        }

        /// <summary>
        /// Opens the widget id and returns it (an open one is returned as it is). A composite id other than None
        /// names the widget that holds it: that one is opened first and id is created inside it.
        /// </summary>
        public Widget Push(WidgetName compositeId, WidgetName id, bool isPlayHideTween, bool lastActive, bool lastInteractive, bool firstChild, bool isPlayShowTween)
        {
            Widget widget = GetWidget(id);
            if (widget != null)
            {
                return widget;
            }
            Transform parent = transform;
            if (compositeId != WidgetName.None)
            {
                Widget composite = Push(compositeId, isPlayHideTween, lastActive, lastInteractive, firstChild, isPlayShowTween);
                if (composite == null)
                {
                    return null;
                }
                parent = composite.transform;
            }
            GameObject prefab = Resources.Load<GameObject>(PrefabFolder + id);
            if (prefab == null)
            {
                Debug.LogError("Widget prefab not found: " + PrefabFolder + id);
                return null;
            }
            widget = Instantiate(prefab, parent).GetComponent<Widget>();
            widget.name = id.ToString();
            widget.Id = id;
            widget.manager = this;
            widget.isPlayHideTween = isPlayHideTween;
            widget.lastActive = lastActive;
            widget.lastInteractive = lastInteractive;

            // A widget set by SetPopOver goes under the widget that set it.
            int index = id == popOverId && popOverOwner != null ? stack.IndexOf(popOverOwner) : stack.Count;
            if (index < stack.Count && popOverOwner.transform.parent == parent)
            {
                widget.transform.SetSiblingIndex(popOverOwner.transform.GetSiblingIndex());
            }
            if (firstChild)
            {
                widget.transform.SetAsFirstSibling();
            }
            widget.below = index > 0 && compositeId == WidgetName.None ? stack[index - 1] : null;
            if (widget.below != null)
            {
                if (!lastActive)
                {
                    widget.below.gameObject.SetActive(false);
                }
                if (!lastInteractive)
                {
                    Group(widget.below).interactable = false;
                }
            }
            if (isPlayShowTween)
            {
                widget.transform.localScale = Vector3.zero;
                widget.transform.DOScale(Vector3.one, tweenTime).SetUpdate(true);
            }
            stack.Insert(index, widget);
            return widget;
        }

        /// <summary>
        /// Closes the widget id: fires its OnHide, gives the widget below back what it lost, and destroys it,
        /// after its hide tween when isPlayHideTween is set here and at its push.
        /// </summary>
        public void Pop(WidgetName id, bool isPlayHideTween)
        {
            Widget widget = GetWidget(id);
            if (widget == null)
            {
                return;
            }
            Release(widget);
            if (widget.below != null)
            {
                widget.below.gameObject.SetActive(true);
                if (!widget.lastInteractive)
                {
                    Group(widget.below).interactable = true;
                }
            }
            widget.OnHide.Invoke();
            if (isPlayHideTween && widget.isPlayHideTween)
            {
                widget.transform.DOScale(Vector3.zero, tweenTime).SetUpdate(true).OnComplete(() =>
                {
                    if (widget != null)
                    {
                        Destroy(widget.gameObject);
                    }
                });
            }
            else
            {
                Destroy(widget.gameObject);
            }
        }

        /// <summary>
        /// Closes the top widget.
        /// </summary>
        public void Pop(bool isPlayHideTween)
        {
            if (stack.Count > 0)
            {
                Pop(stack[stack.Count - 1].Id, isPlayHideTween);
            }
        }

        public Widget GetWidget(WidgetName id)
        {
            for (int i = stack.Count - 1; i >= 0; i--)
            {
                if (stack[i].Id == id)
                {
                    return stack[i];
                }
            }
            return null;
        }

        public bool CheckTopWidget(WidgetName id)
        {
            return stack.Count > 0 && stack[stack.Count - 1].Id == id;
        }

        /// <summary>
        /// The widget id, when pushed while the present top widget is open, goes under it; the top widget pops over it.
        /// </summary>
        public void SetPopOver(WidgetName id)
        {
            popOverId = id;
            popOverOwner = stack.Count > 0 ? stack[stack.Count - 1] : null;
        }

        internal void Release(Widget widget)
        {
            stack.Remove(widget);
            if (widget == popOverOwner)
            {
                popOverOwner = null;
            }
        }

        static CanvasGroup Group(Widget widget)
        {
            CanvasGroup group = widget.GetComponent<CanvasGroup>();
            return group != null ? group : widget.gameObject.AddComponent<CanvasGroup>();
        }
    }
}
