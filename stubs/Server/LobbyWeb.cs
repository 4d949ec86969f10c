// Stand-in for the game's servers (not the real servers): the web API routes of the lobby, each
// computed from the store (LobbyStore.cs) and the request. Routes, keys and reply classes are the ones the client's
// RequestFactory, HistoryRequests and TextRequestRunner use; replies that change a balance are the account's new
// UserMoneyUpdateData, as the client's RequestFactory applies them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using App.Resources;
using Newtonsoft.Json.Linq;
using TALRAREL.Data;
using TALRAREL.Lobby;

namespace StandInServer
{
    public partial class WebServer
    {
        /// <summary>Gem price of shop item idx (card backs, emoticons, slots): 10 gems per index.</summary>
        public static int GemPrice(int idx) { return idx * 10; }

        /// <summary>Daily missions: play so many games (the last one: claim the others); reward gold (the client keeps
        /// only missions with gold). Weekly: the same, seven times the games.</summary>
        private static readonly int[] MissionGoals = { 1, 3, 5, 10 };

        /// <summary>The tournament server that plays a lobby tournament (set by Servers).</summary>
        public Func<Tournament, GameServer> PlayedAt;

        /// <summary>Whether a user is logged in to the lobby (set by Servers from the lobby server).</summary>
        public Func<int, bool> IsOnline;

