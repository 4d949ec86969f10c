using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TALRAREL.Event;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The global dialog. MessageDialog listens, as a secondary listener of GlobalEventSystem (so the
/// listeners survive Reset on scene loads), to the dialog events OneButtonT1, TwoButtonT1,
/// NoButtonT1 and MaintenanceT1, and to the toast events ToastT1, ToastInifinity and
/// ToastForceClose.
/// Dialogs: OK closes the dialog, then runs OnConfirm and OnClose; the second button of a
/// two-button dialog closes it, then runs OnSecondary and OnClose; a no-button dialog closes by
/// itself after noButtonTime seconds and then runs OnClose. A new dialog replaces the one shown
/// and the replaced one's callbacks never run. The title and button labels keep the texts the
/// dialog already has.
/// Toasts: ToastT1 shows the text for toastTime seconds, ToastInifinity until ToastForceClose.
/// </summary>
public partial class MessageDialog
{
    [SerializeField] private Button cancelButton;
    [SerializeField] private GameObject toastRoot;
    [SerializeField] private Text toastText;
    [SerializeField] private float noButtonTime = 2f;
    [SerializeField] private float toastTime = 2f;

    /// <summary>
    /// Every live dialog; the events go to the one that woke last.
    /// </summary>
    private static readonly List<MessageDialog> dialogs = new List<MessageDialog>();
    /// <summary>
    /// The event system the listeners were added to; a replaced GlobalEventSystem.Instance gets
    /// them again at the next dialog's Awake.
    /// </summary>
    private static GlobalEventSystem registeredOn;

    private DialogOptions options;
    private Coroutine autoClose;

    private void Awake()
    {
        dialogs.Add(this);
        RegisterListeners();

        // The toast has to stay visible while the dialog is closed, so it cannot stay under the
        // dialog's object.
        if (toastRoot != null && toastRoot.transform.IsChildOf(transform))
            toastRoot.transform.SetParent(transform.parent, false);
        if (toastRoot != null)
            toastRoot.SetActive(false);

        if (transform.parent == null)
        {
            DontDestroyOnLoad(gameObject);
            if (toastRoot != null && toastRoot.transform.parent == null)
                DontDestroyOnLoad(toastRoot);
        }

        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        dialogs.Remove(this);
    }

    private static MessageDialog Current()
    {
        for (int i = dialogs.Count - 1; i >= 0; i--)
        {
            if (dialogs[i] != null)
                return dialogs[i];
        }
        return null;
    }

    private static void RegisterListeners()
    {
        GlobalEventSystem events = GlobalEventSystem.Instance;
        if (events == null || registeredOn == events)
            return;
        registeredOn = events;

        events.AddSecondaryListener2<DialogOptions>(eEventType.OneButtonT1, o => { MessageDialog d = Current(); if (d != null) d.ShowOneButton(o); });
        events.AddSecondaryListener2<DialogOptions>(eEventType.TwoButtonT1, o => { MessageDialog d = Current(); if (d != null) d.ShowTwoButton(o); });
        events.AddSecondaryListener2<DialogOptions>(eEventType.NoButtonT1, o => { MessageDialog d = Current(); if (d != null) d.ShowNoButton(o); });
        events.AddSecondaryListener2<string>(eEventType.MaintenanceT1, s => { MessageDialog d = Current(); if (d != null) d.ShowOneButton(new DialogOptions(s)); });
        events.AddSecondaryListener2<string>(eEventType.ToastT1, s => { MessageDialog d = Current(); if (d != null) d.ShowToast(s, false); });
        events.AddSecondaryListener2<string>(eEventType.ToastInifinity, s => { MessageDialog d = Current(); if (d != null) d.ShowToast(s, true); });
        events.AddSecondaryListener(eEventType.ToastForceClose, () => { MessageDialog d = Current(); if (d != null) d.CloseToast(); });
    }

    public void ShowOneButton(DialogOptions o)
    {
        ShowOptions(o, true, false);
        Open(titleText.text, o.Label, buttonText.text, ConfirmOptions);
    }

    public void ShowTwoButton(DialogOptions o)
    {
        ShowOptions(o, true, true);
        Open(titleText.text, o.Label, buttonText.text, ConfirmOptions);
    }

    public void ShowNoButton(DialogOptions o)
    {
        ShowOptions(o, false, false);
        Open(titleText.text, o.Label, buttonText.text, CloseOptions);
        autoClose = StartCoroutine(CloseLater());
    }

    /// <summary>
    /// The second button of a two-button dialog.
    /// </summary>
    public void OnClickCancel()
    {
        DialogOptions o = options;
        options = null;
        Close();
        if (o == null)
            return;
        o.OnSecondary?.Invoke();
        o.OnClose?.Invoke();
    }

    private void ShowOptions(DialogOptions o, bool okButton, bool secondButton)
    {
        if (autoClose != null)
        {
            StopCoroutine(autoClose);
            autoClose = null;
        }
        options = o;
        if (button != null)
            button.gameObject.SetActive(okButton);
        if (cancelButton != null)
            cancelButton.gameObject.SetActive(secondButton);
    }

    private void ConfirmOptions()
    {
        DialogOptions o = options;
        options = null;
        Close();
        if (o == null)
            return;
        o.OnConfirm?.Invoke();
        o.OnClose?.Invoke();
    }

    private void CloseOptions()
    {
        DialogOptions o = options;
        options = null;
        Close();
        o?.OnClose?.Invoke();
    }

    private IEnumerator CloseLater()
    {
        yield return new WaitForSeconds(noButtonTime);
        autoClose = null;
        CloseOptions();
    }

    /// <summary>
    /// Without a toast object the text is shown as a no-button dialog.
    /// </summary>
    public void ShowToast(string message, bool infinite)
    {
        if (toastRoot == null || toastText == null)
        {
            ShowNoButton(new DialogOptions(message));
            return;
        }

        toastText.text = message;
        toastRoot.SetActive(true);

        CanvasGroup group = toastRoot.GetComponent<CanvasGroup>();
        if (group == null)
            group = toastRoot.AddComponent<CanvasGroup>();
        group.DOKill();
        group.alpha = 1f;
        // A fade from 1 to 1: the tween only holds the toast for toastTime.
        if (!infinite)
            group.DOFade(1f, toastTime).OnComplete(CloseToast);
    }

    public void CloseToast()
    {
        if (toastRoot == null)
            return;
        CanvasGroup group = toastRoot.GetComponent<CanvasGroup>();
        if (group != null)
            group.DOKill();
        toastRoot.SetActive(false);
    }
}
