// Stand-in for the game's servers (not the real servers): one console program on 127.0.0.1 that serves the web
// API now (Web.cs, accounts in Store.cs); the TCP lobby and game servers (Hold'em, sit-and-go, tournament) come
// later beside them, on the ports the server list already names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace StandInServer
{
    public class Options
    {
        public const string Host = "127.0.0.1";

        public int Web = 5080;              // = the engine stand-in's default STANDIN_WEB
        public int Lobby = 5081;
        public int Holdem = 5082;
        public int SitAndGo = 5083;
        public List<int> Tournament = new List<int> { 5084 };  // Tournament1, Tournament2, ...
        public string MinVer = "1.0";
        public string Ver;                  // latest version; null = MinVer
        public long Money = 1000000;        // starting money of a new account

        public const string Usage =
@"Stand-in for the game's servers (web API; TCP lobby/game servers later), all on 127.0.0.1.
usage: Server [--web PORT] [--lobby PORT] [--holdem PORT] [--sitandgo PORT] [--tournament PORT[,PORT...]]
              [--minver DECIMAL] [--ver DECIMAL] [--money N]
  --web 5080          web API (HttpListener http://127.0.0.1:PORT/; point STANDIN_WEB at it);
                      the server list's API, DOWNLOAD and WEB entries carry this port
  --lobby 5081        Lobby entry of the server list (TCP)
  --holdem 5082       Holdem entry (TCP)
  --sitandgo 5083     SitAndGo entry (TCP)
  --tournament 5084   Tournament1 entry; a comma list gives Tournament1, Tournament2, ... (TCP)
  --minver 1.0        version check: minver (the client compares decimal.Parse(Application.version) with it)
  --ver MINVER        version check: ver, the latest version (an older client is asked to update)
  --money 1000000     starting money of a new account
console commands (stdin): maintenance [on|off] | accounts | tester ID on|off | block TEXT | unblock TEXT
                          | blocked | help | quit";

        /// <summary>Parses the command line; returns an error text, or null when it is fine.</summary>
        public string Parse(string[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                string name = args[i];
                if (name == "--help" || name == "-h") return "";
                if (i + 1 >= args.Length) return "missing value after " + name;
                string value = args[++i];
                switch (name)
                {
                    case "--web": if (!Port(value, out Web)) return "bad port " + value; break;
                    case "--lobby": if (!Port(value, out Lobby)) return "bad port " + value; break;
                    case "--holdem": if (!Port(value, out Holdem)) return "bad port " + value; break;
                    case "--sitandgo": if (!Port(value, out SitAndGo)) return "bad port " + value; break;
                    case "--tournament":
                        Tournament = new List<int>();
                        foreach (string p in value.Split(','))
                        {
                            if (!Port(p, out int port)) return "bad port " + p;
                            Tournament.Add(port);
                        }
                        if (Tournament.Count > 20) return "at most 20 tournament servers (Tournament1..20)";
                        break;
                    case "--minver": MinVer = value; break;
                    case "--ver": Ver = value; break;
                    case "--money":
                        if (!long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out Money) || Money < 0)
                            return "bad money " + value;
                        break;
                    default: return "unknown option " + name;
                }
            }
            if (Ver == null) Ver = MinVer;
            // The client runs decimal.Parse on both (PLAN: invariant culture); accept only digits with one decimal point.
            if (!decimal.TryParse(MinVer, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out decimal min)) return "--minver is not a decimal: " + MinVer;
            if (!decimal.TryParse(Ver, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out decimal ver)) return "--ver is not a decimal: " + Ver;
            if (ver < min) return "--ver is below --minver";
            List<int> ports = new List<int> { Web, Lobby, Holdem, SitAndGo };
            ports.AddRange(Tournament);
            if (ports.Distinct().Count() != ports.Count) return "the ports must differ";
            return null;
        }

        private static bool Port(string s, out int port)
        {
            return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out port) && port > 0 && port < 65536;
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            Options options = new Options();
            string error = options.Parse(args);
            if (error != null)
            {
                if (error.Length > 0) Console.Error.WriteLine("error: " + error);
                Console.WriteLine(Options.Usage);
                return error.Length > 0 ? 2 : 0;
            }

            Store store = new Store(options.Money);
            WebServer web = new WebServer(options, store);
            try { web.Start(); }
            catch (Exception ex)
            {
                Console.Error.WriteLine("error: cannot listen on http://127.0.0.1:" + options.Web + "/: " + ex.Message);
                return 1;
            }
            Console.WriteLine("stand-in servers: web http://127.0.0.1:" + options.Web + "/  lobby " + options.Lobby
                + "  holdem " + options.Holdem + "  sitandgo " + options.SitAndGo + "  tournament " + string.Join(",", options.Tournament)
                + "  minver " + options.MinVer + "  ver " + options.Ver + "  (TCP servers not yet served)");

            ManualResetEvent quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
            Thread console = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    if (!Command(line.Trim(), web, store)) { quit.Set(); return; }
                }
                // End of input: keep serving until Ctrl-C.
            }) { IsBackground = true };
            console.Start();
            quit.WaitOne();
            web.Stop();
            return 0;
        }

        /// <summary>Runs one console command; false = quit.</summary>
        public static bool Command(string line, WebServer web, Store store)
        {
            string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return true;
            switch (w[0])
            {
                case "quit":
                case "exit":
                    return false;
                case "maintenance":
                    if (w.Length > 1 && (w[1] == "on" || w[1] == "off")) web.Maintenance = w[1] == "on";
                    else if (w.Length > 1) { Console.WriteLine("usage: maintenance [on|off]"); break; }
                    Console.WriteLine("maintenance " + (web.Maintenance ? "on" : "off"));
                    break;
                case "accounts":
                    List<Account> all = store.Accounts();
                    foreach (Account a in all)
                        Console.WriteLine(a.UserIdx + "  id=" + a.Id + "  nick=" + a.Nick + "  social=" + a.Social
                            + "  money=" + a.Money + "  gold=" + a.Gold + (a.Tester ? "  tester" : ""));
                    Console.WriteLine(all.Count + " account(s)");
                    break;
                case "tester":
                    if (w.Length != 3 || (w[2] != "on" && w[2] != "off")) { Console.WriteLine("usage: tester ID on|off"); break; }
                    Console.WriteLine(store.SetTester(w[1], w[2] == "on") ? "tester " + w[1] + " " + w[2] : "no account " + w[1]);
                    break;
                case "block":
                case "unblock":
                    if (w.Length != 2) { Console.WriteLine("usage: " + w[0] + " TEXT"); break; }
                    if (w[0] == "block") store.Block(w[1]);
                    else if (!store.Unblock(w[1])) Console.WriteLine("not blocked: " + w[1]);
                    Console.WriteLine("blocked: " + string.Join(" ", store.Blocked()));
                    break;
                case "blocked":
                    Console.WriteLine("blocked: " + string.Join(" ", store.Blocked()));
                    break;
                case "help":
                    Console.WriteLine(Options.Usage);
                    break;
                default:
                    Console.WriteLine("unknown command: " + w[0] + " (help)");
                    break;
            }
            return true;
        }
    }
}
