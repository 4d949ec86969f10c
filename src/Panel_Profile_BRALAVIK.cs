/*
 * A profile panel that owns four sub-tabs and shows at most one of them at a time. Every tab
 * handler first deactivates all four, then activates its own tab if it has one, and dispatches the
 * event its content panel listens for. The header avatar, nickname and balances are read from
 * Global_Data.ServerInfo on enable, on avatar-update events, and whenever another panel calls
 * RefreshProfileView.
 */
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Lobby;
using UnityEngine;
using UnityEngine.UI;

public class Panel_Profile_BRALAVIK : Panel_Profile
{
    [SerializeField]
    private PanelTab panel_playstyle;

    [SerializeField]
    private PanelTab panel_mypoint;

    [SerializeField]
    private PanelTab panel_coupon;

    [SerializeField]
    private PanelTab panel_handhistory;

    [SerializeField]
    private Image profileInChat;

    [SerializeField]
    private Text nickName;

    [SerializeField]
    private Text goldBalance;

    [SerializeField]
    private Text coinBalance;


    protected override void Awake()
    {
        base.Awake();
        GlobalEventSystem.Instance.AddPrimaryListener(eEventType.OnClickProfile, new EventSystem.EventFunc(this.OnProfileClicked));
        // Registered as a secondary listener, so another popup's close broadcast also closes this
        // panel and its tabs.
        GlobalEventSystem.Instance.AddSecondaryListener(eEventType.OtherPopupClose, new EventSystem.EventFunc(this.OnClickClose));
        GlobalEventSystem.Instance.AddPrimaryListener(eEventType.UPDATE_PROFILE_IMAGE, new EventSystem.EventFunc(this.RefreshProfileView));
    }

    protected override void Hide()
    {
        // Tabs are only deactivated when the panel is actually open.
        if (this.IsOpend)
        {
            this.ClosePanels();
        }
        base.Hide();
    }

    private void ClosePanels()
    {
        this.panel_playstyle.Deactivate();
        this.panel_mypoint.Deactivate();
        this.panel_coupon.Deactivate();
        this.panel_handhistory.Deactivate();
    }

    private void OnEnable()
    {
        RefreshProfileView();
    }    

    public void RefreshProfileView()
    {
        profileInChat.sprite = Global_Sprite.GetAvatarSprite((AvatarType)Global_Data.ServerInfo.Avatar);
        nickName.text = Global_Data.ServerInfo.Nick;
        coinBalance.text = HoldemUtility.FormatChipAmount(Global_Data.ServerInfo.Money, false);
        goldBalance.text = HoldemUtility.FormatChipAmount(Global_Data.ServerInfo.Gold, false);
    }

    public override void OnClickClose()
    {
        this.ClosePanels();
        // Deactivates the tabs itself before calling the base hide overload.
        base.Hide(null);
    }

    public void OnProfileClicked()
    {
        // This panel is also registered for OtherPopupClose, so the dispatch reaches its own
        // OnClickClose before the play style tab is reopened below.
        GlobalEventSystem.Instance.Dispatch(eEventType.OtherPopupClose);
        this.OnClickTab(null);
        this.OnClickAvatar();
    }

    protected override void OnClickAvatar()
    {
        // The order matters: the other tabs are cleared, play style is activated, and then the
        // base avatar handling runs.
        this.ClosePanels();
        this.panel_playstyle.Activate();
        base.OnClickAvatar();
    }

    public void OnClickPlayStyle()
    {
        this.OnClickAvatar();
    }

    public void OnClickLimitControll()
    {
        // Activates no local tab; the limit panel opens itself from the dispatched event.
        this.ClosePanels();
        GlobalEventSystem.Instance.Dispatch(eEventType.OnClickMaxChange);
    }

    public void OnClickSafe()
    {
        this.ClosePanels();
        GlobalEventSystem.Instance.Dispatch(eEventType.OnClickSafeT1, 1);
    }

    public void OnClickMyPoint()
    {
        this.ClosePanels();
        this.panel_mypoint.Activate();
        // Both events are sent so the rakeback request and the shop point request each go out.
        GlobalEventSystem.Instance.Dispatch(eEventType.OnClickMyPoint);
        GlobalEventSystem.Instance.Dispatch(eEventType.OnClickMyShopPoint);
    }

    public void OnClickCoupon()
    {
        this.ClosePanels();
        this.panel_coupon.Activate();
        GlobalEventSystem.Instance.Dispatch(eEventType.OnClickCoupon);
    }

    public void OnClickHandhistory()
    {
        this.ClosePanels();
        this.panel_handhistory.Activate();
        GlobalEventSystem.Instance.Dispatch(eEventType.OnClickHandHistory);
    }
}
