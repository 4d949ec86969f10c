/*
 * Enumerates UI, lobby, table and network event identifiers without any explicit values, so each
 * member's integer is its position counted from None = 0. Blank lines only group related entries
 * and do not affect numbering. Inserting or removing a member shifts every later value, which
 * matters wherever the integer form rather than the name is kept or compared.
 */
namespace TALRAREL.Event
{
    public enum eEventType
    {
        /// <summary>
        /// None is 0, which equals default(eEventType), so an unset field reads as None.
        /// </summary>
        None,
        MaintenanceT1,
        ToastT1,
        ToastInifinity,
        ToastForceClose,
        InAppInit,
        OnClickGameStart,
        OnClicktaldeTecLogin,
        ShowAttermPanelT1,
        HideAttermPanel,
        SignUpSuccessT1,
        OnUpdateResolutionT1,
        DebugStart,
        Intro_LoadingStart,
        QA_ON,
        QA_OFF,

        /// <summary>
        /// Sixteen members come before this group, so VersionLoadSuccess is 16 and
        /// ShopRegisterSuccess ends the group at 27.
        /// </summary>
        VersionLoadSuccess,
        Lobby_Login_Try,
        Lobby_Login,
        Lobby_Login_Success,
        Lobby_Login_Fail,
        ReconnectSuccess,
        ConnectRetry,
        Lobby_Update_TCP_Status,
        Lobby_UpdateUserInfo,
        Lobby_UpdateRoomInfoT2,
        Lobby_SelectChannelT1,
        ShopRegisterSuccess,

        OnUpdateCardType,
        OnUpdateTableColor,
        OnUpdateCardColor,
        OnUpdateAttendance,
        OnUpdateMoneyUnitChange,
        OnUpdateSliderSettingChange,

        /// <summary>
        /// SendTourRegisterT1 is 34, and this group runs to TourCancleT2 at 41.
        /// </summary>
        SendTourRegisterT1,
        SendTourCancleT2,
        TourRegsiterPopupT1,
        TourLobbyRegsiterPopupT2,
        SendTourLobbyReentryT2,
        TourRegisterSuccessT2,
        AddTournamentWaitList,
        TourCancleT2,

        OnClickRegisterCancleT1,
        UpdateTournamentList,
        UpdateTournamentSuccessFailT1,

        ShowMultiTableRecoveryT1,
        CheckPlayingTournamentT1,

        UpdateTournamentJoinBtnT1,
        BannerViewOnOffT1,
        SendFriendInviteT1,
        RecvFriendInvite,
        SendFriendInviteAnswerT2,

        /// <summary>
        /// UpdateHoldemRoomList is 52, and this 23-member block ends at Holdem_DragT2 = 74.
        /// </summary>
        UpdateHoldemRoomList,
        ShowFriendRoomPopupT1,
        OnClickHoldemShop,
        Holdem_JoinT1,
        Holdem_JoinForceT1,
        Holdem_RoomMakeSuccess,
        Holdem_RoomInto,
        Holdem_OutT1,
        Holdem_OutAll,
        Holdem_Add,
        Holdem_TopUIUpdateT1,
        Holdem_ChangeBtnT1,
        Holdem_ChangeShowT2,
        Holdem_OnT1,
        Holdem_CameraChange,
        Holdem_JoinCancle,
        Holdem_RecvPreflopT1,
        Holdem_RecvBettingT1,
        Holdem_RecvBettingResultT1,
        Holdem_RecvGameRoomOutT1,
        Holdem_RecvGameSeatOnT1,
        Holdem_RecvGameInitT1,
        Holdem_DragT2,

        Holdem_OnClickMenu,
        TryGameClose,
        OnTerminateAllProcess,
        Holdem_UpdateStatus,
        Holdem_ForceUpdateStatusT1,
        Game_Login_Fail,
        ReLoginTry,
        SitandGo_Join,

        /// <summary>
        /// OneButtonT1 is 83 and CloseTournamentInfo is 90.
        /// </summary>
        OneButtonT1,
        TwoButtonT1,
        NoButtonT1,
        ShowWebView,
        MakeBlockT1,
        DestroyBlockT1,
        AllCloseNotice,
        CloseTournamentInfo,

        HideMissionNew,
        RefreshMissionNew,

        ShowInboxNew,
        HideInboxnNew,

        /// <summary>
        /// OnClickProfile is 95, and this group ends at OtherPopupClose = 101.
        /// </summary>
        OnClickProfile,
        OnClickAvatar,
        OnClickAvatarEdit,
        OnClickNickEditT1,
        OnLoginNickEdit,
        NickEditSuccess,
        OtherPopupClose,

        OnClickNotice,
        OnClickNoticeDetailT1,

        OnClickCoupon,
        OnClickSafe,
        OnClickSafeT1,
        UpdateSafe,
        OnClickHandHistory,

        OnClickMyPoint,
        OnClickMyShopPoint,
        OnClickBankBook,
        OnClickSafeHelp,

        OnClickInbox,
        RefreshInbox,

        UpdateCard,
        OnClickTicketT1,
        OnClickTicket,

        /// <summary>
        /// OnClickMission is 118, and the group ends at RefreshWeeklyMission = 122.
        /// </summary>
        OnClickMission,
        ShowDailyMissionT1,
        ShowWeeklyMissionT1,
        RefreshDailyMission,
        RefreshWeeklyMission,

        OnClickAttendance,
        OnClickSetting,
        SettingUpdate,
        HoldemSettingUpdate,

        OnClickMaxChange,
        OnClickMaxChangeT1,

        OnClickShop,
        OnClickShopRegisterT1,
        OnClickEmoticonPreviewT1,

        OnClickBackGameList,
        OnClickMakeRoomPopupT1,
        OnClickGoldHoldemRoomList,

        ShowHistoryDetail,
        OnClickSitAndGoRoomDetailT1,
        OnClickTourRoomDetailT2,
        TourRoomInfoUpdateT1,

        /// <summary>
        /// ShowRecvSuccess is 139, and this group ends at UpdateAutoReby = 149.
        /// </summary>
        ShowRecvSuccess,
        ShowBuySuccess,
        ShowRechargePopupT2,
        CheckShopOpen,
        UpateSound,
        UpdateMusic,
        UpdateVoice,
        UpdateEmoticon,
        UpdateEmoticonList,
        UpdateCardType,
        UpdateAutoReby,

        /// <summary>
        /// SendPing is 150, alone in its group.
        /// </summary>
        SendPing,

        ServerError,
        OnClickLogOut,
        CallLogOut,
        CurrentRoomExit,
        InputEscape,
        InputEscapeEnd,
        NetworkReconnectSuccess,
        BaccaratRoomMovePopup,
        UPDATE_PROFILE_IMAGE,
        Game_Game_Select_Right_Bottom_Button_Disable_Off,
        Game_Popup_Result_Zero_Card,
        OnClickDeleteTicketT1,
        TransTableText,
        /// <summary>
        /// The last member is 164, giving 165 members in total. Members appended after it leave
        /// every earlier value unchanged.
        /// </summary>
        T1AddTournamentWaitList,
    }
}
