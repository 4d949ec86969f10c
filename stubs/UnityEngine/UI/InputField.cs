// Stand-in for the Unity engine (not the real engine): the legacy InputField as plain text with its events.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IConsoleControl
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [SerializeField] string m_Text = "";
        [SerializeField] int m_CharacterLimit;
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
        Graphic m_Placeholder;
        [NonSerialized] bool focused;

        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }

        public string text
        {
            get { return m_Text; }
            set { SetText(value, true); }
        }

        public void SetTextWithoutNotify(string input) { SetText(input, false); }

        /// <summary>0 means no limit; text set later is cut to the limit.</summary>
        public int characterLimit
        {
            get { return m_CharacterLimit; }
            set { m_CharacterLimit = Math.Max(0, value); }
        }

        /// <summary>The hint shown while the field is empty (a Text child, made when the scene did not give one).</summary>
        public Graphic placeholder
        {
            get { if (m_Placeholder == null) m_Placeholder = UIParts.Child<Text>(this, "Placeholder"); return m_Placeholder; }
            set { m_Placeholder = value; }
        }

        public bool isFocused { get { return focused; } }

        void SetText(string value, bool sendCallback)
        {
            value = value ?? "";
            if (m_CharacterLimit > 0 && value.Length > m_CharacterLimit) value = value.Substring(0, m_CharacterLimit);
            if (m_Text == value) return;
            m_Text = value;
            if (sendCallback) m_OnValueChanged.Invoke(value);
        }

        /// <summary>Selecting an input field starts editing it.</summary>
        public override void OnSelect(BaseEventData eventData) { ActivateInputField(); }

        /// <summary>Leaving the field ends the edit (onEndEdit).</summary>
        public override void OnDeselect(BaseEventData eventData) { DeactivateInputField(); }

        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable()) return;
            if (UIEvents.Selected != gameObject) UIEvents.SetSelected(gameObject);
            focused = true;
        }

        public void DeactivateInputField()
        {
            if (!focused) return;
            focused = false;
            m_OnEndEdit.Invoke(m_Text);
        }

        public string ConsoleText { get { return m_Text; } }

        /// <summary>Typing: a click on the field, the text, then Enter (onEndEdit).</summary>
        public void ConsoleInput(string input)
        {
            if (!IsActive() || !IsInteractable()) { Debug.Log("InputField " + gameObject.name + " is not active or not interactable"); return; }
            UIEvents.Click(gameObject);
            focused = true;
            SetText(input, false);
            m_OnValueChanged.Invoke(m_Text);
            DeactivateInputField();
        }
    }

    /// <summary>Parts of a UI control that the scene normally provides (label, placeholder, content).</summary>
    internal static class UIParts
    {
        internal static T Child<T>(Component owner, string childName) where T : Component
        {
            if (owner == null || owner.gameObject == null) return null;
            foreach (Transform c in owner.transform)
                if (c.gameObject.name == childName && c.GetComponent<T>() != null) return c.GetComponent<T>();
            GameObject go = new GameObject(childName);
            go.transform.SetParent(owner.transform, false);
            return go.AddComponent<T>();
        }
    }
}
