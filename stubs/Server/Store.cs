// Stand-in for the game's servers (not the real servers): the plain in-memory store behind them.
// Accounts live only as long as the process. Keys and values are whatever the client sent (often opaque
// hidden-string keys); nothing here is decoded or invented.
using System;
using System.Collections.Generic;
using System.Linq;
using App.Resources;
using TALRAREL.Data;

namespace StandInServer
{
    public class Account
    {
        public int UserIdx;
        public string Id;
        public string Password;
        public string Nick;
        public int Social;              // TALRAREL.Data.SocialType as sent (4 = Company)
        public string Tel;
        public bool Push;
        public bool LatePush;
        public long Money;
        public long Gold;
        public bool Tester;             // may pass the maintenance gate
        public bool Consent;            // terms consent given (sign-up form or the consent request)
        public bool UserBlocked;        // answered by the user block check (console "userblock")
        public int NickChanges;
        public string GameKey;          // key of the last lobby login (sc_login.GameKey); web requests carry it back
        public int Avatar;
        public int Gem;
        public int NickColor;
        public Dictionary<string, string> Details = new Dictionary<string, string>();  // extra sign-up fields by form key
        public DateTime Created;
        // ---- lobby state (LobbyStore.cs, LobbyWeb.cs) ----
        public string BankName = "Bank";            // the account's own bank account: withdrawals go there
        public string BankNumber = "100-200-300";
        public List<DWRequest> DW = new List<DWRequest>();
        public long SafeMoney;
        public long SafeGold;
        public List<SafeLogData> SafeLogs = new List<SafeLogData>();
        public long RakePoint;                      // rake-back points (MyPoint gold/coin) and shop points
        public long ShopPoint;
        public HashSet<int> Cards = new HashSet<int>();         // bought card backs, emoticons, emoticon slots
        public HashSet<int> Emoticons = new HashSet<int>();
        public int EmoticonSlots;
        public int CardBack;
        public HashSet<int> Claimed = new HashSet<int>();       // mission indexes already claimed this period
        public int MissionGames;                                // games played today (mission progress)
        public HashSet<string> UsedCoupons = new HashSet<string>(StringComparer.Ordinal);
        public List<InboxGift> Inbox = new List<InboxGift>();
        public long PurchaseLimit;                  // 0 = none
        public long LossLimit;                      // daily loss limit, 0 = none
        public int LossLimitHour;
        public long EnterCashLimit;
        public DateTime ExcludedUntil;              // self-exclusion: no lobby login before this day ends
        public HashSet<string> LimitsChanged = new HashSet<string>();   // "purchase", "loss", "date": each changes once
        public List<HistoryInfo> Hands = new List<HistoryInfo>();       // hands played (the Hold'em server adds them)
        public List<ConnListData> Tables = new List<ConnListData>();    // tables the account sits at (the game servers keep it)
    }

    public partial class Store
    {
        private readonly object m_gate = new object();
        private readonly Dictionary<string, Account> m_byId = new Dictionary<string, Account>(StringComparer.Ordinal);
        private readonly HashSet<string> m_blocked = new HashSet<string>(StringComparer.Ordinal);
        private int m_nextIdx = 1;
        private readonly List<string> m_referralCodes = new List<string>();

        public long StartMoney { get; }

        public Store(long startMoney)
        {
            StartMoney = startMoney;
            // The numbered company (0-9) and test (10-19) accounts that the login panel's quick-login buttons use.
            for (int i = 0; i < 20; i++)
            {
                string id = (i < 10 ? StringTable.GetCompanyAccountPrefix() : StringTable.GetTestAccountPrefix()) + i;
                Register(new Account { Id = id, Password = StringTable.GetString131(), Nick = id, Social = (int)SocialType.Company, Consent = true });
            }
            SeedLobby(DateTime.UtcNow);
        }

        public bool Exists(string id)
        {
            lock (m_gate) return id != null && m_byId.ContainsKey(id);
        }

        public bool IsTester(string id)
        {
            lock (m_gate) return id != null && m_byId.TryGetValue(id, out Account a) && a.Tester;
        }

