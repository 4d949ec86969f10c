using System;
using System.Collections;
using App.Resources;
using Newtonsoft.Json.Linq;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Network;
using UnityEngine.Events;

/// <summary>
/// Request routines of the lobby, shop, mission, inbox and table screens. Each one POSTs a form to
/// the API server entry (path built with BuildFileUrl, as NetworkRoutines does) and hands the reply
/// to the callback, through NetworkClient.Send; nothing is sent until the routine runs. Routines
/// without a callback apply the reply themselves: the ones that change the player's balance get the
/// new balance back (UserMoneyUpdateData) and refresh the lobby's user info.
/// </summary>
public class RequestFactory
{
    private static RequestBuilder ApiRequest(string path)
    {
        // The server entry is looked up on each call, so a changed server list applies to the next
        // request.
        return new RequestBuilder(Global_Data.FindServerByType(ServerType.API).BuildFileUrl(path));
    }

    #region 유저 정보
    /// <summary>
    /// Fetches the player's balance and avatar and shows them in the lobby.
    /// </summary>
    public static IEnumerator GetUserInfoData()
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetUserInfoPath()).AsPost();

        yield return NetworkClient.Send(cReq, ApplyUserInfo, null);
    }

    public static IEnumerator GetMyInfo() { return GetUserInfoData(); }
    public static IEnumerator DoReqUserMoneyUpdate() { return GetUserInfoData(); }
    public static IEnumerator CreateUserInfoRequest() { return GetUserInfoData(); }

    /// <summary>
    /// Lobby refresh after a shop registration or a reconnect with nothing to rejoin; the reply is
    /// the player's balance.
    /// </summary>
    public static IEnumerator LobbyRefresh()
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetLobbyRefreshPath()).AsPost();

        yield return NetworkClient.Send(cReq, ApplyUserInfo, null);
    }

    /// <summary>
    /// Copies a UserMoneyUpdateData reply into ServerInfo and lets the lobby redraw it. A null or
    /// unreadable reply changes nothing.
    /// </summary>
    private static void ApplyUserInfo(JToken arg)
    {
        UserMoneyUpdateData data = Global_Data.Function.ToObjectOrDefault<UserMoneyUpdateData>(arg);
        if (data == null || Global_Data.ServerInfo == null) return;

        Global_Data.ServerInfo.Money = data.Money;
        Global_Data.ServerInfo.Gold = data.Gold;
        Global_Data.ServerInfo.Gem = data.Gem;
        Global_Data.ServerInfo.Avatar = data.Avata;

        GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_UpdateUserInfo);
    }

    /// <summary>
    /// Reply of a request that only reports to the server; no caller reads it.
    /// </summary>
    private static void IgnoreResponse(JToken arg)
    {

    }
    #endregion

    #region 로비 / 방 목록
    public static IEnumerator ConnList(OnResponseSuccess cb)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetConnListPath()).AsPost();

        yield return NetworkClient.Send(cReq, cb, null);
    }

    /// <summary>
    /// Tournament rooms of one money kind (paid 1 or 0).
    /// </summary>
    public static IEnumerator Tournament_UnopenGameRoomList(int paid, OnResponseSuccess cb)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetTournamentRoomListPath())
            .AddIntField(StringTable.GetPaidKey(), paid).AsPost();

        yield return NetworkClient.Send(cReq, cb, null);
    }


    public static IEnumerator Game_UnopenGameRoomList(GameType gameType, int paid, OnResponseSuccess cb)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetGameRoomListPath())
            .AddIntField(StringTable.GetGameKindKey(), (int)gameType)
            .AddIntField(StringTable.GetPaidKey(), paid).AsPost();

        yield return NetworkClient.Send(cReq, cb, null);
    }

    public static IEnumerator Baccarat_GetResultData(OnResponseSuccess cb)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetBaccaratResultPath()).AsPost();

        yield return NetworkClient.Send(cReq, cb, null);
    }

    /// <summary>
    /// The reply is an array whose first element carries the UTKN token.
    /// </summary>
    public static IEnumerator GetUserToken(OnResponseSuccess cb, OnResponseError cbError)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetUserTokenPath()).AsPost();

        yield return NetworkClient.Send(cReq, cb, cbError);
    }

    public static IEnumerator RequestSeat(int gameId, int roomId, int seatId, OnResponseSuccess cb)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetSeatRequestPath())
            .AddIntField(StringTable.GetGameIdKey(), gameId)
            .AddIntField(StringTable.GetRoomIdKey(), roomId)
            .AddIntField(StringTable.GetSeatIdKey(), seatId).AsPost();

        yield return NetworkClient.Send(cReq, cb, null);
    }

    /// <summary>
    /// Sent by the table when the room has been entered; the reply is not read.
    /// </summary>
    public static IEnumerator GameId()
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetGameEnterReportPath()).AsPost();

        yield return NetworkClient.Send(cReq, IgnoreResponse, null);
    }

    /// <summary>
    /// Sent when the sit-and-go result popup opens; the reply is not read.
    /// </summary>
    public static IEnumerator GetRoomUID()
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetSitAndGoResultReportPath()).AsPost();

        yield return NetworkClient.Send(cReq, IgnoreResponse, null);
    }
    #endregion

    #region 아바타 / 닉네임
    public static IEnumerator EmoticonBoxList(OnResponseSuccess cb)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetEmoticonBoxListPath()).AsPost();

        yield return NetworkClient.Send(cReq, cb, null);
    }

    public static IEnumerator UpdateAvatar(int avatar, OnResponseSuccess cb)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetAvatarUpdatePath())
            .AddIntField(StringTable.GetAvatarKey(), avatar).AsPost();

        yield return NetworkClient.Send(cReq, cb, null);
    }

    public static IEnumerator GetNickData(OnResponseSuccess cb)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetNickDataPath()).AsPost();

        yield return NetworkClient.Send(cReq, cb, null);
    }

    /// <summary>
    /// Nick change from the lobby. Errors go to cbError (duplicate nick, no gem, ...).
    /// </summary>
    public static IEnumerator SetNicknameData(string nick, OnResponseSuccess cb, OnResponseError cbError)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetSetNickPath())
            .AddStringField(StringTable.GetNickKey(), nick).AsPost();

        yield return NetworkClient.Send(cReq, cb, cbError);
    }

    /// <summary>
    /// First nick of a new account, from the login screen.
    /// </summary>
    public static IEnumerator UpdateUserNick(string nick, OnResponseSuccess cb, OnResponseError cbError)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetUpdateNickPath())
            .AddStringField(StringTable.GetNickKey(), nick).AsPost();

        yield return NetworkClient.Send(cReq, cb, cbError);
    }

    public static IEnumerator Req_GetGameChart(int tab, int autoIdx, int hudIdx, OnResponseSuccess cb)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetGameChartPath())
            .AddIntField(StringTable.GetChartTabKey(), tab)
            .AddIntField(StringTable.GetChartAutoKey(), autoIdx)
            .AddIntField(StringTable.GetChartUserKey(), hudIdx).AsPost();

        yield return NetworkClient.Send(cReq, cb, null);
    }
    #endregion

    #region 미션
    /// <summary>
    /// Reads the server clock (TimeData) into serverCurTime, and sets dailyEnd to the next midnight
    /// and weeklyEnd to the next Monday midnight after it. Yielded by the mission panels before
    /// they start their countdowns.
    /// </summary>
    public static IEnumerator GetServerTime()
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetServerTimePath()).AsPost();

        yield return NetworkClient.Send(cReq, ApplyServerTime, null);
    }

    private static void ApplyServerTime(JToken arg)
    {
        TimeData data = Global_Data.Function.ToObjectOrDefault<TimeData>(arg);
        if (data == null) return;

        Global_Data.serverCurTime = data.time;
        Global_Data.dailyEnd = data.time.Date.AddDays(1);
        // Days until the next Monday: 7 on a Monday itself, so the end is always ahead.
        int toMonday = ((int)DayOfWeek.Monday - (int)data.time.DayOfWeek + 7) % 7;
        Global_Data.weeklyEnd = data.time.Date.AddDays(toMonday == 0 ? 7 : toMonday);
    }

    public static IEnumerator DailyMissionList(OnResponseSuccess cb)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetDailyMissionListPath()).AsPost();

        yield return NetworkClient.Send(cReq, cb, null);
    }

    public static IEnumerator WeeklyMissionList(OnResponseSuccess cb)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetWeeklyMissionListPath()).AsPost();

        yield return NetworkClient.Send(cReq, cb, null);
    }

    public static IEnumerator DailyMissionRecvAll(OnResponseSuccess cb)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetDailyMissionRecvAllPath()).AsPost();

        yield return NetworkClient.Send(cReq, cb, null);
    }

    public static IEnumerator WeeklyMissionRecvAll(OnResponseSuccess cb)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetWeeklyMissionRecvAllPath()).AsPost();

        yield return NetworkClient.Send(cReq, cb, null);
    }

    /// <summary>
    /// Claims one mission's reward. The reply is the new balance; the claimed list is then
    /// reloaded.
    /// </summary>
    public static IEnumerator MissionRecv(int idx, bool weekly)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetMissionRecvPath())
            .AddIntField(StringTable.GetMissionIdxKey(), idx)
            .AddIntField(StringTable.GetMissionWeeklyKey(), weekly ? 1 : 0).AsPost();

        yield return NetworkClient.Send(cReq, (JToken arg) =>
        {
            ApplyUserInfo(arg);
            GlobalEventSystem.Instance.Dispatch(weekly ? eEventType.RefreshWeeklyMission : eEventType.RefreshDailyMission);
        }, null);
    }

    public static IEnumerator cs_mission_alarm(OnResponseSuccess cb)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetMissionAlarmPath()).AsPost();

        yield return NetworkClient.Send(cReq, cb, null);
    }
    #endregion

    #region 쿠폰 / 출석
    public static IEnumerator cs_redeeming_coupons(string code, OnResponseSuccess cb)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetCouponPath())
            .AddStringField(StringTable.GetCouponCodeKey(), code).AsPost();

        yield return NetworkClient.Send(cReq, cb, null);
    }

    /// <summary>
    /// Asks for the attendance state again; the attendance panel redraws when it arrives.
    /// </summary>
    public static IEnumerator cs_get_attendance_status()
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetAttendanceStatusPath()).AsPost();

        yield return NetworkClient.Send(cReq, (JToken arg) =>
        {
            GlobalEventSystem.Instance.Dispatch(eEventType.OnUpdateAttendance);
        }, null);
    }
    #endregion

    #region 보관함
    /// <summary>
    /// done runs after cb, once the list has arrived.
    /// </summary>
    public static IEnumerator cs_mailbox_list(OnResponseSuccess cb, UnityAction done)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetMailboxListPath()).AsPost();

        yield return NetworkClient.Send(cReq, ThenRun(cb, done), null);
    }

    public static IEnumerator cs_ticket_list(OnResponseSuccess cb, UnityAction done)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetTicketListPath()).AsPost();

        yield return NetworkClient.Send(cReq, ThenRun(cb, done), null);
    }

    public static IEnumerator cs_emoticon_list(OnResponseSuccess cb, UnityAction done)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetEmoticonListPath()).AsPost();

        yield return NetworkClient.Send(cReq, ThenRun(cb, done), null);
    }

    /// <summary>
    /// Receives one inbox item. The reply is the new balance; the gift list is then reloaded.
    /// </summary>
    public static IEnumerator DoReqActiveInbox(int idx)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetInboxReceivePath())
            .AddIntField(StringTable.GetInboxIdxKey(), idx).AsPost();

        yield return NetworkClient.Send(cReq, ApplyUserInfoAndRefreshInbox, null);
    }

    public static IEnumerator cs_mailbox_receive_all()
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetMailboxReceiveAllPath()).AsPost();

        yield return NetworkClient.Send(cReq, ApplyUserInfoAndRefreshInbox, null);
    }

    /// <summary>
    /// Chooses an owned card back. The reply is not read; the inbox reloads its list.
    /// </summary>
    public static IEnumerator DoReqReqSelectCaseCardParam(int idx)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetSelectCardPath())
            .AddIntField(StringTable.GetCardIdxKey(), idx).AsPost();

        yield return NetworkClient.Send(cReq, (JToken arg) =>
        {
            GlobalEventSystem.Instance.Dispatch(eEventType.RefreshInbox);
        }, null);
    }

    private static void ApplyUserInfoAndRefreshInbox(JToken arg)
    {
        ApplyUserInfo(arg);
        GlobalEventSystem.Instance.Dispatch(eEventType.RefreshInbox);
    }

    private static OnResponseSuccess ThenRun(OnResponseSuccess cb, UnityAction done)
    {
        return (JToken arg) =>
        {
            if (cb != null) cb(arg);
            if (done != null) done();
        };
    }
    #endregion

    #region 공지
    public static IEnumerator GetDailyNoticeData(int kind, OnResponseSuccess cb)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetDailyNoticePath())
            .AddIntField(StringTable.GetNoticeKindKey(), kind).AsPost();

        yield return NetworkClient.Send(cReq, cb, null);
    }

    public static IEnumerator EventNoticeGet(OnResponseSuccess cb, OnResponseError cbError)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetEventNoticePath()).AsPost();

        yield return NetworkClient.Send(cReq, cb, cbError);
    }
    #endregion

    #region 상점
    /// <summary>
    /// Buys one emoticon with gems. The reply is the new balance; the emoticon lists reload.
    /// </summary>
    public static IEnumerator DoReqBuyEmoticon(int idx)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetBuyEmoticonPath())
            .AddIntField(StringTable.GetShopIdxKey(), idx).AsPost();

        yield return NetworkClient.Send(cReq, ApplyPurchase, null);
    }

    public static IEnumerator DoReqBuyEmoticonSlot(int idx)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetBuyEmoticonSlotPath())
            .AddIntField(StringTable.GetShopIdxKey(), idx).AsPost();

        yield return NetworkClient.Send(cReq, ApplyPurchase, null);
    }

    public static IEnumerator DoReqBuyCardShopData(int idx)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetBuyCardPath())
            .AddIntField(StringTable.GetShopIdxKey(), idx).AsPost();

        yield return NetworkClient.Send(cReq, ApplyPurchase, null);
    }

    private static void ApplyPurchase(JToken arg)
    {
        ApplyUserInfo(arg);
        GlobalEventSystem.Instance.Dispatch(eEventType.UpdateEmoticonList);
        GlobalEventSystem.Instance.Dispatch(eEventType.ShowBuySuccess);
    }

    /// <summary>
    /// Sends a store receipt for the server to check. productIdx is the shop index of the product.
    /// </summary>
    public static IEnumerator CreatePurchaseVerifyRequest(int productIdx, string receipt, OnResponseSuccess cb, OnResponseError cbError)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetPurchaseVerifyPath())
            .AddIntField(StringTable.GetShopIdxKey(), productIdx)
            .AddStringField(StringTable.GetReceiptKey(), receipt).AsPost();

        yield return NetworkClient.Send(cReq, cb, cbError);
    }

    /// <summary>
    /// Sent after a verified purchase; the reply is the new balance.
    /// </summary>
    public static IEnumerator CreatePostPurchaseRequest()
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetPostPurchasePath()).AsPost();

        yield return NetworkClient.Send(cReq, ApplyUserInfo, null);
    }

    public static IEnumerator MyPointRakebackGet(OnResponseSuccess cb)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetMyPointPath()).AsPost();

        yield return NetworkClient.Send(cReq, cb, null);
    }

    /// <summary>
    /// Converts rakeback points; pointType 1 = gold, 0 = money.
    /// </summary>
    public static IEnumerator MyPointRakebackSet(OnResponseSuccess cb, int pointType)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetMyPointConvertPath())
            .AddIntField(StringTable.GetPointTypeKey(), pointType).AsPost();

        yield return NetworkClient.Send(cReq, cb, null);
    }

    public static IEnumerator ShopPointGet(OnResponseSuccess cb)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetShopPointPath()).AsPost();

        yield return NetworkClient.Send(cReq, cb, null);
    }

    /// <summary>
    /// Converts shop points; pointType 1 = coin, 0 = the other kind.
    /// </summary>
    public static IEnumerator ShopPointPlus(OnResponseSuccess cb, int pointType)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetShopPointConvertPath())
            .AddIntField(StringTable.GetPointTypeKey(), pointType).AsPost();

        yield return NetworkClient.Send(cReq, cb, null);
    }
    #endregion

    #region 입출금
    public static IEnumerator GetBankInfo(int userIdx, OnResponseSuccess cb, OnResponseError cbError)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetBankInfoPath())
            .AddIntField(StringTable.GetUserIdxKey(), userIdx).AsPost();

        yield return NetworkClient.Send(cReq, cb, cbError);
    }

    public static IEnumerator GetAccountManage(int userIdx, OnResponseSuccess cb, OnResponseError cbError)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetAccountManagePath())
            .AddIntField(StringTable.GetUserIdxKey(), userIdx).AsPost();

        yield return NetworkClient.Send(cReq, cb, cbError);
    }

    public static IEnumerator GetDWList(int userIdx, int request, int count, int page, OnResponseSuccess cb, OnResponseError cbError)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetDWListPath())
            .AddIntField(StringTable.GetUserIdxKey(), userIdx)
            .AddIntField(StringTable.GetDWRequestKey(), request)
            .AddIntField(StringTable.GetDWCountKey(), count)
            .AddIntField(StringTable.GetDWPageKey(), page).AsPost();

        yield return NetworkClient.Send(cReq, cb, cbError);
    }

    /// <summary>
    /// Deposit (type 0) or withdraw (type 1) request for amount; money is the balance at sending.
    /// </summary>
    public static IEnumerator PostDW(int userIdx, int type, int amount, string userId, int kind, string money, OnResponseSuccess cb, OnResponseError cbError)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetPostDWPath())
            .AddIntField(StringTable.GetUserIdxKey(), userIdx)
            .AddIntField(StringTable.GetDWTypeKey(), type)
            .AddIntField(StringTable.GetAmountKey(), amount)
            .AddStringField(StringTable.GetUserIdKey(), userId)
            .AddIntField(StringTable.GetDWKindKey(), kind)
            .AddStringField(StringTable.GetMoneyKey(), money).AsPost();

        yield return NetworkClient.Send(cReq, cb, cbError);
    }
    #endregion

    #region 손실 한도
    public static IEnumerator LimitLossGet(OnResponseSuccess cb)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetLimitLossPath()).AsPost();

        yield return NetworkClient.Send(cReq, cb, null);
    }

    /// <summary>
    /// Sets the purchase limit. done runs after cb once the server has accepted it.
    /// </summary>
    public static IEnumerator LimitLossSet(string amount, OnResponseSuccess cb, UnityAction done)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetLimitLossSetPath())
            .AddStringField(StringTable.GetLimitAmountKey(), amount).AsPost();

        yield return NetworkClient.Send(cReq, ThenRun(cb, done), null);
    }

    /// <summary>
    /// Sets the loss limit for a period of hours.
    /// </summary>
    public static IEnumerator LimitLossSet(string amount, int hours, OnResponseSuccess cb, UnityAction done)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetLimitLossSetPath())
            .AddStringField(StringTable.GetLimitAmountKey(), amount)
            .AddIntField(StringTable.GetLimitHoursKey(), hours).AsPost();

        yield return NetworkClient.Send(cReq, ThenRun(cb, done), null);
    }

    public static IEnumerator SetLimitGameDate(string date, OnResponseSuccess cb)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetLimitGameDatePath())
            .AddStringField(StringTable.GetLimitDateKey(), date).AsPost();

        yield return NetworkClient.Send(cReq, cb, null);
    }

    public static IEnumerator cs_entercash_limit_change(string amount, OnResponseSuccess cb)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetEnterCashLimitPath())
            .AddStringField(StringTable.GetLimitAmountKey(), amount).AsPost();

        yield return NetworkClient.Send(cReq, cb, null);
    }
    #endregion

    #region 금고
    public static IEnumerator GetSafeLogs(OnResponseSuccess cb)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetSafeLogsPath()).AsPost();

        yield return NetworkClient.Send(cReq, cb, null);
    }

    /// <summary>
    /// Moves money and gold between the balance and the safe; a positive amount goes in, a
    /// negative one comes out.
    /// </summary>
    public static IEnumerator UpdateSafeMoney(OnResponseSuccess cb, OnResponseError cbError, long money, long gold, string memo)
    {
        RequestBuilder cReq = ApiRequest(StringTable.GetSafeMoneyPath())
            .AddStringField(StringTable.GetSafeMoneyKey(), money.ToString())
            .AddStringField(StringTable.GetSafeGoldKey(), gold.ToString())
            .AddStringField(StringTable.GetSafeMemoKey(), memo).AsPost();

        yield return NetworkClient.Send(cReq, cb, cbError);
    }
    #endregion
}
