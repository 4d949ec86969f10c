using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Base of the lobby, intro and table panels. A panel is open while its GameObject is active:
/// opening activates it (and fades it in when the object carries a CanvasGroup), closing
/// deactivates it. Awake closes the panel, so every panel starts closed and the first toggle
/// opens it. The many opening names (Show, Open, OnShow, Show_Execute, PlayPanelAnim,
/// Commonsetting, Callback, cbb) all end in OnOpen, so an OnOpen override sees every opening.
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
    public bool IsOpen { get { return isOpen; } }
    public bool isOn { get { return isOpen; } }
    public bool IsOn { get { return isOpen; } }

    /// <summary>
    /// Closes the panel unless something opened it before its Awake ran. Subclasses register
    /// their listeners after base.Awake(), which still runs on the now inactive object.
    /// </summary>
    protected virtual void Awake()
    {
        if (!m_isOpen)
            gameObject.SetActive(false);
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
            PlayOpenTween();
    }

    private void PlayOpenTween()
    {
        CanvasGroup cg = GetComponent<CanvasGroup>();
        if (cg == null)
            return;
        cg.DOKill();
        cg.alpha = 0f;
        cg.DOFade(1f, animTime);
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
    /// Closes the panel: ResetState runs first, then the object is deactivated and callback runs.
    /// Closing a closed panel still runs the callback.
    /// </summary>
    public virtual void Hide(UnityAction callback = null)
    {
        if (isOpen)
            ResetState();
        m_isOpen = false;
        CanvasGroup cg = GetComponent<CanvasGroup>();
        if (cg != null)
            cg.DOKill();
        gameObject.SetActive(false);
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

    protected void cbb() { Show(); }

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
    /// Runs when an open panel is closed, before it is deactivated.
    /// </summary>
    protected virtual void ResetState()
    {
    }
}
