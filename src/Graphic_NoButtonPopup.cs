using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Message popup without buttons. SetEvent shows it; it closes by itself after autoCloseTime
/// seconds and then runs the close event.
/// </summary>
public class Graphic_NoButtonPopup : Graphic_PopUp
{
    [SerializeField] protected Text t_message;
    [SerializeField] protected float autoCloseTime = 2f;

    private UnityAction closeEvent;
    private Coroutine autoClose;

    public void SetDescription(string message)
    {
        if (t_message != null)
            t_message.text = message;
    }

    /// <summary>
    /// Shows the popup and restarts its timer, so a newer message gets the full time.
    /// </summary>
    public void SetEvent(UnityAction onClose)
    {
        closeEvent = onClose;
        Show();
        if (autoClose != null)
            StopCoroutine(autoClose);
        autoClose = StartCoroutine(CloseLater());
    }

    private IEnumerator CloseLater()
    {
        yield return new WaitForSeconds(autoCloseTime);
        autoClose = null;
        UnityAction close = closeEvent;
        closeEvent = null;
        Hide(close);
    }
}
