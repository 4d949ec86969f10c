// Stand-in for the game's servers (not the real servers): the sit-and-go and tournament game servers, on the
// SitAndGo and Tournament1, Tournament2... ports of the server list. One GameServer a port; the framing and the
// packet structs are the client's own, as in Lobby.cs (codes: network.md 3.5-3.6, the root TCP_SitAndGo.cs).
//
// A port runs one event at a time (Tourney): a sit-and-go (one table, starts when the server's own players have
// filled it) or a tournament (the registered players and the server's own players up to Rules.Field, tables of
// Rules.Seats). Plain rules, computed here: a blind schedule that rises every LevelSeconds, antes, a break after
// BreakAfterLevel with the add-on offered during it, rebuys while the level is at most RebuyLevels, re-entry while
// it is at most LateLevels, table balancing and breaking, a final table, ranks and prizes (PrizePercent of the
// pool) paid into the account's money. Hands: every HandSeconds each table deals real cards; every player with
// chips posts the ante and goes in for the big blind (all-in when short), and the hands are shown down with the
// project's own evaluator (PokerEvaluator, HandComparer), side pots included. There are no betting rounds here:
// the table's betting belongs to the Hold'em game server.
// A table login whose user already has a live connection to this port is answered with -9 (the tournament
// client then logs in again by itself after a second, Global_UtilManager.ReLogin); the old connection is closed.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using GamePackets;
using ServerData2;
using ProtocolMessages;
using TALRAREL.Data;

namespace StandInServer
{
    public sealed partial class Servers
    {
        public GameServer SitAndGo { get; private set; }
        public List<GameServer> Tournaments { get; } = new List<GameServer>();

        /// <summary>Serves the SitAndGo port and every Tournament port (0 = a free port, written back).</summary>
        private void StartGames()
        {
            SitAndGo = new GameServer(true, "sitandgo", Store, Log);
            Options.SitAndGo = SitAndGo.Start(Options.SitAndGo);
            for (int i = 0; i < Options.Tournament.Count; i++)
            {
                GameServer g = new GameServer(false, "tournament" + (i + 1), Store, Log) { PortIndex = i, Ports = Options.Tournament.Count };
                Tournaments.Add(g);
                Options.Tournament[i] = g.Start(Options.Tournament[i]);
            }
            Web.PlayedAt = t => Tournaments.Count == 0 ? null : Tournaments[(int.Parse(t.Idx) - 1) % Tournaments.Count];
            Func<int, int, int> holdem = Web.PlayerAt;     // the stats chart finds seats at these tables too
            Web.PlayerAt = (user, position) => new[] { holdem }.Concat(Tournaments.Select(g => (Func<int, int, int>)g.PlayerAt)).Append(SitAndGo.PlayerAt)
                .Select(f => f(user, position)).FirstOrDefault(x => x >= 0, -1);
        }

        private void StopGames()
        {
            SitAndGo?.Stop();
            foreach (GameServer g in Tournaments) g.Stop();
        }

        /// <summary>Console "tourney": the sit-and-go and tournament events, their levels, tables and ranks;
        /// "tourney chips ID|NICK N" sets a player's chips in the running events (0: busted at once);
        /// "tourney start IDX [MINUTES]" moves the start of the lobby's tournament IDX; "tourney register ID IDX"
        /// registers an account in it as the lobby's register does (a second entrant for its minimum); "tourney next"
        /// ends the running levels and breaks.</summary>
        private string Tourneys(string[] w)
        {
            if (w.Length == 4 && w[1] == "chips" && long.TryParse(w[3], out long chips) && chips >= 0)
            {
                int n = (SitAndGo.SetChips(w[2], chips) ? 1 : 0) + Tournaments.Count(g => g.SetChips(w[2], chips));
                return n > 0 ? "chips " + w[2] + " " + chips + "\n" : "no player " + w[2] + " in a running event\n";
            }
            if (w.Length >= 3 && w[1] == "start")
            {
                // The lobby's tournament IDX starts MINUTES from now (1: time to register in the lobby first).
                int minutes = 1;
                if (w.Length > 3 && !int.TryParse(w[3], out minutes)) return "usage: tourney start IDX [MINUTES]\n";
                Tournament t = Store.FindTournament(w[2]);
                if (t == null) return "no tournament " + w[2] + "\n";
                lock (Store.Lock) { t.Start = DateTime.UtcNow.AddMinutes(minutes); t.Finished = false; }
                return "tournament " + w[2] + " starts at " + t.Start.ToString("HH:mm:ss") + "\n";
            }
            if (w.Length == 2 && w[1] == "next")
            {
                int n = (SitAndGo.EndLevel() ? 1 : 0) + Tournaments.Count(g => g.EndLevel());
                return "level or break ended in " + n + " running event(s)\n";
            }
            if (w.Length == 4 && w[1] == "register")
                return "register " + w[2] + " in " + w[3] + ": " + Store.RegisterTournament(w[2], w[3], DateTime.UtcNow) + "\n";
            if (w.Length != 1) return "usage: tourney [chips ID|NICK N | start IDX [MINUTES] | register ID IDX | next]\n";
            List<string> o = SitAndGo.Describe();
            foreach (GameServer g in Tournaments) o.AddRange(g.Describe());
            return string.Join("\n", o) + "\n";
        }
    }

    public class BlindLevel
    {
        public int No;
        public long Small, Big, Ante;
    }

    /// <summary>The rules of the events a port runs; change them before a player joins.</summary>
    public class TourneyRules
    {
        public string Title = "";
        public long BuyIn = 10000, Fee = 1000, StartChips = 10000;
        public int Seats = 6, Field = 12;               // seats a table; the server's players fill the field to Field
        public double LevelSeconds = 120, HandSeconds = 4, BreakSeconds = 60, ChoiceSeconds = 20;
        public int BreakAfterLevel = 3;                 // 0 = no break
        public int RebuyLevels = 2, Rebuys = 2;         // rebuy (RebuyChips for BuyIn + Fee) while level <= RebuyLevels
        public long RebuyChips = 10000;
        public bool AddOn = true;                       // offered during the break, once: AddOnChips for BuyIn + Fee
        public long AddOnChips = 15000;
        public int ReEntries = 1, LateLevels = 2;       // late registration and re-entry while level <= LateLevels
        public int[] PrizePercent = { 50, 30, 20 };
        public List<BlindLevel> Levels = Schedule(100, 25, 10);

        /// <summary>n levels from the small blind small: each about half again the last, antes from level 3.</summary>
        public static List<BlindLevel> Schedule(long small, long ante, int n)
        {
            List<BlindLevel> l = new List<BlindLevel>();
            for (int i = 0; i < n; i++, small = small * 3 / 2 / 25 * 25)
                l.Add(new BlindLevel { No = i + 1, Small = small, Big = small * 2, Ante = i >= 2 ? ante * (i - 1) : 0 });
            return l;
        }

        public TourneyRules Copy() { return (TourneyRules)MemberwiseClone(); }

        public static TourneyRules SitAndGo()
        {
            // Ante 0: the client reads an ante packet twice at a sit-and-go table (network.md 3.7-d).
            TourneyRules r = new TourneyRules { Field = 6, BreakAfterLevel = 0, RebuyLevels = 0, Rebuys = 0, AddOn = false, ReEntries = 0, LateLevels = 0, LevelSeconds = 60 };
            r.Levels = Schedule(100, 0, 10);
            return r;
        }
    }

