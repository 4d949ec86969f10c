// Stand-in for the game's servers (not the real servers): one Hold'em cash table of the Hold'em server (Holdem.cs),
// its seats and its dealer. The dealer runs on its own thread; what the players send is applied under the table's
// lock. Per-seat arrays are indexed by seat number (Packets.MAX_SEAT), cards are 1..52 as the client reads them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TALRAREL.Data;
using static Packets;
using Comparer = TALRAREL.Data.Global_Data.Function.HandComparer;
using Hand = PokerEvaluator.PHandJokbo;

namespace StandInServer
{
    public class HoldemTable
    {
        public class Player
        {
            public HoldemServer.Conn Conn;          // null for the server's own players
            public int UserIdx;
            public string Nick;
            public int Seat;
            public long Stack;
            public long Street;                     // bet in this betting round
            public long Total;                      // bet in this hand
            public int[] Cards;
            public bool InHand, Folded, AllIn, Acted, Away, LeftSeat, Booked, Gone;
            public bool WaitBB;                     // not dealt in until the big blind reaches the seat
            public long AutoRebuy;
            public int AddOns;
            public long Start;                      // stack when the hand began
            public Tally Action;                    // the user's answer to the turn
            public int[] Acts = new int[4];         // this hand's folds, checks, calls, raises (BetType order)
            public int FoldStreet;                  // street of the fold (0 preflop .. 3 river)
            public bool PutInPreflop;               // called or raised preflop
            public bool Bot { get { return Conn == null; } }
        }

        public readonly Room Room;
        public readonly int No;
        public int FriendNo;                        // a friend room's number, joined by it (0 for the public tables)
        public readonly Player[] Seats = new Player[MAX_SEAT];
        private readonly List<HoldemServer.Conn> m_conns = new List<HoldemServer.Conn>();
        private readonly HoldemServer m_server;
        private readonly Store m_store;
        private readonly Action<string> m_log;
        private readonly object m_gate = new object();
        private volatile bool m_stopped;
        private int m_dealer = -1, m_big = -1, m_hand, m_turn = -1, m_street;
        private long m_bet, m_pot;
        private readonly List<int> m_board = new List<int>();
        private List<int> m_deck;
        private Player m_insured;
        private long m_insuredPayout, m_premium, m_insurance;
        private int[] m_insuredOuts;
        private bool m_insuranceAnswered, m_insuranceOffered;

        public HoldemTable(HoldemServer server, Store store, Action<string> log, Room room, int no)
        {
            m_server = server;
            m_store = store;
            m_log = log;
            Room = room;
            No = no;
            // Two or three of the server's own players sit at every table (one at a table for two).
            int bots = Math.Min(2 + no % 2, SeatCount - 1);
            for (int i = 0; i < bots; i++)
                Seats[SeatCount - 1 - i] = new Player { UserIdx = HoldemServer.BotIdx + no * 10 + i, Nick = "Bot" + no + "_" + (i + 1), Seat = SeatCount - 1 - i, Stack = room.MaxBuyIn / 2 };
        }

        public int SeatCount { get { return Math.Min(MAX_SEAT, Room.MaxPlayers > 0 ? Room.MaxPlayers : MAX_SEAT); } }

        public bool InHand { get; private set; }

        public bool HasFreeSeat() { lock (m_gate) return Enumerable.Range(0, SeatCount).Any(i => Seats[i] == null); }

        public Player Find(int userIdx) { lock (m_gate) return Seats.FirstOrDefault(p => p != null && p.UserIdx == userIdx); }

        /// <summary>The user index at a seat as the client shows it to the player at seat own: position 0 is his own seat,
        /// then round the table of 6 or 9 seats (Data_Holdem.SetReadyStatusPosition); -1 for an empty seat.</summary>
        public int UserAt(int own, int position)
        {
            lock (m_gate)
            {
                Player p = Seats[(own + position) % (Room.MaxPlayers == 6 ? 6 : MAX_SEAT)];
                return p == null ? -1 : p.UserIdx;
            }
        }

        public void Start() { new Thread(Dealer) { IsBackground = true, Name = "holdem table " + No }.Start(); }

        public void Stop() { m_stopped = true; }

        private void Log(string text) { m_log("[holdem] table " + No + ": " + text); }

        // ---- players ----

        public void Enter(HoldemServer.Conn c)
        {
            lock (m_gate)
            {
                c.Table = this;
                if (!m_conns.Contains(c)) m_conns.Add(c);
                Player held = Mine(c);
                if (held != null) { held.Conn = c; Listed(held, 0); }    // back at the seat it kept
            }
        }

        /// <summary>The account's entry for this table in its connection list: in it while seated, disconn 1 once the
        /// table's connection dropped; out of it when the seat is left (disconn -1).</summary>
        private void Listed(Player p, int disconn)
        {
            m_store.Update(p.Conn.Account.Id, a =>
            {
                a.Tables.RemoveAll(x => x.gamekind == Room.GameKind && x.room == No);
                if (disconn >= 0)
                    a.Tables.Add(new ConnListData { gamekind = Room.GameKind, Paid = Room.Paid, room = No, disconn = disconn, maxPlayer = Room.MaxPlayers,
                        smallblind = Room.SmallBlind, bigblind = Room.BigBlind, minMoney = Room.MinBuyIn, maxMoney = Room.MaxBuyIn, buyin = Room.MinBuyIn,
                        ante = Room.Ante, gameport = m_server.Port, isgame = 1, Title = Room.Title, roomNum = No });
                return true;
            });
        }

        private Player Mine(HoldemServer.Conn c) { return c.Account == null ? null : Seats.FirstOrDefault(p => p != null && p.UserIdx == c.Account.UserIdx); }