        private void AddLobbyRoutes()
        {
            Add(StringTable.GetGameRoomListPath, "RequestFactory.Game_UnopenGameRoomList (rooms)", r => Session(r, a => RoomList(r)));
            Add(StringTable.GetTournamentRoomListPath, "RequestFactory.Tournament_UnopenGameRoomList (tournaments)", r => Session(r, a => TournamentList(r, a)));
            Add(StringTable.GetCallbackPath, "TextRequestRunner.FetchWithCallback (tournament detail)", r => Session(r, a => TournamentDetail(r, a)));
            Add(StringTable.GetTextFlagPath, "TextRequestRunner.FetchTextFlag (tournament blinds)", r => Session(r, a => TournamentTab(r, (g, t) => g.BlindList(t))));
            Add(StringTable.GetFlagTextPath, "TextRequestRunner.FetchFlagText (tournament entrants, ranks)", r => Session(r, a => TournamentTab(r, (g, t) => g.Registered(t))));
            Add(StringTable.GetErrorPath, "TextRequestRunner.FetchWithError (tournament tables)", r => Session(r, a => TournamentTab(r, (g, t) => g.TableList(t))));
            Add(StringTable.GetStringFlagPath, "TextRequestRunner.FetchStringFlag (tournament prizes)", r => Session(r, a => TournamentTab(r, (g, t) => g.PrizeList(t))));
            Add(StringTable.GetConnListPath, "RequestFactory.ConnList (ConnList)", r => Session(r, a => WebReply.Ok(JArray.FromObject(m_store.Update(a.Id, x => x.Tables.ToList())))));
            Add(StringTable.GetBaccaratResultPath, "RequestFactory.Baccarat_GetResultData", r => Session(r, a => WebReply.Ok(new JArray())));
            Add(StringTable.GetSeatRequestPath, "RequestFactory.RequestSeat (seat)", r => Session(r, a => WebReply.Ok()));
            Add(StringTable.GetServerTimePath, "RequestFactory.GetServerTime", r => WebReply.Ok(JObject.FromObject(new TimeData { time = DateTime.Now })));
            Add(StringTable.GetDailyMissionListPath, "RequestFactory.DailyMissionList", r => Session(r, a => Missions(a, false)));
            Add(StringTable.GetWeeklyMissionListPath, "RequestFactory.WeeklyMissionList", r => Session(r, a => Missions(a, true)));
            Add(StringTable.GetDailyMissionRecvAllPath, "RequestFactory.DailyMissionRecvAll", r => Session(r, a => ClaimAll(a, false)));
            Add(StringTable.GetWeeklyMissionRecvAllPath, "RequestFactory.WeeklyMissionRecvAll", r => Session(r, a => ClaimAll(a, true)));
            Add(StringTable.GetMissionRecvPath, "RequestFactory.MissionRecv", r => Session(r, a => Claim(r, a)));
            Add(StringTable.GetMissionAlarmPath, "RequestFactory.cs_mission_alarm", r => Session(r, a => MissionAlarm(a)));
            Add(StringTable.GetCouponPath, "RequestFactory.cs_redeeming_coupons", r => Session(r, a => Coupon(r, a)));
            Add(StringTable.GetAttendanceStatusPath, "RequestFactory.cs_get_attendance_status", r => Session(r, a => WebReply.Ok()));
            Add(StringTable.GetMailboxListPath, "RequestFactory.cs_mailbox_list", r => Session(r, a => Inbox(a)));
            Add(StringTable.GetTicketListPath, "RequestFactory.cs_ticket_list", r => Session(r, a => WebReply.Ok(JObject.FromObject(new InBoxData { List = new InboxInnerData[0] }))));
            Add(StringTable.GetEmoticonListPath, "RequestFactory.cs_emoticon_list", r => Session(r, a => Owned(a)));
            Add(StringTable.GetEmoticonBoxListPath, "RequestFactory.EmoticonBoxList (premium avatars owned: none here)", r => Session(r, a => WebReply.Ok(JObject.FromObject(new EmoticonBoxData { List = new EmoticonBoxInnerData[0] }))));
            Add(StringTable.GetInboxReceivePath, "RequestFactory.DoReqActiveInbox", r => Session(r, a => Receive(a, r.TryInt(StringTable.GetInboxIdxKey(), out int i) ? i : -1)));
            Add(StringTable.GetMailboxReceiveAllPath, "RequestFactory.cs_mailbox_receive_all", r => Session(r, a => Receive(a, 0)));
            Add(StringTable.GetSelectCardPath, "RequestFactory.DoReqReqSelectCaseCardParam", r => Session(r, a => SelectCard(r, a)));
            Add(StringTable.GetBuyCardPath, "RequestFactory.DoReqBuyCardShopData", r => Session(r, a => Buy(r, a, x => x.Cards)));
            Add(StringTable.GetBuyEmoticonPath, "RequestFactory.DoReqBuyEmoticon", r => Session(r, a => Buy(r, a, x => x.Emoticons)));
            Add(StringTable.GetBuyEmoticonSlotPath, "RequestFactory.DoReqBuyEmoticonSlot", r => Session(r, a => Buy(r, a, null)));
            Add(StringTable.GetAvatarUpdatePath, "RequestFactory.UpdateAvatar (avatar)", r => Session(r, a => Avatar(r, a)));
            Add(StringTable.GetPurchaseVerifyPath, "RequestFactory.CreatePurchaseVerifyRequest", r => Session(r, a => PurchaseVerify(r, a)));
            Add(StringTable.GetPostPurchasePath, "RequestFactory.CreatePostPurchaseRequest", r => Session(r, a => Balance(a)));
            Add(StringTable.GetMyPointPath, "RequestFactory.MyPointRakebackGet", r => Session(r, a => MyPoints(a)));
            Add(StringTable.GetMyPointConvertPath, "RequestFactory.MyPointRakebackSet", r => Session(r, a => ConvertRake(r, a)));
            Add(StringTable.GetShopPointPath, "RequestFactory.ShopPointGet", r => Session(r, a => WebReply.Ok(JObject.FromObject(new MyShopPoint { gold_point = a.ShopPoint }))));
            Add(StringTable.GetShopPointConvertPath, "RequestFactory.ShopPointPlus", r => Session(r, a => ConvertShop(a)));
            Add(StringTable.GetBankInfoPath, "RequestFactory.GetBankInfo", r => Session(r, a => WebReply.Ok(JArray.FromObject(new[] { new BankInfo {
                Idx = a.UserIdx, BankName = a.BankName, AccountNumber = a.BankNumber, AccountHolder = a.Nick, UserIdx = a.UserIdx, UserId = a.Id } }))));
            Add(StringTable.GetAccountManagePath, "RequestFactory.GetAccountManage", r => Session(r, a => WebReply.Ok(JArray.FromObject(new[] { new Gaccount_manage {
                idx = 1, name = Options.Host, bank_name = "House bank", account = "900-000-001", depositor = Options.Host } }))));
            Add(StringTable.GetDWListPath, "RequestFactory.GetDWList", r => Session(r, a => DWList(r, a)));
            Add(StringTable.GetPostDWPath, "RequestFactory.PostDW", r => Session(r, a => PostDW(r, a)));
            Add(StringTable.GetLimitLossPath, "RequestFactory.LimitLossGet", r => Session(r, a => Limits(a)));
            Add(StringTable.GetLimitLossSetPath, "RequestFactory.LimitLossSet", r => Session(r, a => SetLimit(r, a)));
            Add(StringTable.GetLimitGameDatePath, "RequestFactory.SetLimitGameDate", r => Session(r, a => Exclude(r, a)));
            Add(StringTable.GetEnterCashLimitPath, "RequestFactory.cs_entercash_limit_change", r => Session(r, a => SetEnterCash(r, a)));
            Add(StringTable.GetSafeLogsPath, "RequestFactory.GetSafeLogs", r => Session(r, a => WebReply.Ok(JArray.FromObject(m_store.Update(a.Id, x => x.SafeLogs.ToList())))));
            Add(StringTable.GetSafeMoneyPath, "RequestFactory.UpdateSafeMoney", r => Session(r, a => Safe(r, a)));
            Add(StringTable.GetHistoryListPath, "HistoryRequests.GetHistoryData", r => Session(r, a => WebReply.Ok(JArray.FromObject(m_store.Update(a.Id, x => x.Hands.ToList())))));
            Add(StringTable.GetHistoryDetailPath, "HistoryRequests.GetHistoryDetail", r => Session(r, a => HandDetail(r, a)));
            Add(StringTable.GetInviteFindPath, "HistoryRequests.Req_InviteFind", r => Session(r, a => InviteFind(r)));
            Add(StringTable.GetDailyNoticePath, "RequestFactory.GetDailyNoticeData", r => Session(r, a => Notices()));
            Add(StringTable.GetEventNoticePath, "RequestFactory.EventNoticeGet", r => Session(r, a => WebReply.Ok(new JArray(
                m_store.Notices().Select(n => new JObject { [StringTable.GetString362()] = n })))));
        }

