/*
 * Exposes the game's dialog and toast texts as static read-only properties, each of which forwards
 * straight to one parameterless accessor on StringTable and returns its result. Nothing is stored
 * in this class: every read calls the accessor again, so a caller that keeps the returned string
 * keeps that value, while a caller that reads the property each time gets whatever the accessor
 * returns at that moment. There is no shared state and no required order of calls; the properties
 * are independent of one another. Property names do not always match accessor names, so the
 * accessor, not the property name, decides which text a caller gets.
 */
using App.Resources;

/// <summary>
/// Dialog and toast texts of the game. Each is a hidden string with an accessor of its own in the string
/// table, read when the text is shown.
/// </summary>
public static class PopupMessages
{
    /// <summary>
    /// The numeric suffixes are only part of the names; these two properties read two separate
    /// accessors, and nothing here maps a number to a text, so a caller must pick the property by
    /// name.
    /// </summary>
    public static string AddOnError100 { get { return StringTable.Popup_AddOnError100(); } }
    public static string AddOnError200 { get { return StringTable.Popup_AddOnError200(); } }
    public static string AlreadyUsedId { get { return StringTable.Popup_AlreadyUsedId(); } }
    /// <summary>
    /// Separate from NEW_BUYIN_NOT_ENOUGH_CHIP further down; the two read different accessors even
    /// though both names speak of chips.
    /// </summary>
    public static string BRINGIN_NOT_ENOUGH_CHIP { get { return StringTable.Popup_BRINGIN_NOT_ENOUGH_CHIP(); } }
    public static string ConfirmPurchase { get { return StringTable.Popup_ConfirmPurchase(); } }
    public static string DuplicateLogin { get { return StringTable.Popup_DuplicateLogin(); } }
    public static string GAME_TXT_HOLDEM_NOHISTORY { get { return StringTable.Popup_GAME_TXT_HOLDEM_NOHISTORY(); } }
    /// <summary>
    /// GameLoginFailed, LOGIN_FAIL, LoginFailed and GameServerLoginFailed each read their own
    /// accessor, so changing one login-failure text leaves the others as they are.
    /// </summary>
    public static string GameLoginFailed { get { return StringTable.Popup_GameLoginFailed(); } }
    public static string InvalidDateMessage { get { return StringTable.Popup_InvalidDateMessage(); } }
    public static string InvalidGame { get { return StringTable.Popup_InvalidGame(); } }
    /// <summary>
    /// InvalidPhoneNumber reads Popup_InvalidPhoneNumber, while mzu below reads
    /// PopupInvalidPhoneNumber; these are two accessors, so the text shown depends on which
    /// property the caller uses.
    /// </summary>
    public static string InvalidPhoneNumber { get { return StringTable.Popup_InvalidPhoneNumber(); } }
    public static string LOGIN_FAIL { get { return StringTable.Popup_LOGIN_FAIL(); } }
    /// <summary>
    /// LackOfMoney, LackOfMoneyWithShop and NotEnoughMoney below read three different accessors,
    /// and none of them falls back to another, so pick by name.
    /// </summary>
    public static string LackOfMoney { get { return StringTable.Popup_LackOfMoney(); } }
    public static string LackOfMoneyWithShop { get { return StringTable.Popup_LackOfMoneyWithShop(); } }
    public static string LoginFailed { get { return StringTable.Popup_LoginFailed(); } }
    public static string NETWORK_EXIT_FORCE { get { return StringTable.Popup_NETWORK_EXIT_FORCE(); } }
    public static string NETWORK_WARNING_LOMMING { get { return StringTable.Popup_NETWORK_WARNING_LOMMING(); } }
    public static string NETWORK_WARNING_PLAYING { get { return StringTable.Popup_NETWORK_WARNING_PLAYING(); } }
    public static string NEW_BUYIN_NOT_ENOUGH_CHIP { get { return StringTable.Popup_NEW_BUYIN_NOT_ENOUGH_CHIP(); } }
    public static string NOTICE_LOGOUT { get { return StringTable.Popup_NOTICE_LOGOUT(); } }
    public static string NOTICE_NOT_ENOUGH_CHIPS { get { return StringTable.Popup_NOTICE_NOT_ENOUGH_CHIPS(); } }
    public static string NOTICE_NOT_ENOUGH_TICKETS { get { return StringTable.Popup_NOTICE_NOT_ENOUGH_TICKETS(); } }
    public static string NOTICE_TICKET_ERROR { get { return StringTable.Popup_NOTICE_TICKET_ERROR(); } }
    public static string NOTICE_TICKET_ERROR_2 { get { return StringTable.Popup_NOTICE_TICKET_ERROR_2(); } }
    public static string NOT_USER_NICK { get { return StringTable.Popup_NOT_USER_NICK(); } }
    /// <summary>
    /// NewLine and Separator also come from the table rather than being literals, so any text a
    /// caller builds by joining messages with them uses whatever the table returns.
    /// </summary>
    public static string NewLine { get { return StringTable.Popup_NewLine(); } }
    public static string NickChanged { get { return StringTable.Popup_NickChanged(); } }
    public static string NoChip { get { return StringTable.Popup_NoChip(); } }
    public static string NoRoom { get { return StringTable.Popup_NoRoom(); } }
    public static string NoRoom2 { get { return StringTable.Popup_NoRoom2(); } }
    public static string NotEnoughGems { get { return StringTable.Popup_NotEnoughGems(); } }
    public static string NotEnoughGold { get { return StringTable.Popup_NotEnoughGold(); } }
    public static string NotEnoughMoney { get { return StringTable.Popup_NotEnoughMoney(); } }
    public static string Notice { get { return StringTable.Popup_Notice(); } }
    public static string PasswordMismatch { get { return StringTable.Popup_PasswordMismatch(); } }
    public static string RECHECK_POINT { get { return StringTable.Popup_RECHECK_POINT(); } }
    public static string ReEntryFail { get { return StringTable.Popup_ReEntryFail(); } }
    public static string RegisterFailed { get { return StringTable.Popup_RegisterFailed(); } }
    public static string RegisterSuccess { get { return StringTable.Popup_RegisterSuccess(); } }
    public static string RoomDestroyed { get { return StringTable.Popup_RoomDestroyed(); } }
    public static string RoomUnavailable { get { return StringTable.Popup_RoomUnavailable(); } }
    public static string Separator { get { return StringTable.Popup_Separator(); } }
    public static string ServerDisconnected { get { return StringTable.Popup_ServerDisconnected(); } }
    public static string ServerFault { get { return StringTable.Popup_ServerFault(); } }
    /// <summary>
    /// Only the numbered variants listed here have properties: reentry errors 1, 3 and 8, and
    /// register errors 1 and 3 to 7. A number without a property here has no text in this class.
    /// </summary>
    public static string TOURNAMENT_CANCEL_ERR { get { return StringTable.Popup_TOURNAMENT_CANCEL_ERR(); } }
    public static string TOURNAMENT_REENTRY_ERR_1 { get { return StringTable.Popup_TOURNAMENT_REENTRY_ERR_1(); } }
    public static string TOURNAMENT_REENTRY_ERR_3 { get { return StringTable.Popup_TOURNAMENT_REENTRY_ERR_3(); } }
    public static string TOURNAMENT_REENTRY_ERR_8 { get { return StringTable.Popup_TOURNAMENT_REENTRY_ERR_8(); } }
    public static string TOURNAMENT_REGISTER_ERR_1 { get { return StringTable.Popup_TOURNAMENT_REGISTER_ERR_1(); } }
    public static string TOURNAMENT_REGISTER_ERR_3 { get { return StringTable.Popup_TOURNAMENT_REGISTER_ERR_3(); } }
    public static string TOURNAMENT_REGISTER_ERR_4 { get { return StringTable.Popup_TOURNAMENT_REGISTER_ERR_4(); } }
    public static string TOURNAMENT_REGISTER_ERR_5 { get { return StringTable.Popup_TOURNAMENT_REGISTER_ERR_5(); } }
    public static string TOURNAMENT_REGISTER_ERR_6 { get { return StringTable.Popup_TOURNAMENT_REGISTER_ERR_6(); } }
    public static string TOURNAMENT_REGISTER_ERR_7 { get { return StringTable.Popup_TOURNAMENT_REGISTER_ERR_7(); } }
    public static string TooMuchMoney { get { return StringTable.Popup_TooMuchMoney(); } }
    public static string TournamentFail { get { return StringTable.Popup_TournamentFail(); } }
    /// <summary>
    /// TournamentNoAddOn1 and 2 and TournamentNoRebuy1 to 4 are distinct accessors; the digit
    /// selects the accessor and does nothing else.
    /// </summary>
    public static string TournamentNoAddIn { get { return StringTable.Popup_TournamentNoAddIn(); } }
    public static string TournamentNoAddOn1 { get { return StringTable.Popup_TournamentNoAddOn1(); } }
    public static string TournamentNoAddOn2 { get { return StringTable.Popup_TournamentNoAddOn2(); } }
    public static string TournamentNoRebuy1 { get { return StringTable.Popup_TournamentNoRebuy1(); } }
    public static string TournamentNoRebuy2 { get { return StringTable.Popup_TournamentNoRebuy2(); } }
    public static string TournamentNoRebuy3 { get { return StringTable.Popup_TournamentNoRebuy3(); } }
    public static string TournamentNoRebuy4 { get { return StringTable.Popup_TournamentNoRebuy4(); } }
    public static string TournamentOutOfTime { get { return StringTable.Popup_TournamentOutOfTime(); } }
    public static string UNABLE_REQUEST_MY_NICK { get { return StringTable.Popup_UNABLE_REQUEST_MY_NICK(); } }
    public static string UNABLE_REQUEST_UN_CHECK { get { return StringTable.Popup_UNABLE_REQUEST_UN_CHECK(); } }
    public static string USER_OFFLINE { get { return StringTable.Popup_USER_OFFLINE(); } }
    public static string eText_Noti3 { get { return StringTable.Popup_eText_Noti3(); } }
    public static string e_msg_registerfull { get { return StringTable.Popup_e_msg_registerfull(); } }
    public static string gift_complete { get { return StringTable.Popup_gift_complete(); } }
    /// <summary>
    /// From here to CloseTermsConfirm the accessors use the prefix Popup with no underscore, unlike
    /// the lines above; when adding a property, check the exact accessor name in StringTable rather
    /// than deriving it from the property name.
    /// </summary>
    public static string SignUpSuccess { get { return StringTable.PopupSignUpSuccess(); } }
    public static string SignUpFailed { get { return StringTable.PopupSignUpFailed(); } }
    public static string NoApiServer { get { return StringTable.PopupNoApiServer(); } }
    public static string PasswordNotConfirmed { get { return StringTable.PopupPasswordNotConfirmed(); } }
    public static string InvalidPassword { get { return StringTable.PopupInvalidPassword(); } }
    /// <summary>
    /// Used under this name as it stands; it reads PopupInvalidPhoneNumber, not the
    /// Popup_InvalidPhoneNumber accessor that InvalidPhoneNumber reads.
    /// </summary>
    public static string mzu { get { return StringTable.PopupInvalidPhoneNumber(); } }
    public static string GameServerLoginFailed { get { return StringTable.PopupGameServerLoginFailed(); } }
    public static string TournamentStartsSoon { get { return StringTable.PopupTournamentStartsSoon(); } }
    public static string TournamentJoinBlocked { get { return StringTable.PopupTournamentJoinBlocked(); } }
    public static string TournamentNotStarted { get { return StringTable.PopupTournamentNotStarted(); } }
    public static string AccountNotRegistered { get { return StringTable.PopupAccountNotRegistered(); } }
    public static string CloseTermsConfirm { get { return StringTable.PopupCloseTermsConfirm(); } }
    /// <summary>
    /// The last two properties return to the Popup_ prefix; their names are used as they stand.
    /// </summary>
    public static string store_available_gift { get { return StringTable.Popup_store_available_gift(); } }
    public static string wanning { get { return StringTable.Popup_wanning(); } }
}
