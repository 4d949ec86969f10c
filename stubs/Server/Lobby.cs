// Stand-in for the game's servers (not the real servers): the TCP lobby server on the Lobby port of the server list.
//
// Framing as the client has it (src/TALRAREL/Tcp/TCPBase.cs, TCP_Lobby.cs): every packet is one of the
// GameProtocol structs, [StructLayout(Sequential, Pack = 1)], beginning with packet_header {int nSize; int nType};
// nSize = Marshal.SizeOf(the struct), header included. The same structs and Marshal calls are used here, so both
// sides agree on sizes and string fields (ByValTStr) by construction.
//
// Served: 1001 cs_login -> 2001 sc_login; 1901 cs_ping (read, no reply); 1911/1912 friend invite and answer, relayed
// as 2911/2912 to the other user's lobby connection. Pushed from the console: 2910 sc_check_sever, 2003 sc_disconn.
// 1501/1502 tournament register/cancel -> 2501/2502 from Store.Tournaments; 1503 re-entry: logged, no reply.
//
// Kept to the client's limits (shared/reference/network.md 3.7):
//  - the client reads one packet a frame and drops the connection at 20000 unread bytes: no 2901 ping replies,
//    nothing unasked; the bytes sent per connection are counted and shown by "online".
//  - one packet per Write, so the client never parses a header from a partial read;
//  - CheckMsg of 2910 is always decimal seconds (the client long.Parses it without a guard).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using TALRAREL.Data;
using static GameProtocol;

namespace StandInServer
{
    public partial class LobbyServer
    {
        /// <summary>ErrorCode of sc_login for an unknown ID or a wrong password: any code other than 0 and -22 makes
        /// TCP_Lobby.RecvLogin raise Lobby_Login_Fail, which Master_Login shows as its login-failure dialog
        /// (-22 is the "logged out" dialog that sends the player back to the intro instead).</summary>
        public const int LoginFailed = -1;

        /// <summary>The client sends this in cs_login.nVersion (GameProtocol.PACKET_VERSION).</summary>
        public const int PacketVersion = PACKET_VERSION;

        public class Session
        {
            public int Number;
            public TcpClient Client;
            public NetworkStream Stream;
            public string Remote;
            public Account Account;         // set by a successful login
            public string GameKey;
            public long BytesSent;
            public readonly object WriteGate = new object();
        }

        private readonly Options m_options;
        private readonly Store m_store;
        private readonly Action<string> m_log;
        private readonly object m_gate = new object();
        private readonly List<Session> m_sessions = new List<Session>();
        private TcpListener m_listener;
        private int m_nextSession = 1;
        private volatile bool m_stopped;

        public LobbyServer(Options options, Store store, Action<string> log = null)
        {
            m_options = options;
            m_store = store;
            m_log = log ?? Console.WriteLine;
        }

        /// <summary>Binds Options.Lobby on 127.0.0.1 (0 = a free port, written back to Options.Lobby) and accepts.</summary>
        public void Start()
        {
            m_listener = new TcpListener(IPAddress.Loopback, m_options.Lobby);
            m_listener.Start();
            m_options.Lobby = ((IPEndPoint)m_listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true, Name = "lobby accept" }.Start();
        }

        public void Stop()
        {
            m_stopped = true;
            try { m_listener?.Stop(); } catch (Exception) { }
            List<Session> all;
            lock (m_gate) { all = m_sessions.ToList(); m_sessions.Clear(); }
            foreach (Session s in all) Close(s);
        }

        private void AcceptLoop()
        {
            while (!m_stopped)
            {
                TcpClient c;
                try { c = m_listener.AcceptTcpClient(); }
                catch (Exception) { break; }        // stopped
                c.NoDelay = true;
                Session s = new Session { Client = c, Stream = c.GetStream(), Remote = c.Client.RemoteEndPoint?.ToString() ?? "" };
                lock (m_gate)
                {
                    if (m_stopped) { c.Close(); break; }
                    s.Number = m_nextSession++;
                    m_sessions.Add(s);
                }
                m_log("[lobby] #" + s.Number + " connected from " + s.Remote);
                new Thread(() => Serve(s)) { IsBackground = true, Name = "lobby #" + s.Number }.Start();
            }
        }

        private static void Close(Session s)
        {
            try { s.Client.Close(); } catch (Exception) { }
        }

        // ---- receive ----

