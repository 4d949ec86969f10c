// Stand-in for the game's servers (not the real servers): the lobby's part of the plain in-memory store.
// The cash rooms (Store.Rooms) and the tournaments (Store.Tournaments) are shared with the game servers: the Hold'em
// server reads a room by its Idx, the tournament server a tournament by its Idx; both change them only under
// Store.Lock. Per-account lobby state (deposit/withdraw requests, safe, missions, inbox, limits...) is on Account.
using System;
using System.Collections.Generic;
using System.Linq;
using TALRAREL.Data;

namespace StandInServer
{
    /// <summary>A cash (or sit-and-go) room of the room list. GameKind is the client's GameType (1 Hold'em, 2 sit-and-go);
    /// Paid 1 = money rooms, 0 = gold rooms; Channel groups rooms of one list.</summary>
    public class Room
    {
        public int Idx;
        public int GameKind;
        public int Paid;
        public int Channel;
        public string Title;
        public long SmallBlind;
        public long BigBlind;
        public long Ante;
        public long MinBuyIn;
        public long MaxBuyIn;
        public int MaxPlayers;
        public int Seated;              // the Hold'em server keeps it up to date
        public bool Friend;             // a friend room, made from the lobby with a number
        public int RoomNo;              // 0: the rooms made from a friend row carry their own numbers (HoldemTable.FriendNo)
    }

    /// <summary>A tournament of the list (times in UTC, as the client reads them). Entrants are user indexes.
    /// Status(now) is the list's status view as Graphic_TourRoomList reads it: 5 announced (before RegStart),
    /// 0 registering (until Start), 1 late registration (LateRegSeconds after Start), 2 running, 3 finished.</summary>
    public class Tournament
    {
        public string Idx;
        public string Title;
        public int Paid;
        public long BuyIn;
        public long Fee;
        public long StartChip;
        public DateTime RegStart;
        private DateTime m_start;
        /// <summary>Kept in whole seconds, as the list and the details send it, so the status and the time sent agree.</summary>
        public DateTime Start { get { return m_start; } set { m_start = value.AddTicks(-(value.Ticks % TimeSpan.TicksPerSecond)); } }
        public int LateRegSeconds;
        public int MinUsers;
        public int MaxUsers;
        public bool Finished;
        public List<int> Entrants = new List<int>();

        public int Status(DateTime now)
        {
            if (Finished) return 3;
            if (now < RegStart) return 5;
            if (now < Start) return 0;
            return now < Start.AddSeconds(LateRegSeconds) ? 1 : 2;
        }

        /// <summary>Registration is open while registering or in late registration.</summary>
        public bool Open(DateTime now) { int s = Status(now); return s == 0 || s == 1; }
    }

    /// <summary>One deposit (Type 0) or withdraw (Type 1) request; State is one of the client's own state texts.</summary>
    public class DWRequest
    {
        public int Type;
        public long Amount;
        public string State;
        public DateTime At;
    }

    public class InboxGift
    {
        public int Idx;
        public long Money;
        public long Gold;
        public long Gem;
        public bool Received;
    }

    public partial class Store
    {
        /// <summary>Lock of the lists below (rooms, tournaments, coupons); accounts use Update.</summary>
        public readonly object Lock = new object();
        public readonly List<Room> Rooms = new List<Room>();
        public readonly List<Tournament> Tournaments = new List<Tournament>();
        /// <summary>Valid coupon codes and their amounts (console "coupon CODE AMOUNT"); a used code is refused after.</summary>
        public readonly Dictionary<string, long> Coupons = new Dictionary<string, long>(StringComparer.Ordinal);
        private int m_nextGift = 1;
        private readonly List<string> m_notices = new List<string>();

        /// <summary>Notices, banners and the ticker's lines (console "notice TEXT").</summary>
        public void AddNotice(string text) { lock (Lock) m_notices.Add(text); }
        public List<string> Notices() { lock (Lock) return m_notices.ToList(); }