        private gd.game_playerinfo Info(Player p)
        {
            if (p == null) return new gd.game_playerinfo { Nick = "" };
            Account a = p.Bot ? null : m_store.Find(p.Conn.Account.Id);
            return new gd.game_playerinfo { RoomNo = No, UserIdx = p.UserIdx, Nick = p.Nick ?? "", Avata = a == null ? 0 : a.Avatar,
                Money = a == null ? 0 : a.Money, Gold = a == null ? 0 : a.Gold, TableMoney = p.Stack };
        }

        private void Broadcast(object packet)
        {
            foreach (HoldemServer.Conn c in m_conns.ToList()) m_server.Send(c, packet);
        }

        private static T[] Per<T>(Func<int, T> f) { return Enumerable.Range(0, MAX_SEAT).Select(f).ToArray(); }

        private int Status(Player p)
        {
            if (p == null) return -1;
            if (p.Booked) return (int)PlayerStatus.Booking;
            if (!p.InHand) return p.LeftSeat ? (int)PlayerStatus.LeftSeat : (int)PlayerStatus.Waiting;
            return p.Folded ? (int)PlayerStatus.Fold : p.AllIn ? (int)PlayerStatus.AllIn : (int)PlayerStatus.Playing;
        }

        /// <summary>The user leaves the table (5103, or the connection closed): folded if in the hand, the stack goes
        /// back to the account, the others see the seat emptied. A dropped connection keeps a bought-in seat for the
        /// user to come back to.</summary>
        public void Leave(HoldemServer.Conn c, bool reply)
        {
            lock (m_gate)
            {
                Player p = Mine(c);
                if (p != null && !reply && !p.Booked && p.Conn == c)
                {
                    Listed(p, 1);
                    Log(p.Nick + " dropped, the seat is kept");
                }
                else if (p != null && p.Conn == c)
                {
                    Listed(p, -1);
                    if (p.InHand && !p.Folded) { p.Folded = true; p.Action = new Tally { Count = 0 }; }
                    CashOut(p);
                    Seats[p.Seat] = null;
                    p.Gone = true;
                    Broadcast(HoldemServer.Header(new GameRoomOutResponse { UserIdx = p.UserIdx }, 6220));
                }
                if (reply) m_server.Send(c, HoldemServer.Header(new RoomOutResponse { Result = 0 }, 6103));
                m_conns.Remove(c);
                c.Table = null;
                UpdateSeated();
            }
        }

        private void CashOut(Player p)
        {
            if (p.Bot) return;
            long stack = p.Stack;
            p.Stack = 0;
            m_server.AddResult(p.UserIdx, stack - p.Start);
            m_store.Update(p.Conn.Account.Id, a => a.Money += stack);
            Log(p.Nick + " leaves with " + stack);
        }

        private void UpdateSeated()
        {
            lock (m_store.Lock) Room.Seated = Seats.Count(s => s != null && !s.Bot);
        }

        /// <summary>Buy-in rules: within the room's limits (a friend room has no maximum, as the client's buy-in popup
        /// takes it), within the account's money and the daily loss limit.</summary>
        public static int BuyInResult(Room room, long amount, long money, long todayLimit, long todayLoss)
        {
            if (amount < room.MinBuyIn || (amount > room.MaxBuyIn && !room.Friend)) return -1;
            if (amount > money) return -5;
            if (amount > todayLimit - todayLoss) return -7;
            return 0;
        }