        /// <summary>Reads whole packets (header first, then the size it names) from the stream until it ends, handing
        /// each on with its header; a size out of range throws InvalidOperationException.</summary>
        internal static void ReadPackets(System.IO.Stream stream, Action<packet_header, byte[]> handle)
        {
            int headerSize = Marshal.SizeOf(typeof(packet_header));
            byte[] buffer = new byte[65536];
            int length = 0;
            while (true)
            {
                int n = stream.Read(buffer, length, buffer.Length - length);
                if (n <= 0) return;
                length += n;
                while (length >= headerSize)
                {
                    packet_header h = FromBytes<packet_header>(buffer, 0);
                    if (h.nSize < headerSize || h.nSize > buffer.Length)
                        throw new InvalidOperationException("bad packet size " + h.nSize + " (type " + h.nType + ")");
                    if (length < h.nSize) break;
                    byte[] packet = new byte[h.nSize];
                    Array.Copy(buffer, packet, h.nSize);
                    Array.Copy(buffer, h.nSize, buffer, 0, length - h.nSize);
                    length -= h.nSize;
                    handle(h, packet);
                }
            }
        }

        private void Serve(Session s)
        {
            string why = "closed by the client";
            try
            {
                ReadPackets(s.Stream, (h, packet) => Dispatch(s, h, packet));
            }
            catch (Exception ex)
            {
                why = m_stopped ? "server stopped" : ex is InvalidOperationException ? ex.Message : ex.GetType().Name + ": " + ex.Message;
            }
            lock (m_gate) m_sessions.Remove(s);
            Close(s);
            m_log("[lobby] #" + s.Number + " disconnected (" + why + ")" + (s.Account != null ? " user " + s.Account.UserIdx : ""));
        }

        private void Dispatch(Session s, packet_header h, byte[] packet)
        {
            switch (h.nType)
            {
                case NO_CS_LOGIN:
                    if (!Expect<cs_login>(s, h)) return;
                    Login(s, FromBytes<cs_login>(packet, 0));
                    break;
                case NO_CS_PING:
                    // The client pings about every 4 s and needs no answer; a 2901 would only fill its undrained buffer.
                    break;
                case NO_CS_FRIEND_INVITE:
                    if (!Expect<cs_friend_invite>(s, h)) return;
                    FriendInvite(s, FromBytes<cs_friend_invite>(packet, 0));
                    break;
                case NO_CS_FRIEND_INVITE_ANSWER:
                    if (!Expect<cs_friend_invite_answer>(s, h)) return;
                    FriendInviteAnswer(s, FromBytes<cs_friend_invite_answer>(packet, 0));
                    break;
                case NO_CS_TOUR_REGISTER:
                    if (!Expect<cs_tour_register>(s, h)) return;
                    TourRegister(s, FromBytes<cs_tour_register>(packet, 0));
                    break;
                case NO_CS_TOUR_CANCEL_REGISTER:
                    if (!Expect<cs_tour_cancel_register>(s, h)) return;
                    TourCancel(s, FromBytes<cs_tour_cancel_register>(packet, 0));
                    break;
                case NO_CS_TOUR_REENTRY_REGISTER:
                    m_log("[lobby] #" + s.Number + " type " + h.nType + " (tournament re-entry): only a running tournament takes it; no reply");
                    break;
                default:
                    m_log("[lobby] #" + s.Number + " UNKNOWN packet type " + h.nType + " size " + h.nSize + ": ignored");
                    break;
            }
        }

        /// <summary>A packet must be exactly its struct's size, as the client sends it.</summary>
        private bool Expect<T>(Session s, packet_header h)
        {
            int size = Marshal.SizeOf(typeof(T));
            if (h.nSize == size) return true;
            m_log("[lobby] #" + s.Number + " type " + h.nType + " has size " + h.nSize + ", " + typeof(T).Name + " is " + size + ": ignored");
            return false;
        }

        // ---- handlers ----