    public class Entrant
    {
        public int UserIdx;
        public string Nick = "";
        public int Avatar;
        public Account Account;                         // null: one of the server's own players
        public long Chips;
        public int Table = -1, Seat = -1;
        public int Rebuys, Entries = 1;
        public bool AddOn, Out, PendingRebuy;
        public double ChoiceUntil;
        public int Rank;
        public long Prize;
        public List<Entrant> KnockedOut = new List<Entrant>();
        public Entrant KnockedOutByHand;
        public GameServer.Session Session;
    }

    public class Tourney
    {
        public bool SitAndGo;
        public Tournament Source;                       // the lobby's tournament it runs (null: entered at the table)
        public TourneyRules Rules;
        public bool Started, Done, OnBreak, FinalTable;
        public int Level;                               // index into Rules.Levels
        public double StartedAt, NextLevelAt, NextHandAt, BreakEndsAt;
        public long Pool;
        public int Rebuys, AddOns;
        public List<Entrant> Entrants = new List<Entrant>();
        public List<Entrant[]> Tables = new List<Entrant[]>();   // a table's number is its index + 1
        public int[] Dealers = new int[64];

        public BlindLevel Lv { get { return Rules.Levels[Math.Min(Level, Rules.Levels.Count - 1)]; } }
        public BlindLevel Next { get { return Rules.Levels[Math.Min(Level + 1, Rules.Levels.Count - 1)]; } }
        public IEnumerable<Entrant> Alive { get { return Entrants.Where(e => !e.Out); } }
        public int LevelNo { get { return Level + 1; } }
    }

    public partial class GameServer
    {
        public const int ReLogin = -9;                  // TCP_Tournament.RecvLogin: log in again

        public class Session
        {
            public int Number;
            public TcpClient Client;
            public NetworkStream Stream;
            public Account Account;
            public Entrant Entrant;
            public bool Ready, Moving;
            public readonly object WriteGate = new object();
        }

        private readonly Store m_store;
        private readonly Action<string> m_log;
        private readonly object m_gate = new object();
        private readonly List<Session> m_sessions = new List<Session>();
        private readonly Stopwatch m_clock = Stopwatch.StartNew();
        private readonly Random m_random = new Random();
        private TcpListener m_listener;
        private Timer m_timer;
        private int m_nextSession = 1, m_nextBot = 1, m_ports = 1;
        private volatile bool m_stopped;

        public bool SitAndGo { get; }
        public string Name { get; }
        public int PortIndex;                           // Tournament1 = 0: runs the lobby's tournaments of that port
        public int Ports { set { m_ports = value; } }   // how many tournament ports share the lobby's tournaments
        public int Port { get; private set; }
        public TourneyRules Rules;
        public Tourney Current { get; private set; }

        public GameServer(bool sitAndGo, string name, Store store, Action<string> log)
        {
            SitAndGo = sitAndGo;
            Name = name;
            m_store = store;
            m_log = log ?? Console.WriteLine;
            Rules = sitAndGo ? TourneyRules.SitAndGo() : new TourneyRules();
        }

        /// <summary>The running event's rules (its own copy), else this server's.</summary>
        private TourneyRules R { get { return Current?.Rules ?? Rules; } }

        private double Now { get { return m_clock.Elapsed.TotalSeconds; } }

        public int Start(int port)
        {
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_listener.Start();
            Port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true, Name = Name + " accept" }.Start();
            m_timer = new Timer(_ => Pulse(), null, 100, 100);
            return Port;
        }

        public void Stop()
        {
            m_stopped = true;
            m_timer?.Dispose();
            try { m_listener?.Stop(); } catch (Exception) { }
            List<Session> all;
            lock (m_gate) { all = m_sessions.ToList(); m_sessions.Clear(); }
            foreach (Session s in all) try { s.Client.Close(); } catch (Exception) { }
        }

        private void Log(string line) { m_log("[" + Name + "] " + line); }

        private void AcceptLoop()
        {
            while (!m_stopped)
            {
                TcpClient c;
                try { c = m_listener.AcceptTcpClient(); }
                catch (Exception) { break; }
                c.NoDelay = true;
                Session s = new Session { Client = c, Stream = c.GetStream() };
                lock (m_gate) { s.Number = m_nextSession++; m_sessions.Add(s); }
                Log("#" + s.Number + " connected");
                new Thread(() => Serve(s)) { IsBackground = true, Name = Name + " #" + s.Number }.Start();
            }
        }

        private void Serve(Session s)
        {
            try
            {
                LobbyServer.ReadPackets(s.Stream, (h, packet) => { lock (m_gate) Dispatch(s, h.nType, packet); });
            }
            catch (Exception ex) { if (!m_stopped) Log("#" + s.Number + " " + ex.GetType().Name + ": " + ex.Message); }
            lock (m_gate)
            {
                m_sessions.Remove(s);
                if (s.Entrant != null && s.Entrant.Session == s) s.Entrant.Session = null;
            }
            try { s.Client.Close(); } catch (Exception) { }
            Log("#" + s.Number + " disconnected");
        }

        // ---- packets ----

        /// <summary>A packet of type T with its header set and its fixed arrays sized as the struct declares.</summary>
        public static T Make<T>(int type) where T : new()
        {
            object p = new T();
            foreach (FieldInfo f in typeof(T).GetFields())
            {
                MarshalAsAttribute m = f.GetCustomAttribute<MarshalAsAttribute>();
                if (f.FieldType.IsArray && m != null) f.SetValue(p, Array.CreateInstance(f.FieldType.GetElementType(), m.SizeConst));
            }
            typeof(T).GetField("Header").SetValue(p, new GameProtocol.packet_header { nSize = Marshal.SizeOf(typeof(T)), nType = type });
            return (T)p;
        }

        private void Send(Session s, object packet)
        {
            if (s == null) return;
            byte[] bytes = LobbyServer.ToBytes(packet);
            try { lock (s.WriteGate) s.Stream.Write(bytes, 0, bytes.Length); }
            catch (Exception ex) { Log("#" + s.Number + " send failed: " + ex.Message); }
        }

        /// <summary>To the user's connection once it is at its table (after 5105) and not moving.</summary>
        private void ToUser(Entrant e, object packet)
        {
            if (e?.Session != null && e.Session.Ready && !e.Session.Moving) Send(e.Session, packet);
        }

        private void ToTable(Tourney t, int table, Func<Entrant, object> packet)
        {
            foreach (Entrant e in t.Entrants.Where(x => x.Table == table && x.Account != null)) ToUser(e, packet(e));
        }