        public void Handle(HoldemServer.Conn c, int type, byte[] p)
        {
            lock (m_gate)
            {
                Player me = Mine(c);
                switch (type)
                {
                    case 5105: // ready: the table as it stands, the user's money of today and the jackpot
                        m_server.Send(c, GameInit());
                        SendTodayMoney(c);
                        if (m_server.Jackpot > 0) TellJackpot(c);
                        break;
                    case 5103:
                        Leave(c, true);
                        break;
                    case 5003:
                        {
                            ChatRequest r = LobbyServer.FromBytes<ChatRequest>(p, 0);
                            Log(c.Account.Nick + " says " + r.Message);
                            Broadcast(HoldemServer.Header(new ChatResponse { Nick = c.Account.Nick ?? "", Message = r.Message ?? "" }, 6003));
                            break;
                        }
                    case 5222:
                        {
                            EmoticonRequest r = LobbyServer.FromBytes<EmoticonRequest>(p, 0);
                            Log(c.Account.Nick + " sends emoticon " + r.Index);
                            Broadcast(HoldemServer.Header(new EmoticonResponse { UserIdx = c.Account.UserIdx, Type = r.Type, Index = r.Index, TargetIndex = r.TargetIndex }, 6222));
                            break;
                        }
                    case 5223: // seat click: the seat is booked for the buy-in
                        {
                            BookingReadyRequest r = LobbyServer.FromBytes<BookingReadyRequest>(p, 0);
                            bool free = me == null && r.SeatNo >= 0 && r.SeatNo < SeatCount && Seats[r.SeatNo] == null;
                            Account a = m_store.Find(c.Account.Id);
                            if (free) Seats[r.SeatNo] = new Player { Conn = c, UserIdx = a.UserIdx, Nick = a.Nick, Seat = r.SeatNo, Booked = true };
                            BookingReadyResponse reply = new BookingReadyResponse { UserIdx = a.UserIdx, SeatNo = free ? r.SeatNo : -1, Money = a.Money,
                                Player = Info(free ? Seats[r.SeatNo] : null), Status = (int)PlayerStatus.Booking, ReservedSeat = free ? r.SeatNo : -1 };
                            if (free) Broadcast(HoldemServer.Header(reply, 6223));
                            else m_server.Send(c, HoldemServer.Header(reply, 6223));
                            break;
                        }
                    case 5218: // buy-in
                        {
                            SeatOnRequest r = LobbyServer.FromBytes<SeatOnRequest>(p, 0);
                            if (me == null || !me.Booked) break;
                            if (r.SeatNo < 0) { Seats[me.Seat] = null; break; }      // the popup was closed
                            Account a = m_store.Find(c.Account.Id);
                            int result = BuyInResult(Room, r.Amount, a.Money, m_server.TodayLimit(a), m_server.TodayLoss(a.UserIdx));
                            if (result == 0)
                            {
                                m_store.Update(a.Id, x => x.Money -= r.Amount);
                                me.Booked = false;
                                me.Stack = r.Amount;
                                me.Start = r.Amount;
                                Listed(me, 0);
                            }
                            else Seats[me.Seat] = null;
                            Log(me.Nick + " buys in " + r.Amount + " at seat " + r.SeatNo + " -> " + result);
                            SeatOnResponse reply = HoldemServer.Header(new SeatOnResponse { Result = result, UserIdx = me.UserIdx, SeatNo = result == 0 ? me.Seat : -1, Player = Info(me) }, 6218);
                            if (result == 0) Broadcast(reply);
                            else m_server.Send(c, reply);
                            UpdateSeated();
                            break;
                        }
                    case 5217: // add chips: up to the room's maximum on the table
                        {
                            AddOnRequest r = LobbyServer.FromBytes<AddOnRequest>(p, 0);
                            if (me == null) break;
                            Account a = m_store.Find(c.Account.Id);
                            int result = me.InHand && !me.Folded ? 100 : r.TableMoney <= 0 || me.Stack + r.TableMoney > Room.MaxBuyIn ? 200 : r.TableMoney > a.Money ? -5 : 0;
                            if (result == 0)
                            {
                                m_store.Update(a.Id, x => x.Money -= r.TableMoney);
                                me.Stack += r.TableMoney;
                                me.Start += r.TableMoney;
                                me.AddOns++;
                            }
                            Log(me.Nick + " adds " + r.TableMoney + " -> " + result);
                            m_server.Send(c, HoldemServer.Header(new AddOnResponse { Result = result, Money = m_store.Find(a.Id).Money, TableMoney = me.Stack, AddOnCount = me.AddOns }, 6217));
                            break;
                        }
                    case 5229:
                        {
                            AutoRebuyRequest r = LobbyServer.FromBytes<AutoRebuyRequest>(p, 0);
                            if (me == null) break;
                            me.AutoRebuy = r.Code == 1 ? Math.Min(Math.Max(r.Value, Room.MinBuyIn), Room.MaxBuyIn) : 0;
                            Log(me.Nick + " auto rebuy " + (me.AutoRebuy > 0 ? me.AutoRebuy.ToString() : "off"));
                            m_server.Send(c, HoldemServer.Header(new AutoRebuyResponse { IsOn = (byte)(me.AutoRebuy > 0 ? 1 : 0), Amount = me.AutoRebuy }, 6229));
                            break;
                        }
                    case 5207:
                        {
                            BettingRequest r = LobbyServer.FromBytes<BettingRequest>(p, 0);
                            if (me != null && m_turn == me.Seat) me.Action = new Tally { Count = r.Count, Total = r.Total };
                            break;
                        }
                    case 5213: // wait for the big blind (1) or join now (0): 0 answers that the seat waits
                        {
                            BigBlindStandByRequest r = LobbyServer.FromBytes<BigBlindStandByRequest>(p, 0);
                            if (me != null) me.WaitBB = r.StandBy == 1;
                            Log(c.Account.Nick + (me == null ? " has no seat to wait at" : me.WaitBB ? " waits for the big blind" : " joins now"));
                            m_server.Send(c, HoldemServer.Header(new BlindStandByResponse { Result = me != null && me.WaitBB ? 0 : -1 }, 6213));
                            break;
                        }
                    case 5221: // back at the table
                        if (me == null) break;
                        me.Away = false;
                        me.LeftSeat = false;
                        Log(me.Nick + " is back");
                        Broadcast(HoldemServer.Header(new AwayResponse { UserIdx = me.UserIdx, AwayState = 0 }, 6221));
                        break;
                    case 5925: // sit out from the next hand
                    case 5926:
                        if (me == null) break;
                        me.LeftSeat = type == 5925;
                        Log(me.Nick + (me.LeftSeat ? " sits out from the next hand" : " stays"));
                        if (type == 5925) Broadcast(HoldemServer.Header(new LeftSeatResponse { UserIdx = me.UserIdx }, 6925));
                        else Broadcast(HoldemServer.Header(new LeftSeatCancelResponse { UserIdx = me.UserIdx }, 6926));
                        break;
                    case 5227: // show the cards after the hand: CardOpenType first, second or all
                        {
                            CardOpenRequest r = LobbyServer.FromBytes<CardOpenRequest>(p, 0);
                            if (me == null || me.Cards == null) break;
                            Log(me.Nick + " shows " + (CardOpenType)r.OpenType + ": " + string.Join(" ", me.Cards));
                            Broadcast(HoldemServer.Header(new OpenCardResponse { UserIdx = me.UserIdx, Cards = new[] {
                                (byte)(r.OpenType != (int)CardOpenType.second ? me.Cards[0] : 0), (byte)(r.OpenType != (int)CardOpenType.first ? me.Cards[1] : 0) } }, 6227));
                            break;
                        }
                    case 5230:
                        m_server.Send(c, HoldemServer.Header(new RoomMoveResponse { Moving = 1, CanMove = 1 }, 6230));
                        break;
                    case 5296:
                        SendTodayMoney(c);
                        break;
                    case 5920:
                        {
                            InsuranceRequest r = LobbyServer.FromBytes<InsuranceRequest>(p, 0);
                            if (me == null || me != m_insured) break;
                            int outs = r.Ranks.Count(x => x != 0);
                            if (r.IsWinner == 1 && outs > 0 && outs <= 20 && r.Payout > 0)
                            {
                                m_insuredOuts = r.Ranks.Where(x => x != 0).ToArray();
                                m_insuredPayout = r.Payout;
                                m_premium = Premium(r.Payout, outs, r.Place);
                            }
                            m_insuranceAnswered = true;
                            break;
                        }
                }
            }
        }

