// Stand-in for the game's servers (not the real servers): one console program on 127.0.0.1 around Servers
// (Servers.cs): the web API (Web.cs, accounts in Store.cs) and the TCP lobby (Lobby.cs); the game servers (Hold'em,
// sit-and-go, tournament) come later beside them, on the ports the server list already names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace StandInServer
{
    /// <summary>
    /// Reads the command line into an Options, starts the servers with it and runs them until quit
    /// or Ctrl-C. Parse returns "" for --help (usage, exit 0), an error text (usage, exit 2) or
    /// null. It defaults Ver to MinVer, requires both to parse as invariant decimals with Ver not
    /// below MinVer, and requires the nonzero ports to differ, so several 0 ports may each get a
    /// free port. Main exits 1 when Servers.Start throws; otherwise it prints the banner and feeds
    /// each stdin line to Execute on a background thread. It disposes the servers once "quit" or
    /// Ctrl-C sets the event, and end of input keeps serving.
    /// </summary>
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
@"Stand-in for the game's servers (web API, TCP lobby; TCP game servers later), all on 127.0.0.1.
usage: Server [--web PORT] [--lobby PORT] [--holdem PORT] [--sitandgo PORT] [--tournament PORT[,PORT...]]
              [--minver DECIMAL] [--ver DECIMAL] [--money N]
  --web 5080          web API (HttpListener http://127.0.0.1:PORT/; point STANDIN_WEB at it);
                      the server list's API, DOWNLOAD and WEB entries carry this port
                      (a port 0 anywhere: a free port is picked; the banner and the server list show it)
  --lobby 5081        Lobby entry of the server list (TCP lobby server)
  --holdem 5082       Holdem entry (TCP)
  --sitandgo 5083     SitAndGo entry (TCP)
  --tournament 5084   Tournament1 entry; a comma list gives Tournament1, Tournament2, ... (TCP)
  --minver 1.0        version check: minver (the client compares decimal.Parse(Application.version) with it)
  --ver MINVER        version check: ver, the latest version (an older client is asked to update)
  --money 1000000     starting money of a new account
console commands (stdin):
  maintenance [on|off]       web: version check and ID check report maintenance (testers pass)
  accounts                   list the accounts
  tester ID on|off           may pass maintenance
  block TEXT | unblock TEXT | blocked    block list (the client's own text from the notice GET)
  adduser ID PASSWORD [NICK] store an account (Company sign-up, terms consented)
  consent ID on|off          terms consent; off: the ID check answers 23 NOTYETATTERM (terms panel)
  userblock ID on|off        the lobby's user block check answers 1
  referral [CODE]            add a referral code (sign-up referral lookup) / list them
  money ID AMOUNT            set an account's money
  online                     lobby connections and who is logged in on them
  servercheck MINUTES        lobby 2910: countdown toast (MINUTES*60 seconds) to every logged-in client
  servercheck now            lobby 2910 with 0 seconds: the client logs out
  servercheck off            lobby 2910 with Check 0: the client closes the toast
  logout ID|all              lobby 2003 forced logout (the client shows it and stays logged out)
  tourney                    the sit-and-go and tournament events: level, tables, chips, ranks and prizes
  tourney chips ID|NICK N    a player's chips in the running event (0: out at once, or offered a rebuy)
  tourney start IDX [MIN]    the lobby's tournament IDX starts MIN minutes from now (default 1)
  tourney register ID IDX    registers an account in the lobby's tournament IDX (buy-in and fee from its money)
  tourney next               ends the running blind level (or break) now
  help | quit";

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
            // The client runs decimal.Parse on both (invariant culture); accept only digits with one decimal point.
            if (!decimal.TryParse(MinVer, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out decimal min)) return "--minver is not a decimal: " + MinVer;
            if (!decimal.TryParse(Ver, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out decimal ver)) return "--ver is not a decimal: " + Ver;
            if (ver < min) return "--ver is below --minver";
            List<int> ports = new List<int> { Web, Lobby, Holdem, SitAndGo };
            ports.AddRange(Tournament);
            ports.RemoveAll(p => p == 0);       // 0 = a free port each
            if (ports.Distinct().Count() != ports.Count) return "the ports must differ";
            return null;
        }

        private static bool Port(string s, out int port)
        {
            return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out port) && port >= 0 && port < 65536;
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

            Servers servers;
            try { servers = Servers.Start(options); }
            catch (Exception ex)
            {
                Console.Error.WriteLine("error: cannot start the servers: " + ex.Message);
                return 1;
            }
            Console.WriteLine(servers.Banner());

            ManualResetEvent quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
            Thread console = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    Console.Write(servers.Execute(line));
                    if (servers.QuitRequested) { quit.Set(); return; }
                }
                // End of input: keep serving until Ctrl-C.
            }) { IsBackground = true };
            console.Start();
            quit.WaitOne();
            servers.Dispose();
            return 0;
        }
    }
}