        private WebReply Balance(Account a)
        {
            return WebReply.Ok(m_store.Update(a.Id, acc => JObject.FromObject(new UserMoneyUpdateData { Money = acc.Money, Gold = acc.Gold, Gem = acc.Gem, Avata = acc.Avatar })));
        }

        private static long Long(WebRequestData r, string key)
        {
            return long.TryParse(r.Field(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out long v) ? v : 0;
        }

        // ---- rooms and tournaments ----

        private WebReply RoomList(WebRequestData r)
        {
            if (!r.TryInt(StringTable.GetGameKindKey(), out int kind) || !r.TryInt(StringTable.GetPaidKey(), out int paid))
                return WebReply.Error(eErrorSymbol.PARAMETERERROR);
            lock (m_store.Lock)
                return WebReply.Ok(JArray.FromObject(m_store.Rooms.Where(x => x.GameKind == kind && x.Paid == paid).Select(x => new GameRoomListData
                {
                    BigBlind = x.BigBlind, SmallBlind = x.SmallBlind, MinMoney = x.MinBuyIn, MaxMoney = x.MaxBuyIn, BuyIn = x.MinBuyIn,
                    UserCount = x.Seated, UserMaxCount = x.MaxPlayers, Title = x.Title, roomidx = x.Idx, Paid = x.Paid, gamekind = x.GameKind,
                    Friend = x.Friend ? 1 : 0, Ante = x.Ante, Port = kind == (int)GameType.SitAndGo ? m_options.SitAndGo : m_options.Holdem,
                    roomNo = x.RoomNo, ChannelNum = x.Channel, ChannelString = ""
                })));
        }

        private static string Time(DateTime t) { return t.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); }

        private int TournamentPort(Tournament t)
        {
            int n = m_options.Tournament.Count;
            return n == 0 ? 0 : m_options.Tournament[(int.Parse(t.Idx, CultureInfo.InvariantCulture) - 1) % n];
        }

