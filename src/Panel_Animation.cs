using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Base of the lobby, intro and table panels. A closed panel keeps its GameObject active, so the
/// coroutines a panel runs on itself go on after Hide (Panel_MultiTableRecovery.OnClickOK) and may
/// start while it is closed (the insurance panels): closing hides it through its CanvasGroup (alpha 0,
/// no raycasts), opening fades it in. Awake closes the panel, so every panel starts closed and the
/// first toggle opens it. The many opening names (Show, Open, OnShow, Show_Execute, PlayPanelAnim,
/// Commonsetting, Callback) all end in OnOpen, so an OnOpen override sees every opening.
/// </summary>
public class Panel_Animation : MonoBehaviour
{
    /// <summary>
    /// Read by panels that dispatch OtherPopupClose before they open (Panel_ShopRenewal.OnOpen).
    /// </summary>
    [SerializeField] protected bool isCloseOtherPopup;
    /// <summary>
    /// Length of the fade-in in seconds; used only when the panel has a CanvasGroup.
    /// </summary>
    [SerializeField] protected float animTime = 0.2f;

    protected bool m_isOpen;

    public bool isOpen { get { return m_isOpen && gameObject.activeSelf; } }

    private CanvasGroup Group
    {
        get
        {
            CanvasGroup cg = GetComponent<CanvasGroup>();
            return cg != null ? cg : gameObject.AddComponent<CanvasGroup>();
        }
    }
    public bool IsOpen { get { return isOpen; } }
    public bool isOn { get { return isOpen; } }
    public bool IsOn { get { return isOpen; } }

    /// <summary>
    /// Closes the panel unless something opened it before its Awake ran.
    /// </summary>
    protected virtual void Awake()
    {
        if (!m_isOpen)
            SetVisible(false);
    }

    private void SetVisible(bool visible)
    {
        CanvasGroup cg = Group;
        cg.DOKill();
        cg.alpha = visible ? 1f : 0f;
        cg.blocksRaycasts = visible;
    }

    /// <summary>
    /// The one place a panel opens. Opening an open panel only brings it to the front.
    /// </summary>
    public virtual void OnOpen()
    {
        bool wasOpen = isOpen;
        m_isOpen = true;
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
        if (!wasOpen)
        {
            SetVisible(true);
            Group.alpha = 0f;
            Group.DOFade(1f, animTime);
        }
    }

    /// <summary>
    /// Opens the panel; onComplete runs once it is open.
    /// </summary>
    public virtual void Show(UnityAction onComplete = null)
    {
        OnOpen();
        onComplete?.Invoke();
    }

    /// <summary>
    /// Closes the panel: ResetState runs first, then the panel is hidden and callback runs.
    /// Closing a closed panel still runs the callback.
    /// </summary>
    public virtual void Hide(UnityAction callback = null)
    {
        if (isOpen)
            ResetState();
        m_isOpen = false;
        SetVisible(false);
        callback?.Invoke();
    }

    public void TogglePanel()
    {
        if (isOpen)
            Hide();
        else
            Show();
    }

    public void Open() { Show(); }

    public void OnShow() { Show(); }

    public virtual void Show_Execute() { Show(); }

    public void PlayPanelAnim() { Show(); }

    /// <summary>
    /// Opens the panel once its content has been filled in (insurance panels).
    /// </summary>
    protected void Commonsetting() { Show(); }

    /// <summary>
    /// Opens the panel when the data it waited for has arrived.
    /// </summary>
    protected void Callback() { Show(); }

    /// <summary>
    /// Toggles, so callers check IsOn afterwards to see whether it opened.
    /// </summary>
    protected void OpenPanelAnimation() { TogglePanel(); }

    /// <summary>
    /// The close path of the panel's own close and back buttons. Panels that confirm before
    /// closing override it.
    /// </summary>
    protected virtual void Hide_Execute() { Hide(); }

    /// <summary>
    /// The panel's open/close button: closes an open panel through Hide_Execute and opens a closed
    /// one (the login panels open on the events that call it).
    /// </summary>
    public void CloseBtnClick()
    {
        if (isOpen)
            Hide_Execute();
        else
            Show();
    }

    public void OnClickBack()
    {
        if (isOpen)
            Hide_Execute();
    }

    /// <summary>
    /// Runs when an open panel is closed, before it is hidden.
    /// </summary>
    protected virtual void ResetState()
    {
    }
}