        /// <summary>What insuring this payout costs, as the insurance popup counts it: payout / odds(selected outs),
        /// plus that share again over the odds of the outs left unselected.</summary>
        public static long Premium(long payout, int selected, int total)
        {
            double odds = payout / HoldemServer.InsuranceOdds[selected];
            double rest = selected >= total ? 0 : odds / HoldemServer.InsuranceOdds[total - selected];
            return (long)(odds + rest);
        }

        /// <summary>The jackpot notice to one player, or to the table (null).</summary>
        public void TellJackpot(HoldemServer.Conn c)
        {
            lock (m_gate)
            {
                Log("jackpot " + m_server.Jackpot + " told to " + (c != null ? c.Account.Nick : m_conns.Count + " player(s)"));
                if (c != null) m_server.Send(c, HoldemServer.Header(new JackpotNotice(), 6923));
                else Broadcast(HoldemServer.Header(new JackpotNotice(), 6923));
            }
        }

        private void SendTodayMoney(HoldemServer.Conn c)
        {
            Account a = m_store.Find(c.Account.Id);
            m_server.Send(c, HoldemServer.Header(new TodayMoneyResponse { Money = a.Money, TodayMoney = m_server.TodayLoss(a.UserIdx), TodayLimit = m_server.TodayLimit(a) }, 6296));
        }

        private GameInitResponse GameInit()
        {
            return HoldemServer.Header(new GameInitResponse { IsPaid = (byte)Room.Paid, BigBlind = Room.BigBlind, SmallBlind = Room.SmallBlind, Ante = Room.Ante,
                DealerSeat = m_dealer, Users = Per(i => Info(Seats[i])), Moneys = Per(i => Info(Seats[i]).Money), Statuses = Per(i => Status(Seats[i])),
                TableMoneys = Per(i => Seats[i] == null ? 0 : Seats[i].Stack) }, 6201);
        }

        // ---- the dealer ----

        private void Pause(int steps = 1) { Thread.Sleep(m_server.Pace * steps); }

        private void Dealer()
        {
            while (!m_stopped)
            {
                try { Deal(); }
                catch (Exception e) { Log("hand failed: " + e); }
            }
        }

        private void Deal()
        {
            Pause(2);
            List<Player> players;
            lock (m_gate)
            {
                foreach (Player b in Seats.Where(x => x != null && x.Bot && x.Stack < Room.BigBlind)) b.Stack = Room.MaxBuyIn / 2;
                players = Seats.Where(x => x != null && !x.Booked && !x.Away && !x.LeftSeat && x.Stack >= Room.BigBlind).ToList();
                if (!Seats.Any(x => x != null && !x.Bot && !x.Booked) || players.Count < 2 || m_conns.Count == 0) return;
                if (players.Count(x => !x.WaitBB) >= 2)
                {
                    // The big blind moves a seat a hand among every seat in, a waiting one too: a waiting seat is dealt in when
                    // it is the big blind.
                    Player big = Next(players, m_big);
                    players.RemoveAll(x => x.WaitBB && x != big);
                }
                foreach (Player p in players) p.WaitBB = false;
                foreach (Player p in Seats.Where(x => x != null && !x.Bot && !players.Contains(x)))
                    Log(p.Nick + " is not dealt in:" + (p.Booked ? " booked" : "") + (p.Away ? " away" : "") + (p.LeftSeat ? " sitting out" : "") + (p.Stack < Room.BigBlind ? " no chips" : "") + (p.WaitBB ? " waiting for the big blind" : ""));
            }
            try { PlayHand(players); }
            finally
            {
                lock (m_gate)
                {
                    InHand = false;
                    m_turn = -1;
                    foreach (Player p in Seats.Where(x => x != null)) p.InHand = false;
                    AfterHand();
                }
            }
        }

        private Player Next(List<Player> players, int seat)
        {
            return players.OrderBy(p => (p.Seat - seat - 1 + MAX_SEAT) % MAX_SEAT).First();
        }

        private Player Previous(List<Player> players, int seat)
        {
            return players.OrderBy(p => (seat - p.Seat - 1 + MAX_SEAT) % MAX_SEAT).First();
        }

