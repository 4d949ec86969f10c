// Stand-in for the game's servers (not the real servers): the TCP Hold'em game server on the Holdem port of the
// server list, for the cash tables (TCP_Holdem, shared/reference/network.md 3.4).
//
// Framing as the lobby's (Lobby.cs): the Packets classes of the client, [StructLayout(Sequential, Pack = 1)], each
// beginning with packet_header {int nSize; int nType}, one packet per Write. Replies are the request code plus 1000.
//
// A table is one of the lobby's cash rooms (Store.Rooms: blinds and buy-in limits); a room gets a new table when its
// tables are full, or when a player moves. Each table seats the server's own players (bots, two or three, who check
// or call) and runs hands while a user is seated: it shuffles and deals, posts the blinds, runs the betting rounds
// with a turn timer, splits the pots with the project's own hand evaluation (PokerEvaluator, HandComparer; side pots
// for shorter all-in stacks), offers all-in insurance, and pays out. It paces itself and never waits on the client's
// acknowledgements (the 52xx acks are read and dropped). Money moves between the account (Store) and the table
// stack: the buy-in, add-on and rebuy take it from the account, leaving gives the stack back, so the lobby reads the
// new money from the store.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using TALRAREL.Data;
using static Packets;
using Comparer = TALRAREL.Data.Global_Data.Function.HandComparer;

namespace StandInServer
{
    public partial class HoldemServer
    {
        /// <summary>The insurance payout multiple by number of outs (1..20), as the client's insurance popup has it.</summary>
        public static readonly double[] InsuranceOdds = { 0, 31, 16, 10, 8, 6, 5, 4, 3.5, 3, 2.5, 2.3, 2, 1.8, 1.6, 1.4, 1.3, 1.2, 1.1, 1, 0.8 };

        /// <summary>Bot user indexes start here, far above the store's accounts.</summary>
        public const int BotIdx = 900000;

        public class Conn
        {
            public TcpClient Client;
            public NetworkStream Stream;
            public Account Account;
            public HoldemTable Table;
            public readonly object WriteGate = new object();
        }

        private readonly Options m_options;
        private readonly Store m_store;
        private readonly Action<string> m_log;
        private readonly List<HoldemTable> m_tables = new List<HoldemTable>();
        private readonly Dictionary<int, long> m_todayLoss = new Dictionary<int, long>();
        private TcpListener m_listener;
        private volatile bool m_stopped;
        private int m_nextTable = 1;

        /// <summary>Milliseconds between the dealer's steps; a turn lasts TurnSeconds.</summary>
        public int Pace = 500;
        public int TurnSeconds = 30;
        public Random Random = new Random();

        public HoldemServer(Options options, Store store, Action<string> log)
        {
            m_options = options;
            m_store = store;
            m_log = log ?? Console.WriteLine;
        }

        public void Start()
        {
            m_listener = new TcpListener(IPAddress.Loopback, m_options.Holdem);
            m_listener.Start();
            m_options.Holdem = ((IPEndPoint)m_listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true, Name = "holdem accept" }.Start();
        }

        public void Stop()
        {
            m_stopped = true;
            try { m_listener?.Stop(); } catch (Exception) { }
            lock (m_tables)
                foreach (HoldemTable t in m_tables) t.Stop();
        }

        public List<HoldemTable> Tables() { lock (m_tables) return m_tables.ToList(); }

        public int Port { get { return m_options.Holdem; } }

        /// <summary>The jackpot (console "jackpot AMOUNT"). The tables tell of it (6923, header only, as TCP_Holdem reads it)
        /// when a player enters and when it changes; a royal flush shown down (6928) or four of a kind or better beaten
        /// at the showdown (6924) wins it.</summary>
        public long Jackpot { get; private set; }

        public void SetJackpot(long amount)
        {
            Jackpot = amount;
            if (amount > 0) foreach (HoldemTable t in Tables()) t.TellJackpot(null);
        }

        /// <summary>The user index at a table position of the table where the user sits (Web: the stats chart), or -1.</summary>
        public int PlayerAt(int userIdx, int position)
        {
            foreach (HoldemTable t in Tables())
            {
                HoldemTable.Player me = t.Find(userIdx);
                if (me != null) return t.UserAt(me.Seat, position);
            }
            return -1;
        }

        /// <summary>What the user lost at the tables today (TodayMoneyResponse.TodayMoney).</summary>
        public long TodayLoss(int userIdx) { lock (m_todayLoss) return m_todayLoss.TryGetValue(userIdx, out long v) ? v : 0; }

        internal void AddResult(int userIdx, long net)
        {
            lock (m_todayLoss) m_todayLoss[userIdx] = Math.Max(0, TodayLoss(userIdx) - net);
        }

        /// <summary>The daily loss limit (0 in the store: none, which the client reads as no room left, so it gets a
        /// limit it cannot reach).</summary>
        internal long TodayLimit(Account a) { return a.LossLimit > 0 ? a.LossLimit : 1000000000000000L; }

        private void AcceptLoop()
        {
            while (!m_stopped)
            {
                TcpClient c;
                try { c = m_listener.AcceptTcpClient(); }
                catch (Exception) { break; }
                c.NoDelay = true;
                Conn conn = new Conn { Client = c, Stream = c.GetStream() };
                new Thread(() => Serve(conn)) { IsBackground = true, Name = "holdem conn" }.Start();
            }
        }

