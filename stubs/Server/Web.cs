// Stand-in for the game's servers (not the real servers): the web API part, an HttpListener on
// http://127.0.0.1:<web>/.
//
// Every request arrives as the engine stand-in sends it (stubs/UnityEngine/Net/UnityWebRequest.cs):
//     <METHOD> /?url=<escaped url as the game code built it>      POST body: urlencoded form
// The route is the StringTable key at the END of that url (url.EndsWith(StringTable.xxx())), and form fields are
// read by the same accessors the client uses as keys, so both sides see the same opaque keys at run time.
// Reply envelope (HTTP 200, JSON):  {"code": <int eErrorSymbol, 0 = success>, "data": <payload or null>}
// The one exception is the plain text GET of StringTable.lpr() (Master_Login.DownloadNotice), read as raw text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using App.Resources;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TALRAREL.Data;

namespace StandInServer
{
    public class WebRequestData
    {
        public string Method;
        public string Url;                  // the url as the client code built it
        public string Remote;               // caller's address
        public List<KeyValuePair<string, string>> Form = new List<KeyValuePair<string, string>>();

        /// <summary>First value of a form key, or null when the client did not send it.</summary>
        public string Field(string key)
        {
            foreach (KeyValuePair<string, string> kv in Form)
                if (kv.Key == key) return kv.Value;
            return null;
        }

