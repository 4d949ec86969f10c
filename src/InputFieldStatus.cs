/*
 * Drives the look of a legacy InputField while it has focus. Awake adds Select and Deselect
 * entries to an EventTrigger, reusing one on the field or adding a new one. The BaseEventData
 * handlers pass the field's current text to the string handlers. Selecting hides the placeholder
 * and tints the field yellow; deselecting restores white and shows the placeholder only when no
 * text was entered. A separate long value can be stored through either setter.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InputFieldStatus : MonoBehaviour
{
    public InputField inputField;
    private Text placeholder;
    private Image fieldImage;
    private long wishBlockNum;

    private void HidePlaceholder_OnSelect(string _)
    {
        if (placeholder != null)
        {
            placeholder.gameObject.SetActive(false);
        }

        if (fieldImage != null)
        {
            fieldImage.color = Color.yellow;
        }
    }

    public void SetSavedKey(long a)
    {
        wishBlockNum = a;
    }

    private void ShowPlaceholder_OnDeselect(string _)
    {
        // The argument is the field's text when called from the deselect trigger, so typing "abc"
        // keeps the placeholder hidden and clearing the field brings it back.
        if (placeholder != null && string.IsNullOrEmpty(_))
        {
            placeholder.gameObject.SetActive(true);
        }

        if (fieldImage != null)
        {
            fieldImage.color = Color.white;
        }
    }

    /// <summary>
    /// This overload matches EventTrigger's BaseEventData callback signature, which is why the
    /// handlers exist in pairs.
    /// </summary>
    private void HidePlaceholder_OnSelect(BaseEventData _)
    {
        HidePlaceholder_OnSelect(inputField.text);
    }

    private void ShowPlaceholder_OnDeselect(BaseEventData _)
    {
        ShowPlaceholder_OnDeselect(inputField.text);
    }

    private void OnChangeValue(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
        }
    }

    private void Awake()
    {
        if (inputField != null)
        {
            // Reusing an existing EventTrigger keeps entries added elsewhere, and the new entries
            // are appended to them.
            var trigger = inputField.GetComponent<EventTrigger>();
            if (trigger == null)
                trigger = inputField.gameObject.AddComponent<EventTrigger>();

            var selectEntry = new EventTrigger.Entry
            {
                eventID = EventTriggerType.Select
            };
            selectEntry.callback.AddListener(HidePlaceholder_OnSelect);
            trigger.triggers.Add(selectEntry);

            var deselectEntry = new EventTrigger.Entry
            {
                eventID = EventTriggerType.Deselect
            };
            deselectEntry.callback.AddListener(ShowPlaceholder_OnDeselect);
            trigger.triggers.Add(deselectEntry);

            // If the placeholder graphic carries no legacy Text, this is null and the handlers
            // skip the placeholder step.
            placeholder = inputField.placeholder.GetComponent<Text>();
            fieldImage = inputField.GetComponent<Image>();
            inputField.onValueChanged.AddListener(OnChangeValue);
        }
        else
        {
            // Without an assigned field nothing is wired, and an error string from the string
            // table is logged instead.
            UnityEngine.Debug.LogError(App.Resources.StringTable.GetString577());
        }
    }

    public void StoreSavedKey(long a)
    {
        wishBlockNum = a;
    }
}