        private void PlayHand(List<Player> players)
        {
            Player sb, bb;
            lock (m_gate)
            {
                InHand = true;
                m_hand++;
                m_board.Clear();
                m_pot = 0;
                m_insured = null;
                m_insurance = 0;
                m_insuranceOffered = false;
                m_deck = Enumerable.Range(1, 52).OrderBy(x => m_server.Random.Next()).ToList();
                foreach (Player p in players)
                {
                    p.InHand = true;
                    p.Folded = p.AllIn = p.Acted = p.PutInPreflop = false;
                    p.Acts = new int[4];
                    p.Street = p.Total = 0;
                    p.Start = p.Stack;
                    p.Cards = new[] { Draw(), Draw() };
                }
                bb = Next(players, m_big);      // the blinds and the button follow the big blind
                m_big = bb.Seat;
                sb = Previous(players, bb.Seat);
                m_dealer = players.Count == 2 ? sb.Seat : Previous(players, sb.Seat).Seat;
                Log("hand " + m_hand + ": dealer seat " + m_dealer + ", " + string.Join(", ", players.Select(p => p.Nick + " " + p.Stack)));
                Broadcast(GameInit());
                Broadcast(HoldemServer.Header(new GameStartResponse { GameNo = m_hand, Statuses = Per(i => Status(Seats[i])) }, 6202));
                Broadcast(HoldemServer.Header(new DealerResponse { DealerSeat = m_dealer }, 6203));
            }
            Pause();
            lock (m_gate) Blind(sb, Room.SmallBlind, 1);
            Pause();
            lock (m_gate)
            {
                Blind(bb, Room.BigBlind, 0);
                m_bet = Room.BigBlind;
            }
            Pause();
            lock (m_gate)
            {
                foreach (HoldemServer.Conn c in m_conns.ToList())
                {
                    Player me = Mine(c);
                    m_server.Send(c, HoldemServer.Header(new PreflopResponse { PotMoney = m_pot, HandNo = m_hand, Statuses = Per(i => Status(Seats[i])),
                        Bets = Per(i => Seats[i] == null ? 0 : Seats[i].Street), TableMoneys = Per(i => Seats[i] == null ? 0 : Seats[i].Stack),
                        Pots = new long[MAX_SEAT], HandCards = me != null && me.InHand ? me.Cards.Select(x => (byte)x).ToArray() : new byte[2] }, 6205));
                }
            }
            Pause(2);
            string[] streets = { "preflop", "flop", "turn", "river" };
            for (int street = 0; street < 4; street++)
            {
                m_street = street;
                if (street > 0)
                {
                    lock (m_gate)
                    {
                        int n = street == 1 ? 3 : 1;
                        List<int> cards = Enumerable.Range(0, n).Select(x => Draw()).ToList();
                        m_board.AddRange(cards);
                        Log(streets[street] + " " + string.Join(" ", cards));
                        foreach (HoldemServer.Conn c in m_conns.ToList())
                        {
                            Player me = Mine(c);
                            int[] ranks = Per(i => Seats[i] != null && Seats[i] == me && me.InHand ? (int)Evaluate(me).Hand : 0);
                            if (street == 1) m_server.Send(c, HoldemServer.Header(new FlopResponse { Cards = cards.ToArray(), HandRanks = ranks, MaxRank = ranks.Max() }, 6209));
                            else if (street == 2) m_server.Send(c, HoldemServer.Header(new TurnResponse { Card = cards[0], HandRanks = ranks, MaxRank = ranks.Max() }, 6210));
                            else m_server.Send(c, HoldemServer.Header(new RiverResponse { Card = cards[0], HandRanks = ranks, MaxRank = ranks.Max() }, 6211));
                        }
                        if (m_insured != null && m_insuredOuts != null) InsurancePays(cards[0]);
                    }
                    Pause(2);
                }
                if (Live(players).Count > 1 && Live(players).Count(p => !p.AllIn) > 1) Betting(players, street == 0 ? Next(players, bb.Seat) : Next(players, m_dealer));
                else if (Live(players).Count > 1 && street > 0 && street < 3) OfferInsurance(players);
                EndRound(players);
                if (Live(players).Count < 2) break;
            }
            Finish(players);
        }

        private int Draw()
        {
            int c = m_deck[0];
            m_deck.RemoveAt(0);
            return c;
        }

        private static List<Player> Live(List<Player> players) { return players.Where(p => !p.Folded && !p.Gone).ToList(); }

        private PokerEvaluator.HandResult Evaluate(Player p) { return PokerEvaluator.EvaluateHand(p.Cards.ToList(), m_board.ToList()); }

        private void Blind(Player p, long amount, byte small)
        {
            long put = Math.Min(amount, p.Stack);
            Put(p, put);
            Broadcast(HoldemServer.Header(new BlindBetResponse { UserIdx = p.UserIdx, IsSmallBlind = small, Amount = p.Street, TableMoney = p.Stack, PotMoney = m_pot }, 6204));
        }

        private void Put(Player p, long amount)
        {
            p.Stack -= amount;
            p.Street += amount;
            p.Total += amount;
            m_pot += amount;
            if (p.Stack == 0) p.AllIn = true;
        }

        /// <summary>The smallest raise (to, in this round) the client offers: a big blind over the own bet when nothing
        /// is to call, else twice the call over it.</summary>
        public static long MinRaise(long call, long own, long bigBlind) { return call == 0 ? bigBlind + own : call * 2 + own; }

        /// <summary>One betting round from the first player: each live player with chips acts until all have acted and
        /// matched the highest bet.</summary>
        private void Betting(List<Player> players, Player first)
        {
            lock (m_gate)
            {
                foreach (Player p in players) p.Acted = false;
            }
            Player cur = first;
            while (true)
            {
                Player actor;
                lock (m_gate)
                {
                    List<Player> live = Live(players);
                    if (live.Count < 2) return;
                    List<Player> order = players.OrderBy(p => (p.Seat - cur.Seat + MAX_SEAT) % MAX_SEAT).ToList();
                    actor = order.FirstOrDefault(p => !p.Folded && !p.Gone && !p.AllIn && (!p.Acted || p.Street < m_bet));
                    if (actor == null || (live.Count(p => !p.AllIn) < 2 && actor.Street >= m_bet)) return;
                }
                Turn(actor);
                cur = actor;
            }
        }