        private WebReply TournamentList(WebRequestData r, Account a)
        {
            r.TryInt(StringTable.GetPaidKey(), out int paid);
            DateTime now = DateTime.UtcNow;
            lock (m_store.Lock)
                return WebReply.Ok(JArray.FromObject(m_store.Tournaments.Where(t => t.Paid == paid).Select(t => new TourRoomListData
                {
                    Idx = t.Idx, Port = TournamentPort(t), Title = t.Title, BuyIn = t.BuyIn.ToString(CultureInfo.InvariantCulture),
                    TotalPrize = (t.BuyIn * t.Entrants.Count).ToString(CultureInfo.InvariantCulture), BuyInTicketName = "", PrizeTicketName = "",
                    usercnt = t.Entrants.Count, minuser = t.MinUsers, maxuser = t.MaxUsers, isjoin = t.Entrants.Contains(a.UserIdx) ? 1 : 0,
                    RegStartTime = Time(t.RegStart), StartTime = Time(t.Start), statusview = t.Status(now), paid = t.Paid, addsign = t.LateRegSeconds
                })));
        }

        /// <summary>[TournamentRoomInfo] of the tournament «GetFirstKey» (its Idx): exactly one element, as the client reads it.</summary>
        private WebReply TournamentDetail(WebRequestData r, Account a)
        {
            Tournament t = m_store.FindTournament(r.Field(StringTable.GetFirstKey()));
            if (t == null) return WebReply.Error(eErrorSymbol.NOTOURNAMENT);
            Tuple<BlindLevel, TourneyRules> p = PlayedAt(t)?.Playing(t);
            if (p == null) return WebReply.Error(eErrorSymbol.NOTOURNAMENT);
            lock (m_store.Lock)
                return WebReply.Ok(JArray.FromObject(new[] { new TournamentRoomInfo
                {
                    Idx = t.Idx, Port = TournamentPort(t), Title = t.Title, BuyIn = t.BuyIn.ToString(CultureInfo.InvariantCulture),
                    BuyInTicketName = "", PrizeTicketName = "", TotalPrize = (t.BuyIn * t.Entrants.Count).ToString(CultureInfo.InvariantCulture),
                    breaktime = ((int)p.Item2.BreakSeconds / 60).ToString(CultureInfo.InvariantCulture),
                    breaktimerest = ((int)(p.Item2.BreakAfterLevel * p.Item2.LevelSeconds) / 60).ToString(CultureInfo.InvariantCulture),
                    blindleveltime = (int)p.Item2.LevelSeconds, startchip = t.StartChip, speed = 1,
                    StartTime = Time(t.Start), RegStartTime = Time(t.RegStart), usercount = t.Entrants.Count, isjoin = t.Entrants.Contains(a.UserIdx) ? 1 : 0,
                    minuser = t.MinUsers, maxuser = t.MaxUsers, BuyIn_Fee = t.Fee, blindlevel = p.Item1.No, SmallBlind = p.Item1.Small, BigBlind = p.Item1.Big, Ante = p.Item1.Ante,
                    statusview = t.Status(DateTime.UtcNow), paid = t.Paid, addsign = t.LateRegSeconds
                } }));
        }

        /// <summary>A tab of the tournament details, computed by the tournament server that plays it: the tournament is
        /// «GetFirstKey», its Idx (the lobby's details) or its title with the paid flag «GetSecondKey» (the table's rank tab
        /// sends its room name). No tournament, or no answer (the tables before the start), is NOTOURNAMENT.</summary>
        private WebReply TournamentTab(WebRequestData r, Func<GameServer, Tournament, object> tab)
        {
            string key = r.Field(StringTable.GetFirstKey());
            r.TryInt(StringTable.GetSecondKey(), out int paid);
            Tournament t;
            lock (m_store.Lock) t = m_store.Tournaments.FirstOrDefault(x => x.Idx == key) ?? m_store.Tournaments.FirstOrDefault(x => x.Title == key && x.Paid == paid);
            GameServer g = t == null ? null : PlayedAt(t);
            object o = g == null ? null : tab(g, t);
            return o == null ? WebReply.Error(eErrorSymbol.NOTOURNAMENT) : WebReply.Ok(JToken.FromObject(o));
        }

        // ---- missions, coupon, inbox ----

        /// <summary>Mission idx: 1-5 daily, 11-15 weekly (the last of each claims the others). Finish 0 in progress, 1 done,
        /// 3 claimed (MissionItem).</summary>
        private static List<MissionData> MissionList(Account a, bool weekly)
        {
            List<MissionData> list = new List<MissionData>();
            for (int i = 0; i <= MissionGoals.Length; i++)
            {
                int idx = (weekly ? 11 : 1) + i;
                bool last = i == MissionGoals.Length;
                int goal = last ? MissionGoals.Length : MissionGoals[i] * (weekly ? 7 : 1);
                int cnt = last ? a.Claimed.Count(c => c >= idx - MissionGoals.Length && c < idx) : Math.Min(a.MissionGames, goal);
                list.Add(new MissionData { Idx = idx, GameKind = 0, Title = "", RewardGold = (i + 1) * 1000L, EndCnt = goal, Cnt = cnt,
                    Finish = a.Claimed.Contains(idx) ? 3 : cnt >= goal ? 1 : 0 });
            }
            return list;
        }