        public bool TryInt(string key, out int value)
        {
            return int.TryParse(Field(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }
    }

    public class WebReply
    {
        public int Code;
        public JToken Data;
        public string Text;                 // set: reply is this raw text instead of the envelope

        public static WebReply Ok(JToken data = null) { return new WebReply { Code = 0, Data = data }; }
        public static WebReply Error(eErrorSymbol code) { return new WebReply { Code = (int)code }; }
        public static WebReply Raw(string text) { return new WebReply { Text = text }; }
    }

    public partial class WebServer
    {
        private class Route
        {
            public Func<string> Key;        // StringTable accessor the client appends to the url
            public string Name;             // client routine, for the log
            public Func<WebRequestData, WebReply> Handle;
        }

        private readonly Options m_options;
        private readonly Store m_store;
        private readonly List<Route> m_routes = new List<Route>();
        private HttpListener m_listener;
        private readonly Action<string> m_log;

        /// <summary>Maintenance flag (console command "maintenance on|off").</summary>
        public volatile bool Maintenance;

        public WebServer(Options options, Store store, Action<string> log = null)
        {
            m_options = options;
            m_store = store;
            m_log = log ?? Console.WriteLine;
            Add(StringTable.lpr, "Master_Login.DownloadNotice (GET text)", ClientText);
            Add(StringTable.mkm, "NetworkRoutines.InitializeRoutine (server list)", ServerList);
            Add(StringTable.mkj, "NetworkRoutines.CheckApiRoutine (version)", Version);
            Add(StringTable.mko, "NetworkRoutines.MaintenanceRoutine", MaintenanceInfo);
            Add(StringTable.mld, "NetworkRoutines.SendTokenOnlyRoutine (maintenance pass)", MaintenancePass);
            Add(StringTable.mkc, "NetworkRoutines.ExchangeTokenRoutine (block list)", BlockList);
            Add(StringTable.mkd, "NetworkRoutines.SendIdAndTokenRoutine (ID check)", IdCheck);
            Add(StringTable.mks, "NetworkRoutines.SignUpRoutine", r => SignUp(r, false));
            Add(StringTable.mkv, "NetworkRoutines.SignUpWithDetailsRoutine", r => SignUp(r, true));
            Add(StringTable.mle, "NetworkRoutines.SendConsentRoutine (terms consent)", Consent);
            Add(StringTable.mki, "NetworkRoutines.SendTokenFieldRoutine (nickname check)", NickCheck);
            Add(StringTable.mka, "NetworkRoutines.SendTokenLookupRoutine (referral code)", ReferralCode);
            Add(StringTable.mkg, "NetworkRoutines.SendTokenRoutine (referral member)", ReferralMember);
            Add(StringTable.mlf, "NetworkRoutines.SendIdRoutine (user block check)", UserBlockCheck);
            Add(StringTable.mkp, "NetworkRoutines.PingRoutine", Ping);
            Add(StringTable.mkq, "NetworkRoutines.LobbyLoginRoutine", LobbyLogin);
            Add(StringTable.GetUpdateNickPath, "RequestFactory.UpdateUserNick (first nickname)", r => NickUpdate(r, true));
            Add(StringTable.GetSetNickPath, "RequestFactory.SetNicknameData (nickname change)", r => NickUpdate(r, false));
            Add(StringTable.GetNickDataPath, "RequestFactory.GetNickData", NickInfo);
            Add(StringTable.GetUserInfoPath, "RequestFactory.GetUserInfoData (user info)", UserMoney);
            Add(StringTable.GetLobbyRefreshPath, "RequestFactory.LobbyRefresh (lobby refresh)", UserMoney);
            Add(StringTable.GetUserTokenPath, "RequestFactory.GetUserToken (user token)", UserToken);
            AddLobbyRoutes();
            AddStatsRoutes();
        }

        internal void Add(Func<string> key, string name, Func<WebRequestData, WebReply> handle)
        {
            m_routes.Add(new Route { Key = key, Name = name, Handle = handle });
        }

        /// <summary>Listens on Options.Web; a 0 there is a free port picked now (HttpListener cannot bind 0 itself, so
        /// a free one is looked up first and tried, a few times over in case another process takes it meanwhile).</summary>
        public void Start()
        {
            bool pick = m_options.Web == 0;
            for (int attempt = 0; ; attempt++)
            {
                int port = pick ? Servers.FreePort() : m_options.Web;
                HttpListener l = new HttpListener();
                l.Prefixes.Add("http://127.0.0.1:" + port.ToString(CultureInfo.InvariantCulture) + "/");
                try { l.Start(); }
                catch (HttpListenerException) when (pick && attempt < 5) { l.Close(); continue; }
                m_options.Web = port;
                m_listener = l;
                break;
            }
            Task.Run(AcceptLoop);
        }

        public void Stop()
        {
            HttpListener l = m_listener;
            m_listener = null;
            if (l != null) { try { l.Stop(); l.Close(); } catch (Exception) { } }
        }

        private async Task AcceptLoop()
        {
            HttpListener l = m_listener;
            while (l != null && l.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await l.GetContextAsync().ConfigureAwait(false); }
                catch (Exception) { break; }    // stopped
                _ = Task.Run(() => Serve(ctx));
            }
        }

        private void Serve(HttpListenerContext ctx)
        {
            try
            {
                WebRequestData req = Read(ctx.Request);
                WebReply reply = Dispatch(req);
                string body = reply.Text ?? JsonConvert.SerializeObject(new JObject
                {
                    ["code"] = reply.Code,
                    ["data"] = reply.Data ?? JValue.CreateNull()
                }, Formatting.None);
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                ctx.Response.StatusCode = 200;
                ctx.Response.ContentType = reply.Text != null ? "text/plain; charset=utf-8" : "application/json; charset=utf-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.OutputStream.Close();
            }
            catch (Exception ex)
            {
                m_log("[web] request failed: " + ex.Message);
                try { ctx.Response.StatusCode = 500; ctx.Response.Close(); } catch (Exception) { }
            }
        }

        public WebReply Dispatch(WebRequestData req)
        {
            string url = req.Url ?? "";
            Route route = m_routes.FirstOrDefault(r => url.EndsWith(r.Key(), StringComparison.Ordinal));
            if (route == null)
            {
                // No such route: NOURL, so the gap shows in the client's error handling and here.
                m_log("[web] UNKNOWN route " + KeyOf(url) + "  (" + req.Method + " url=" + url
                    + (req.Form.Count > 0 ? "  form keys: " + string.Join(",", req.Form.Select(kv => kv.Key)) : "")
                    + ") -> code " + (int)eErrorSymbol.NOURL + " NOURL");
                return WebReply.Error(eErrorSymbol.NOURL);
            }
            WebReply reply = route.Handle(req);
            m_log("[web] " + req.Method + " " + KeyOf(url) + " " + route.Name + " -> "
                + (reply.Text != null ? "text" : "code " + reply.Code + (reply.Code != 0 ? " " + (eErrorSymbol)reply.Code : "")));
            return reply;
        }

        private static string KeyOf(string url)
        {
            Match m = Regex.Match(url, @"'s\d+'$");
            return m.Success ? m.Value : "'" + url + "'";
        }

        private static WebRequestData Read(HttpListenerRequest request)
        {
            WebRequestData req = new WebRequestData
            {
                Method = request.HttpMethod,
                Remote = request.RemoteEndPoint != null ? request.RemoteEndPoint.Address.ToString() : ""
            };
            string raw = request.RawUrl ?? "";
            int q = raw.IndexOf('?');
            foreach (KeyValuePair<string, string> kv in ParseUrlEncoded(q < 0 ? "" : raw.Substring(q + 1)))
                if (kv.Key == "url" && req.Url == null) req.Url = kv.Value;
            if (request.HasEntityBody)
            {
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    req.Form = ParseUrlEncoded(reader.ReadToEnd());
            }
            return req;
        }

        private static List<KeyValuePair<string, string>> ParseUrlEncoded(string text)
        {
            List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
            if (string.IsNullOrEmpty(text)) return list;
            foreach (string part in text.Split('&'))
            {
                if (part.Length == 0) continue;
                int eq = part.IndexOf('=');
                string k = eq < 0 ? part : part.Substring(0, eq);
                string v = eq < 0 ? "" : part.Substring(eq + 1);
                list.Add(new KeyValuePair<string, string>(Unescape(k), Unescape(v)));
            }
            return list;
        }

        private static string Unescape(string s)
        {
            return Uri.UnescapeDataString(s.Replace('+', ' '));
        }

        // ---- routes ----

        /// <summary>
        /// GET StringTable.lpr(): the client keeps the text as Global_Data.rae and later sends it to the block list
        /// check («mkc»), where a match is error 9996 BLOCKIP; so the text is the caller as this server sees it.
        /// </summary>
        private WebReply ClientText(WebRequestData req)
        {
            return WebReply.Raw(req.Remote);
        }

        /// <summary>Server list: ServerData[]; names parse as ServerType, TCP entries carry their socket port.</summary>
        private WebReply ServerList(WebRequestData req)
        {
            if (req.Field(StringTable.mkn()) == null)       // the client always sends its version
                return WebReply.Error(eErrorSymbol.PARAMETERERROR);
            List<ServerData> list = new List<ServerData>();
            void Entry(ServerType type, int port) =>
                list.Add(new ServerData { Idx = list.Count + 1, Kind = 0, Name = type.ToString(), Domain = Options.Host, Port = port });
            Entry(ServerType.Lobby, m_options.Lobby);
            Entry(ServerType.Holdem, m_options.Holdem);
            Entry(ServerType.SitAndGo, m_options.SitAndGo);
            for (int i = 0; i < m_options.Tournament.Count; i++)
                Entry((ServerType)Enum.Parse(typeof(ServerType), "Tournament" + (i + 1).ToString(CultureInfo.InvariantCulture)), m_options.Tournament[i]);
            Entry(ServerType.API, m_options.Web);
            Entry(ServerType.DOWNLOAD, m_options.Web);
            Entry(ServerType.WEB, m_options.Web);
            // The title's community, forum and notice pages are looked up as WEB combined with another type.
            Entry(ServerType.WEB | ServerType.PREVIEW_KR_TEST, m_options.Web);
            Entry(ServerType.WEB | ServerType.PREVIEW_KR_REAL, m_options.Web);
            Entry(ServerType.WEB | ServerType.TEST_KR, m_options.Web);
            return WebReply.Ok(JArray.FromObject(list));
        }

        private WebReply Version(WebRequestData req)
        {
            return WebReply.Ok(JObject.FromObject(new VersionData
            {
                ver = m_options.Ver,
                minver = m_options.MinVer,
                ismaintenance = Maintenance ? 1 : 0,
                joinmsg = ""
            }));
        }

        /// <summary>MaintenanceData{msg}: the client shows msg; it is a text of the game, so an opaque key (the one its own
        /// maintenance dialog uses). Empty when maintenance is off.</summary>
        private WebReply MaintenanceInfo(WebRequestData req)
        {
            return WebReply.Ok(new JObject { ["msg"] = Maintenance ? StringTable.mjv() : "" });
        }

        /// <summary>During maintenance the client asks whether this member may pass anyway: result 1 = yes (a tester).</summary>
        private WebReply MaintenancePass(WebRequestData req)
        {
            string id = req.Field(StringTable.mkh());
            if (string.IsNullOrEmpty(id)) return WebReply.Error(eErrorSymbol.PARAMETERERROR);
            return WebReply.Ok(new JObject { [StringTable.mjz()] = m_store.IsTester(id) ? 1 : 0 });
        }

        /// <summary>Block list: [{«lpj»: entry}, ...]; the client looks for its own text among them.</summary>
        private WebReply BlockList(WebRequestData req)
        {
            JArray list = new JArray();
            foreach (string entry in m_store.Blocked())
                list.Add(new JObject { [StringTable.lpj()] = entry });
            return WebReply.Ok(list);
        }

        private bool Closed(string id)
        {
            return Maintenance && !m_store.IsTester(id);
        }

        /// <summary>ID check: success means "not registered"; a registered ID is ALREADYUSERID (7), which the
        /// login flow takes as "go on to the lobby login"; a registered ID that still owes terms consent is
        /// NOTYETATTERM (23): the client opens its terms panel. Every sign-up form records consent, so 23 comes only for
        /// an account the console made without it (adduser ... then consent ID off).</summary>
        private WebReply IdCheck(WebRequestData req)
        {
            string id = req.Field(StringTable.mkf());
            if (string.IsNullOrEmpty(id) || !req.TryInt(StringTable.mke(), out _))
                return WebReply.Error(eErrorSymbol.PARAMETERERROR);
            if (Closed(id)) return WebReply.Error(eErrorSymbol.MAINTENANCE);
            Account known = m_store.Find(id);
            if (known != null && !known.Consent) return WebReply.Error(eErrorSymbol.NOTYETATTERM);
            if (known != null) return WebReply.Error(eErrorSymbol.ALREADYUSERID);
            return WebReply.Ok();
        }

        /// <summary>Sign-up: stores the account. Existing ID → ALREADYUSERID (7); nickname in use → DUPLICATENICK;
        /// missing fields → PARAMETERERROR.</summary>
        private WebReply SignUp(WebRequestData req, bool details)
        {
            string id = req.Field(StringTable.mkf());
            string pw = req.Field(StringTable.mkt());
            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(pw) || !req.TryInt(StringTable.mke(), out int social))
                return WebReply.Error(eErrorSymbol.PARAMETERERROR);
            if (Closed(id)) return WebReply.Error(eErrorSymbol.MAINTENANCE);
            req.TryInt(StringTable.miz(), out int push);
            req.TryInt(StringTable.mja(), out int latePush);
            Account account = new Account
            {
                Id = id,
                Password = pw,
                Social = social,
                Tel = req.Field(StringTable.mku()) ?? "",
                Push = push != 0,
                LatePush = latePush != 0,
                // The details form's nickname is the one RegisterPanel checked with «mki», sent under that check's key
                // «mfl» (RegisterPanel.cs:379-380 hands nickInput to the routine's «mfl» slot; «mkw» gets the bank choice).
                Nick = details ? req.Field(StringTable.mfl()) ?? "" : "",
                Consent = true      // both forms are sent only once the mandatory terms are accepted
            };
            if (details)
            {
                foreach (Func<string> key in new Func<string>[] { StringTable.mkw, StringTable.mkx, StringTable.mky,
                             StringTable.mkz, StringTable.mla, StringTable.mlb, StringTable.mlc })
                {
                    string v = req.Field(key());
                    if (v != null) account.Details[key()] = v;
                }
            }
            // The client's answer to 23 NOTYETATTERM is the terms panel, which sends this sign-up for the same ID
            // (Graphic_AttermContent.OnClickFirstPagesCheck): for an account still owing consent it records the consent.
            if (!details && m_store.Update(id, a => { if (a.Consent) return false; a.Consent = true; a.Push = push != 0; a.LatePush = latePush != 0; return true; }))
            {
                m_log("[web] account " + id + ": terms consent recorded (sign-up from the terms panel)");
                return WebReply.Ok();
            }
            eErrorSymbol result = m_store.Register(account);
            if (result != eErrorSymbol.SUCCESS) return WebReply.Error(result);
            m_log("[web] account " + account.UserIdx + " stored");
            return WebReply.Ok();
        }
            // ---- after the sign-up: consent, nickname, referral ----