        private void Dispatch(Session s, int type, byte[] p)
        {
            Tourney t = Current;
            Entrant me = s.Entrant;
            switch (type)
            {
                case 5001: Login(s, LobbyServer.FromBytes<LoginRequest>(p, 0)); break;
                case 5101:
                case 5102: Enter(s, type); break;
                case 5103:
                    {
                        Packets.RoomOutResponse r = Make<Packets.RoomOutResponse>(6103);
                        if (!s.Moving) s.Ready = false;
                        s.Moving = false;
                        Send(s, r);
                        break;
                    }
                case 5105: Ready(s); break;
                case 5281: if (me != null) Send(s, SitAndGoInfo(t, me)); break;
                case 5282: if (me != null) Send(s, SitAndGo ? (object)Ranks(t) : Make<PT_GAME_RANK>(6282)); break;
                case 5283: if (me != null) Send(s, Blinds(t)); break;
                case 5310: if (me != null) Send(s, TourInfo(t, me)); break;
                case 5311: if (me != null) Send(s, PrizePacket(t)); break;
                case 5312: if (me != null) Send(s, TourTables(t)); break;
                case 5305: if (me != null) TakeAddOn(t, me); break;
                case 5307: if (me != null && LobbyServer.FromBytes<RebuyRequest>(p, 0).Rebuy == 1) Rebuy(t, me); break;
                case 5287:
                    // The rebuy popup's cancel (after a rebuy it finds the player no longer waiting: nothing to do).
                    if (me != null && me.PendingRebuy) { me.PendingRebuy = false; Eliminate(t, me, null); AfterHands(t); }
                    break;
                case 5308: if (me != null) ReEntryOffer(t, me); break;
                case 5309:
                    {
                        ReEntryRequest r = LobbyServer.FromBytes<ReEntryRequest>(p, 0);
                        if (me != null && r.ReEntry == 1) ReEnter(t, me, r.DozenType == 1 ? 2 : 1);
                        break;
                    }
                case 5004: case 5201: case 5203: case 5204: case 5205: case 5208: case 5209: case 5210: case 5211:
                case 5212: case 5224: case 5299: case 5314: case 5296:
                    break;                              // pings and acknowledgements: nothing waits on them
                default:
                    Log("#" + s.Number + " type " + type + ": not served here (no betting rounds at these tables)");
                    break;
            }
        }

        private void Login(Session s, LoginRequest p)
        {
            Account a = m_store.CheckLogin(p.UserTag, p.Token);
            int result = a == null ? -1 : 0;
            Session old = a == null ? null : m_sessions.FirstOrDefault(x => x != s && x.Account?.UserIdx == a.UserIdx);
            if (old != null)
            {
                result = ReLogin;
                try { old.Client.Close(); } catch (Exception) { }
            }
            if (result == 0) s.Account = a;
            Log("#" + s.Number + " 5001 login " + p.UserTag + " -> 6001 " + result);
            if (SitAndGo)
            {
                Packets.LoginResponse r = Make<Packets.LoginResponse>(6001);
                r.Result = result;
                r.UserIdx = a?.UserIdx ?? 0;
                Send(s, r);
                return;
            }
            GamePackets.LoginResponse tr = Make<GamePackets.LoginResponse>(6001);
            tr.nResult = result;
            if (a != null)
                tr.Info = new gd.playerinfo { UserIdx = a.UserIdx, Nick = a.Nick ?? "", Avata = a.Avatar, NickColor = a.NickColor, Money = a.Money, Gold = a.Gold };
            Send(s, tr);
        }

        /// <summary>5101/5102: the player's seat in the running event, or a new entry (buy-in and fee from the
        /// account's money) while registration is open.</summary>
        private void Enter(Session s, int type)
        {
            if (s.Account == null) return;
            Tourney t = Current;
            if (t == null || t.Done)
                Current = t = NewEvent(s.Account.UserIdx);
            Entrant e = t.Entrants.FirstOrDefault(x => x.UserIdx == s.Account.UserIdx);
            int result = 0;
            if (e == null)
            {
                if (t.Started && (t.SitAndGo || t.LevelNo > R.LateLevels)) result = -1;
                else if (!Pay(s.Account, R.BuyIn + R.Fee)) result = -6;
                else
                {
                    e = new Entrant { UserIdx = s.Account.UserIdx, Nick = s.Account.Nick ?? "", Avatar = s.Account.Avatar, Account = s.Account, Chips = R.StartChips };
                    t.Entrants.Add(e);
                    t.Pool += t.Rules.BuyIn;
                    if (t.Source != null) lock (m_store.Lock) t.Source.Entrants.Add(e.UserIdx);
                    if (t.Started) Seat(t, e, Smallest(t));
                }
            }
            if (e != null) { s.Entrant = e; e.Session = s; s.Moving = false; }
            if (e != null && !t.Started) StartEvent(t);
            int table = e?.Table ?? 0;
            Log("#" + s.Number + " " + type + " enter -> " + (type + 1000) + " result " + result + " table " + (table + 1));
            if (SitAndGo)
            {
                Packets.RoomIntoResponse r = Make<Packets.RoomIntoResponse>(type + 1000);
                r.Result = result;
                r.Room = new Packets.RoomRecord { RoomNo = table + 1, BigBlind = t.Lv.Big };
                Send(s, r);
                return;
            }
            if (type == 5101)
            {
                PT_T_ROOM_MAKE m = Make<PT_T_ROOM_MAKE>(6101);
                m.nRoomMakeResult = result == 0 ? 0 : -3;
                m.cRoomInfo = new Packets.RoomRecord { RoomNo = table + 1, BigBlind = t.Lv.Big };
                m.nBuyMoney = R.BuyIn + R.Fee;
                m.nMinBuyChip = R.StartChips;
                Send(s, m);
                return;
            }
            PT_T_ROOM_INTO into = Make<PT_T_ROOM_INTO>(6102);
            into._nResult = result;
            into.cRoomInfo = new Packets.RoomRecord { RoomNo = table + 1, BigBlind = t.Lv.Big };
            into.nBuyMoney = R.BuyIn + R.Fee;
            into.nMinBuyChip = R.StartChips;
            Send(s, into);
        }

        /// <summary>A new event: the lobby's tournament of this port that has started and holds the user (its
        /// entrants paid at registration), else one on this server's rules; a sit-and-go takes the lobby's
        /// sit-and-go room's buy-in and blinds.</summary>
        private Tourney NewEvent(int userIdx)
        {
            Tourney t = new Tourney { SitAndGo = SitAndGo, Rules = Rules.Copy() };
            lock (m_store.Lock)
            {
                if (SitAndGo)
                {
                    Room r = m_store.Rooms.FirstOrDefault(x => x.GameKind == (int)GameType.SitAndGo);
                    if (r != null)
                    {
                        t.Rules.Title = r.Title;
                        t.Rules.BuyIn = r.MinBuyIn;
                        t.Rules.Fee = r.MinBuyIn / 10;
                        t.Rules.Levels = TourneyRules.Schedule(r.SmallBlind, 0, 10);
                    }
                    return t;
                }
                int n = m_store.Tournaments.Count;
                t.Source = m_store.Tournaments.FirstOrDefault(x => !x.Finished && x.Start <= DateTime.UtcNow && x.Entrants.Contains(userIdx)
                    && int.TryParse(x.Idx, out int idx) && (idx - 1) % Math.Max(1, m_ports) == PortIndex);
                if (t.Source == null) return t;
                t.Rules.Title = t.Source.Title;
                t.Rules.BuyIn = t.Source.BuyIn;
                t.Rules.Fee = t.Source.Fee;
                t.Rules.StartChips = t.Rules.RebuyChips = t.Source.StartChip;
                t.Rules.AddOnChips = t.Source.StartChip * 3 / 2;
                foreach (int u in t.Source.Entrants)
                {
                    Account a = m_store.FindByIdx(u);
                    if (a == null) continue;
                    t.Entrants.Add(new Entrant { UserIdx = u, Nick = a.Nick ?? "", Avatar = a.Avatar, Account = a, Chips = t.Rules.StartChips });
                    t.Pool += t.Rules.BuyIn;
                }
            }
            return t;
        }

