// Stand-in for the Unity engine: UnityEngine.UI.ScrollRect (content moved by drags, inertia and clamping).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public enum MovementType
        {
            Unrestricted,
            Elastic,
            Clamped
        }

        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal = true;
        public bool vertical = true;
        public MovementType movementType = MovementType.Elastic;
        public bool inertia = true;
        public float decelerationRate = 0.135f;
        [SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        Vector2 m_Velocity;
        bool m_Dragging;
        Vector2 m_PrevPosition;

        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }

        RectTransform viewRect => viewport != null ? viewport : transform as RectTransform;

        public void StopMovement()
        {
            m_Velocity = Vector2.zero;
        }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set
            {
                SetNormalized(value.x, 0);
                SetNormalized(value.y, 1);
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return GetNormalized(0); }
            set { SetNormalized(value, 0); }
        }

        public float verticalNormalizedPosition
        {
            get { return GetNormalized(1); }
            set { SetNormalized(value, 1); }
        }

        // Content bounds (min, size) and the view rect, in the view's local space, along one axis.
        void Bounds(int axis, out float min, out float size, out float viewMin, out float viewSize)
        {
            RectTransform view = viewRect;
            Rect v = view.rect;
            Rect r = content.rect;
            Vector3 a = view.InverseTransformPoint(content.TransformPoint(new Vector3(r.xMin, r.yMin, 0f)));
            Vector3 b = view.InverseTransformPoint(content.TransformPoint(new Vector3(r.xMax, r.yMax, 0f)));
            min = axis == 0 ? Math.Min(a.x, b.x) : Math.Min(a.y, b.y);
            size = axis == 0 ? Math.Abs(b.x - a.x) : Math.Abs(b.y - a.y);
            viewMin = axis == 0 ? v.xMin : v.yMin;
            viewSize = axis == 0 ? v.width : v.height;
        }

        float GetNormalized(int axis)
        {
            if (content == null)
            {
                return 0f;
            }
            Bounds(axis, out float min, out float size, out float viewMin, out float viewSize);
            if (size <= viewSize)
            {
                return viewMin > min ? 1f : 0f;
            }
            return (viewMin - min) / (size - viewSize);
        }

        void SetNormalized(float value, int axis)
        {
            if (content == null)
            {
                return;
            }
            Bounds(axis, out float min, out float size, out float viewMin, out float viewSize);
            float delta = viewMin - value * (size - viewSize) - min;
            if (Math.Abs(delta) > 0.01f)
            {
                Move(axis == 0 ? new Vector2(delta, 0f) : new Vector2(0f, delta));
                if (axis == 0)
                {
                    m_Velocity.x = 0f;
                }
                else
                {
                    m_Velocity.y = 0f;
                }
            }
        }

        void Move(Vector2 delta)
        {
            Vector2 p = content.anchoredPosition;
            content.anchoredPosition = new Vector2(p.x + delta.x, p.y + delta.y);
        }

        // How far the content must move along an axis so that it covers the view.
        float Offset(int axis)
        {
            Bounds(axis, out float min, out float size, out float viewMin, out float viewSize);
            if (size < viewSize)
            {
                min -= (viewSize - size) * (axis == 0 ? content.pivot.x : content.pivot.y);
                size = viewSize;
            }
            if (min > viewMin)
            {
                return viewMin - min;
            }
            if (min + size < viewMin + viewSize)
            {
                return viewMin + viewSize - min - size;
            }
            return 0f;
        }

        Vector2 Offset()
        {
            if (movementType == MovementType.Unrestricted)
            {
                return Vector2.zero;
            }
            return new Vector2(horizontal ? Offset(0) : 0f, vertical ? Offset(1) : 0f);
        }

        /// <summary>
        /// When the content is out of bounds the whole offset is returned in one step, so Elastic
        /// snaps back in a single frame just as Clamped does, where Unity eases it back over time.
        /// </summary>
        static float Coast(ref float v, float offset, bool inertia, float rate, float dt)
        {
            if (offset != 0f || !inertia)
            {
                v = 0f;
                return offset;
            }
            v *= (float)Math.Pow(rate, dt);
            if (Math.Abs(v) < 1f)
            {
                v = 0f;
            }
            return v * dt;
        }

        protected virtual void LateUpdate()
        {
            if (content == null)
            {
                return;
            }
            if (!m_Dragging)
            {
                float dt = Time.unscaledDeltaTime;
                Vector2 off = Offset();
                float dx = Coast(ref m_Velocity.x, off.x, inertia, decelerationRate, dt);
                float dy = Coast(ref m_Velocity.y, off.y, inertia, decelerationRate, dt);
                if (dx != 0f || dy != 0f)
                {
                    Move(new Vector2(horizontal ? dx : 0f, vertical ? dy : 0f));
                }
            }
            Vector2 pos = content.anchoredPosition;
            if (pos.x != m_PrevPosition.x || pos.y != m_PrevPosition.y)
            {
                m_PrevPosition = pos;
                m_OnValueChanged.Invoke(normalizedPosition);
            }
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive())
            {
                m_Velocity = Vector2.zero;
                m_Dragging = true;
            }
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive() || content == null)
            {
                return;
            }
            // The raw screen-pixel delta is applied, with no conversion into the content's local
            // space and no elastic resistance past the edges as Unity has.
            Vector2 d = new Vector2(horizontal ? eventData.delta.x : 0f, vertical ? eventData.delta.y : 0f);
            Move(d);
            if (movementType == MovementType.Clamped)
            {
                Move(Offset());
            }
            float dt = Time.unscaledDeltaTime;
            if (inertia && dt > 0f)
            {
                // Velocity is taken straight from this drag step, whereas Unity blends toward the
                // new velocity frame by frame.
                m_Velocity = new Vector2(d.x / dt, d.y / dt);
            }
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                m_Dragging = false;
            }
        }

        protected override void OnDisable()
        {
            m_Dragging = false;
            m_Velocity = Vector2.zero;
        }
    }
}