        /// <summary>The rooms and tournaments a fresh server holds: rooms of both money kinds in two channels, and
        /// tournaments starting 10, 30 and 120 minutes from now, registering since an hour ago.</summary>
        public void SeedLobby(DateTime now)
        {
            lock (Lock)
            {
                int idx = 1;
                foreach (int paid in new[] { 1, 0 })
                    for (int channel = 1; channel <= 2; channel++)
                        for (int level = 1; level <= 3; level++)
                        {
                            long bb = level * channel * 1000L;
                            Rooms.Add(new Room { Idx = idx++, GameKind = (int)GameType.Holdem, Paid = paid, Channel = channel,
                                Title = "Holdem " + bb, SmallBlind = bb / 2, BigBlind = bb, MinBuyIn = bb * 40, MaxBuyIn = bb * 200, MaxPlayers = 9 });
                        }
                Rooms.Add(new Room { Idx = idx++, GameKind = (int)GameType.SitAndGo, Paid = 1, Channel = 1, Title = "SitAndGo 1000",
                    SmallBlind = 50, BigBlind = 100, MinBuyIn = 1000, MaxBuyIn = 1000, MaxPlayers = 6 });
                // In each money kind's cash list: a friend room row, whose rooms are made and joined by number, and a room
                // of two seats, heads-up against one of the server's players, where all-in insurance comes.
                foreach (int paid in new[] { 1, 0 })
                {
                    Rooms.Add(new Room { Idx = idx++, GameKind = (int)GameType.Holdem, Paid = paid, Channel = 1, Title = "Friends 1000", SmallBlind = 500,
                        BigBlind = 1000, MinBuyIn = 40000, MaxBuyIn = 200000, MaxPlayers = 9, Friend = true });
                    Rooms.Add(new Room { Idx = idx++, GameKind = (int)GameType.Holdem, Paid = paid, Channel = 1, Title = "HeadsUp 7000", SmallBlind = 3500,
                        BigBlind = 7000, MinBuyIn = 20000, MaxBuyIn = 100000, MaxPlayers = 2 });
                }
                int t = 1;
                foreach (int minutes in new[] { 10, 30, 120 })
                    foreach (int paid in new[] { 1, 0 })
                        Tournaments.Add(new Tournament { Idx = (t++).ToString(), Title = "Tournament " + minutes, Paid = paid,
                            BuyIn = 10000, Fee = 1000, StartChip = 20000, RegStart = now.AddMinutes(-60), Start = now.AddMinutes(minutes), LateRegSeconds = 600,
                            MinUsers = 2, MaxUsers = 100 });
            }
        }

        public Tournament FindTournament(string idx)
        {
            lock (Lock) return Tournaments.FirstOrDefault(x => x.Idx == idx);
        }

        /// <summary>Registers the account: the buy-in plus fee leave its money. Errors: not registering, full,
        /// already in, not enough money.</summary>
        public eErrorSymbol RegisterTournament(string id, string idx, DateTime now)
        {
            Tournament t = FindTournament(idx);
            if (t == null) return eErrorSymbol.NOTOURNAMENT;
            lock (Lock)
                return Update(id, a =>
                {
                    if (!t.Open(now) || t.Entrants.Count >= t.MaxUsers || t.Entrants.Contains(a.UserIdx)) return eErrorSymbol.REGTOUR;
                    if (a.Money < t.BuyIn + t.Fee) return eErrorSymbol.OVERMONEY;
                    a.Money -= t.BuyIn + t.Fee;
                    t.Entrants.Add(a.UserIdx);
                    return eErrorSymbol.SUCCESS;
                });
        }

        /// <summary>Cancels a registration before the start: the buy-in and fee come back.</summary>
        public eErrorSymbol CancelTournament(string id, string idx, DateTime now)
        {
            Tournament t = FindTournament(idx);
            if (t == null) return eErrorSymbol.NOTOURNAMENT;
            lock (Lock)
                return Update(id, a =>
                {
                    if (t.Status(now) != 0 || !t.Entrants.Remove(a.UserIdx)) return eErrorSymbol.REGTOUR;
                    a.Money += t.BuyIn + t.Fee;
                    return eErrorSymbol.SUCCESS;
                });
        }

        /// <summary>A gift in the account's inbox (console "gift ID MONEY").</summary>
        public bool AddGift(string id, long money)
        {
            lock (Lock)
            {
                int idx = m_nextGift++;
                return Update(id, a => { a.Inbox.Add(new InboxGift { Idx = idx, Money = money }); return true; });
            }
        }

        /// <summary>Redeems a coupon once: the amount, or -1 for an unknown or used code.</summary>
        public long RedeemCoupon(string id, string code)
        {
            lock (Lock)
            {
                if (string.IsNullOrEmpty(code) || !Coupons.TryGetValue(code, out long amount)) return -1;
                return Update(id, a =>
                {
                    if (!a.UsedCoupons.Add(code)) return -1L;
                    a.Money += amount;
                    return amount;
                });
            }
        }
    }
}
