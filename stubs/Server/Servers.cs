// Stand-in for the game's servers (not the real servers): everything in one object, so a test can start it in
// process and the console program (Program.cs) is a thin shell around it.
//     using (Servers s = Servers.Start(new Options { Web = 0, Lobby = 0, Holdem = 0, SitAndGo = 0, Tournament = new List<int> { 0 } }))
//     { ... s.Options.Web ... s.Execute("maintenance on") ... }
// A port given as 0 is a free loopback port picked at start; Options then holds the actual ports, and the server
// list (Web.cs) names them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using TALRAREL.Data;

namespace StandInServer
{
    public sealed partial class Servers : IDisposable
    {
        private bool m_disposed;

        public Options Options { get; }
        public Store Store { get; }
        public WebServer Web { get; }
        public LobbyServer Lobby { get; }
        public HoldemServer Holdem { get; }

        /// <summary>Where the servers log ([web], [lobby] lines); the console by default.</summary>
        public Action<string> Log { get; }

        private Servers(Options options, Action<string> log)
        {
            Options = options;
            Log = log ?? Console.WriteLine;
            Store = new Store(options.Money);
            Web = new WebServer(options, Store, Log);
            Lobby = new LobbyServer(options, Store, Log);
            Holdem = new HoldemServer(options, Store, Log);
            Web.IsOnline = Lobby.IsOnline;
            Web.PlayerAt = Holdem.PlayerAt;
        }

        /// <summary>Binds every server of the list on 127.0.0.1 and starts serving. Ports given as 0 are picked
        /// free; options is updated with the actual ports (Options). Throws when a port cannot be bound (nothing
        /// stays open then).</summary>
        public static Servers Start(Options options, Action<string> log = null)
        {
            if (options == null) throw new ArgumentNullException(nameof(options));
            if (options.Ver == null) options.Ver = options.MinVer;
            if (options.Tournament == null) options.Tournament = new List<int>();
            Servers s = new Servers(options, log);
            try
            {
                s.Lobby.Start();                        // binds, then options.Lobby is the actual port
                s.Holdem.Start();                       // the same for options.Holdem
                s.StartGames();                         // sit-and-go and tournament servers (Tournament.cs)
                s.Web.Start();                          // the same for options.Web
            }
            catch (Exception)
            {
                s.Dispose();
                throw;
            }
            return s;
        }

        /// <summary>Free loopback port (for the HttpListener, which cannot bind port 0 itself).</summary>
        internal static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>One line of the server's startup banner.</summary>
        public string Banner()
        {
            return "stand-in servers: web http://" + Options.Host + ":" + Options.Web + "/  lobby " + Options.Lobby
                + "  holdem " + Options.Holdem + "  sitandgo " + Options.SitAndGo + "  tournament " + string.Join(",", Options.Tournament)
                + "  minver " + Options.MinVer + "  ver " + Options.Ver;
        }

        /// <summary>True once a "quit" command ran.</summary>
        public bool QuitRequested { get; private set; }