        /// <summary>Terms consent (the panel's consent-only mode; the client never sets that mode today, so this is
        /// for completeness): records it; the client then logs in. No error callback on the client side.</summary>
        private WebReply Consent(WebRequestData req)
        {
            string id = req.Field(StringTable.mkf());
            if (string.IsNullOrEmpty(id)) return WebReply.Error(eErrorSymbol.PARAMETERERROR);
            req.TryInt(StringTable.miz(), out int push);
            req.TryInt(StringTable.mja(), out int latePush);
            bool found = m_store.Update(id, a => { a.Consent = true; a.Push = push != 0; a.LatePush = latePush != 0; return true; });
            return found ? WebReply.Ok() : WebReply.Error(eErrorSymbol.NOUSERIDX);
        }

        /// <summary>Nickname check before the details sign-up: success = free; 1998 DUPLICATENICK = in use.</summary>
        private WebReply NickCheck(WebRequestData req)
        {
            string nick = req.Field(StringTable.mfl());
            if (string.IsNullOrEmpty(nick)) return WebReply.Error(eErrorSymbol.PARAMETERERROR);
            return m_store.NickTaken(nick) ? WebReply.Error(eErrorSymbol.DUPLICATENICK) : WebReply.Ok();
        }

        /// <summary>Referral, first lookup («mkb» = the text typed): a referral code from the console list →
        /// {«GetString769»: its number}; otherwise data null, and the client tries the member lookup next.</summary>
        private WebReply ReferralCode(WebRequestData req)
        {
            string code = req.Field(StringTable.mkb());
            if (string.IsNullOrEmpty(code)) return WebReply.Error(eErrorSymbol.PARAMETERERROR);
            int n = m_store.ReferralCodeNumber(code);
            return WebReply.Ok(n > 0 ? new JObject { [StringTable.GetString769()] = n } : null);
        }