        private bool Pay(Account a, long cost)
        {
            return m_store.Update(a.Id, x => { if (x.Money < cost) return false; x.Money -= cost; return true; });
        }

        private long Money(Account a) { return m_store.Update(a.Id, x => x.Money); }

        /// <summary>5105: the table as it is now, then every seat.</summary>
        private void Ready(Session s)
        {
            if (s.Entrant == null) return;
            s.Ready = true;
            Tourney t = Current;
            if (SitAndGo && s.Entrant.Seat >= 0)
            {
                Entrant e = s.Entrant;
                BookingReadyData b = Make<BookingReadyData>(6223);
                b.IsPaySuccess = e.UserIdx;
                b.SeatIdx = e.Seat;
                b.Minbuyin = (int)R.StartChips;
                b.MoveType = (int)PlayerStatus.Waiting;
                b.IsHost = (int)Math.Min(int.MaxValue, Money(e.Account));
                b.NewHost = Info(e);
                Send(s, b);
            }
            ShowTable(t, s.Entrant.Table, s.Entrant);
            if (t.FinalTable) Send(s, Make<PacketBase>(6314));  // also to a player who was moving when it was announced
        }

        private static gd.game_playerinfo Info(Entrant e)
        {
            return new gd.game_playerinfo { RoomNo = e.Table + 1, UserIdx = e.UserIdx, Nick = e.Nick, Avata = e.Avatar, TableMoney = e.Chips };
        }

        /// <summary>The start of a hand as the table's client reads it: 6201 (a tournament table's seats before it).</summary>
        private void ShowTable(Tourney t, int table, Entrant only = null)
        {
            if (table < 0 || table >= t.Tables.Count) return;
            Entrant[] seats = t.Tables[table];
            foreach (Entrant to in t.Entrants.Where(x => x.Account != null && (only == null ? x.Table == table : x == only)))
            {
                if (SitAndGo)
                {
                    Packets.GameInitResponse g = Make<Packets.GameInitResponse>(6201);
                    g.IsPaid = 1;
                    g.BigBlind = t.Lv.Big; g.SmallBlind = t.Lv.Small; g.Ante = t.Lv.Ante;
                    g.DealerSeat = t.Dealers[table];
                    for (int i = 0; i < Packets.MAX_SEAT; i++)
                    {
                        Entrant e = i < seats.Length ? seats[i] : null;
                        g.Statuses[i] = (int)(e == null ? PlayerStatus.NoPlayer : PlayerStatus.Playing);
                        if (e == null) continue;
                        g.Users[i] = Info(e);
                        g.TableMoneys[i] = e.Chips;
                    }
                    ToUser(to, g);
                    continue;
                }
                // Every seat of the client's table first as empty (a failed seat of nobody), from seat 0 up, since the
                // client's seat handling (Data_Holdem.IndexOfUser) and the table's views read every seat up to the one
                // of the packet; then the taken ones; then the init, which keeps them.
                for (int k = 0; k < 2 * Packets.MAX_SEAT; k++)
                {
                    int i = k % Packets.MAX_SEAT;
                    Entrant e = k >= Packets.MAX_SEAT && i < seats.Length ? seats[i] : null;
                    if (k >= Packets.MAX_SEAT && e == null) continue;
                    SeatOnResponse so = Make<SeatOnResponse>(6218);
                    so.Result = e == null ? -1 : 0;
                    so.UserIdx = e?.UserIdx ?? 0;
                    so.SeatNo = i;
                    so.Player = e == null ? new gd.game_playerinfo { Nick = "" } : Info(e);
                    ToUser(to, so);
                }
                PT_GAME_INIT init = Make<PT_GAME_INIT>(6201);
                init.nIsPaid = (byte)(t.Source?.Paid ?? 1);
                init.n64BigBlind = t.Lv.Big; init.n64SmallBlind = t.Lv.Small;
                init.BlindInfo[0] = t.Lv.Small; init.BlindInfo[1] = t.Lv.Big; init.BlindInfo[2] = t.Lv.Ante;
                for (int i = 0; i < Packets.MAX_SEAT; i++)
                    init.GameInfo[i] = (int)(i < seats.Length && seats[i] != null ? PlayerStatus.Waiting : PlayerStatus.NoPlayer);
                ToUser(to, init);
            }
        }

        // ---- the event ----

        private void StartEvent(Tourney t)
        {
            while (t.Entrants.Count < R.Field)
            {
                int n = m_nextBot++;
                t.Entrants.Add(new Entrant { UserIdx = 1000000 + n, Nick = "cpu" + n, Avatar = n % 8, Chips = R.StartChips });
                t.Pool += R.BuyIn;
            }
            int tables = (t.Entrants.Count + R.Seats - 1) / R.Seats;
            for (int i = 0; i < tables; i++) t.Tables.Add(new Entrant[R.Seats]);
            foreach (Entrant e in t.Entrants.OrderBy(_ => m_random.Next()).ToList()) Seat(t, e, Smallest(t));
            t.Started = true;
            t.StartedAt = Now;
            t.NextLevelAt = Now + R.LevelSeconds;
            t.NextHandAt = Now + R.HandSeconds;
            Log("started: " + t.Entrants.Count + " players at " + tables + " table(s), pool " + t.Pool);
        }

        private static int Smallest(Tourney t)
        {
            int best = -1;
            for (int i = 0; i < t.Tables.Count; i++)
                if (t.Tables[i].Any(x => x == null) && (best < 0 || Count(t, i) < Count(t, best))) best = i;
            return best;
        }

        private static int Count(Tourney t, int table) { return t.Tables[table].Count(x => x != null); }

        private static void Seat(Tourney t, Entrant e, int table)
        {
            Entrant[] seats = t.Tables[table];
            int i = Array.IndexOf(seats, null);
            seats[i] = e;
            e.Table = table;
            e.Seat = i;
        }

        private static void Unseat(Tourney t, Entrant e)
        {
            if (e.Table >= 0 && e.Seat >= 0 && t.Tables[e.Table][e.Seat] == e) t.Tables[e.Table][e.Seat] = null;
            e.Seat = -1;
        }

        private void Pulse()
        {
            lock (m_gate)
            {
                Tourney t = Current;
                if (t == null || !t.Started || t.Done) return;
                try { Tick(t); }
                catch (Exception ex) { Log("tick: " + ex); }
            }
        }

