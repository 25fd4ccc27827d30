/*
 * Fits an Image to its sprite. On a sprite change it applies the native size and, when
 * setNativeSize is off, scales down uniformly to fit within viewSize, never up. Update refits when
 * the sprite changes or the rect drifts from the fitted size. The Image is fetched lazily with
 * GetComponent.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ImageSpriteSizeSetter : MonoBehaviour
{
    public Vector2 viewSize = new Vector2(96, 96);
    public bool setNativeSize = true;

    /// <summary>
    /// Last fitted size, compared in Update to catch outside resizing.
    /// </summary>
    [SerializeField][ReadOnly] Vector2 targetSize = Vector2.one * 100;
    /// <summary>
    /// x and y hold the per-axis ratios, z holds the uniform factor applied.
    /// </summary>
    [SerializeField][ReadOnly] Vector3 sizeScale = Vector2.one;
    [SerializeField][ReadOnly] Vector2 sourceSize = Vector2.one * 100;

    [SerializeField]
    Image _view;
    public Image view
    {
        get
        {
            if (_view == null)
            {
                GetTargetComponent();
            }
            return _view;
        }
    }
    public RectTransform rectTransform
    {
        get
        {
            if (view != null)
            {
                return view.rectTransform;
            }
            else
            {
                // Without an Image, the component's own transform is used.
                return this.transform as RectTransform;
            }
        }
    }
    [SerializeField][ReadOnly] Sprite preSprite;

    void Reset()
    {
        GetTargetComponent();
    }
    /// <summary>
    /// Re-fetching the Image also takes viewSize from its current rect size.
    /// </summary>
    void GetTargetComponent()
    {
        _view = GetComponent<Image>();
        if (_view != null)
        {
            UpdateViewSizeize();
        }
    }

    public void OnEnable()
    {
        // Only the first enable takes the sprite as already fitted; a sprite set while disabled
        // is still fitted by Update.
        if (preSprite == null)
        {
            preSprite = view.sprite;
        }
    }
    void Awake()
    {
    }

    void Start()
    {
    }

    private void Update()
    {
        if (view != null)
        {
            // Integer-truncated sizes are compared, so sub-pixel differences from the ceiling do
            // not trigger constant refits.
            if (preSprite != view.sprite ||
                (!setNativeSize && ((int)view.rectTransform.rect.size.x != (int)targetSize.x ||
                  (int)view.rectTransform.rect.size.y != (int)targetSize.y)))
            {
                CaculateSize();
            }
        }
    }

    public void SetSprite(Sprite targetSprite)
    {
        view.sprite = targetSprite;
        if (enabled)
        {
            CaculateSize();
        }
    }

    [ContextMenu("CaculateSize")]
    public void CaculateSize()
    {
        if (view == null)
        {
            return;
        }

        preSprite = view.sprite;

        // Native size first, so the rect equals the sprite's own size before any scaling.
        view.SetNativeSize();
        if (!setNativeSize)
        {
            sourceSize = view.rectTransform.rect.size;
            sizeScale = new Vector3(viewSize.x / sourceSize.x, viewSize.y / sourceSize.y, 0);
            // Example: a 200x100 sprite with viewSize 96x96 gives ratios 0.48 and 0.96, factor
            // 0.48 and size 96x48; a 50x40 sprite clamps the factor to 1 and stays 50x40.
            var min = Mathf.Min(1, sizeScale.x, sizeScale.y);
            sizeScale.z = min;
            targetSize = new Vector2(Mathf.CeilToInt(sourceSize.x * min), Mathf.CeilToInt(sourceSize.y * min));
            view.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, targetSize.x);
            view.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, targetSize.y);
        }
    }

    [ContextMenu("UpdateViewSizeize")]
    public void UpdateViewSizeize()
    {
        if (view == null)
        {
            return;
        }
        viewSize = view.rectTransform.rect.size;
    }
}