        /// <summary>Runs one console command (help lists them); returns what it printed.</summary>
        public string Execute(string command)
        {
            StringWriter o = new StringWriter { NewLine = "\n" };
            string[] w = (command ?? "").Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return "";
            switch (w[0])
            {
                case "quit":
                case "exit":
                    QuitRequested = true;
                    break;
                case "maintenance":
                    if (w.Length > 1 && (w[1] == "on" || w[1] == "off")) Web.Maintenance = w[1] == "on";
                    else if (w.Length > 1) { o.WriteLine("usage: maintenance [on|off]"); break; }
                    o.WriteLine("maintenance " + (Web.Maintenance ? "on" : "off"));
                    break;
                case "accounts":
                    List<Account> all = Store.Accounts();
                    foreach (Account a in all)
                        o.WriteLine(a.UserIdx + "  id=" + a.Id + "  nick=" + a.Nick + "  social=" + a.Social
                            + "  money=" + a.Money + "  gold=" + a.Gold + (a.Tester ? "  tester" : "")
                            + (a.Consent ? "  consent" : "  NO-consent") + (a.UserBlocked ? "  userblocked" : "")
                            + (Lobby.IsOnline(a.UserIdx) ? "  online" : ""));
                    o.WriteLine(all.Count + " account(s)");
                    break;
                case "tester":
                    if (w.Length != 3 || (w[2] != "on" && w[2] != "off")) { o.WriteLine("usage: tester ID on|off"); break; }
                    o.WriteLine(Store.SetTester(w[1], w[2] == "on") ? "tester " + w[1] + " " + w[2] : "no account " + w[1]);
                    break;
                case "block":
                case "unblock":
                    if (w.Length != 2) { o.WriteLine("usage: " + w[0] + " TEXT"); break; }
                    if (w[0] == "block") Store.Block(w[1]);
                    else if (!Store.Unblock(w[1])) o.WriteLine("not blocked: " + w[1]);
                    o.WriteLine("blocked: " + string.Join(" ", Store.Blocked()));
                    break;
                case "blocked":
                    o.WriteLine("blocked: " + string.Join(" ", Store.Blocked()));
                    break;
                case "servercheck":
                    {
                        // servercheck MINUTES: the countdown toast; servercheck now: the logout; servercheck off: closes it.
                        if (w.Length != 2) { o.WriteLine("usage: servercheck MINUTES|now|off"); break; }
                        byte check; long seconds;
                        if (w[1] == "off") { check = 0; seconds = 0; }
                        else if (w[1] == "now") { check = 1; seconds = 0; }
                        else if (long.TryParse(w[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out long minutes) && minutes > 0 && minutes <= 100000)
                        { check = 1; seconds = minutes * 60; }
                        else { o.WriteLine("usage: servercheck MINUTES|now|off"); break; }
                        o.WriteLine("servercheck " + w[1] + ": sent to " + Lobby.SendServerCheck(check, seconds) + " client(s)");
                        break;
                    }
                case "logout":
                    {
                        if (w.Length != 2) { o.WriteLine("usage: logout ID|all"); break; }
                        int n = Lobby.ForceLogout(w[1] == "all" ? null : w[1]);
                        o.WriteLine("logout " + w[1] + ": " + n + " client(s)");
                        break;
                    }
                case "online":
                    foreach (string line in Lobby.Online()) o.WriteLine(line);
                    break;
                case "adduser":
                    {
                        // adduser ID PASSWORD [NICK]: an account as a Company sign-up would store it, terms consented.
                        if (w.Length < 3 || w.Length > 4) { o.WriteLine("usage: adduser ID PASSWORD [NICK]"); break; }
                        Account a = new Account { Id = w[1], Password = w[2], Nick = w.Length > 3 ? w[3] : "", Social = 4, Tel = "", Consent = true };
                        eErrorSymbol r = Store.Register(a);
                        o.WriteLine(r == eErrorSymbol.SUCCESS ? "account " + a.UserIdx + " id=" + a.Id + " stored" : "not stored: " + r);
                        break;
                    }
                case "consent":
                case "userblock":
                    {
                        if (w.Length != 3 || (w[2] != "on" && w[2] != "off")) { o.WriteLine("usage: " + w[0] + " ID on|off"); break; }
                        bool on = w[2] == "on";
                        bool found = Store.Update(w[1], a => { if (w[0] == "consent") a.Consent = on; else a.UserBlocked = on; return true; });
                        o.WriteLine(found ? w[0] + " " + w[1] + " " + w[2] : "no account " + w[1]);
                        break;
                    }
                case "referral":
                    if (w.Length == 2) o.WriteLine("referral code " + Store.AddReferralCode(w[1]) + ": " + w[1]);
                    else if (w.Length == 1) o.WriteLine("referral codes: " + string.Join(" ", Store.ReferralCodes()));
                    else o.WriteLine("usage: referral [CODE]");
                    break;
                case "money":
                    {
                        if (w.Length != 3 || !long.TryParse(w[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out long money) || money < 0)
                        { o.WriteLine("usage: money ID AMOUNT"); break; }
                        o.WriteLine(Store.SetMoney(w[1], money) ? "money " + w[1] + " " + money : "no account " + w[1]);
                        break;
                    }
                case "tourney":
                    o.Write(Tourneys(w));
                    break;
                case "help":
                    o.WriteLine(Options.Usage);
                    o.Write(LobbyUsage);
                    break;
                default:
                    if (ExecuteLobby(w, o)) break;
                    o.WriteLine("unknown command: " + w[0] + " (help)");
                    break;
            }
            return o.ToString();
        }

        /// <summary>Stops every listener and closes every client socket.</summary>
        public void Dispose()
        {
            if (m_disposed) return;
            m_disposed = true;
            Web.Stop();
            Lobby.Stop();
            Holdem.Stop();
            StopGames();
        }
    }
}