        private void Tick(Tourney t)
        {
            double now = Now;
            foreach (Entrant e in t.Entrants.Where(x => x.PendingRebuy && now >= x.ChoiceUntil).ToList())
            {
                e.PendingRebuy = false;
                Eliminate(t, e, null);
            }
            if (t.OnBreak)
            {
                if (now < t.BreakEndsAt) return;
                t.OnBreak = false;
                foreach (Entrant e in t.Entrants) ToUser(e, Make<PT_GAME_BREAK_TIME_END>(6303));
                NextLevel(t);
            }
            else if (now >= t.NextLevelAt)
            {
                if (t.LevelNo == R.BreakAfterLevel)
                {
                    t.OnBreak = true;
                    t.BreakEndsAt = now + R.BreakSeconds;
                    Log("break for " + R.BreakSeconds + " s");
                    foreach (Entrant e in t.Entrants.Where(x => x.Account != null))
                    {
                        PT_GAME_BREAK_TIME_START b = Make<PT_GAME_BREAK_TIME_START>(6302);
                        b.n64BreakTime = (long)R.BreakSeconds;
                        ToUser(e, b);
                        if (R.AddOn && !e.Out && !e.AddOn)
                        {
                            AddOnInfo offer = Make<AddOnInfo>(6304);
                            offer.n64UserMoney = Money(e.Account);
                            ToUser(e, offer);
                        }
                    }
                    return;
                }
                NextLevel(t);
            }
            if (now < t.NextHandAt) return;
            t.NextHandAt = now + R.HandSeconds;
            for (int i = 0; i < t.Tables.Count; i++) PlayHand(t, i);
            AfterHands(t);
        }

        private void NextLevel(Tourney t)
        {
            if (t.Level + 1 < R.Levels.Count) t.Level++;
            t.NextLevelAt = Now + R.LevelSeconds;
            Log("level " + t.LevelNo + ": " + t.Lv.Small + "/" + t.Lv.Big + " ante " + t.Lv.Ante);
            foreach (Entrant e in t.Entrants.Where(x => x.Account != null))
            {
                NowBlindData nb = Make<NowBlindData>(6284);
                nb.SmallBlind = t.Lv.Small; nb.BigBlind = t.Lv.Big; nb.BigBlind2 = t.Next.Big; nb.AnteCnt = t.Lv.Ante;
                nb.AnteReentryFee = R.BuyIn + R.Fee; nb.AnteReentryCnt = t.Entrants.Sum(x => x.Entries);
                nb.BuyIn = R.BuyIn; nb.ReBuyIn_Fee = R.Fee;
                ToUser(e, nb);
                if (!SitAndGo) ToUser(e, TourInfo(t, e));
            }
        }

        /// <summary>One hand at a table: antes and the big blind from every player with chips (all-in when short),
        /// real cards, shown down; each pot (main and side) to its best hand, split on a tie.</summary>
        private void PlayHand(Tourney t, int table)
        {
            List<Entrant> live = t.Tables[table].Where(e => e != null && e.Chips > 0 && !e.PendingRebuy).ToList();
            if (live.Count < 2) return;
            Dictionary<Entrant, long> put = new Dictionary<Entrant, long>();
            Dictionary<Entrant, long> before = live.ToDictionary(e => e, e => e.Chips);
            foreach (Entrant e in live)
            {
                long a = Math.Min(e.Chips, t.Lv.Ante);
                long b = Math.Min(e.Chips - a, t.Lv.Big);
                put[e] = a + b;
                e.Chips -= a + b;
            }
            List<int> deck = Enumerable.Range(1, 52).OrderBy(_ => m_random.Next()).ToList();
            Dictionary<Entrant, List<int>> hole = new Dictionary<Entrant, List<int>>();
            int k = 0;
            foreach (Entrant e in live) hole[e] = new List<int> { deck[k++], deck[k++] };
            List<int> board = deck.Skip(k).Take(5).ToList();
            Entrant mainWinner = null;
            long prev = 0;
            foreach (long level in put.Values.Distinct().OrderBy(v => v))
            {
                long pot = put.Values.Sum(v => Math.Min(v, level) - Math.Min(v, prev));
                List<Entrant> best = Winners(put.Where(x => x.Value >= level).Select(x => x.Key).ToList(), hole, board);
                for (int i = 0; i < best.Count; i++) best[i].Chips += pot / best.Count + (i == 0 ? pot % best.Count : 0);
                if (mainWinner == null) mainWinner = best[0];
                prev = level;
            }
            foreach (Entrant e in live.Where(x => x.Chips == 0 && x != mainWinner)) e.KnockedOutByHand = mainWinner;
            t.Dealers[table] = (t.Dealers[table] + 1) % R.Seats;
            foreach (Entrant e in live) Record(e, e.Chips - before[e] + put[e], SitAndGo ? 3 : 2, PokerEvaluator.EvaluateHand(hole[e], board).Hand);
        }

        /// <summary>A dealt-in player's hand in his statistics of this table's chart tab (2 tournament, 3 sit-and-go; paid):
        /// what he won (nothing is a loss) and the hand he showed down; every player goes in preflop, a call.</summary>
        private void Record(Entrant e, long won, int tab, PokerEvaluator.PHandJokbo shown)
        {
            m_store.UpdateStats(e.UserIdx, tab, 1, s =>
            {
                s.Nick = e.Nick;
                s.GameHand++;
                if (won > 0) s.WinGame++; else s.LoseGame++;
                s.MaxWinMoney = Math.Max(s.MaxWinMoney, won);
                s.PreFlopTotal++;
                s.PreFlopBeting++;
                s.CallCnt++;
                Store.ShowDown(s, shown);
            });
        }

        /// <summary>The user index at a table position (as the client shows the table to the player, from his own seat)
        /// of the table where the user sits in this server's event, or -1.</summary>
        public int PlayerAt(int userIdx, int position)
        {
            lock (m_gate)
            {
                Entrant me = Current == null || Current.Done ? null : Current.Alive.FirstOrDefault(x => x.UserIdx == userIdx && x.Table >= 0 && x.Seat >= 0);
                Entrant e = me == null ? null : Current.Tables[me.Table][(me.Seat + position) % R.Seats];
                return e == null ? -1 : e.UserIdx;
            }
        }

        private static List<Entrant> Winners(List<Entrant> eligible, Dictionary<Entrant, List<int>> hole, List<int> board)
        {
            List<Entrant> best = new List<Entrant>();
            foreach (Entrant e in eligible)
            {
                int c = best.Count == 0 ? 1 : Compare(hole[e], hole[best[0]], board);
                if (c > 0) best = new List<Entrant> { e };
                else if (c == 0) best.Add(e);
            }
            return best;
        }

        /// <summary>The project's own ranking: category first, then HandComparer within it.</summary>
        public static int Compare(List<int> a, List<int> b, List<int> board)
        {
            PokerEvaluator.PHandJokbo ha = PokerEvaluator.EvaluateHand(a, board).Hand, hb = PokerEvaluator.EvaluateHand(b, board).Hand;
            if (ha != hb) return ha.CompareTo(hb);
            Global_Data.Function.HandComparer.Winner w = Global_Data.Function.HandComparer.CompareHands(a, b, board, ha);
            return w == Global_Data.Function.HandComparer.Winner.Win ? 1 : w == Global_Data.Function.HandComparer.Winner.Lose ? -1 : 0;
        }

