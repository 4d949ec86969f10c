// Stand-in for the game's servers (not the real servers): the plain in-memory store behind them.
// Accounts live only as long as the process. Keys and values are whatever the client sent (often opaque
// hidden-string keys); nothing here is decoded or invented.
using System;
using System.Collections.Generic;
using System.Linq;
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
        public Dictionary<string, string> Details = new Dictionary<string, string>();  // extra sign-up fields by form key
        public DateTime Created;
    }

    public class Store
    {
        private readonly object m_gate = new object();
        private readonly Dictionary<string, Account> m_byId = new Dictionary<string, Account>(StringComparer.Ordinal);
        private readonly HashSet<string> m_blocked = new HashSet<string>(StringComparer.Ordinal);
        private int m_nextIdx = 1;

        public long StartMoney { get; }

        public Store(long startMoney)
        {
            StartMoney = startMoney;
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

        // Block list: entries the client compares with the text it fetched at start (9996 BLOCKIP on a match).
        public void Block(string entry) { lock (m_gate) m_blocked.Add(entry); }
        public bool Unblock(string entry) { lock (m_gate) return m_blocked.Remove(entry); }
        public List<string> Blocked() { lock (m_gate) return m_blocked.OrderBy(s => s, StringComparer.Ordinal).ToList(); }
    }
}