        private void Turn(Player p)
        {
            long call, min, max;
            BettingResponse prompt;
            lock (m_gate)
            {
                m_turn = p.Seat;
                p.Action = null;
                call = Math.Min(m_bet - p.Street, p.Stack);
                min = MinRaise(call, p.Street, Room.BigBlind);
                max = p.Stack > call ? call + p.Street + p.Stack : 0;
                Broadcast(HoldemServer.Header(new TurnUserResponse { UserIdx = p.UserIdx }, 6206));
                Broadcast(HoldemServer.Header(new TimerResponse { Time = m_server.TurnSeconds, MaxTime = m_server.TurnSeconds }, 3001));
                if (!p.Bot) Log(p.Nick + " to act: call " + call + ", raise to " + min + ".." + max + ", stack " + p.Stack + ", pot " + m_pot);
                prompt = HoldemServer.Header(new BettingResponse { UserIdx = p.UserIdx, CallAmount = call, MinRaise = min, MaxRaise = max, CanCheck = (byte)(call == 0 ? 1 : 0) }, 6207);
                Broadcast(prompt);
            }
            Tally action = null;
            if (p.Bot)
            {
                Pause();
                action = new Tally { Count = call == 0 ? (int)BetType.Check : (int)BetType.Call, Total = call };
            }
            else
            {
                int max10 = m_server.TurnSeconds * 10;
                for (int t = 0; t < max10 && action == null && !p.Gone && !p.Away; t++)
                {
                    if (t % 10 == 0 && t > 0) lock (m_gate) Broadcast(HoldemServer.Header(new TimerResponse { Time = m_server.TurnSeconds - t / 10, MaxTime = m_server.TurnSeconds }, 3001));
                    Thread.Sleep(100);
                    lock (m_gate)
                    {
                        // A refused action is logged and the turn is offered again.
                        if (p.Action != null && !Valid(p, p.Action, call, min))
                        {
                            Log(p.Nick + " sent " + p.Action.Count + "/" + p.Action.Total + ": refused");
                            p.Action = null;
                            Broadcast(prompt);
                        }
                        action = p.Action;
                    }
                }
                // Time up: check when free, else fold; the player sits out from then on.
                if (action == null)
                {
                    action = new Tally { Count = call == 0 ? (int)BetType.Check : (int)BetType.Fold };
                    lock (m_gate) if (!p.Gone && call > 0) { p.Away = true; Broadcast(HoldemServer.Header(new AwayResponse { UserIdx = p.UserIdx, AwayState = 1 }, 6221)); }
                }
            }
            lock (m_gate) Apply(p, action, call);
        }

        /// <summary>The bet rules the client shows: check only with nothing to call, a raise at least the minimum, and
        /// at or over the stack an all-in.</summary>
        public static bool Valid(Tally a, long call, long min, long own, long stack)
        {
            switch ((BetType)a.Count)
            {
                case BetType.Fold: case BetType.Call: case BetType.AllIn: return true;
                case BetType.Check: return call == 0;
                case BetType.Raise: return a.Total >= min || a.Total - own >= stack;
            }
            return false;
        }

        private bool Valid(Player p, Tally a, long call, long min) { return Valid(a, call, min, p.Street, p.Stack); }

        private void Apply(Player p, Tally a, long call)
        {
            m_turn = -1;
            long before = p.Stack;
            BetType kind = (BetType)a.Count;
            if (p.Gone) return;
            switch (kind)
            {
                case BetType.Fold: p.Folded = true; break;
                case BetType.Check: break;
                case BetType.Call: Put(p, call); break;
                case BetType.Raise: Put(p, Math.Min(a.Total - p.Street, p.Stack)); break;
                case BetType.AllIn: Put(p, p.Stack); break;
            }
            if (p.AllIn) kind = BetType.AllIn;
            p.Acts[(int)(kind != BetType.AllIn ? kind : p.Street > m_bet ? BetType.Raise : BetType.Call)]++;
            if (kind == BetType.Fold) p.FoldStreet = m_street;
            if (m_street == 0 && kind >= BetType.Call) p.PutInPreflop = true;
            if (p.Street > m_bet)
            {
                m_bet = p.Street;
                foreach (Player o in Seats.Where(x => x != null && x != p)) o.Acted = false;
            }
            p.Acted = true;
            Log(p.Nick + " " + kind + " " + (before - p.Stack) + " (bet " + p.Street + ", pot " + m_pot + ")");
            Broadcast(HoldemServer.Header(new BettingResultResponse { UserIdx = p.UserIdx, Action = (int)kind, ActionMoney = before - p.Stack, BetAmount = p.Street,
                TotalBet = p.Street, TableMoney = p.Stack, PotMoney = m_pot }, 6208));
        }

        private void EndRound(List<Player> players)
        {
            Pause();
            lock (m_gate)
            {
                long[] pots = Pots(players).Select(x => x.Amount).Concat(Enumerable.Repeat(0L, MAX_SEAT)).Take(MAX_SEAT).ToArray();
                Broadcast(HoldemServer.Header(new BettingPlayResponse { SidePots = pots, PotMoney = m_pot, CollectedBets = Per(i => Seats[i] == null ? 0 : Seats[i].Street),
                    Bets = new long[MAX_SEAT], Pots = pots, ShowCardButton = 2 }, 6225));
                foreach (Player p in players) p.Street = 0;
                m_bet = 0;
            }
            Pause();
        }

        public class Pot
        {
            public long Amount;
            public List<Player> Eligible;
        }

        /// <summary>Main pot and side pots: each all-in level caps a pot that only the players who put in that much can
        /// win; folded players' chips stay in the pots they reached.</summary>
        public static List<Pot> Pots(List<Player> players)
        {
            List<Pot> pots = new List<Pot>();
            List<Player> live = players.Where(p => !p.Folded && !p.Gone).ToList();
            if (live.Count == 0) return pots;
            long top = live.Max(p => p.Total), done = 0;
            foreach (long level in live.Where(p => p.AllIn && p.Total < top).Select(p => p.Total).Concat(new[] { top }).Distinct().OrderBy(x => x))
            {
                long amount = players.Sum(p => Math.Max(0, Math.Min(p.Total, level) - done));
                if (level == top) amount += players.Sum(p => Math.Max(0, p.Total - top));
                if (amount > 0) pots.Add(new Pot { Amount = amount, Eligible = live.Where(p => p.Total >= level).ToList() });
                done = level;
            }
            return pots;
        }