        private void Serve(Conn c)
        {
            try
            {
                LobbyServer.ReadPackets(c.Stream, (h, packet) =>
                {
                    try { Handle(c, h, packet); }
                    catch (Exception e) { m_log("[holdem] " + h.nType + " failed: " + e.Message); }
                });
            }
            catch (Exception) { }
            c.Client.Close();
            HoldemTable t = c.Table;
            try { if (t != null) t.Leave(c, false); }
            catch (Exception e) { m_log("[holdem] leave failed: " + e.Message); }
        }

        internal void Send(Conn c, object packet)
        {
            if (c == null) return;
            byte[] bytes = LobbyServer.ToBytes(packet);
            try { lock (c.WriteGate) c.Stream.Write(bytes, 0, bytes.Length); }
            catch (Exception) { }
        }

        internal static T Header<T>(T packet, int type) where T : class
        {
            GameProtocol.packet_header h = new GameProtocol.packet_header { nSize = Marshal.SizeOf(typeof(T)), nType = type };
            typeof(T).GetField("Header").SetValue(packet, h);
            return packet;
        }

        private void Handle(Conn c, GameProtocol.packet_header h, byte[] p)
        {
            HoldemTable t = c.Table;
            switch (h.nType)
            {
                case 5001:
                    {
                        LoginRequest r = LobbyServer.FromBytes<LoginRequest>(p, 0);
                        Account a = m_store.CheckLogin(r.UserTag, r.Token);
                        c.Account = a;
                        m_log("[holdem] 5001 login id=" + r.UserTag + " -> " + (a == null ? "refused" : "user " + a.UserIdx));
                        Send(c, Header(new LoginResponse { Result = a == null ? -1 : 0, UserIdx = a == null ? 0 : a.UserIdx }, 6001));
                        break;
                    }
                case 5101:
                case 5102:
                    {
                        if (c.Account == null) return;
                        RoomInfo r = h.nType == 5102 ? LobbyServer.FromBytes<RoomInfo>(p, 0) : null;
                        RoomMakeInfo m = h.nType == 5101 ? LobbyServer.FromBytes<RoomMakeInfo>(p, 0) : null;
                        HoldemTable table = r == null ? null : Tables().FirstOrDefault(x => x.No == r.RoomNo && x.Find(c.Account.UserIdx) != null);  // a kept seat
                        bool friend = r != null ? r.FriendRoomNo > 0 : m.IsFriend != 0;      // a friend room: joined by its number, or made
                        if (friend && r != null) table = table ?? Tables().FirstOrDefault(x => x.FriendNo == r.FriendRoomNo);
                        else table = table ?? FindTable(r != null ? r.StakeLevel : m.StakeLevel, (r != null ? r.IsPaid : m.IsPaid) != 0,
                            r != null ? r.ChannelNo : m.ChannelNo, r != null ? r.PrevRoomNo : -1, h.nType == 5101, friend);
                        if (table != null) table.Enter(c);
                        RoomIntoResponse reply = new RoomIntoResponse { Result = table == null ? -1 : 0,
                            Room = new RoomRecord { RoomNo = table == null ? 0 : table.No, BigBlind = table == null ? 0 : table.Room.BigBlind, FriendGame = (byte)(friend ? 1 : 0) } };
                        if (friend) m_log("[holdem] friend room " + (r != null ? r.FriendRoomNo + (table == null ? ": no such room" : " joined") : (table == null ? "not made" : table.FriendNo + " made")));
                        m_log("[holdem] " + h.nType + " room stake " + (r != null ? r.StakeLevel : m.StakeLevel) + " -> table " + reply.Room.RoomNo);
                        if (h.nType == 5101) Send(c, Header(new RoomMakeResponse { Result = reply.Result, Room = reply.Room }, 6101));
                        else Send(c, Header(reply, 6102));
                        break;
                    }
                default:
                    if (t != null) t.Handle(c, h.nType, p);
                    break;
            }
        }

        /// <summary>A table of the lobby's room with these blinds and money kind (and channel when one matches), with a
        /// free seat; a new one when there is none, when asked to make one, or to move away from the previous one. A new
        /// table of the friend room row gets its five-digit number.</summary>
        private HoldemTable FindTable(long bigBlind, bool paid, int channel, int previous, bool make, bool friend)
        {
            Room room;
            lock (m_store.Lock)
            {
                List<Room> rooms = m_store.Rooms.Where(x => x.GameKind == (int)GameType.Holdem && x.Paid == (paid ? 1 : 0) && x.BigBlind == bigBlind && x.Friend == friend).ToList();
                room = rooms.FirstOrDefault(x => x.Channel == channel) ?? rooms.FirstOrDefault();
            }
            if (room == null) return null;
            lock (m_tables)
            {
                HoldemTable t = make ? null : m_tables.FirstOrDefault(x => x.Room == room && x.No != previous && x.HasFreeSeat());
                if (t == null)
                {
                    t = new HoldemTable(this, m_store, m_log, room, m_nextTable++);
                    if (friend) t.FriendNo = 10000 + Random.Next(90000);
                    m_tables.Add(t);
                    t.Start();
                }
                return t;
            }
        }
    }
}
