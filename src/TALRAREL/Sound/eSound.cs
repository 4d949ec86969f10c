/*
 * Groups sound identifiers into three enums: a single intro track, lobby table sounds for dealing
 * cards and betting actions, and interface sounds for clicks, tabs, popups, the shop and settings.
 */
namespace TALRAREL.Sound
{
	public enum INTRO_Sound
	{
		BGM
	}
	public enum LOBBY_Sound
	{
		BGM,
		BuyInPopupShow,
		MyTurn,
		Chip,
		ChipRaise,
		ChipFinish,
		Timer,
		CardDeal,
		CardFlip,
		CardOpen,
		TableCheck,
		ShowDown,
		Ante,
		Tension,
		Call,
		Check,
		Bet,
		Raise,
		Allin,
		Fold,
		Max,
		Quater,
		Pull,
		Half,
	}
	public enum UI_Sound
	{
		Click,
		SelectTab,
		PopUpShow,
		PopUpHide,
		ShopEnter,
		ShopExit,
		ShopBuy,
		SettingShow,
		SettingHide,
	}
}
