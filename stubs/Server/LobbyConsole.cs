// Stand-in for the game's servers (not the real servers): console commands of the lobby (help lists them).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using App.Resources;

namespace StandInServer
{
    public sealed partial class Servers
    {
        public const string LobbyUsage =
@"lobby commands:
  rooms | tournaments        the cash room list / the tournament list with entrants
  coupon CODE AMOUNT         a coupon code worth AMOUNT money, redeemable once per account
  gift ID MONEY              a gift in the account's inbox
  gem ID N                   set an account's gems (item shop)
  jackpot [AMOUNT]           the Hold'em tables' jackpot (shown at the tables; won by a royal flush or a beaten quads)
  points ID RAKE SHOP        credit rake-back points and shop points (my points)
  games ID N                 games played today (mission progress: goals 1, 3, 5, 10; weekly times 7)
  notice TEXT                a notice (banner list, ticker)
  dw ID ok|no                close the account's oldest open deposit/withdraw request (ok: a deposit is credited;
                             no: a withdrawal is given back)
";

        private bool ExecuteLobby(string[] w, StringWriter o)
        {
            long n;
            bool num = w.Length > 2 && long.TryParse(w[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out n) && n >= 0;
            long.TryParse(w.Length > 2 ? w[2] : "", NumberStyles.Integer, CultureInfo.InvariantCulture, out n);
            switch (w[0])
            {
                case "rooms":
                    lock (Store.Lock)
                        foreach (Room r in Store.Rooms)
                            o.WriteLine(r.Idx + "  kind=" + r.GameKind + " paid=" + r.Paid + " channel=" + r.Channel + " " + r.SmallBlind + "/" + r.BigBlind
                                + " buyin " + r.MinBuyIn + "-" + r.MaxBuyIn + " seated " + r.Seated + "/" + r.MaxPlayers + (r.Friend ? " friend rooms " + string.Join(",", Holdem.Tables().Where(x => x.Room == r).Select(x => x.FriendNo)) : ""));
                    return true;
                case "tournaments":
                    lock (Store.Lock)
                        foreach (Tournament t in Store.Tournaments)
                            o.WriteLine(t.Idx + "  paid=" + t.Paid + " start " + t.Start.ToString("HH:mm:ss", CultureInfo.InvariantCulture) + " UTC" + " status " + t.Status(DateTime.UtcNow)
                                + " buyin " + t.BuyIn + "+" + t.Fee + " entrants [" + string.Join(",", t.Entrants) + "]");
                    return true;
                case "coupon":
                    if (w.Length != 3 || !num) { o.WriteLine("usage: coupon CODE AMOUNT"); return true; }
                    lock (Store.Lock) Store.Coupons[w[1]] = n;
                    o.WriteLine("coupon " + w[1] + " " + n);
                    return true;
                case "gift":
                case "gem":
                case "games":
                    if (w.Length != 3 || !num) { o.WriteLine("usage: " + w[0] + " ID N"); return true; }
                    bool found = w[0] == "gift" ? Store.AddGift(w[1], n)
                        : Store.Update(w[1], a => { if (w[0] == "gem") a.Gem = (int)n; else a.MissionGames = (int)n; return true; });
                    o.WriteLine(found ? w[0] + " " + w[1] + " " + n : "no account " + w[1]);
                    return true;
                case "points":
                    long shop = 0;
                    if (w.Length != 4 || !num || !long.TryParse(w[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out shop) || shop < 0) { o.WriteLine("usage: points ID RAKE SHOP"); return true; }
                    string points = Store.Update(w[1], a => { a.RakePoint += n; a.ShopPoint += shop; return "points " + w[1] + " rake " + a.RakePoint + " shop " + a.ShopPoint; });
                    o.WriteLine(points ?? "no account " + w[1]);
                    return true;
                case "jackpot":
                    if (w.Length == 2 && long.TryParse(w[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out long jackpot) && jackpot >= 0) Holdem.SetJackpot(jackpot);
                    else if (w.Length != 1) { o.WriteLine("usage: jackpot [AMOUNT]"); return true; }
                    o.WriteLine("jackpot " + Holdem.Jackpot);
                    return true;
                case "notice":
                    Store.AddNotice(string.Join(" ", w.Skip(1)));
                    o.WriteLine(Store.Notices().Count + " notice(s)");
                    return true;
                case "dw":
                    if (w.Length != 3 || (w[2] != "ok" && w[2] != "no")) { o.WriteLine("usage: dw ID ok|no"); return true; }
                    string done = Store.Update(w[1], a =>
                    {
                        DWRequest d = a.DW.FirstOrDefault(x => x.State == WebServer.DWOpen);
                        if (d == null) return "no open request";
                        bool ok = w[2] == "ok";
                        d.State = ok ? StringTable.GetString522() : StringTable.GetString452();
                        if (ok && d.Type == 0) a.Money += d.Amount;
                        if (!ok && d.Type == 1) a.Money += d.Amount;
                        return (d.Type == 0 ? "deposit " : "withdraw ") + d.Amount + (ok ? " done" : " refused") + ", money " + a.Money;
                    });
                    o.WriteLine(done ?? "no account " + w[1]);
                    return true;
            }
            return false;
        }
    }
}