        private WebReply Missions(Account a, bool weekly)
        {
            return WebReply.Ok(JArray.FromObject(m_store.Update(a.Id, x => MissionList(x, weekly))));
        }

        /// <summary>One claim: only a done, unclaimed mission; its gold goes to the account; reply the new balance.
        /// Refused: ALREADYUSE (claimed), OVERTIME (not done yet).</summary>
        private WebReply Claim(WebRequestData r, Account a)
        {
            if (!r.TryInt(StringTable.GetMissionIdxKey(), out int idx)) return WebReply.Error(eErrorSymbol.PARAMETERERROR);
            r.TryInt(StringTable.GetMissionWeeklyKey(), out int weekly);
            eErrorSymbol e = m_store.Update(a.Id, x =>
            {
                MissionData m = MissionList(x, weekly == 1).FirstOrDefault(d => d.Idx == idx);
                if (m == null) return eErrorSymbol.PARAMETERERROR;
                if (m.Finish == 3) return eErrorSymbol.ALREADYUSE;
                if (m.Finish == 0) return eErrorSymbol.OVERTIME;
                x.Claimed.Add(idx);
                x.Gold += m.RewardGold;
                return eErrorSymbol.SUCCESS;
            });
            return e == eErrorSymbol.SUCCESS ? Balance(a) : WebReply.Error(e);
        }

        private WebReply ClaimAll(Account a, bool weekly)
        {
            MissionRewardData sum = m_store.Update(a.Id, x =>
            {
                MissionRewardData d = new MissionRewardData();
                foreach (MissionData m in MissionList(x, weekly).Where(m => m.Finish == 1))
                {
                    x.Claimed.Add(m.Idx);
                    x.Gold += m.RewardGold;
                    d.rewardgold += m.RewardGold;
                }
                return d;
            });
            return WebReply.Ok(JArray.FromObject(new[] { sum }));
        }

        /// <summary>The badge: one entry per done, unclaimed mission.</summary>
        private WebReply MissionAlarm(Account a)
        {
            return WebReply.Ok(JArray.FromObject(m_store.Update(a.Id, x => MissionList(x, false).Concat(MissionList(x, true))
                .Where(m => m.Finish == 1).Select(m => new MissionAlarmData { title = m.Title }).ToList())));
        }

        /// <summary>CouponData{AMOUNT, MONEYTYPE 0 = money}; an unknown or used code is NOCOUPON.</summary>
        private WebReply Coupon(WebRequestData r, Account a)
        {
            long amount = m_store.RedeemCoupon(a.Id, r.Field(StringTable.GetCouponCodeKey()));
            return amount < 0 ? WebReply.Error(eErrorSymbol.NOCOUPON) : WebReply.Ok(JObject.FromObject(new CouponData { AMOUNT = amount, MONEYTYPE = 0 }));
        }

        private WebReply Inbox(Account a)
        {
            InboxInnerData[] list = m_store.Update(a.Id, x => x.Inbox.Where(g => !g.Received).Select(g => new InboxInnerData
            { Idx = g.Idx, Img = "", Title = "", SubTitle = "", ThirdTitle = "", Money = g.Money, Gold = g.Gold, Gem = g.Gem, UseTime = "", NEW = 1, TicketName = "" }).ToArray());
            return WebReply.Ok(JObject.FromObject(new InBoxData { InBox = list.Length, List = list }));
        }

        /// <summary>Receives gift idx (0: all): its money, gold and gems go to the account; reply the new balance.</summary>
        private WebReply Receive(Account a, int idx)
        {
            int n = m_store.Update(a.Id, x =>
            {
                int got = 0;
                foreach (InboxGift g in x.Inbox.Where(g => !g.Received && (idx == 0 || g.Idx == idx)))
                {
                    g.Received = true;
                    x.Money += g.Money;
                    x.Gold += g.Gold;
                    x.Gem += (int)g.Gem;
                    got++;
                }
                return got;
            });
            return n == 0 && idx != 0 ? WebReply.Error(eErrorSymbol.ALREADYUSE) : Balance(a);
        }

