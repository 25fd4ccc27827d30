/*
 * Shows a RectTransform's layout values in the Inspector, in edit mode too, and can re-anchor it
 * without moving it. Each Update copies the target's values into valueInfo and derives
 * inParentAnchor, the pivot's position as a fraction of the parent rect. The Set methods collapse
 * the anchors onto that point on one or both axes, zero the anchored position and restore the old
 * size, so the rect stays where it was.
 */
using UnityEngine;
[ExecuteInEditMode]
public class RectTransformInfoViewer : MonoBehaviour
{
    /// <summary>
    /// Refreshed every Update while targetRect is set; the Set methods read its inParentAnchor, so
    /// they act on the value from the last refresh.
    /// </summary>
    public RectValueInfo valueInfo = new RectValueInfo();
    public RectTransform targetRect;
    void Reset()
    {
        targetRect = GetComponent<RectTransform>();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (targetRect != null)
        {
            valueInfo.GetValueInfo(targetRect);
        }
    }


    public void SetHorizontalToParentAnchor()
    {

        SetToParentAnchorByAxis(targetRect, valueInfo.inParentAnchor, RectTransform.Axis.Horizontal);
    }

    public void SetVerticalToParentAnchor()
    {

        SetToParentAnchorByAxis(targetRect, valueInfo.inParentAnchor, RectTransform.Axis.Vertical);
    }


    public void SetAllAnchorToParentAnchor()
    {

        SetToParentAnchorBothAxis(targetRect, valueInfo.inParentAnchor);
    }


    /// <summary>
    /// 将指定轴的锚点设为在父层中的锚点位置，保持大小不变，其他轴不变
    /// </summary>
    /// <param name="targetRect"></param>
    /// <param name="inParentAnchor"></param>
    /// <param name="axis"></param>
    public static void SetToParentAnchorByAxis(RectTransform targetRect, Vector2 inParentAnchor, RectTransform.Axis axis)
    {
        if (targetRect == null)
        {
            Debug.LogError("SetToParentAnchorByAxis Null targetRect value");
            return;
        }

        // The size is read before the anchors change because rect size depends on the anchors;
        // SetSizeWithCurrentAnchors then restores it on this axis alone.
        float sizevalue = axis == RectTransform.Axis.Horizontal ? targetRect.rect.size.x : targetRect.rect.size.y;
        Vector2 anchorMin = targetRect.anchorMin;
        Vector2 anchorMax = targetRect.anchorMax;
        Vector2 anchoredPosition = targetRect.anchoredPosition;
        if (axis == RectTransform.Axis.Horizontal)
        {
            anchorMin.x = inParentAnchor.x;
            anchorMax.x = inParentAnchor.x;
            // A zero anchoredPosition puts the pivot exactly on the new point anchor, which is
            // where inParentAnchor says the pivot already was, so the rect does not move.
            anchoredPosition.x = 0;
        }
        else
        {
            anchorMin.y = inParentAnchor.y;
            anchorMax.y = inParentAnchor.y;
            anchoredPosition.y = 0;
        }
        targetRect.anchorMin = anchorMin;
        targetRect.anchorMax = anchorMax;
        targetRect.anchoredPosition = anchoredPosition;
        targetRect.SetSizeWithCurrentAnchors(axis, sizevalue);

    }


    /// <summary>
    /// 两轴的锚点都设为在父层中的锚点位置，保持大小不变
    /// </summary>
    /// <param name="targetRect"></param>
    /// <param name="inParentAnchor"></param>
    public static void SetToParentAnchorBothAxis(RectTransform targetRect, Vector2 inParentAnchor)
    {
        if (targetRect == null)
        {
            Debug.LogError("SetToParentAnchorByAxis Null targetRect value");
            return;
        }

        Vector2 sizevalue = targetRect.rect.size;
        targetRect.anchorMin = inParentAnchor;
        targetRect.anchorMax = inParentAnchor;
        targetRect.anchoredPosition = Vector2.zero;
        // Same steps as the single-axis version on both axes at once; the size is restored per
        // axis because SetSizeWithCurrentAnchors takes one axis per call.
        targetRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, sizevalue.x);
        targetRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, sizevalue.y);
    }


    public static Vector2 CaculateInParentAnchor(RectTransform item)
    {
        RectTransform contentRect = item;
        RectTransform rootRectTransform = null;
        if (item.parent != null && item.parent is RectTransform)
        {
            rootRectTransform = item.parent as RectTransform;
        }

        if (rootRectTransform == null)
        {
            // Without a RectTransform parent there is no parent size to measure against, so the
            // centre is returned.
            return Vector2.one * 0.5f;
        }
        else
        {
            Vector2 result = Vector2.zero;
            Vector2 parentsize = rootRectTransform.rect.size;
            result.x = CaculateAnchorPosition(item.anchoredPosition.x, parentsize.x, contentRect.anchorMin.x, contentRect.anchorMax.x, contentRect.pivot.x);
            result.y = CaculateAnchorPosition(item.anchoredPosition.y, parentsize.y, contentRect.anchorMin.y, contentRect.anchorMax.y, contentRect.pivot.y);
            return result;
        }
    }

    static float CaculateAnchorPosition(float currentPosition, float parentSizeValue, float contentAnchorMin, float contentAnchorMax, float contentPivot)
    {

        float targetSizeValue = parentSizeValue;

        float min = -targetSizeValue / 2;

        float max = targetSizeValue / 2;

        // min and max are the anchoredPosition values that would put the pivot on the parent's
        // left and right edges; offsetValue shifts the parent-centred range by the anchor
        // reference point lerp(anchorMin, anchorMax, pivot). The result reduces to that reference
        // point plus currentPosition / parentSize. Example: parent 200, anchors 0.5, position 50
        // gives min -100, max 100 and (50 + 100) / 200 = 0.75.
        float offsetValue = parentSizeValue * ((1 - contentPivot) * (0.5f - contentAnchorMin) + contentPivot * (0.5f - contentAnchorMax));
        min += offsetValue;
        max += offsetValue;

        // A zero-size parent would make max - min zero and divide by zero, so the centre is
        // returned instead.
        if (float.Epsilon >= Mathf.Abs(targetSizeValue))
        {
            return 0.5f;
        }
        return (currentPosition - min) / (max - min);
    }

    [System.Serializable]
    public class RectValueInfo
    {
        public Vector2 anchoredPosition;
        public Vector3 anchoredPosition3D;
        public Vector2 anchorMax;
        public Vector2 anchorMin;
        public Vector2 offsetMax;
        public Vector2 offsetMin;
        public Vector2 pivot;
        public Rect rect;
        public Vector2 rectSize;
        public Vector2 sizeDelta;

        public Vector2 inParentAnchor;

        public void GetValueInfo(RectTransform item)
        {
            if (item == null)
            {
                return;
            }
            anchoredPosition = item.anchoredPosition;
            anchoredPosition3D = item.anchoredPosition3D;
            anchorMax = item.anchorMax;
            anchorMin = item.anchorMin;
            offsetMax = item.offsetMax;
            offsetMin = item.offsetMin;
            pivot = item.pivot;
            rect = item.rect;
            rectSize = item.rect.size;
            sizeDelta = item.sizeDelta;
            inParentAnchor = CaculateInParentAnchor(item);
        }
    }
}
