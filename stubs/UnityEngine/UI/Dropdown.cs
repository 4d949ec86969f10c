// Stand-in for the Unity engine (not the real engine): the legacy Dropdown as a list of options and a chosen index.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Keeps options and a chosen index with no popup list, shows the choice on the caption label,
    /// and lets the console read it or pick an option by index or text.
    /// </summary>
    public class Dropdown : Selectable, IConsoleControl
    {
        [Serializable]
        public class OptionData
        {
            [SerializeField] string m_Text;

            public OptionData() { }
            public OptionData(string text) { m_Text = text; }

            public string text { get { return m_Text; } set { m_Text = value; } }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int> { }

        [SerializeField] List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] int m_Value;
        [SerializeField] DropdownEvent m_OnValueChanged = new DropdownEvent();
        Text m_CaptionText;

        public List<OptionData> options
        {
            get { return m_Options; }
            set { m_Options = value ?? new List<OptionData>(); RefreshShownValue(); }
        }

        public DropdownEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        /// <summary>The label that shows the chosen option.</summary>
        public Text captionText
        {
            // Unlike Unity, whose getter only returns the assigned label, this stub finds a child
            // named Label on first read and fills it.
            get { if (m_CaptionText == null) { m_CaptionText = UIParts.Child<Text>(this, "Label"); RefreshShownValue(); } return m_CaptionText; }
            set { m_CaptionText = value; RefreshShownValue(); }
        }

        public int value { get { return m_Value; } set { Set(value, true); } }

        public void SetValueWithoutNotify(int input) { Set(input, false); }

        /// <summary>As in the engine: no change (and no event) when the index is the same or there are no options.</summary>
        void Set(int input, bool sendCallback)
        {
            if (input == m_Value || m_Options.Count == 0) return;
            m_Value = Mathf.Clamp(input, 0, m_Options.Count - 1);
            RefreshShownValue();
            if (sendCallback) m_OnValueChanged.Invoke(m_Value);
        }

        public void RefreshShownValue()
        {
            if (m_CaptionText == null) return;
            m_CaptionText.text = m_Value >= 0 && m_Value < m_Options.Count ? (m_Options[m_Value].text ?? "") : "";
        }

        public void AddOptions(List<OptionData> options) { m_Options.AddRange(options); RefreshShownValue(); }

        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }

        /// <summary>"index: option" followed by the list of options.</summary>
        public string ConsoleText
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(m_Value).Append(": ").Append(m_Value >= 0 && m_Value < m_Options.Count ? m_Options[m_Value].text : "").Append(" [");
                for (int i = 0; i < m_Options.Count; i++) sb.Append(i == 0 ? "" : " | ").Append(i).Append('=').Append(m_Options[i].text);
                return sb.Append(']').ToString();
            }
        }

        /// <summary>Chooses an option by index, or by its text.</summary>
        public void ConsoleInput(string input)
        {
            string s = (input ?? "").Trim();
            int index;
            if (!int.TryParse(s, out index))
            {
                index = m_Options.FindIndex(o => o.text == s);
                if (index < 0) { Debug.Log("Dropdown " + gameObject.name + ": no option " + input); return; }
            }
            if (!IsInteractable()) { Debug.Log("Dropdown " + gameObject.name + " is not interactable"); return; }
            value = index;
        }
    }
}
