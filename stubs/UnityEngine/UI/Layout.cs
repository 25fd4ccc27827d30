// Stand-in for the Unity engine: RectOffset and the UI layout components (layout groups place their children plainly).
using System;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    [Serializable]
    public class RectOffset
    {
        public int left;
        public int right;
        public int top;
        public int bottom;

        public RectOffset()
        {
        }

        public RectOffset(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }

        public int horizontal => left + right;
        public int vertical => top + bottom;
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        [SerializeField] protected RectOffset m_Padding = new RectOffset();
        [SerializeField] protected TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;

        public RectOffset padding { get { return m_Padding; } set { m_Padding = value; } }
        public TextAnchor childAlignment { get { return m_ChildAlignment; } set { m_ChildAlignment = value; } }

        protected RectTransform rectTransform => transform as RectTransform;

        public abstract void SetLayout();

        int m_Signature;

        // Unity lays out again when the layout is dirty; here at LateUpdate when the children,
        // their sizes or the group's own settings changed since the last layout.
        protected virtual void LateUpdate()
        {
            RectTransform rt = rectTransform;
            if (rt == null)
            {
                return;
            }
            var h = new HashCode();
            h.Add(rt.rect.width);
            h.Add(rt.rect.height);
            h.Add(m_Padding.left + 7 * m_Padding.right + 31 * m_Padding.top + 127 * m_Padding.bottom);
            h.Add(m_ChildAlignment);
            h.Add(Settings());
            foreach (RectTransform c in LayoutChildren())
            {
                h.Add(c);
                h.Add(c.rect.width);
                h.Add(c.rect.height);
            }
            int sig = h.ToHashCode();
            if (sig != m_Signature)
            {
                SetLayout();
                m_Signature = sig;
            }
        }

        protected abstract int Settings();

        protected override void OnEnable()
        {
            m_Signature = 0;
        }

        // The children that take part in the layout, with the size each one takes.
        protected System.Collections.Generic.List<RectTransform> LayoutChildren()
        {
            var list = new System.Collections.Generic.List<RectTransform>();
            for (int i = 0; i < transform.childCount; i++)
            {
                RectTransform c = transform.GetChild(i) as RectTransform;
                if (c == null || !c.gameObject.activeInHierarchy)
                {
                    continue;
                }
                LayoutElement e = c.GetComponent<LayoutElement>();
                if (e == null || !e.enabled || !e.ignoreLayout)
                {
                    list.Add(c);
                }
            }
            return list;
        }

        /// <summary>
        /// Only a LayoutElement is read here, so a Text's or Image's own preferred size and any
        /// flexible sizes play no part, unlike Unity's layout, which asks every layout element
        /// component on the child.
        /// </summary>
        protected static float ChildSize(RectTransform c, int axis, bool control)
        {
            LayoutElement e = c.GetComponent<LayoutElement>();
            float size = axis == 0 ? c.rect.width : c.rect.height;
            if (control && e != null && e.enabled)
            {
                float pref = axis == 0 ? e.preferredWidth : e.preferredHeight;
                float min = axis == 0 ? e.minWidth : e.minHeight;
                size = pref >= 0f ? Math.Max(pref, min) : (min >= 0f ? min : size);
            }
            return size;
        }

        // Places a child with its top-left at (x, y) measured from the parent's top-left (y downwards).
        protected void Place(RectTransform c, float x, float y, float w, float h, bool controlW, bool controlH)
        {
            c.anchorMin = new Vector2(0f, 1f);
            c.anchorMax = new Vector2(0f, 1f);
            Vector2 s = c.sizeDelta;
            c.sizeDelta = new Vector2(controlW ? w : s.x, controlH ? h : s.y);
            c.anchoredPosition = new Vector2(x + w * c.pivot.x, -y - h * (1f - c.pivot.y));
        }

        protected float AlignX => (int)m_ChildAlignment % 3 * 0.5f;
        protected float AlignY => (int)m_ChildAlignment / 3 * 0.5f;
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField] protected float m_Spacing;
        [SerializeField] protected bool m_ChildForceExpandWidth = true;
        [SerializeField] protected bool m_ChildForceExpandHeight = true;
        [SerializeField] protected bool m_ChildControlWidth;
        [SerializeField] protected bool m_ChildControlHeight;

        public float spacing { get { return m_Spacing; } set { m_Spacing = value; } }
        public bool childForceExpandWidth { get { return m_ChildForceExpandWidth; } set { m_ChildForceExpandWidth = value; } }
        public bool childForceExpandHeight { get { return m_ChildForceExpandHeight; } set { m_ChildForceExpandHeight = value; } }
        public bool childControlWidth { get { return m_ChildControlWidth; } set { m_ChildControlWidth = value; } }
        public bool childControlHeight { get { return m_ChildControlHeight; } set { m_ChildControlHeight = value; } }

        protected override int Settings()
        {
            return HashCode.Combine(m_Spacing, m_ChildControlWidth, m_ChildControlHeight);
        }

        /// <summary>
        /// childForceExpandWidth and childForceExpandHeight are never read, so leftover space stays
        /// empty instead of being spread among the children as Unity does.
        /// </summary>
        protected void Lay(bool vertical)
        {
            RectTransform rt = rectTransform;
            if (rt == null)
            {
                return;
            }
            var children = LayoutChildren();
            Rect r = rt.rect;
            float innerW = r.width - m_Padding.horizontal;
            float innerH = r.height - m_Padding.vertical;
            float total = 0f;
            foreach (RectTransform c in children)
            {
                total += ChildSize(c, vertical ? 1 : 0, vertical ? m_ChildControlHeight : m_ChildControlWidth);
            }
            total += Math.Max(0, children.Count - 1) * m_Spacing;
            float pos = vertical ? m_Padding.top + (innerH - total) * AlignY : m_Padding.left + (innerW - total) * AlignX;
            foreach (RectTransform c in children)
            {
                float w = ChildSize(c, 0, m_ChildControlWidth);
                float h = ChildSize(c, 1, m_ChildControlHeight);
                if (vertical)
                {
                    Place(c, m_Padding.left + (innerW - w) * AlignX, pos, w, h, m_ChildControlWidth, m_ChildControlHeight);
                    pos += h + m_Spacing;
                }
                else
                {
                    Place(c, pos, m_Padding.top + (innerH - h) * AlignY, w, h, m_ChildControlWidth, m_ChildControlHeight);
                    pos += w + m_Spacing;
                }
            }
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        public override void SetLayout()
        {
            Lay(false);
        }
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        public override void SetLayout()
        {
            Lay(true);
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint
        {
            Flexible,
            FixedColumnCount,
            FixedRowCount
        }

        [SerializeField] Vector2 m_CellSize = new Vector2(100f, 100f);
        [SerializeField] Vector2 m_Spacing;
        [SerializeField] Constraint m_Constraint;
        [SerializeField] int m_ConstraintCount = 2;

        public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }
        public Vector2 spacing { get { return m_Spacing; } set { m_Spacing = value; } }
        public Constraint constraint { get { return m_Constraint; } set { m_Constraint = value; } }
        public int constraintCount { get { return m_ConstraintCount; } set { m_ConstraintCount = Math.Max(1, value); } }

        protected override int Settings()
        {
            return 0;
        }

        /// <summary>
        /// This does nothing, so a grid's children are never arranged into cells as Unity arranges
        /// them.
        /// </summary>
        public override void SetLayout()
        {
        }
    }

    public class LayoutElement : UIBehaviour
    {
        [SerializeField] bool m_IgnoreLayout;
        [SerializeField] float m_MinWidth = -1f;
        [SerializeField] float m_MinHeight = -1f;
        [SerializeField] float m_PreferredWidth = -1f;
        [SerializeField] float m_PreferredHeight = -1f;
        [SerializeField] float m_FlexibleWidth = -1f;
        [SerializeField] float m_FlexibleHeight = -1f;

        public bool ignoreLayout { get { return m_IgnoreLayout; } set { m_IgnoreLayout = value; } }
        public float minWidth { get { return m_MinWidth; } set { m_MinWidth = value; } }
        public float minHeight { get { return m_MinHeight; } set { m_MinHeight = value; } }
        public float preferredWidth { get { return m_PreferredWidth; } set { m_PreferredWidth = value; } }
        public float preferredHeight { get { return m_PreferredHeight; } set { m_PreferredHeight = value; } }
        public float flexibleWidth { get { return m_FlexibleWidth; } set { m_FlexibleWidth = value; } }
        public float flexibleHeight { get { return m_FlexibleHeight; } set { m_FlexibleHeight = value; } }
    }

    /// <summary>
    /// The fitter only holds its fit modes; the RectTransform is never resized to its content as
    /// Unity's ContentSizeFitter does.
    /// </summary>
    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode
        {
            Unconstrained,
            MinSize,
            PreferredSize
        }

        public FitMode horizontalFit { get; set; }
        public FitMode verticalFit { get; set; }
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// Only the layout groups on layoutRoot itself are laid out, with no pass over its
        /// descendants or content size fitters as Unity's rebuild makes.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            if (layoutRoot != null)
            {
                foreach (LayoutGroup g in layoutRoot.GetComponents<LayoutGroup>())
                {
                    g.SetLayout();
                }
            }
        }
    }
}
