/*
 * Builds request URLs for one server by joining BaseUrl, a route segment from StringTable and the
 * given path. Kinds matching one of three shared route values get a fixed segment, and every other
 * kind puts its number between a prefix and a suffix.
 */
using App.Resources;
using TALRAREL.Data;

public class ServerEndpoint
{
    public ServerType Server;
    public int GameKind;
    public string BaseUrl;
    public bool IsSecure;

    public ServerEndpoint(ServerType server, int gameKind, string baseUrl, bool isSecure)
    {
        Server = server;
        GameKind = gameKind;
        BaseUrl = baseUrl;
        IsSecure = isSecure;
    }

    // 게임 종류별 경로 구분이 없는 서버인지 확인
    private bool UsesSharedRoute()
    {
        return GameKind == Global_Data.SharedRouteKind1
            || GameKind == Global_Data.SharedRouteKind2
            || GameKind == Global_Data.SharedRouteKind3;
    }

    public string BuildPath(string path)
    {
        // For GameKind 7 outside the shared set, the result is BaseUrl + GetText8855 + "7" +
        // GetText8856 + path; the other builders follow this with their own texts.
        if (UsesSharedRoute())
            return BaseUrl + StringTable.GetText8854() + path;
        return BaseUrl + StringTable.GetText8855() + GameKind.ToString() + StringTable.GetText8856() + path;
    }

    public string BuildFileUrl(string path)
    {
        if (UsesSharedRoute())
            return BaseUrl + StringTable.GetString278() + path;
        // GetString278 serves both as the shared segment and as the suffix after the kind.
        return BaseUrl + StringTable.GetString343() + GameKind.ToString() + StringTable.GetString278() + path;
    }

    public string BuildLobbyUrl(string path)
    {
        if (UsesSharedRoute())
            return BaseUrl + StringTable.GetText8857() + path;
        return BaseUrl + StringTable.GetText8858() + GameKind.ToString() + StringTable.GetText8859() + path;
    }

    public string BuildAdminUrl(string path)
    {
        if (UsesSharedRoute())
            return BaseUrl + StringTable.GetText8860() + path;
        return BaseUrl + StringTable.GetText8861() + GameKind.ToString() + StringTable.GetText8862() + path;
    }
}
