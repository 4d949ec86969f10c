using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Popup with an OK button and a cancel/close button. Setting the message or either button's
/// event also shows the popup. OK hides the popup and runs the OK event, then the close event;
/// cancel/close hides it and runs the cancel event, then the close event. Each event runs at most
/// once: the stored events are cleared before they run.
/// </summary>
public class Graphic_ButtonPopup : Graphic_PopUp
{
    [SerializeField] protected Text t_message;

    protected UnityAction okEvent;
    protected UnityAction cancelEvent;
    protected UnityAction closeEvent;

    public void SetText(string message)
    {
        if (t_message != null)
            t_message.text = message;
        Show();
    }

    // The table panel passes a DialogOptions' OnConfirm, OnSecondary and OnClose through these three.
    public void SetDescription(UnityAction onConfirm) { AddOkButtonEvent(onConfirm); }

    public void SetButtonText(UnityAction onSecondary) { AddCancelButtonEvent(onSecondary); }

    public void SetEvent(UnityAction onClose)
    {
        closeEvent = onClose;
        Show();
    }

    public void AddOkButtonEvent(UnityAction action)
    {
        okEvent = action;
        Show();
    }

    public void AddCancelButtonEvent(UnityAction action)
    {
        cancelEvent = action;
        Show();
    }

    /// <summary>
    /// Toggles the popup; isOpen then tells whether it is open.
    /// </summary>
    protected void TogglePopup()
    {
        if (isOpen)
            Hide();
        else
            Show();
    }

    public virtual void OnClickOK()
    {
        UnityAction ok = okEvent;
        UnityAction close = closeEvent;
        ClearEvents();
        Hide();
        ok?.Invoke();
        close?.Invoke();
    }

    public virtual void OnClickCLOSE()
    {
        UnityAction cancel = cancelEvent;
        UnityAction close = closeEvent;
        ClearEvents();
        Hide();
        cancel?.Invoke();
        close?.Invoke();
    }

    private void ClearEvents()
    {
        okEvent = null;
        cancelEvent = null;
        closeEvent = null;
    }

    protected override void OnOpened()
    {
        ShowSound();
        PlayOpenSound();
    }

    protected override void OnClosed()
    {
        PlayCloseSound();
    }

    /// <summary>
    /// Sound hooks: ShowSound and PlayOpenSound play when the popup opens, PlayCloseSound when it closes.
    /// </summary>
    protected virtual void ShowSound()
    {
    }

    protected virtual void PlayOpenSound()
    {
    }

    protected virtual void PlayCloseSound()
    {
    }
}