        /// <summary>Stores a new account; gives it the next user index and the starting money.</summary>
        public eErrorSymbol Register(Account account)
        {
            if (account == null || string.IsNullOrEmpty(account.Id))
                return eErrorSymbol.PARAMETERERROR;
            lock (m_gate)
            {
                if (m_byId.ContainsKey(account.Id))
                    return eErrorSymbol.ALREADYUSERID;
                if (!string.IsNullOrEmpty(account.Nick) && m_byId.Values.Any(a => a.Nick == account.Nick))
                    return eErrorSymbol.DUPLICATENICK;
                account.UserIdx = m_nextIdx++;
                account.Money = StartMoney;
                account.Created = DateTime.UtcNow;
                m_byId.Add(account.Id, account);
                return eErrorSymbol.SUCCESS;
            }
        }

        /// <summary>Password check for the lobby login (TCP part, later).</summary>
        public Account CheckLogin(string id, string password)
        {
            lock (m_gate)
                return id != null && m_byId.TryGetValue(id, out Account a) && a.Password == password ? a : null;
        }

        public bool SetMoney(string id, long money)
        {
            lock (m_gate)
            {
                if (id == null || !m_byId.TryGetValue(id, out Account a)) return false;
                a.Money = money;
                return true;
            }
        }

        public Account Find(string id)
        {
            lock (m_gate) return id != null && m_byId.TryGetValue(id, out Account a) ? a : null;
        }

        public Account FindByIdx(int userIdx)
        {
            lock (m_gate) return m_byId.Values.FirstOrDefault(a => a.UserIdx == userIdx);
        }

        /// <summary>Runs an update on an account under the store's lock (null when there is none).</summary>
        public T Update<T>(string id, Func<Account, T> update)
        {
            lock (m_gate) return id != null && m_byId.TryGetValue(id, out Account a) ? update(a) : default(T);
        }

        /// <summary>Gives the account this nickname unless another account has it: SUCCESS or DUPLICATENICK.</summary>
        public eErrorSymbol SetNick(string id, string nick)
        {
            lock (m_gate)
            {
                if (id == null || !m_byId.TryGetValue(id, out Account a)) return eErrorSymbol.PARAMETERERROR;
                if (string.IsNullOrEmpty(nick)) return eErrorSymbol.PARAMETERERROR;
                if (m_byId.Values.Any(o => o != a && o.Nick == nick)) return eErrorSymbol.DUPLICATENICK;
                a.Nick = nick;
                return eErrorSymbol.SUCCESS;
            }
        }

        public bool NickTaken(string nick)
        {
            lock (m_gate) return !string.IsNullOrEmpty(nick) && m_byId.Values.Any(a => a.Nick == nick);
        }

        public bool SetTester(string id, bool on)
        {
            lock (m_gate)
            {
                if (id == null || !m_byId.TryGetValue(id, out Account a)) return false;
                a.Tester = on;
                return true;
            }
        }

        public List<Account> Accounts()
        {
            lock (m_gate) return m_byId.Values.OrderBy(a => a.UserIdx).ToList();
        }

        /// <summary>Referral codes (console "referral CODE"): the number of a code is its place in the list, from 1; 0 = none.</summary>
        public int AddReferralCode(string code)
        {
            lock (m_gate)
            {
                if (!m_referralCodes.Contains(code)) m_referralCodes.Add(code);
                return m_referralCodes.IndexOf(code) + 1;
            }
        }

        public int ReferralCodeNumber(string code)
        {
            lock (m_gate) return m_referralCodes.IndexOf(code) + 1;
        }

        public List<string> ReferralCodes() { lock (m_gate) return m_referralCodes.ToList(); }

        // Block list: entries the client compares with the text it fetched at start (9996 BLOCKIP on a match).
        public void Block(string entry) { lock (m_gate) m_blocked.Add(entry); }
        public bool Unblock(string entry) { lock (m_gate) return m_blocked.Remove(entry); }
        public List<string> Blocked() { lock (m_gate) return m_blocked.OrderBy(s => s, StringComparer.Ordinal).ToList(); }
    }
}
