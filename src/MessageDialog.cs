/*
 * A reusable popup: Open fills in a title, message and button label, stores an optional callback
 * and shows the popup by activating its GameObject. The OK handler runs the stored callback, or
 * hides the popup when none was given. The other public methods forward to Close, OnClickOk or
 * Open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public partial class MessageDialog : MonoBehaviour
{
    [SerializeField] private Text titleText;
    [SerializeField] private Text infoText;
    [SerializeField] private Text buttonText;
    [SerializeField] private Button button;

    /// <summary>
    /// Set on every Open; null means the OK button only closes the dialog.
    /// </summary>
    private UnityAction onButtonClicked;

    private void ResetAction()
    {
        onButtonClicked = null;
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void HideDialog()
    {
        gameObject.SetActive(false);
    }

    public void CancelDialog()
    {
        gameObject.SetActive(false);
    }

    public void DismissDialog()
    {
        gameObject.SetActive(false);
    }

    public void HideWindow()
    {
        gameObject.SetActive(false);
    }

    public void OnClickOk()
    {
        if (onButtonClicked == null)
        {
            Close();
            return;
        }

        // With a callback, the dialog stays visible unless the callback closes it.
        onButtonClicked?.Invoke();
    }

    public void InvokeOrClose()
    {
        OnClickOk();
    }

    public void ConfirmAndClose()
    {
        OnClickOk();
    }

    public void RunPendingAction()
    {
        OnClickOk();
    }

    public void HandleOkPressed()
    {
        OnClickOk();
    }

    public void Open(string title, string info, string buttonText, UnityAction action = null)
    {
        ResetAction();

        titleText.text = title;
        infoText.text = info;
        // The this qualifier is needed because the parameter shadows the field of the same name.
        this.buttonText.text = buttonText;
        onButtonClicked = action;
        gameObject.SetActive(true);
    }

    public void ShowDialog(string title, string info, string buttonText, UnityAction action = null)
    {
        Open(title, info, buttonText, action);
    }
}