        /// <summary>What the account owns: emoticons and card backs, as EmoticonBoxData (usedeck 1 = the card back in use).</summary>
        private WebReply Owned(Account a)
        {
            EmoticonBoxInnerData[] list = m_store.Update(a.Id, x => x.Emoticons.Concat(x.Cards).Select(i => new EmoticonBoxInnerData
            { Idx = i, Img = "", Name = "", RemainTime = "", usedeck = x.CardBack == i ? 1 : 0 }).ToArray());
            return WebReply.Ok(JObject.FromObject(new EmoticonBoxData { CardBox = a.Cards.Count, List = list }));
        }

        private WebReply SelectCard(WebRequestData r, Account a)
        {
            if (!r.TryInt(StringTable.GetCardIdxKey(), out int idx)) return WebReply.Error(eErrorSymbol.PARAMETERERROR);
            return m_store.Update(a.Id, x => { if (!x.Cards.Contains(idx)) return false; x.CardBack = idx; return true; })
                ? WebReply.Ok() : WebReply.Error(eErrorSymbol.NOSHOPIDX);
        }

        /// <summary>Buys item idx for GemPrice(idx) gems: NOGEM when short, ALREADYSHOPIDX when owned; else the new balance.
        /// A slot (owned null) adds one emoticon slot.</summary>
        private WebReply Buy(WebRequestData r, Account a, Func<Account, HashSet<int>> owned)
        {
            if (!r.TryInt(StringTable.GetShopIdxKey(), out int idx) || idx <= 0) return WebReply.Error(eErrorSymbol.NOSHOPIDX);
            eErrorSymbol e = m_store.Update(a.Id, x =>
            {
                if (owned != null && owned(x).Contains(idx)) return eErrorSymbol.ALREADYSHOPIDX;
                if (x.Gem < GemPrice(idx)) return eErrorSymbol.NOGEM;
                x.Gem -= GemPrice(idx);
                if (owned != null) owned(x).Add(idx);
                else x.EmoticonSlots++;
                return eErrorSymbol.SUCCESS;
            });
            return e == eErrorSymbol.SUCCESS ? Balance(a) : WebReply.Error(e);
        }

        private WebReply Avatar(WebRequestData r, Account a)
        {
            if (!r.TryInt(StringTable.GetAvatarKey(), out int avatar) || avatar < 0) return WebReply.Error(eErrorSymbol.PARAMETERERROR);
            m_store.Update(a.Id, x => x.Avatar = avatar);
            return WebReply.Ok(JArray.FromObject(new[] { new AvataUpdateData { Avata = avatar } }));
        }

        /// <summary>A paid store receipt (only a test can make one) for product idx: idx * 100 gems; an empty receipt is refused.</summary>
        private WebReply PurchaseVerify(WebRequestData r, Account a)
        {
            if (!r.TryInt(StringTable.GetShopIdxKey(), out int idx) || string.IsNullOrEmpty(r.Field(StringTable.GetReceiptKey())))
                return WebReply.Error(eErrorSymbol.INAPPINVALIDATE);
            m_store.Update(a.Id, x => x.Gem += idx * 100);
            m_log("[web] purchase verified: account " + a.UserIdx + " product " + idx);
            return Balance(a);
        }

        private WebReply MyPoints(Account a)
        {
            return WebReply.Ok(m_store.Update(a.Id, x => JObject.FromObject(new MyPoint { gold = x.RakePoint, coin = x.RakePoint, UserGold = x.Gold, UserMoney = x.Money })));
        }

        /// <summary>Rake-back points become gold (type 1) or money (0); reply MyPoint after.</summary>
        private WebReply ConvertRake(WebRequestData r, Account a)
        {
            r.TryInt(StringTable.GetPointTypeKey(), out int type);
            m_store.Update(a.Id, x => { if (type == 1) x.Gold += x.RakePoint; else x.Money += x.RakePoint; x.RakePoint = 0; return true; });
            return MyPoints(a);
        }

