// Stand-in for the Unity engine: UI controls (Selectable, Button, Toggle, ToggleGroup, Slider, InputField).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// transition and targetGraphic are only stored here: no colour tint, sprite swap or animation
    /// follows pointer or selection state as it does in Unity, and there is no navigation.
    /// </summary>
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public enum Transition
        {
            None,
            ColorTint,
            SpriteSwap,
            Animation
        }

        [SerializeField] bool m_Interactable = true;
        [SerializeField] Transition m_Transition = Transition.ColorTint;
        [SerializeField] Graphic m_TargetGraphic;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public Transition transition { get { return m_Transition; } set { m_Transition = value; } }
        public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; } }

        // Interactable unless an enabled CanvasGroup above (up to one ignoring its parents) forbids it.
        public virtual bool IsInteractable()
        {
            return m_Interactable && CanvasGroup.Allow(transform, g => g.interactable);
        }

        public virtual void Select()
        {
            if (EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(gameObject);
            }
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsInteractable())
            {
                Select();
            }
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable())
            {
                m_OnClick.Invoke();
            }
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public Graphic graphic;
        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] ToggleGroup m_Group;
        [SerializeField] bool m_IsOn;

        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value, true); }
        }

        public void SetIsOnWithoutNotify(bool value)
        {
            Set(value, false);
        }

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null)
                {
                    m_Group.UnregisterToggle(this);
                }
                m_Group = value;
                if (value != null && IsActive())
                {
                    value.RegisterToggle(this);
                    if (m_IsOn)
                    {
                        value.NotifyToggleOn(this);
                    }
                }
            }
        }

        void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value)
            {
                return;
            }
            m_IsOn = value;
            if (m_Group != null && m_Group.isActiveAndEnabled && IsActive() && (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)))
            {
                m_IsOn = true;
                m_Group.NotifyToggleOn(this, sendCallback);
            }
            PlayEffect();
            if (sendCallback)
            {
                onValueChanged.Invoke(m_IsOn);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable())
            {
                isOn = !isOn;
            }
        }

        /// <summary>
        /// The graphic's alpha is set at once, where Unity's default Fade transition cross-fades
        /// it.
        /// </summary>
        void PlayEffect()
        {
            if (graphic != null)
            {
                graphic.canvasRenderer.SetAlpha(m_IsOn ? 1f : 0f);
            }
        }

        protected override void OnEnable()
        {
            if (m_Group != null)
            {
                m_Group.RegisterToggle(this);
            }
            PlayEffect();
        }

        protected override void OnDisable()
        {
            if (m_Group != null)
            {
                m_Group.UnregisterToggle(this);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] bool m_AllowSwitchOff;
        List<Toggle> m_Toggles = new List<Toggle>();

        public bool allowSwitchOff { get { return m_AllowSwitchOff; } set { m_AllowSwitchOff = value; } }

        internal void RegisterToggle(Toggle toggle)
        {
            if (!m_Toggles.Contains(toggle))
            {
                m_Toggles.Add(toggle);
            }
        }

        internal void UnregisterToggle(Toggle toggle)
        {
            m_Toggles.Remove(toggle);
        }

        /// <summary>
        /// No check is made that the toggle belongs to this group, whereas Unity throws for a
        /// toggle outside the group.
        /// </summary>
        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            foreach (Toggle t in m_Toggles.ToArray())
            {
                if (t != toggle && t != null)
                {
                    if (sendCallback)
                    {
                        t.isOn = false;
                    }
                    else
                    {
                        t.SetIsOnWithoutNotify(false);
                    }
                }
            }
        }

        public bool AnyTogglesOn()
        {
            return m_Toggles.Exists(t => t != null && t.isOn);
        }

        public IEnumerable<Toggle> ActiveToggles()
        {
            return m_Toggles.FindAll(t => t != null && t.isOn);
        }

        public void SetAllTogglesOff(bool sendCallback = true)
        {
            bool old = m_AllowSwitchOff;
            m_AllowSwitchOff = true;
            foreach (Toggle t in m_Toggles.ToArray())
            {
                if (sendCallback)
                {
                    t.isOn = false;
                }
                else
                {
                    t.SetIsOnWithoutNotify(false);
                }
            }
            m_AllowSwitchOff = old;
        }
    }

    /// <summary>
    /// This slider only holds, clamps and rounds its value: pointer drags do not move it and no
    /// fill or handle is updated, unlike Unity's Slider.
    /// </summary>
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] bool m_WholeNumbers;
        [SerializeField] float m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value, true); } }
        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value, true); } }
        public bool wholeNumbers { get { return m_WholeNumbers; } set { m_WholeNumbers = value; Set(m_Value, true); } }
        public virtual float value { get { return m_Value; } set { Set(value, true); } }

        public float normalizedValue
        {
            get { return m_MaxValue == m_MinValue ? 0f : (m_Value - m_MinValue) / (m_MaxValue - m_MinValue); }
            set { this.value = m_MinValue + (m_MaxValue - m_MinValue) * value; }
        }

        public virtual void SetValueWithoutNotify(float input)
        {
            Set(input, false);
        }

        void Set(float input, bool sendCallback)
        {
            float v = Math.Min(Math.Max(input, m_MinValue), m_MaxValue);
            if (m_WholeNumbers)
            {
                v = (float)Math.Round(v);
            }
            if (m_Value == v)
            {
                return;
            }
            m_Value = v;
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(v);
            }
        }
    }

    /// <summary>
    /// Text changes only through text or SetTextWithoutNotify: keyboard input is not handled and
    /// onEndEdit is never raised in this stub, unlike Unity's InputField.
    /// </summary>
    public class InputField : Selectable
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField] protected Text m_TextComponent;
        [SerializeField] protected Graphic m_Placeholder;
        [SerializeField] protected string m_Text = "";
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; UpdateLabel(); } }
        public Graphic placeholder { get { return m_Placeholder; } set { m_Placeholder = value; UpdateLabel(); } }
        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        public string text
        {
            get { return m_Text; }
            set { SetText(value, true); }
        }

        public void SetTextWithoutNotify(string input)
        {
            SetText(input, false);
        }

        void SetText(string value, bool sendCallback)
        {
            value = value ?? "";
            if (m_Text == value)
            {
                return;
            }
            m_Text = value;
            UpdateLabel();
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(m_Text);
            }
        }

        void UpdateLabel()
        {
            if (m_TextComponent != null)
            {
                m_TextComponent.text = m_Text;
            }
            if (m_Placeholder != null)
            {
                m_Placeholder.enabled = m_Text.Length == 0;
            }
        }

        protected override void OnEnable()
        {
            UpdateLabel();
        }
    }
}