        /// <summary>Referral, second lookup («mkh», the member-ID key of the other routines): an account with that ID →
        /// {«GetString786»: its user index, «GetString787»: the ID}; otherwise data null ("no such referrer").</summary>
        private WebReply ReferralMember(WebRequestData req)
        {
            string id = req.Field(StringTable.mkh());
            if (string.IsNullOrEmpty(id)) return WebReply.Error(eErrorSymbol.PARAMETERERROR);
            Account a = m_store.Find(id);
            return WebReply.Ok(a != null ? new JObject { [StringTable.GetString786()] = a.UserIdx, [StringTable.GetString787()] = a.Id } : null);
        }

        // ---- lobby session (after the TCP lobby login) ----

        /// <summary>Runs a route for the account of the session fields every POST carries once the client has a
        /// ServerInfo: «GetString8194» = the login ID (ServerInfo.Tag), «GetString8195» = the lobby's GameKey
        /// (Global_Data.Key, from sc_login). Unknown ID → NOUSERIDX; a key that is not the one the lobby gave → NOTOKENINSERVER.</summary>
        private WebReply Session(WebRequestData req, Func<Account, WebReply> handle)
        {
            string id = req.Field(StringTable.GetString8194());
            string key = req.Field(StringTable.GetString8195());
            Account a = m_store.Find(id);
            if (a == null) return WebReply.Error(eErrorSymbol.NOUSERIDX);
            if (string.IsNullOrEmpty(a.GameKey) || a.GameKey != key) return WebReply.Error(eErrorSymbol.NOTOKENINSERVER);
            return handle(a);
        }

