// Stand-in for the Unity engine: UnityEngine.EventSystems (event system, event data, handler interfaces, EventTrigger).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }

        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        GameObject m_CurrentSelected;

        public GameObject currentSelectedGameObject => m_CurrentSelected;

        /// <summary>
        /// This only stores the object, unlike Unity, which also sends deselect and select events
        /// to the old and new selection.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected)
        {
            m_CurrentSelected = selected;
        }

        /// <summary>
        /// This returns StandIn.UIPointerDown without any raycast, unlike Unity, which tests
        /// whether the pointer is over a UI object.
        /// </summary>
        public bool IsPointerOverGameObject()
        {
            return StandIn.UIPointerDown;
        }

        /// <summary>
        /// pointerId is ignored here.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId)
        {
            return StandIn.UIPointerDown;
        }

        protected override void OnEnable()
        {
            if (current == null)
            {
                current = this;
            }
        }

        protected override void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }
    }

    public class BaseEventData
    {
        protected EventSystem m_EventSystem;
        bool m_Used;

        public BaseEventData(EventSystem eventSystem)
        {
            m_EventSystem = eventSystem;
        }

        public bool used => m_Used;
        public void Use() { m_Used = true; }
        public void Reset() { m_Used = false; }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public int pointerId { get; set; } = -1;
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public Vector2 scrollDelta { get; set; }
        public InputButton button { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject rawPointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public bool eligibleForClick { get; set; }
        public int clickCount { get; set; }
        public float clickTime { get; set; }
        public bool dragging { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public enum EventTriggerType
    {
        PointerEnter = 0, PointerExit = 1, PointerDown = 2, PointerUp = 3, PointerClick = 4
    }

    /// <summary>
    /// Calls the listeners of its entries for the pointer events it receives (a scene's press-and-hold buttons).
    /// </summary>
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        [System.Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        [System.Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry entry in triggers)
            {
                if (entry.eventID == id)
                {
                    entry.callback.Invoke(eventData);
                }
            }
        }

        /// <summary>
        /// Only down, up and click reach Execute, so PointerEnter and PointerExit entries are never
        /// called in this stub, unlike Unity's EventTrigger.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
        public void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
        public void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
    }
}