        private WebReply ConvertShop(Account a)
        {
            m_store.Update(a.Id, x => { x.Money += x.ShopPoint; x.ShopPoint = 0; return true; });
            return WebReply.Ok(JObject.FromObject(new MyShopPoint { gold_point = 0 }));
        }

        // ---- deposit / withdraw, limits, safe ----

        /// <summary>State of a new request; the console's "dw ID ok|no" closes the oldest open one with one of the client's
        /// two closing states (GetString522 done, GetString452 refused).</summary>
        public const string DWOpen = "0";

        private WebReply DWList(WebRequestData r, Account a)
        {
            r.TryInt(StringTable.GetDWCountKey(), out int count);
            return WebReply.Ok(JArray.FromObject(m_store.Update(a.Id, x => x.DW.OrderByDescending(d => d.At).Take(count > 0 ? count : 20)
                .Select(d => new DWData { Type = d.Type, State = d.State }).ToList())));
        }

        /// <summary>Deposit (type 0) or withdraw (1) request: a withdrawal holds the amount at once (refused beyond the
        /// balance); a deposit waits for the console. Below 10000 is refused.</summary>
        private WebReply PostDW(WebRequestData r, Account a)
        {
            if (!r.TryInt(StringTable.GetDWTypeKey(), out int type) || !r.TryInt(StringTable.GetAmountKey(), out int amount) || amount < 10000)
                return WebReply.Error(eErrorSymbol.PARAMETERERROR);
            eErrorSymbol e = m_store.Update(a.Id, x =>
            {
                if (type == 1 && x.Money < amount) return eErrorSymbol.OVERMONEY;
                if (type == 1) x.Money -= amount;
                x.DW.Add(new DWRequest { Type = type, Amount = amount, State = DWOpen, At = DateTime.Now });
                return eErrorSymbol.SUCCESS;
            });
            m_log("[web] account " + a.UserIdx + (type == 0 ? " deposit" : " withdraw") + " request " + amount + ": " + e);
            return e == eErrorSymbol.SUCCESS ? WebReply.Ok() : WebReply.Error(e);
        }

        /// <summary>LimitLossData: each limit may be changed once (its count then 0); FreeLimitGameDate null = not excluded.</summary>
        private WebReply Limits(Account a)
        {
            return WebReply.Ok(m_store.Update(a.Id, x => JObject.FromObject(new LimitLossData { LimitPurchase = x.PurchaseLimit, TodayLimitLoseMoney = x.LossLimit,
                TodayLimitHourInit = x.LossLimitHour, LimitPurchaseCount = x.LimitsChanged.Contains("purchase") ? 0 : 1,
                TodayLimitCount = x.LimitsChanged.Contains("loss") ? 0 : 1, FreeLimitGameCount = x.LimitsChanged.Contains("date") ? 0 : 1,
                FreeLimitGameDate = x.ExcludedUntil == default(DateTime) ? null : Time(x.ExcludedUntil) })));
        }

        /// <summary>Purchase limit (no hours) or daily loss limit with its reset hour (0-23): a positive amount, once each
        /// (OVERCHANGEMAX after).</summary>
        private WebReply SetLimit(WebRequestData r, Account a)
        {
            if (!long.TryParse(r.Field(StringTable.GetLimitAmountKey()), NumberStyles.Integer, CultureInfo.InvariantCulture, out long amount) || amount <= 0)
                return WebReply.Error(eErrorSymbol.PARAMETERERROR);
            bool loss = r.TryInt(StringTable.GetLimitHoursKey(), out int hour);
            if (loss && (hour < 0 || hour > 23)) return WebReply.Error(eErrorSymbol.PARAMETERERROR);
            bool set = m_store.Update(a.Id, x =>
            {
                if (!x.LimitsChanged.Add(loss ? "loss" : "purchase")) return false;
                if (loss) { x.LossLimit = amount; x.LossLimitHour = hour; } else x.PurchaseLimit = amount;
                return true;
            });
            return set ? Limits(a) : WebReply.Error(eErrorSymbol.OVERCHANGEMAX);
        }

