/*
 * Lists UI events, from None at zero to showing notice or profile popups, closing edit popups, and
 * opening specific inbox or shop tabs.
 */
namespace TALRAREL.Network
{
	public enum eTREvent
	{
		None,
		ShowNoticePopup,
		ShowNoticeDetailPopup,
		ShowProfilePopup,
		CloseAvatarEditPopup,
		CloseNickEditPopup,
		ShowInboxGiftTab,
		ShowInboxTicketTab,
		ShowInboxCardTab,
		ShowInboxNoticeTab,
		ShowShopGemTab,
		ShowShopCardTab,
	}
}
