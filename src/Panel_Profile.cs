using TALRAREL.Data;
using UnityEngine;

/// <summary>
/// Base of the profile popup. Its tabs are opened through OnClickTab and the avatar tab; the
/// parameterless Hide and OnClickClose are the hooks the skinned profile overrides.
/// </summary>
public class Panel_Profile : Panel_Animation
{
    public bool IsOpend { get { return isOpen; } }

    /// <summary>
    /// Opens the popup and, when a tab is given, activates it (null opens without picking one).
    /// </summary>
    public virtual void OnClickTab(PanelTab tab)
    {
        Show();
        if (tab != null)
            tab.Activate();
    }

    /// <summary>
    /// The avatar (play style) tab; the base only makes sure the popup is open.
    /// </summary>
    protected virtual void OnClickAvatar()
    {
        Show();
    }

    protected virtual void Hide()
    {
        Hide(null);
    }

    public virtual void OnClickClose()
    {
        Hide();
    }
}