        /// <summary>User block check («mfn» = the user index): {«mvb»: 1} when the account is blocked (console
        /// "userblock ID on"), else 0.</summary>
        private WebReply UserBlockCheck(WebRequestData req)
        {
            return Session(req, a =>
            {
                if (!req.TryInt(StringTable.mfn(), out int idx)) return WebReply.Error(eErrorSymbol.PARAMETERERROR);
                Account target = m_store.FindByIdx(idx);
                if (target == null) return WebReply.Error(eErrorSymbol.NOUSERIDX);
                return WebReply.Ok(new JObject { [StringTable.mvb()] = target.UserBlocked ? 1 : 0 });
            });
        }

        /// <summary>Web ping 10 s after the lobby login: PingData{token}, a fresh token each time (the client stores it).</summary>
        private WebReply Ping(WebRequestData req)
        {
            return Session(req, a => WebReply.Ok(JObject.FromObject(new PingData { token = NewToken() })));
        }

        /// <summary>Web half of the lobby login; the client ignores the reply.</summary>
        private WebReply LobbyLogin(WebRequestData req)
        {
            return Session(req, a => WebReply.Ok());
        }

        /// <summary>Nickname: the first one (login screen) or a change (lobby). Stores it; 1998 DUPLICATENICK when another
        /// account has it; reply NickUpdateData{Nick, NickCount = the account's nickname changes so far}.</summary>
        private WebReply NickUpdate(WebRequestData req, bool first)
        {
            return Session(req, a =>
            {
                string nick = req.Field(StringTable.GetNickKey());
                if (string.IsNullOrEmpty(nick)) return WebReply.Error(eErrorSymbol.PARAMETERERROR);
                eErrorSymbol r = m_store.SetNick(a.Id, nick);
                if (r != eErrorSymbol.SUCCESS) return WebReply.Error(r);
                int count = m_store.Update(a.Id, acc => first ? acc.NickChanges : ++acc.NickChanges);
                return WebReply.Ok(JObject.FromObject(new NickUpdateData { Nick = nick, NickCount = count.ToString(CultureInfo.InvariantCulture) }));
            });
        }

