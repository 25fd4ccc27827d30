/*
 * A dropdown entry with an on/off state shown by a check image, and a label whose text also
 * becomes the GameObject name. Changing isOn through the property or Toggle fires toggleEvent and
 * then refreshes the image, but only when the value changes. SetToggleWithoutEvent updates state
 * and image without notifying listeners. Entries compare equal by label text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DropDownItemElement : MonoBehaviour
{
    [SerializeField] private Image checkImage;
    [SerializeField] private Text elementText;
    private RectTransform _elementRect;

    public RectTransform elementRect
    {
        get
        {
            if (_elementRect == null)
            {
                _elementRect = gameObject.GetComponent<RectTransform>();
            }
            return _elementRect;
        }
    }
    public UnityEvent toggleEvent = new UnityEvent();
    public string text
    {
        get { return elementText.text; }
        set
        {
            elementText.text = value;
            gameObject.name = value;
        }
    }

    public Vector2 size
    {
        get
        {
            return elementRect.rect.size;
        }
    }



    /// <summary>
    /// Starts on, so the first Toggle() turns it off.
    /// </summary>
    private bool _isOn = true;

    public bool isOn
    {
        get { return _isOn; }
        set
        {
            if (_isOn != value)
            {
                _isOn = value;
                ToggleEvent();
            }
        }
    }

    public void SetToggleWithoutEvent(bool targetFlag)
    {
        _isOn = targetFlag;
        UpdateState();
    }

    void ToggleEvent()
    {
        // Listeners run before UpdateState, so they see the new isOn while the check image still
        // shows the old state.
        if (toggleEvent != null)
        {
            toggleEvent.Invoke();
        }

        UpdateState();
    }

    void UpdateState()
    {
        if(checkImage != null)
        {
            checkImage.enabled = isOn;
        }
    }

    [ContextMenu("Toggle")]
    public void Toggle()
    {
        isOn = !isOn;
    }

    public void Toggle(bool flag)
    {
        isOn = flag;
    }

    public bool Equals(DropDownItemElement value)
    {
        // Reads value.text, so a null argument throws here.
        return Equals(value.text);
    }

    public bool Equals(string value)
    {
        return this.text.Equals(value);
    }
}
