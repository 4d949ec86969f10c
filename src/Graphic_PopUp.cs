using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Base of the table popups. Open while its GameObject is active; Awake closes it unless it was
/// shown before Awake ran. Subclasses fill their content and then call OnAfterShow to open.
/// </summary>
public class Graphic_PopUp : MonoBehaviour
{
    protected bool m_isOpen;

    public bool isOpen { get { return m_isOpen && gameObject.activeSelf; } }

    protected virtual void Awake()
    {
        if (!m_isOpen)
            gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens the popup; OnComplete runs once it is open. Showing an open popup keeps it open.
    /// The engine's UnityAction, as the overrides declare it (a global UnityAction delegate
    /// exists too, in EnumList.cs).
    /// </summary>
    public virtual void Show(UnityEngine.Events.UnityAction OnComplete = null)
    {
        bool wasOpen = isOpen;
        m_isOpen = true;
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
        if (!wasOpen)
            OnOpened();
        OnComplete?.Invoke();
    }

    /// <summary>
    /// Closes the popup, then runs callback. Closing a closed popup still runs the callback.
    /// </summary>
    public virtual void Hide(UnityAction callback = null)
    {
        bool wasOpen = isOpen;
        m_isOpen = false;
        gameObject.SetActive(false);
        if (wasOpen)
            OnClosed();
        callback?.Invoke();
    }

    /// <summary>
    /// Called by subclasses after they have set the content.
    /// </summary>
    protected void OnAfterShow()
    {
        Show();
    }

    /// <summary>
    /// Runs when a closed popup opens.
    /// </summary>
    protected virtual void OnOpened()
    {
    }

    /// <summary>
    /// Runs when an open popup closes.
    /// </summary>
    protected virtual void OnClosed()
    {
    }
}