        /// <summary>After the hands: busted players get the rebuy choice or are out; tables are balanced; the end.</summary>
        private void AfterHands(Tourney t)
        {
            foreach (Entrant e in t.Entrants.Where(x => !x.Out && !x.PendingRebuy && x.Chips == 0).ToList())
            {
                if (e.Account != null && e.Session != null && RebuyOpen(t) && e.Rebuys < R.Rebuys)
                {
                    e.PendingRebuy = true;
                    e.ChoiceUntil = Now + R.ChoiceSeconds;
                    PT_T_REBUY_POPUP pop = Make<PT_T_REBUY_POPUP>(6306);
                    pop.nRebuyPop = 1;
                    pop.n64UserMoney = Money(e.Account);
                    pop.n64RebuyMoney = R.BuyIn + R.Fee;
                    pop.n64Fee = (int)R.Fee;
                    pop.n64RebuyChip = (int)R.RebuyChips;
                    pop.nRebuyRemainCnt = R.Rebuys - e.Rebuys;
                    pop.nRebuyTotalCnt = R.Rebuys;
                    ToUser(e, pop);
                    PT_T_REBUYC choice = Make<PT_T_REBUYC>(6232);
                    for (int i = 0; i < choice.SetList.Length; i++) choice.SetList[i] = -1;
                    choice.SetList[0] = e.Seat;
                    ToUser(e, choice);
                    continue;
                }
                Eliminate(t, e, e.KnockedOutByHand);
                if (t.Done) break;
            }
            if (t.Done) return;
            if (!SitAndGo) Balance(t);
            for (int i = 0; i < t.Tables.Count; i++) ShowTable(t, i);
        }

        private bool RebuyOpen(Tourney t) { return !SitAndGo && t.LevelNo <= R.RebuyLevels; }

        private bool ReEntryOpen(Tourney t, Entrant e) { return !SitAndGo && t.LevelNo <= R.LateLevels && e.Entries <= R.ReEntries; }

        private void Eliminate(Tourney t, Entrant e, Entrant by)
        {
            e.Out = true;
            e.Rank = t.Alive.Count() + 1;
            by?.KnockedOut.Add(e);
            Unseat(t, e);
            Log(e.Nick + " out, rank " + e.Rank);
            if (e.Account != null) Result(t, e);
            if (t.Alive.Count() == 1)
            {
                Entrant w = t.Alive.First();
                w.Rank = 1;
                t.Done = true;
                if (t.Source != null) lock (m_store.Lock) t.Source.Finished = true;
                Log(w.Nick + " wins; pool " + t.Pool);
                if (w.Account != null) Result(t, w);
                foreach (Entrant u in t.Entrants.Where(x => x.Account != null)) ToUser(u, Make<PacketBase>(6300));
            }
        }

        /// <summary>A user's end: the prize popup when paid, else the knock-out popup (with the re-entries left).</summary>
        private void Result(Tourney t, Entrant e)
        {
            int place = e.Rank - 1;
            e.Prize = Prize(t, null, R).list.ElementAtOrDefault(place);
            if (e.Prize > 0) m_store.Update(e.Account.Id, a => a.Money += e.Prize);
            string title = R.Title ?? "";
            List<Entrant> lost = e.KnockedOut.Take(8).ToList();
            if (e.Prize == 0)
            {
                int left = ReEntryOpen(t, e) ? R.ReEntries - e.Entries + 1 : 0;
                if (SitAndGo)
                {
                    GameFailData f = Make<GameFailData>(6287);
                    f.IsPaySuccess = e.UserIdx;
                    f.Title = title;
                    ToUser(e, f);
                    return;
                }
                PT_GAME_FAIL tf = Make<PT_GAME_FAIL>(6287);
                tf.n64Seat = e.UserIdx;
                tf.nErrorType = left > 0 ? 0 : 1;
                tf.cMessage = title;
                tf.nCode = left;
                ToUser(e, tf);
                return;
            }
            if (SitAndGo)
            {
                GamePrizeData g = Make<GamePrizeData>(6288);
                g.IsPaySuccess = e.UserIdx; g.Rank = e.Rank; g.ContestTitle = title; g.ContestPrize = e.Prize;
                for (int i = 0; i < lost.Count; i++) g.LoseNik[i] = new loseinfo { Nick = lost[i].Nick, Avata = lost[i].Avatar };
                ToUser(e, g);
                return;
            }
            PT_GAME_PRIZE p = Make<PT_GAME_PRIZE>(6288);
            p.nSeat = e.UserIdx; p.nRank = e.Rank; p.cTitle = title; p.n64Prize = e.Prize;
            p.nLoseCnt = e.KnockedOut.Count; p.nFinish = (byte)(e.Rank == 1 ? 1 : 0); p.cCoinName = "";
            for (int i = 0; i < lost.Count; i++) p.tourloseuser[i] = new loseinfo { Nick = lost[i].Nick, Avata = lost[i].Avatar };
            ToUser(e, p);
        }

        /// <summary>Breaks a table when the others can seat its players, else moves one player from the fullest
        /// table to the emptiest while they differ by more than one; the last table left is the final table.</summary>
        private void Balance(Tourney t)
        {
            List<int> open = Enumerable.Range(0, t.Tables.Count).Where(i => Count(t, i) > 0).ToList();
            int players = open.Sum(i => Count(t, i));
            if (open.Count > 1 && players <= R.Seats * (open.Count - 1))
            {
                int gone = open.OrderBy(i => Count(t, i)).First();
                foreach (Entrant e in t.Tables[gone].Where(x => x != null).ToList())
                    Move(t, e, open.Where(i => i != gone).OrderBy(i => Count(t, i)).First());
                open.Remove(gone);
            }
            else if (open.Count > 1)
            {
                int most = open.OrderByDescending(i => Count(t, i)).First(), least = open.OrderBy(i => Count(t, i)).First();
                if (Count(t, most) - Count(t, least) > 1)
                    Move(t, t.Tables[most].Where(x => x != null && !x.PendingRebuy).OrderBy(x => x.Account != null).First(), least);
            }
            if (open.Count == 1 && t.Tables.Count > 1 && !t.FinalTable)
            {
                t.FinalTable = true;
                Log("final table: table " + (open[0] + 1));
                foreach (Entrant e in t.Entrants.Where(x => x.Table == open[0])) ToUser(e, Make<PacketBase>(6314));
            }
        }

        /// <summary>A player to another table: a user is told (6313) and moved (6289: room out, then in again).</summary>
        private void Move(Tourney t, Entrant e, int to)
        {
            Unseat(t, e);
            Seat(t, e, to);
            Log(e.Nick + " moved to table " + (to + 1));
            if (e.Account == null) return;
            PT_GAME_TABLE_BALANCING b = Make<PT_GAME_TABLE_BALANCING>(6313);
            b.cTableNo = (to + 1).ToString();
            ToUser(e, b);
            PT_ROOM_MOVE m = Make<PT_ROOM_MOVE>(6289);
            m.nRoomNo = to + 1;
            ToUser(e, m);
            if (e.Session != null) e.Session.Moving = true;
        }

        // ---- rebuy, add-on, re-entry ----

