// Stand-in for the TextMesh Pro package (not the real package): TMP text and input field as plain state with their events.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic, IConsoleControl
    {
        [SerializeField] string m_text = "";

        public virtual string text
        {
            get { return m_text; }
            set { m_text = value ?? ""; }
        }

        public string ConsoleText { get { return text; } }

        public void ConsoleInput(string input) { text = input; }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : Selectable, IConsoleControl
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [Serializable]
        public class SelectionEvent : UnityEvent<string> { }

        [SerializeField] string m_Text = "";
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] SelectionEvent m_OnSelect = new SelectionEvent();
        [SerializeField] SelectionEvent m_OnDeselect = new SelectionEvent();
        Graphic m_Placeholder;
        [NonSerialized] bool focused;

        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
        public SelectionEvent onSelect { get { return m_OnSelect; } set { m_OnSelect = value; } }
        public SelectionEvent onDeselect { get { return m_OnDeselect; } set { m_OnDeselect = value; } }

        public string text
        {
            get { return m_Text; }
            set { SetText(value, true); }
        }

        /// <summary>The hint shown while the field is empty (a text child, made when the scene did not give one).</summary>
        public Graphic placeholder
        {
            get { if (m_Placeholder == null) m_Placeholder = UIParts.Child<TextMeshProUGUI>(this, "Placeholder"); return m_Placeholder; }
            set { m_Placeholder = value; }
        }

        public bool isFocused { get { return focused; } }

        void SetText(string value, bool sendCallback)
        {
            value = value ?? "";
            if (m_Text == value) return;
            m_Text = value;
            if (sendCallback) m_OnValueChanged.Invoke(value);
        }

        /// <summary>Selecting the field starts editing it and fires onSelect.</summary>
        public override void OnSelect(BaseEventData eventData)
        {
            m_OnSelect.Invoke(m_Text);
            ActivateInputField();
        }

        /// <summary>Leaving the field ends the edit (onEndEdit) and fires onDeselect.</summary>
        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            m_OnDeselect.Invoke(m_Text);
        }

        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable()) return;
            if (UIEvents.Selected != gameObject) UIEvents.SetSelected(gameObject);
            // Focus takes effect at once in this stub; the real TMP_InputField only marks itself
            // for activation and becomes focused on its next LateUpdate.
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
            if (!IsActive() || !IsInteractable()) { Debug.Log("TMP_InputField " + gameObject.name + " is not active or not interactable"); return; }
            UIEvents.Click(gameObject);
            focused = true;
            SetText(input, false);
            m_OnValueChanged.Invoke(m_Text);
            DeactivateInputField();
        }
    }
}
