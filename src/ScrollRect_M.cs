// ScrollRect that tells whether a finger holds it and reports the end of each drag.
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollRect_M : ScrollRect
{
    public UnityEvent OnEndMoveEvent = new UnityEvent();
    public bool touch;
    /// <summary>
    /// Speed below which a released list counts as settled (read by the list's snapping).
    /// </summary>
    public float moveOverSpeed = 100f;

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        touch = true;
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        touch = false;
        OnEndMoveEvent.Invoke();
    }
}