        private void Rebuy(Tourney t, Entrant e)
        {
            int result = 0;
            if (!RebuyOpen(t)) result = -18;
            else if (e.Rebuys >= R.Rebuys || e.Out) result = -16;
            else if (e.Chips > R.StartChips) result = -17;
            else if (!Pay(e.Account, R.BuyIn + R.Fee)) result = -5;
            if (result == 0)
            {
                e.Rebuys++;
                t.Rebuys++;
                t.Pool += R.BuyIn;
                e.Chips += R.RebuyChips;
                e.PendingRebuy = false;
            }
            Log(e.Nick + " rebuy -> " + result);
            PT_T_REBUY r = Make<PT_T_REBUY>(6307);
            r.nResult = result; r.nSeatNo = e.UserIdx; r.n64UserMoney = Money(e.Account); r.n64TotalBetMoney = e.Chips;
            ToUser(e, r);
        }

        private void TakeAddOn(Tourney t, Entrant e)
        {
            int result = 0;
            if (!R.AddOn || !t.OnBreak) result = -18;
            else if (e.AddOn || e.Out) result = -1;
            else if (!Pay(e.Account, R.BuyIn + R.Fee)) result = -5;
            if (result == 0)
            {
                e.AddOn = true;
                t.AddOns++;
                t.Pool += R.BuyIn;
                e.Chips += R.AddOnChips;
            }
            Log(e.Nick + " add-on -> " + result);
            Func<Entrant, object> packet = _ =>
            {
                PT_T_ADD_ON a = Make<PT_T_ADD_ON>(6305);
                a.CResult = result; a.nSeatNo = e.UserIdx; a.n64AdMoney = e.Chips; a.n64UserMoney = Money(e.Account);
                return a;
            };
            if (result == 0) ToTable(t, e.Table, packet);
            else ToUser(e, packet(e));
        }

        private void ReEntryOffer(Tourney t, Entrant e)
        {
            if (e.Out && ReEntryOpen(t, e))
            {
                PT_T_REENTRY_POPUP p = Make<PT_T_REENTRY_POPUP>(6308);
                p.n64UserMoney = Money(e.Account);
                ToUser(e, p);
                return;
            }
            PT_T_REENTRY r = Make<PT_T_REENTRY>(6309);
            r.nResult = -18; r.nSeatNo = e.UserIdx; r.n64UserMoney = Money(e.Account);
            ToUser(e, r);
        }

        /// <summary>5309: a knocked-out player enters again (a double entry pays and gets twice).</summary>
        private void ReEnter(Tourney t, Entrant e, int times)
        {
            int result = 0;
            if (!e.Out || !ReEntryOpen(t, e)) result = -18;
            else if (!Pay(e.Account, (R.BuyIn + R.Fee) * times)) result = -5;
            if (result == 0)
            {
                e.Out = false;
                e.Rank = 0;
                e.Entries += times;
                e.Chips = R.StartChips * times;
                t.Pool += R.BuyIn * times;
                int table = e.Table >= 0 && e.Table < t.Tables.Count && Count(t, e.Table) > 0 && Count(t, e.Table) < R.Seats ? e.Table : Smallest(t);
                if (table != e.Table) Move(t, e, table);
                else Seat(t, e, table);
                ShowTable(t, table);
            }
            Log(e.Nick + " re-entry -> " + result);
            PT_T_REENTRY r = Make<PT_T_REENTRY>(6309);
            r.nResult = result; r.nSeatNo = e.UserIdx; r.n64UserMoney = Money(e.Account); r.n64TotalBetMoney = e.Chips;
            ToUser(e, r);
        }

        // ---- information ----

        private int RankOf(Tourney t, Entrant e)
        {
            if (e.Out || e.Rank > 0) return e.Rank;
            return t.Alive.OrderByDescending(x => x.Chips).ToList().IndexOf(e) + 1;
        }

        private long PrizeFor(Tourney t, int place)
        {
            return place < R.PrizePercent.Length ? t.Pool * R.PrizePercent[place] / 100 : 0;
        }

        private GameInfoData SitAndGoInfo(Tourney t, Entrant e)
        {
            GameInfoData g = Make<GameInfoData>(6281);
            g.tourName = R.Title ?? "";
            g.flow = (int)(Now - t.StartedAt);
            g.remaintime = (int)Math.Max(0, t.NextLevelAt - Now);
            g.level = t.LevelNo;
            g.rank = RankOf(t, e) > 0 ? RankOf(t, e) : -1;
            g.remainUserCount = t.Alive.Count();
            g.entry = t.Entrants.Count;
            g.curblind = t.Lv.Small; g.curbb = t.Lv.Big; g.curant = t.Lv.Ante;
            g.nextblind = t.Next.Small; g.nextbb = t.Next.Big; g.nextant = t.Next.Ante;
            g.maxprize = t.Pool;
            g.prize1 = PrizeFor(t, 0); g.prize2 = PrizeFor(t, 1); g.prize3 = PrizeFor(t, 2);
            return g;
        }

        private RankData2 Ranks(Tourney t)
        {
            RankData2 r = Make<RankData2>(6282);
            List<Entrant> order = Order(t);
            for (int i = 0; i < order.Count && i < r.jsonRankInfo.Length; i++)
                r.jsonRankInfo[i] = new rankinfo { Rank = RankOf(t, order[i]), UserIdx = order[i].UserIdx, Nick = order[i].Nick, Money = order[i].Chips };
            return r;
        }

        private static List<Entrant> Order(Tourney t)
        {
            return t.Alive.OrderByDescending(x => x.Chips).Concat(t.Entrants.Where(x => x.Out).OrderBy(x => x.Rank)).ToList();
        }

        /// <summary>The pool and what each place is paid (as Result pays it: PrizePercent of the pool while the field is
        /// larger than the place); before a lobby tournament runs, the pool its field will make (filled to Field).</summary>
        private TourPrizeInfo Prize(Tourney t, Tournament source, TourneyRules r)
        {
            int field;
            long pool;
            if (t != null) { field = t.Entrants.Count; pool = t.Pool; }
            else lock (m_store.Lock) { field = Math.Max(source.Entrants.Count, r.Field); pool = source.BuyIn * field; }
            return new TourPrizeInfo { prize = pool, prizeTicketName = "", list = r.PrizePercent.Where((_, i) => field > i + 1).Select(p => pool * p / 100).ToArray() };
        }

        private RankPrizeInfo PrizePacket(Tourney t)
        {
            RankPrizeInfo p = Make<RankPrizeInfo>(6311);
            TourPrizeInfo prize = Prize(t, null, R);
            p.n64TotalPrize = prize.prize;
            for (int i = 0; i < prize.list.Length && i < p.n64Prize.Length; i++) p.n64Prize[i] = prize.list[i];
            return p;
        }

        private BlindData Blinds(Tourney t)
        {
            BlindData b = Make<BlindData>(6283);
            b.CurrentLevel = t.LevelNo;
            b.LevelUpSeconds = (int)R.LevelSeconds;
            for (int i = 0; i < R.Levels.Count && i < b.Levels.Length; i++)
                b.Levels[i] = new blindlevel { nLevel = R.Levels[i].No, nSmallBlind = R.Levels[i].Small, nBigBlind = R.Levels[i].Big, nAnte = R.Levels[i].Ante };
            return b;
        }

