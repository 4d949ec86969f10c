// Stand-in for the game's servers (not the real servers): player statistics for the stats chart (Graphic_GameChart,
// RequestFactory.Req_GetGameChart), the table's reports (game enter, sit-and-go result, barcode) and the log requests
// of the network test runner (NetworkTestRunner).
using System;
using System.Collections.Generic;
using System.Linq;
using App.Resources;
using Newtonsoft.Json.Linq;
using TALRAREL.Data;

namespace StandInServer
{
    public partial class Store
    {
        private readonly Dictionary<string, ProfileData> m_stats = new Dictionary<string, ProfileData>();
        private readonly List<string> m_logLines = new List<string>();

        /// <summary>Changes a player's statistics of one chart tab (1 Hold'em, 2 tournament, 3 sit-and-go) and money
        /// kind (auto 1: paid coin games, 0: the others) under the store's lock; the game servers record hands here.</summary>
        public void UpdateStats(int userIdx, int tab, int auto, System.Action<ProfileData> change)
        {
            lock (m_gate) change(Stats(userIdx, tab, auto));
        }

        /// <summary>The record as the chart reads it; a player with no hands has a best hand of -1.</summary>
        private ProfileData Stats(int userIdx, int tab, int auto)
        {
            string key = userIdx + "/" + tab + "/" + auto;
            if (!m_stats.TryGetValue(key, out ProfileData p))
                m_stats[key] = p = new ProfileData { BestJokbo = -1, Nick = FindByIdxLocked(userIdx)?.Nick ?? "" };
            return p;
        }

        /// <summary>The raw hand value, in PokerEvaluator.PHandJokbo's order, that the chart's reader
        /// (HoldemUtility.GetBlindLevelLabel) folds onto that hand's label slot.</summary>
        private static readonly int[] ChartHands = { 1, 2, 3, 4, 5, 8, 9, 10, 11, 13 };

        /// <summary>A hand shown down: the record keeps the best hand its player has shown.</summary>
        public static void ShowDown(ProfileData s, PokerEvaluator.PHandJokbo hand) { s.BestJokbo = Math.Max(s.BestJokbo, ChartHands[(int)hand]); }

        private Account FindByIdxLocked(int userIdx) { return m_byId.Values.FirstOrDefault(a => a.UserIdx == userIdx); }

        public JArray StatsReply(int userIdx, int tab, int auto)
        {
            lock (m_gate)
            {
                Account a = FindByIdxLocked(userIdx);
                if (a == null && userIdx < HoldemServer.BotIdx) return new JArray();
                ProfileData p = Stats(userIdx, tab, auto);
                if (a != null) p.Avata = a.Avatar;
                return new JArray { JObject.FromObject(p) };
            }
        }

        public int AddLogLine(string line) { lock (m_gate) { m_logLines.Add(line); return m_logLines.Count; } }
    }

    public partial class WebServer
    {
        /// <summary>The user index at a table position (0..8, as the client shows the table to the requester) of the
        /// requester's Hold'em table, or -1 (HoldemServer.PlayerAt).</summary>
        public Func<int, int, int> PlayerAt;

        private void AddStatsRoutes()
        {
            Add(StringTable.GetGameChartPath, "RequestFactory.Req_GetGameChart (stats chart)", GameChart);
            Add(() => "&data[0][data]={}", "NetworkTestRunner (log)", LogLine);
            Add(StringTable.GetGameEnterReportPath, "RequestFactory.GameId (game enter report)", r => Session(r, a => WebReply.Ok()));
            Add(StringTable.GetSitAndGoResultReportPath, "RequestFactory.GetRoomUID (sit-and-go result report)", r => Session(r, a => WebReply.Ok()));
            Add(StringTable.GetBarcodeInfoPath, "HistoryRequests.AsyncBarcodeInfo (barcode)", Barcode);
        }

        /// <summary>After every hand: {«GetResponseFlagKey»: 1} when the request carries a barcode («GetBarcodeKey»,
        /// ServerInfo.bno), else 0. (The two reports above are not read by their callers: a session check only.)</summary>
        private WebReply Barcode(WebRequestData req)
        {
            return Session(req, a => WebReply.Ok(new JObject { [StringTable.GetResponseFlagKey()] = string.IsNullOrEmpty(req.Field(StringTable.GetBarcodeKey())) ? 0 : 1 }));
        }

        /// <summary>«GetChartTabKey» the tab, «GetChartAutoKey» the money kind, «GetChartUserKey» the table position of
        /// the seat whose HUD opened the chart, as the requester sees his table: [that player's record], or [] for no
        /// player there.</summary>
        private WebReply GameChart(WebRequestData req)
        {
            return Session(req, a =>
            {
                if (!req.TryInt(StringTable.GetChartTabKey(), out int tab) || !req.TryInt(StringTable.GetChartAutoKey(), out int auto)
                    || !req.TryInt(StringTable.GetChartUserKey(), out int user))
                    return WebReply.Error(eErrorSymbol.PARAMETERERROR);
                int idx = PlayerAt == null ? -1 : PlayerAt(a.UserIdx, user);
                return WebReply.Ok(idx < 0 ? new JArray() : m_store.StatsReply(idx, tab, auto));
            });
        }

        /// <summary>A log line as the query of its url carries it; the reply is the number of lines kept.</summary>
        private WebReply LogLine(WebRequestData req)
        {
            string url = req.Url;
            int q = url.IndexOf('?');
            string line = string.Join(" ", ParseUrlEncoded(q < 0 ? "" : url.Substring(q + 1)).Select(kv => kv.Key + "=" + kv.Value));
            m_log("[web] log " + line);
            return WebReply.Ok(new JValue(m_store.AddLogLine(line)));
        }
    }
}