        /// <summary>The winners of a pot among its players: the best hand by category, ties broken by the project's
        /// comparer; equal hands split.</summary>
        public static List<Player> Winners(List<Player> eligible, List<int> board)
        {
            if (eligible.Count == 1) return eligible;
            List<Player> best = new List<Player>();
            Hand bestHand = Hand.HighCard;
            foreach (Player p in eligible)
            {
                Hand h = PokerEvaluator.EvaluateHand(p.Cards.ToList(), board.ToList()).Hand;
                int cmp = best.Count == 0 ? 1 : h != bestHand ? h.CompareTo(bestHand)
                    : Comparer.CompareHands(p.Cards.ToList(), best[0].Cards.ToList(), board.ToList(), h) switch { Comparer.Winner.Win => 1, Comparer.Winner.Lose => -1, _ => 0 };
                if (cmp > 0) { best.Clear(); bestHand = h; }
                if (cmp >= 0) best.Add(p);
            }
            return best;
        }

        /// <summary>Splits every pot among its winners (the odd chips to the first winners), returns what each won.</summary>
        public static Dictionary<Player, long> Split(List<Player> players, List<int> board)
        {
            Dictionary<Player, long> won = players.ToDictionary(p => p, p => 0L);
            foreach (Pot pot in Pots(players))
            {
                List<Player> w = Winners(pot.Eligible, board);
                for (int i = 0; i < w.Count; i++) won[w[i]] += pot.Amount / w.Count + (i < pot.Amount % w.Count ? 1 : 0);
            }
            return won;
        }

        /// <summary>The cards left in the deck that would make the trailing player win with the next card.</summary>
        public static int[] Outs(Player leader, Player trailer, List<int> board, IEnumerable<int> deck)
        {
            return deck.Where(c =>
            {
                List<int> next = board.Concat(new[] { c }).ToList();
                return Winners(new List<Player> { trailer, leader }, next).SequenceEqual(new[] { trailer });
            }).ToArray();
        }

        /// <summary>Heads-up with an all-in before the river: the player ahead may insure, once a hand, against the
        /// other's outs (1 to 20 of them) on the next card.</summary>
        private void OfferInsurance(List<Player> players)
        {
            Player leader, trailer;
            int[] outs;
            lock (m_gate)
            {
                List<Player> live = Live(players);
                if (live.Count != 2 || m_insuranceOffered) return;
                List<Player> w = Winners(live, m_board);
                if (w.Count != 1) return;
                leader = w[0];
                trailer = live.First(p => p != leader);
                outs = Outs(leader, trailer, m_board, m_deck);
                if (leader.Bot || outs.Length == 0 || outs.Length > 20) return;
                m_insured = leader;
                m_insuranceOffered = true;
                m_insuredPayout = 0;
                m_insuranceAnswered = false;
                long stake = Math.Min(leader.Total, trailer.Total);
                double share = 100.0 * (m_deck.Count - outs.Length) / m_deck.Count;
                Log(leader.Nick + " is offered insurance against " + outs.Length + " outs");
                Broadcast(HoldemServer.Header(new InsuranceNotice { memberIndex = leader.UserIdx, InsurancePotMoney = stake, InsuranceBetInfoBettedMoney = stake,
                    InsuranceOutsCards = outs.Concat(new int[20]).Take(20).ToArray(), InsuranceMyWinPer = (float)share, InsuranceOpponentClientNum = trailer.UserIdx,
                    InsuranceOpponentWinPer = (float)(100 - share), InsuranceMyAllRemainCards = leader.Cards.ToArray(), InsuranceOpponentAllRemainCards = trailer.Cards.ToArray(),
                    InsuranceCommunityRemainCards = m_board.Concat(new int[5]).Take(5).ToArray(), timeout = m_server.TurnSeconds }, 6920));
            }
            for (int t = 0; t < m_server.TurnSeconds * 10; t++)
            {
                lock (m_gate) if (m_insuranceAnswered || leader.Gone) break;
                Thread.Sleep(100);
            }
            lock (m_gate)
            {
                bool insured = m_insuredPayout > 0;
                Broadcast(HoldemServer.Header(new InsuranceResult { nws = leader.UserIdx, nwt = (byte)(insured ? 1 : 0), isInsured = (byte)(insured ? 1 : 0),
                    InsuranceCount = insured ? m_insuredOuts.Length : 0, Premium = insured ? m_premium : 0,
                    InsuranceCardInformation = (insured ? m_insuredOuts : new int[0]).Concat(new int[20]).Take(20).ToArray() }, 6921));
                if (!insured) m_insured = null;
            }
        }

        /// <summary>The next card: an insured out pays the insured amount, else the premium goes; either way once.</summary>
        private void InsurancePays(int card)
        {
            bool hit = m_insuredOuts.Contains(card);
            m_insurance = hit ? m_insuredPayout - m_premium : -m_premium;
            Log(m_insured.Nick + " insurance: " + (hit ? "pays " + m_insuredPayout : "premium " + m_premium));
            if (hit) Broadcast(HoldemServer.Header(new InsurancePayoutNotice { payout = m_insuredPayout }, 6922));
            m_insuredOuts = null;
        }