        /// <summary>GetNickData: [NickData{Nick, FreeCnt, GemPrice}] (the client reads element 0). Gems are not kept
        /// here, so every change is free: FreeCnt 1, GemPrice 0.</summary>
        private WebReply NickInfo(WebRequestData req)
        {
            return Session(req, a => WebReply.Ok(JArray.FromObject(new[] { new NickData { Nick = a.Nick ?? "", FreeCnt = 1, GemPrice = 0 } })));
        }

        /// <summary>GetUserInfoData/LobbyRefresh: the account's balance as UserMoneyUpdateData{Money, Gold, Gem, Avata}.</summary>
        private WebReply UserMoney(WebRequestData req)
        {
            return Session(req, a => WebReply.Ok(m_store.Update(a.Id, acc =>
                JObject.FromObject(new UserMoneyUpdateData { Money = acc.Money, Gold = acc.Gold, Gem = acc.Gem, Avata = acc.Avatar }))));
        }

        /// <summary>GetUserToken: [{"UTKN": token}] (LobbyController.OnAuthToken reads element 0's UTKN; an empty array throws there).</summary>
        private WebReply UserToken(WebRequestData req)
        {
            return Session(req, a => WebReply.Ok(new JArray { new JObject { ["UTKN"] = NewToken() } }));
        }

        private static string NewToken()
        {
            return Guid.NewGuid().ToString("N");
        }
    }
}
