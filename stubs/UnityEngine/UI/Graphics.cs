// Stand-in for the Unity engine: Canvas, CanvasGroup, CanvasRenderer and the UI graphics (Text, Image, RawImage...).
using UnityEngine.EventSystems;

namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }

        // True when every enabled group from t up to the first one ignoring its parents passes the test.
        internal static bool Allow(Transform t, System.Func<CanvasGroup, bool> test)
        {
            for (; t != null; t = t.parent)
            {
                foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
                {
                    if (g.enabled && !test(g))
                    {
                        return false;
                    }
                    if (g.enabled && g.ignoreParentGroups)
                    {
                        return true;
                    }
                }
            }
            return true;
        }
    }

    public sealed class CanvasRenderer : Component
    {
        Color m_Color = Color.white;

        public void SetAlpha(float alpha) { m_Color.a = alpha; }
        public float GetAlpha() { return m_Color.a; }
        public void SetColor(Color color) { m_Color = color; }
        public Color GetColor() { return m_Color; }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] protected Material m_Material;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public virtual Material material
        {
            get { return m_Material; }
            set { m_Material = value; }
        }

        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        public RectTransform rectTransform => transform as RectTransform;

        public CanvasRenderer canvasRenderer
        {
            get
            {
                CanvasRenderer r = GetComponent<CanvasRenderer>();
                return r != null ? r : gameObject.AddComponent<CanvasRenderer>();
            }
        }

        /// <summary>
        /// These dirty calls do nothing in this stub, whereas Unity's mark the graphic for a
        /// rebuild by its canvas.
        /// </summary>
        public virtual void SetAllDirty() { }
        public virtual void SetVerticesDirty() { }
        public virtual void SetMaterialDirty() { }

        /// <summary>
        /// The renderer's alpha is set at once and duration and ignoreTimeScale are ignored, where
        /// Unity tweens toward the target over the duration.
        /// </summary>
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            canvasRenderer.SetAlpha(alpha);
        }

        /// <summary>
        /// This also applies the colour at once instead of tweening as Unity does; with useAlpha
        /// false the renderer's current alpha is kept.
        /// </summary>
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            if (!useAlpha)
            {
                targetColor.a = canvasRenderer.GetAlpha();
            }
            canvasRenderer.SetColor(targetColor);
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = "";
        [SerializeField] Font m_Font;
        [SerializeField] int m_FontSize = 14;
        [SerializeField] FontStyle m_FontStyle;
        [SerializeField] TextAnchor m_Alignment;
        [SerializeField] bool m_RichText = true;
        [SerializeField] bool m_BestFit;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public Font font { get { return m_Font; } set { m_Font = value; } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
        public FontStyle fontStyle { get { return m_FontStyle; } set { m_FontStyle = value; } }
        public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }
        public bool supportRichText { get { return m_RichText; } set { m_RichText = value; } }
        public bool resizeTextForBestFit { get { return m_BestFit; } set { m_BestFit = value; } }
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        public enum FillMethod
        {
            Horizontal,
            Vertical,
            Radial90,
            Radial180,
            Radial360
        }

        [SerializeField] Sprite m_Sprite;
        [SerializeField] Type m_Type;
        [SerializeField] bool m_PreserveAspect;
        [SerializeField] FillMethod m_FillMethod = FillMethod.Radial360;
        [SerializeField] float m_FillAmount = 1f;
        [SerializeField] bool m_FillClockwise = true;
        [SerializeField] int m_FillOrigin;
        Sprite m_OverrideSprite;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; }
            set { m_OverrideSprite = value; }
        }

        public Type type { get { return m_Type; } set { m_Type = value; } }
        public bool preserveAspect { get { return m_PreserveAspect; } set { m_PreserveAspect = value; } }
        public FillMethod fillMethod { get { return m_FillMethod; } set { m_FillMethod = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
        public bool fillClockwise { get { return m_FillClockwise; } set { m_FillClockwise = value; } }
        public int fillOrigin { get { return m_FillOrigin; } set { m_FillOrigin = value; } }

        /// <summary>
        /// The sprite's rect size is used directly, without the pixels-per-unit scaling Unity
        /// applies, and nothing is marked dirty afterwards.
        /// </summary>
        public virtual void SetNativeSize()
        {
            Sprite s = overrideSprite;
            RectTransform rt = rectTransform;
            if (s == null || rt == null)
            {
                return;
            }
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(s.rect.width, s.rect.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;
        [SerializeField] Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
        public Rect uvRect { get { return m_UVRect; } set { m_UVRect = value; } }
    }

    /// <summary>
    /// Mask, RectMask2D, Shadow and Outline here only hold their settings: nothing is clipped and
    /// no mesh effect is drawn, unlike in Unity.
    /// </summary>
    public class Mask : UIBehaviour
    {
        public bool showMaskGraphic { get; set; } = true;
    }

    public class RectMask2D : UIBehaviour
    {
    }

    public class Shadow : UIBehaviour
    {
        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);
        public bool useGraphicAlpha { get; set; } = true;
    }

    public class Outline : Shadow
    {
    }
}