        private void Finish(List<Player> players)
        {
            lock (m_gate)
            {
                List<Player> live = Live(players);
                bool showdown = live.Count > 1;
                while (showdown && m_board.Count < 5) m_board.Add(Draw());
                Dictionary<Player, long> won = Split(players, m_board);
                List<Pot> pots = Pots(players);
                long[] potAmounts = pots.Select(x => x.Amount).Concat(Enumerable.Repeat(0L, MAX_SEAT)).Take(MAX_SEAT).ToArray();
                int[] ranks = Per(i => Seats[i] != null && live.Contains(Seats[i]) && showdown ? (int)Evaluate(Seats[i]).Hand : 0);
                int[] place = Per(i =>
                {
                    Player p = Seats[i];
                    if (p == null || !won.ContainsKey(p) || won[p] == 0) return 0;
                    int k = pots.FindIndex(x => Winners(x.Eligible, m_board).Contains(p));
                    return k < 0 ? 1 : k + 1;
                });
                if (showdown)
                {
                    foreach (Player p in live)
                        Broadcast(HoldemServer.Header(new OpenCardResponse { UserIdx = p.UserIdx, Cards = p.Cards.Select(x => (byte)x).ToArray() }, 6227));
                    Broadcast(HoldemServer.Header(new ShowdownResponse { Pots = potAmounts, Cards = m_board.ToArray(), HandRanks = ranks, MaxRank = ranks.Max(), Round = 5,
                        Winners = Per(i => place[i] > 0 ? 1 : 0), Results = Per(i => Seats[i] != null && won.ContainsKey(Seats[i]) ? won[Seats[i]] : 0) }, 6212));
                }
                Player royal = showdown ? live.FirstOrDefault(p => Evaluate(p).Hand == Hand.RoyalFlush) : null;
                Player beaten = showdown ? live.FirstOrDefault(p => Evaluate(p).Hand >= Hand.FourOfAKind && !(won.TryGetValue(p, out long v) && v > 0)) : null;
                if (m_server.Jackpot > 0 && (royal ?? beaten) != null)
                {
                    Player winner = royal ?? beaten;
                    Log(winner.Nick + " wins the " + (royal != null ? "royal flush" : "bad beat") + " jackpot " + m_server.Jackpot);
                    if (!winner.Bot) m_store.Update(winner.Conn.Account.Id, a => a.Money += m_server.Jackpot);
                    if (royal != null) Broadcast(HoldemServer.Header(new RoyalFlushJackpotNotice(), 6928));
                    else Broadcast(HoldemServer.Header(new BadBeatJackpotNotice(), 6924));
                    m_server.SetJackpot(0);
                }
                foreach (KeyValuePair<Player, long> w in won) w.Key.Stack += w.Value;
                foreach (Player p in players)
                    Record(p, won.TryGetValue(p, out long x) ? x : 0, showdown && live.Contains(p));
                if (m_insured != null) m_insured.Stack = Math.Max(0, m_insured.Stack + m_insurance);
                m_insured = null;
                Log("winners: " + string.Join(", ", won.Where(x => x.Value > 0).Select(x => x.Key.Nick + " " + x.Value)) + (showdown ? " (showdown)" : ""));
                struct_finish_result[] best = Per(i => new struct_finish_result { ArrayCard = Seats[i] != null && live.Contains(Seats[i]) && showdown
                    ? (Evaluate(Seats[i]).BestCards ?? new List<int>()).Select(x => (byte)x).Concat(new byte[5]).Take(5).ToArray() : new byte[5] });
                Broadcast(HoldemServer.Header(new FinishResponse { Ranks = ranks, Bets = Per(i => Seats[i] != null && players.Contains(Seats[i]) ? Seats[i].Total : 0),
                    Pots = potAmounts, WinMoneys = Per(i => Seats[i] != null && won.ContainsKey(Seats[i]) ? won[Seats[i]] : 0),
                    HandCards = Per(i => Seats[i] != null && won.ContainsKey(Seats[i]) ? won[Seats[i]] : 0L), BestCards = best, WinFlags = place }, 6299));
                foreach (Player p in players.Where(x => !x.Bot && !x.Gone))
                {
                    m_server.AddResult(p.UserIdx, p.Stack - p.Start);
                    p.Start = p.Stack;
                }
            }
            Pause(4);
        }

        /// <summary>A dealt-in player's hand in his Hold'em statistics (the chart's tab 1, of the room's money kind): what
        /// he won (nothing is a loss), his actions and fold of the hand, and the hand he showed down.</summary>
        private void Record(Player p, long won, bool shown)
        {
            m_store.UpdateStats(p.UserIdx, 1, Room.Paid, s =>
            {
                s.Nick = p.Nick;
                s.GameHand++;
                if (won > 0) s.WinGame++; else s.LoseGame++;
                s.MaxWinMoney = Math.Max(s.MaxWinMoney, won);
                s.PreFlopTotal++;
                if (p.PutInPreflop) s.PreFlopBeting++;
                s.FoldCnt += p.Acts[0]; s.CheckCnt += p.Acts[1]; s.CallCnt += p.Acts[2]; s.RaiseCnt += p.Acts[3];
                if (shown) Store.ShowDown(s, Evaluate(p).Hand);
                if (!p.Folded) return;
                switch (p.FoldStreet)
                {
                    case 0: s.PreFlopFold++; break;
                    case 1: s.FlopFold++; break;
                    case 2: s.TurnFold++; break;
                    default: s.RiverFold++; break;
                }
            });
        }

        /// <summary>Between hands: a user out of chips rebuys the auto-rebuy amount from the account, or sits out.</summary>
        private void AfterHand()
        {
            foreach (Player p in Seats.Where(x => x != null && !x.Bot && !x.Booked && x.Stack < Room.BigBlind))
            {
                Account a = m_store.Find(p.Conn.Account.Id);
                long amount = Math.Min(p.AutoRebuy, a.Money);
                if (p.AutoRebuy > 0 && amount >= Room.MinBuyIn && p.Stack + amount <= Room.MaxBuyIn)
                {
                    m_store.Update(a.Id, x => x.Money -= amount);
                    p.Stack += amount;
                    p.Start = p.Stack;
                    Log(p.Nick + " rebuys " + amount);
                    Broadcast(HoldemServer.Header(new RebuyResponse { UserIdx = p.UserIdx, Money = m_store.Find(a.Id).Money, TableMoney = p.Stack }, 6216));
                    Broadcast(HoldemServer.Header(new RebuyResultResponse { Result = 0, UserIdx = p.UserIdx }, 6231));
                }
                else if (!p.Away)
                {
                    p.Away = true;
                    Broadcast(HoldemServer.Header(new AwayResponse { UserIdx = p.UserIdx, AwayState = 1 }, 6221));
                }
            }
        }
    }
}