        private void Login(Session s, cs_login p)
        {
            sc_login reply = new sc_login();
            reply.Header.nSize = Marshal.SizeOf(typeof(sc_login));
            reply.Header.nType = NO_SC_LOGIN;
            reply.Info.UserID = "";
            reply.Info.Nick = "";
            reply.GameKey = "";
            Account a = m_store.CheckLogin(p.UserID, p.UserPwd);
            string result;
            if (p.nVersion != PacketVersion)
            {
                // Another packet layout would not line up; the client shows its login failure.
                reply.ErrorCode = LoginFailed;
                result = "packet version " + p.nVersion + " is not " + PacketVersion;
            }
            else if (a == null)
            {
                reply.ErrorCode = LoginFailed;
                result = m_store.Exists(p.UserID) ? "wrong password" : "no such ID";
            }
            else if (a.ExcludedUntil != default(DateTime) && DateTime.UtcNow.Date <= a.ExcludedUntil)
            {
                reply.ErrorCode = LoginFailed;
                result = "self-excluded until " + a.ExcludedUntil.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            else
            {
                string key = NewKey();
                lock (m_gate)
                {
                    s.Account = a;
                    s.GameKey = key;
                }
                reply.ErrorCode = 0;
                m_store.Update(a.Id, acc =>
                {
                    acc.GameKey = key;                  // the web routes check it against the client's Global_Data.Key
                    reply.Info = new playerinfo
                    {
                        RoomNo = -1,                    // not in a room (the client's own "no room" value, cs_friend_invite)
                        UserIdx = acc.UserIdx,
                        UserID = acc.Id,
                        Nick = acc.Nick ?? "",          // empty: the client opens its first-login nickname editor
                        Avata = acc.Avatar,
                        Gem = acc.Gem,
                        NickColor = acc.NickColor,
                        Money = acc.Money,
                        Gold = acc.Gold
                    };
                    return true;
                });
                reply.GameKey = key;
                reply.ConnInfo = 0;
                reply.HoldemWinCnt = 0;                 // 1 would pop the client's ticket-error dialog at every login
                result = "user " + a.UserIdx + " nick '" + reply.Info.Nick + "' money " + reply.Info.Money;
            }
            m_log("[lobby] #" + s.Number + " 1001 login id=" + p.UserID + " -> 2001 ErrorCode " + reply.ErrorCode + " (" + result + ")");
            Send(s, reply);
        }

        private void FriendInvite(Session s, cs_friend_invite p)
        {
            Account from = s.Account;
            if (from == null) { m_log("[lobby] #" + s.Number + " 1911 before login: ignored"); return; }
            sc_friend_invite relay = new sc_friend_invite
            {
                MyIdx = from.UserIdx,
                MyNick = from.Nick ?? "",
                YourIdx = p.YourIdx,
                RoomNo = p.RoomNo,
                BigBlind = p.BigBlind,
                Paid = p.Paid,
                Friend_RoomNo = p.Friend_RoomNo,
                MaxPlayerCnt = p.MaxPlayerCnt,
                BuyIn = p.BuyIn,
                MinMoney = p.MinMoney
            };
            relay.Header.nSize = Marshal.SizeOf(typeof(sc_friend_invite));
            relay.Header.nType = NO_SC_FRIEND_INVITE;
            int n = SendToUser(p.YourIdx, relay);
            m_log("[lobby] #" + s.Number + " 1911 invite " + from.UserIdx + " -> " + p.YourIdx + " room " + p.RoomNo + ": 2911 to " + n + " connection(s)");
        }

        private void FriendInviteAnswer(Session s, cs_friend_invite_answer p)
        {
            Account from = s.Account;
            if (from == null) { m_log("[lobby] #" + s.Number + " 1912 before login: ignored"); return; }
            sc_friend_invite_answer relay = new sc_friend_invite_answer
            {
                MyIdx = from.UserIdx,
                MyNick = from.Nick ?? "",
                YourIdx = p.YourIdx,
                Answer = p.Answer
            };
            relay.Header.nSize = Marshal.SizeOf(typeof(sc_friend_invite_answer));
            relay.Header.nType = NO_SC_FRIEND_INVITE_ANSWER;
            int n = SendToUser(p.YourIdx, relay);
            m_log("[lobby] #" + s.Number + " 1912 answer " + p.Answer + " " + from.UserIdx + " -> " + p.YourIdx + ": 2912 to " + n + " connection(s)");
        }

        /// <summary>The client's register error codes (TCP_Lobby.RecvTourRegister): -1 no such tournament,
        /// -2 not enough money, -3 not open for registration or already registered.</summary>
        private static int TourCode(eErrorSymbol r)
        {
            return r == eErrorSymbol.SUCCESS ? 0 : r == eErrorSymbol.NOTOURNAMENT ? -1 : r == eErrorSymbol.OVERMONEY ? -2 : -3;
        }

        private void TourRegister(Session s, cs_tour_register p)
        {
            if (s.Account == null) return;
            sc_tour_register reply = new sc_tour_register { ErrorCode = TourCode(m_store.RegisterTournament(s.Account.Id, p.Idx, DateTime.UtcNow)), Paid = p.Paid, Idx = p.Idx };
            reply.Header.nSize = Marshal.SizeOf(typeof(sc_tour_register));
            reply.Header.nType = NO_SC_TOUR_REGISTER;
            m_log("[lobby] #" + s.Number + " 1501 register " + p.Idx + " -> 2501 ErrorCode " + reply.ErrorCode);
            Send(s, reply);
        }

        private void TourCancel(Session s, cs_tour_cancel_register p)
        {
            if (s.Account == null) return;
            sc_tour_cancel_register reply = new sc_tour_cancel_register { ErrorCode = TourCode(m_store.CancelTournament(s.Account.Id, p.Idx, DateTime.UtcNow)), Paid = p.Paid, Idx = p.Idx };
            reply.Header.nSize = Marshal.SizeOf(typeof(sc_tour_cancel_register));
            reply.Header.nType = NO_SC_TOUR_CANCEL_REGISTER;
            m_log("[lobby] #" + s.Number + " 1502 cancel " + p.Idx + " -> 2502 ErrorCode " + reply.ErrorCode);
            Send(s, reply);
        }

        // ---- pushed from the console ----

        /// <summary>2910 to every logged-in connection: Check 1 and the seconds left (a countdown toast), Check 1 and
        /// 0 seconds (the client logs out), or Check 0 (the client closes the toast). Returns the connections.</summary>
        public int SendServerCheck(byte check, long seconds)
        {
            sc_check_sever p = new sc_check_sever
            {
                Check = check,
                CheckMsg = seconds.ToString(CultureInfo.InvariantCulture)   // decimal seconds: the client long.Parses it
            };
            p.Header.nSize = Marshal.SizeOf(typeof(sc_check_sever));
            p.Header.nType = NO_SC_CHECK_SEVER;
            int n = 0;
            foreach (Session s in LoggedIn(null)) if (Send(s, p)) n++;
            m_log("[lobby] 2910 server check Check=" + check + " CheckMsg=" + p.CheckMsg + " -> " + n + " connection(s)");
            return n;
        }

        /// <summary>2003 to the connections of this login ID (null = every logged-in one), then closes them.</summary>
        public int ForceLogout(string id)
        {
            sc_disconn p = new sc_disconn();
            p.Header.nSize = Marshal.SizeOf(typeof(sc_disconn));
            p.Header.nType = NO_SC_DISCONN;
            int n = 0;
            foreach (Session s in LoggedIn(id))
            {
                if (Send(s, p)) n++;
                // The client resets its socket on 2003 by itself; closing here too ends this session's state.
                Close(s);
            }
            m_log("[lobby] 2003 forced logout " + (id ?? "all") + " -> " + n + " connection(s)");
            return n;
        }

        public bool IsOnline(int userIdx)
        {
            lock (m_gate) return m_sessions.Any(s => s.Account != null && s.Account.UserIdx == userIdx);
        }

        public List<string> Online()
        {
            List<string> lines = new List<string>();
            lock (m_gate)
                foreach (Session s in m_sessions)
                    lines.Add("#" + s.Number + " " + s.Remote + "  " + (s.Account != null ? "user " + s.Account.UserIdx + " id=" + s.Account.Id : "not logged in")
                        + "  sent " + s.BytesSent + " bytes");
            lines.Add(lines.Count + " lobby connection(s)");
            return lines;
        }

        private List<Session> LoggedIn(string id)
        {
            lock (m_gate) return m_sessions.Where(s => s.Account != null && (id == null || s.Account.Id == id)).ToList();
        }

        private int SendToUser(int userIdx, object packet)
        {
            List<Session> to;
            lock (m_gate) to = m_sessions.Where(s => s.Account != null && s.Account.UserIdx == userIdx).ToList();
            int n = 0;
            foreach (Session s in to) if (Send(s, packet)) n++;
            return n;
        }

        // ---- wire ----

        /// <summary>One struct, one Write (the client must never see a partial header).</summary>
        private bool Send(Session s, object packet)
        {
            byte[] bytes = ToBytes(packet);
            try
            {
                lock (s.WriteGate)
                {
                    s.Stream.Write(bytes, 0, bytes.Length);
                    s.BytesSent += bytes.Length;
                }
                return true;
            }
            catch (Exception ex)
            {
                m_log("[lobby] #" + s.Number + " send failed: " + ex.Message);
                return false;
            }
        }

        /// <summary>As TCPBase.StructToBytes.</summary>
        public static byte[] ToBytes(object obj)
        {
            int size = Marshal.SizeOf(obj);
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.StructureToPtr(obj, buffer, false);
                byte[] bytes = new byte[size];
                Marshal.Copy(buffer, bytes, 0, size);
                return bytes;
            }
            finally { Marshal.FreeHGlobal(buffer); }
        }

        /// <summary>As the client reads: Marshal.PtrToStructure over the pinned bytes.</summary>
        public static T FromBytes<T>(byte[] bytes, int offset)
        {
            GCHandle pin = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try { return (T)Marshal.PtrToStructure(pin.AddrOfPinnedObject() + offset, typeof(T)); }
            finally { pin.Free(); }
        }

        private static string NewKey()
        {
            byte[] b = new byte[16];
            RandomNumberGenerator.Fill(b);
            return BitConverter.ToString(b).Replace("-", "").ToLowerInvariant();
        }
    }
}