        private GameInfoMessage TourInfo(Tourney t, Entrant e)
        {
            GameInfoMessage g = Make<GameInfoMessage>(6310);
            double now = Now, toNext = Math.Max(0, t.NextLevelAt - now);
            g.omf = (int)(now - t.StartedAt);
            g.omg = (int)toNext;
            g.omh = (int)(t.OnBreak ? t.BreakEndsAt - now : t.LevelNo <= R.BreakAfterLevel ? (R.BreakAfterLevel - t.LevelNo) * R.LevelSeconds + toNext : 0);
            g.omi = (int)(t.LevelNo <= R.LateLevels ? (R.LateLevels - t.LevelNo) * R.LevelSeconds + toNext : 0);
            g.omj = t.OnBreak ? 1 : 0;
            g.omk = t.LevelNo;
            g.oml = RankOf(t, e);
            g.omm = t.Alive.Count();
            g.omo = t.Lv.Small; g.omp = t.Lv.Big; g.omq = t.Lv.Ante;
            g.omr = t.Next.Small; g.oms = t.Next.Big; g.omt = t.Next.Ante;
            List<long> chips = t.Alive.Select(x => x.Chips).ToList();
            g.omu = chips.Count > 0 ? chips.Min() : 0; g.omv = chips.Count > 0 ? chips.Max() : 0; g.omw = chips.Count > 0 ? (long)chips.Average() : 0;
            g.omx = t.Entrants.Sum(x => x.Entries); g.omy = t.Rebuys; g.omz = t.AddOns;
            g.szRoomName = R.Title ?? "";
            return g;
        }

        /// <summary>The chips of each player seated at table i.</summary>
        private static List<long> Stacks(Tourney t, int i)
        {
            return t.Tables[i].Where(x => x != null).Select(x => x.Chips).ToList();
        }

        private TourTableMessage TourTables(Tourney t)
        {
            TourTableMessage m = Make<TourTableMessage>(6312);
            for (int i = 0; i < t.Tables.Count && i < m.jsonVirutalInfo.Length; i++)
            {
                List<long> c = Stacks(t, i);
                m.jsonVirutalInfo[i] = new sttable { RoomNo = i + 1, PlayerNum = c.Count, MaxChip = c.Count > 0 ? c.Max() : 0, MinChip = c.Count > 0 ? c.Min() : 0 };
            }
            return m;
        }

        // ---- the web's tabs of a lobby tournament's details (LobbyWeb.cs): of its running event, else of what it will play ----

        /// <summary>f of the running event of the lobby's tournament (null while it does not run here) and the rules it
        /// plays, under the server's lock.</summary>
        private T Of<T>(Tournament source, Func<Tourney, TourneyRules, T> f)
        {
            lock (m_gate) return Current != null && Current.Source == source ? f(Current, Current.Rules) : f(null, Rules);
        }

        /// <summary>The level the event plays now (its first before the start) and the rules it plays.</summary>
        public Tuple<BlindLevel, TourneyRules> Playing(Tournament source)
        {
            return Of(source, (t, r) => Tuple.Create(t == null ? r.Levels[0] : t.Lv, r));
        }

        public BlindInfo[] BlindList(Tournament source)
        {
            return Of(source, (t, r) => r.Levels.Select(l => new BlindInfo { LEVEL = l.No, SmallBlind = l.Small, BigBlind = l.Big, Ante = l.Ante,
                UpTime = TimeSpan.FromSeconds(r.LevelSeconds).ToString() }).ToArray());
        }

        /// <summary>The field: before the start the registered accounts at the start stack (rank 0, no table); once it
        /// runs every player with its rank, table and chips, in the order of the ranks.</summary>
        public RegisterInfo Registered(Tournament source)
        {
            return Of(source, (t, r) =>
            {
                List<Entrant> field;
                if (t != null) field = Order(t);
                else lock (m_store.Lock) field = source.Entrants.Select(u => new Entrant { UserIdx = u, Nick = m_store.FindByIdx(u)?.Nick ?? "", Chips = source.StartChip }).ToList();
                List<long> chips = field.Where(e => !e.Out).Select(e => e.Chips).DefaultIfEmpty(source.StartChip).ToList();
                TourPrizeInfo prize = Prize(t, source, r);
                return new RegisterInfo { MinStack = chips.Min(), AvgStack = (long)chips.Average(), MaxStack = chips.Max(), list = prize.list, prize = prize.prize,
                    ranklist = field.Select(e => new RegisterRankData { UserIdx = e.UserIdx, NIck = e.Nick, room = e.Seat >= 0 ? e.Table + 1 : 0,
                        score = (int)e.Chips, rank = t == null ? 0 : RankOf(t, e) }).ToArray() };
            });
        }

        /// <summary>The tables in play with their players' count and stacks; null before the start.</summary>
        public TourTableInfo[] TableList(Tournament source)
        {
            return Of(source, (t, r) => t == null ? null : Enumerable.Range(0, t.Tables.Count).Where(i => Count(t, i) > 0).Select(i =>
            {
                List<long> c = Stacks(t, i);
                return new TourTableInfo { roomno = i + 1, user = c.Count, minstack = c.Min(), maxstack = c.Max() };
            }).ToArray());
        }

        public TourPrizeInfo PrizeList(Tournament source)
        {
            return Of(source, (t, r) => Prize(t, source, r));
        }

        /// <summary>Ends the running level (or break) now: the next one starts at the next tick.</summary>
        public bool EndLevel()
        {
            lock (m_gate)
            {
                if (Current == null || !Current.Started || Current.Done) return false;
                Current.NextLevelAt = Current.BreakEndsAt = Now;
                return true;
            }
        }

        public bool SetChips(string who, long chips)
        {
            lock (m_gate)
            {
                Entrant e = Current == null || Current.Done ? null : Current.Alive.FirstOrDefault(x => x.Nick == who || x.Account?.Id == who);
                if (e == null) return false;
                e.Chips = chips;
                if (chips == 0 && Current.Started) AfterHands(Current);
                return true;
            }
        }

        /// <summary>The console's "tourney" lines: the event, its level, tables and ranks.</summary>
        public List<string> Describe()
        {
            lock (m_gate)
            {
                List<string> o = new List<string>();
                Tourney t = Current;
                if (t == null) { o.Add(Name + " port " + Port + ": no event yet"); return o; }
                o.Add(Name + " port " + Port + ": " + (t.Done ? "finished" : t.Started ? (t.OnBreak ? "on break" : "running") : "waiting")
                    + ", level " + t.LevelNo + " " + t.Lv.Small + "/" + t.Lv.Big + " ante " + t.Lv.Ante + ", " + t.Alive.Count() + "/" + t.Entrants.Count + " left, pool " + t.Pool);
                for (int i = 0; i < t.Tables.Count; i++)
                    o.Add("  table " + (i + 1) + ": " + string.Join(", ", t.Tables[i].Where(x => x != null).Select(x => x.Nick + " " + x.Chips)));
                foreach (Entrant e in t.Entrants.Where(x => x.Out || x.Account != null).OrderBy(x => x.Out ? x.Rank : 0))
                    o.Add("  " + e.Nick + ": " + (e.Out || t.Done ? "rank " + e.Rank + (e.Prize > 0 ? " prize " + e.Prize : "") : "chips " + e.Chips));
                return o;
            }
        }
    }
}
