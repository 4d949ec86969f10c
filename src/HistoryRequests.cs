using System.Collections;
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Network;

/// <summary>
/// Request routines of the table: hand history, barcode state and the friend search of the invite
/// popup. Like RequestFactory, each POSTs to the API server entry through NetworkClient.Send.
/// </summary>
public class HistoryRequests
{
    /// <summary>
    /// Recent hands of one table; the reply is HistoryInfo[].
    /// </summary>
    public static IEnumerator GetHistoryData(int tableIdx, OnResponseSuccess cb)
    {
        RequestBuilder cReq = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).BuildFileUrl(StringTable.GetHistoryListPath()))
            .AddIntField(StringTable.GetTableIdxKey(), tableIdx).AsPost();

        yield return NetworkClient.Send(cReq, cb, null);
    }

    /// <summary>
    /// Details of one hand (HistoryInfo.Idx); the reply is HistoryInfoDetail[].
    /// </summary>
    public static IEnumerator GetHistoryDetail(string idx, OnResponseSuccess cb)
    {
        RequestBuilder cReq = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).BuildFileUrl(StringTable.GetHistoryDetailPath()))
            .AddStringField(StringTable.GetHistoryIdxKey(), idx).AsPost();

        yield return NetworkClient.Send(cReq, cb, null);
    }

    /// <summary>
    /// Sent on every game init and finish; the reply is an object whose GetResponseFlagKey field
    /// holds 1 or 0.
    /// </summary>
    public static IEnumerator AsyncBarcodeInfo(string bno, OnResponseSuccess cb, OnResponseError cbError)
    {
        RequestBuilder cReq = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).BuildFileUrl(StringTable.GetBarcodeInfoPath()))
            .AddStringField(StringTable.GetBarcodeKey(), bno).AsPost();

        yield return NetworkClient.Send(cReq, cb, cbError);
    }

    /// <summary>
    /// Looks a player up by nick; the reply is InviteFindResult, NONICK / NOONLINE come as errors.
    /// </summary>
    public static IEnumerator Req_InviteFind(string nick, OnResponseSuccess cb, OnResponseError cbError)
    {
        RequestBuilder cReq = new RequestBuilder(Global_Data.FindServerByType(ServerType.API).BuildFileUrl(StringTable.GetInviteFindPath()))
            .AddStringField(StringTable.GetInviteNickKey(), nick).AsPost();

        yield return NetworkClient.Send(cReq, cb, cbError);
    }
}