        /// <summary>Self-exclusion until a date typed as yyMMdd (the form sends 6 characters): from then on the lobby refuses
        /// the login until that day has passed. A date not after today is LESSDATE; once only.</summary>
        private WebReply Exclude(WebRequestData r, Account a)
        {
            if (!DateTime.TryParseExact(r.Field(StringTable.GetLimitDateKey()), "yyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime until))
                return WebReply.Error(eErrorSymbol.PARAMETERERROR);
            if (until.Date <= DateTime.UtcNow.Date) return WebReply.Error(eErrorSymbol.LESSDATE);
            if (!m_store.Update(a.Id, x => { if (!x.LimitsChanged.Add("date")) return false; x.ExcludedUntil = until.Date; return true; }))
                return WebReply.Error(eErrorSymbol.OVERCHANGEMAX);
            return Limits(a);
        }

        private WebReply SetEnterCash(WebRequestData r, Account a)
        {
            long amount = Long(r, StringTable.GetLimitAmountKey());
            if (amount < 0) return WebReply.Error(eErrorSymbol.PARAMETERERROR);
            m_store.Update(a.Id, x => x.EnterCashLimit = amount);
            return Limits(a);
        }

        /// <summary>Safe: a positive amount goes from the balance into the safe, a negative one back; more than there is
        /// is OVERMONEY / OVERGOLD. Reply SafeData; each move is logged.</summary>
        private WebReply Safe(WebRequestData r, Account a)
        {
            long money = Long(r, StringTable.GetSafeMoneyKey());
            long gold = Long(r, StringTable.GetSafeGoldKey());
            object result = m_store.Update(a.Id, x =>
            {
                if (money > x.Money || -money > x.SafeMoney) return (object)eErrorSymbol.OVERMONEY;
                if (gold > x.Gold || -gold > x.SafeGold) return eErrorSymbol.OVERGOLD;
                x.Money -= money; x.SafeMoney += money; x.Gold -= gold; x.SafeGold += gold;
                if (money != 0 || gold != 0) x.SafeLogs.Insert(0, new SafeLogData { Money = money, Gold = gold, RegDate = Time(DateTime.Now) });
                return new SafeData { Money = money, Gold = gold, SafeMoney = x.SafeMoney, SafeGold = x.SafeGold, UserMoney = x.Money, UserGold = x.Gold };
            });
            return result is SafeData d ? WebReply.Ok(JObject.FromObject(d)) : WebReply.Error((eErrorSymbol)result);
        }

        // ---- history, invites, notices ----

        private WebReply HandDetail(WebRequestData r, Account a)
        {
            string idx = r.Field(StringTable.GetHistoryIdxKey());
            HistoryInfo h = m_store.Update(a.Id, x => x.Hands.FirstOrDefault(y => y.Idx == idx));
            if (h == null) return WebReply.Error(eErrorSymbol.PARAMETERERROR);
            return WebReply.Ok(JArray.FromObject(new[] { new HistoryInfoDetail { Nick = a.Nick, BigBlind = h.BigBlind, WinLoseInfo = h.WinLoseInfo,
                HandCard = h.HandCard, CommunityCard = h.CommunityCard, Jokbo = h.Jokbo, Blind = "", PreFlop = "", Flop = "", Turn = "", River = "", JokboCard = "" } }));
        }

        /// <summary>A friend to invite, by nickname: NONICK when no account has it, NOONLINE when it is not in the lobby.</summary>
        private WebReply InviteFind(WebRequestData r)
        {
            string nick = r.Field(StringTable.GetInviteNickKey());
            Account f = m_store.Accounts().FirstOrDefault(x => !string.IsNullOrEmpty(nick) && x.Nick == nick);
            if (f == null) return WebReply.Error(eErrorSymbol.NONICK);
            if (IsOnline == null || !IsOnline(f.UserIdx)) return WebReply.Error(eErrorSymbol.NOONLINE);
            return WebReply.Ok(new JObject { ["UserIdx"] = f.UserIdx, ["Nick"] = f.Nick });
        }

        /// <summary>Notices of the console's "notice TEXT": images are blank names the image cache fails on quietly.</summary>
        private WebReply Notices()
        {
            List<string> all = m_store.Notices();
            return WebReply.Ok(JArray.FromObject(all.Select((t, i) => new NoticeData { idx = i + 1, Banner = 1, Title = t, SubTitle = "", Img = "notice_" + (i + 1) + ".png",
                BannerImg = "banner_" + (i + 1) + ".png", startDate = Time(DateTime.Now.Date), enddate = Time(DateTime.Now.Date.AddDays(7)), RegDate = Time(DateTime.Now.Date) }).ToList()));
        }
    }
}
