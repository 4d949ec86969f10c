// Stand-in for the Unity engine (not the real engine): Selectable, Button, Toggle, ToggleGroup and Slider as plain state with their events.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, ISelectHandler, IDeselectHandler
    {
        [SerializeField] bool m_Interactable = true;
        Graphic m_TargetGraphic;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

        /// <summary>The graphic tinted by state; the engine's default is the Graphic on the same object.</summary>
        public Graphic targetGraphic
        {
            get
            {
                if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>();
                return m_TargetGraphic;
            }
            set { m_TargetGraphic = value; }
        }

        /// <summary>The target graphic as an Image. A button always has one, so the stand-in adds it when missing.</summary>
        public Image image
        {
            get
            {
                if (targetGraphic is Image img) return img;
                // Unity's Selectable.image only returns the target graphic as an Image, giving
                // null when there is none; this stub adds an Image component to the object
                // instead, and that Image also becomes the target graphic.
                if (targetGraphic == null && gameObject != null) m_TargetGraphic = gameObject.AddComponent<Image>();
                return m_TargetGraphic as Image;
            }
            set { m_TargetGraphic = value; }
        }

        public virtual bool IsInteractable() { return m_Interactable; }

        public virtual void Select() { UIEvents.SetSelected(gameObject); }

        public virtual void OnSelect(BaseEventData eventData) { }

        public virtual void OnDeselect(BaseEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        /// <summary>A click on an active, interactable button invokes onClick.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // This stub ignores eventData, so a click with any pointer button invokes onClick;
            // Unity's Button reacts only to the left button.
            if (!IsActive() || !IsInteractable()) return;
            m_OnClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler, IConsoleControl
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool m_IsOn;
        ToggleGroup m_Group;

        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn { get { return m_IsOn; } set { Set(value, true); } }

        public void SetIsOnWithoutNotify(bool value) { Set(value, false); }

        /// <summary>The group this toggle belongs to; an active toggle that is on switches the others of the group off.</summary>
        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null) m_Group.Unregister(this);
                m_Group = value;
                if (m_Group != null && IsActive())
                {
                    m_Group.Register(this);
                    if (m_IsOn) m_Group.NotifyToggleOn(this, true);
                }
            }
        }

        void OnEnable()
        {
            if (m_Group == null) return;
            m_Group.Register(this);
            if (m_IsOn) m_Group.NotifyToggleOn(this, true);
        }

        void OnDisable()
        {
            if (m_Group != null) m_Group.Unregister(this);
        }

        void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            // As in the engine, the group rules apply only while the toggle and its group are active.
            if (m_Group != null && m_Group.isActiveAndEnabled && IsActive())
            {
                if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this, sendCallback);
                }
            }
            if (sendCallback) onValueChanged.Invoke(m_IsOn);
        }

        /// <summary>A click flips an active, interactable toggle.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // This stub ignores eventData, so any pointer button flips the toggle; Unity's Toggle
            // reacts only to the left button.
            if (!IsActive() || !IsInteractable()) return;
            isOn = !isOn;
        }

        public string ConsoleText { get { return m_IsOn ? "[x]" : "[ ]"; } }

        public void ConsoleInput(string input)
        {
            string s = (input ?? "").Trim().ToLowerInvariant();
            bool value;
            if (s == "true" || s == "1" || s == "on" || s == "x") value = true;
            else if (s == "false" || s == "0" || s == "off" || s == "") value = false;
            else { Debug.Log("Toggle " + gameObject.name + ": not a true/false value: " + input); return; }
            if (!IsInteractable()) { Debug.Log("Toggle " + gameObject.name + " is not interactable"); return; }
            isOn = value;
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] bool m_AllowSwitchOff;
        [NonSerialized] List<Toggle> registered;
        List<Toggle> toggles { get { return registered ?? (registered = new List<Toggle>()); } }

        public bool allowSwitchOff { get { return m_AllowSwitchOff; } set { m_AllowSwitchOff = value; } }

        internal void Register(Toggle t) { if (!toggles.Contains(t)) toggles.Add(t); }

        internal void Unregister(Toggle t) { toggles.Remove(t); }

        /// <summary>Switches off every other toggle of the group.</summary>
        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            // This stub does not check that the toggle belongs to this group; Unity throws an
            // ArgumentException when it does not.
            foreach (Toggle t in toggles.ToArray())
            {
                if (t == toggle || t == null) continue;
                if (sendCallback) t.isOn = false;
                else t.SetIsOnWithoutNotify(false);
            }
        }

        public bool AnyTogglesOn()
        {
            foreach (Toggle t in toggles) if (t != null && t.isOn) return true;
            return false;
        }

        public IEnumerable<Toggle> ActiveToggles()
        {
            List<Toggle> on = new List<Toggle>();
            foreach (Toggle t in toggles) if (t != null && t.isOn) on.Add(t);
            return on;
        }

        public void SetAllTogglesOff(bool sendCallback = true)
        {
            bool old = m_AllowSwitchOff;
            m_AllowSwitchOff = true;
            foreach (Toggle t in toggles.ToArray())
            {
                if (t == null) continue;
                if (sendCallback) t.isOn = false;
                else t.SetIsOnWithoutNotify(false);
            }
            m_AllowSwitchOff = old;
        }
    }

    public class Slider : Selectable, IConsoleControl
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] bool m_WholeNumbers;
        [SerializeField] float m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        /// <summary>Changing a bound clamps the value again, with the event if it moves.</summary>
        public float minValue { get { return m_MinValue; } set { if (m_MinValue == value) return; m_MinValue = value; Set(m_Value, true); } }

        public float maxValue { get { return m_MaxValue; } set { if (m_MaxValue == value) return; m_MaxValue = value; Set(m_Value, true); } }

        public bool wholeNumbers { get { return m_WholeNumbers; } set { if (m_WholeNumbers == value) return; m_WholeNumbers = value; Set(m_Value, true); } }

        public virtual float value
        {
            get { return m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; }
            set { Set(value, true); }
        }

        public float normalizedValue
        {
            get { return Mathf.Approximately(m_MinValue, m_MaxValue) ? 0f : Mathf.InverseLerp(m_MinValue, m_MaxValue, value); }
            set { this.value = Mathf.Lerp(m_MinValue, m_MaxValue, value); }
        }

        public virtual void SetValueWithoutNotify(float input) { Set(input, false); }

        float Clamp(float input)
        {
            float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            return m_WholeNumbers ? Mathf.Round(v) : v;
        }

        void Set(float input, bool sendCallback)
        {
            float v = Clamp(input);
            if (m_Value == v) return;
            m_Value = v;
            if (sendCallback) m_OnValueChanged.Invoke(v);
        }

        public string ConsoleText { get { return value.ToString(CultureInfo.InvariantCulture); } }

        public void ConsoleInput(string input)
        {
            float v;
            if (!float.TryParse((input ?? "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out v))
            {
                Debug.Log("Slider " + gameObject.name + ": not a number: " + input);
                return;
            }
            if (!IsInteractable()) { Debug.Log("Slider " + gameObject.name + " is not interactable"); return; }
            value = v;
        }
    }
}
