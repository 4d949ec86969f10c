using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Net.Sockets;
using App.Resources;
using StandInServer;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Holdem;
using TALRAREL.SitAndGo;
using TALRAREL.Tournament;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Jobs D1-D3: the tournament and sit-and-go tables, launched from the lobby, against the stand-in's game
    /// servers (their hands run on their own timer; a test sets a player's chips with the server's console).</summary>
    public class TournamentTests : TableTest
    {
        /// <summary>
        /// The rules are set before the room is joined, so the game this player enters uses them.
        /// </summary>
        private Master_Holdem Join(GameServer server, TourneyRules rules)
        {
            server.Rules = rules;
            return JoinTable(Room(server, rules.BuyIn));
        }

        /// <summary>The RoomConfig a sit-and-go row (SitAndGoRoomItem.OnClickJoin) or a tournament's start
        /// (Global_UtilManager.TryJoinTournament) hands on.</summary>
        private static RoomConfig Room(GameServer server, long buyIn)
        {
            // A sit-and-go config carries no port and is marked paid; a tournament config carries
            // the game server's port.
            return server.SitAndGo ? new RoomConfig { Kind = GameType.SitAndGo, BuyIn = buyIn, IsPaid = true }
                : new RoomConfig { Kind = GameType.Tornament, Port = server.Port, BuyIn = buyIn };
        }

        private static TourneyRules Slow(TourneyRules r)
        {
            // Hands of 1000 seconds outlast every wait in these tests, so chips change only
            // through console commands.
            r.HandSeconds = 1000;
            return r;
        }

        /// <summary>A popup of the table's upper panel (popups are inactive until shown).</summary>
        private static T Popup<T>(string field) where T : class
        {
            Panel_HoldemUp up = EngineHost.Find<Panel_HoldemUp>();
            // DeclaredOnly returns only the fields each type declares itself, so the loop climbs
            // the base types to reach a field declared on an ancestor.
            for (Type t = up.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (f != null) return (T)f.GetValue(up);
            }
            // No type in the chain declares the field; a caller then fails on its first use of the
            // popup.
            return null;
        }

        private long MoneyOnServer() { return Server.Store.Find(Id).Money; }

        [Fact]
        public void D1_EntersTheTournamentTableLoggingInAgainWhenTheServerSaysSo()
        {
            GameServer tour = Server.Tournaments[0];
            tour.Rules = Slow(new TourneyRules());
            string arg = LobbyArgument(Room(tour, 10000));
            // This is the path the recording launcher writes its argument to: the launcher's path
            // plus ".arg".
            string launched = Application.dataPath + StringTable.GetString8446() + Application.productName + ".arg";
            // Deleted first, so the wait below can only see a new launch.
            File.Delete(launched);
            // The same user is still connected to the tournament: the table's first login is answered -9.
            using TcpClient old = new TcpClient("127.0.0.1", tour.Port);
            // The second connection logs in as the same user with request 5001. It waits for any
            // reply, so that the user already counts as connected when the table logs in.
            LoginRequest login = GameServer.Make<LoginRequest>(5001);
            login.UserTag = Id;
            login.Token = Pw;
            byte[] bytes = LobbyServer.ToBytes(login);
            old.GetStream().Write(bytes, 0, bytes.Length);
            Assert.True(old.GetStream().Read(new byte[256], 0, 256) > 0);

            BootTable(arg);
            // The table logs in again a second later through the room holder's join, which launches the table anew
            // (the boot wrote the real launcher: a recorder stands there again).
            string launcher = launched.Substring(0, launched.Length - 4);
            // The script writes its first argument to a temporary file and then renames it to the
            // ".arg" file, so the wait finds the file only when it is complete.
            File.WriteAllText(launcher, "#!/bin/sh\nprintf '%s' \"$1\" > \"$0.tmp\" && mv \"$0.tmp\" \"$0.arg\"\n");
            Assert.True(WaitFor(() => File.Exists(launched), 300f));
            // A read of 0 bytes means the server has closed the old connection.
            Assert.Equal(0, old.GetStream().Read(new byte[256], 0, 256));
            // A second table boots with the argument the relaunch passed on.
            Master_Holdem h = BootTable(File.ReadAllText(launched));
            Assert.True(WaitFor(() => h.Data.MySeat != null));
            Assert.Equal(Server.Store.Find(Id).UserIdx, h.Data.MySeat.UserIdx);
            Assert.Equal(10000, h.Data.MySeat.TableMoney);
            // One entry of 11000 has been taken from the starting 1000000.
            Assert.Equal(1000000 - 11000, MoneyOnServer());
        }

        [Fact]
        public void D2_RebuysTakesTheAddOnAndSeesTheBlindsRise()
        {
            // Half-second hands and four-second levels, with a 60-second break after level 2,
            // where the add-on is offered.
            TourneyRules r = new TourneyRules { HandSeconds = 0.5, LevelSeconds = 4, BreakAfterLevel = 2, BreakSeconds = 60 };
            Master_Holdem h = Join(Server.Tournaments[0], r);
            Assert.True(WaitFor(() => h.Data.MySeat != null));
            long bigBlind = h.Data.RoomSettings.BigBlind;

            // Zero chips bring up the rebuy offer.
            Server.Execute("tourney chips " + Id + " 0");
            Graphic_TournamentRebuy rebuy = Popup<Graphic_TournamentRebuy>("graphic_TournamentRebuy");
            Assert.True(WaitFor(() => rebuy.isOpen));
            Assert.True(rebuy.b_rebuy.interactable);
            Do("click Graphic_TournamentRebuy.B_Ok");
            // Two entries of 11000 are gone: the join and the rebuy.
            Assert.True(WaitFor(() => Global_Data.ServerInfo.Money == 1000000 - 2 * 11000));

            Graphic_TournamentAddOn addOn = Popup<Graphic_TournamentAddOn>("graphic_TournamentAddOn");
            // The add-on waits for the break after level 2, hence the long limit.
            Assert.True(WaitFor(() => addOn.isOpen, 600f));
            Do("click Graphic_TournamentAddOn.B_Ok");
            // A third deduction, with the popup closed, shows the add-on was taken and answered.
            Assert.True(WaitFor(() => Global_Data.ServerInfo.Money == 1000000 - 3 * 11000 && !addOn.isOpen));
            Assert.Equal(Global_Data.ServerInfo.Money, MoneyOnServer());
            // Levels have passed since the seat was taken, so the big blind has grown.
            Assert.True(h.Data.RoomSettings.BigBlind > bigBlind);
        }

        [Fact]
        public void E2_TheOwnSeatsChartAtATournamentTableShowsItsTournamentHands()
        {
            TourneyRules r = new TourneyRules();
            r.HandSeconds = 0.2;
            Master_Holdem h = Join(Server.Tournaments[0], r);
            // Waiting until the chips differ from the start stack ensures that tournament hands
            // have been played.
            Assert.True(WaitFor(() => h.Data.MySeat != null && h.Data.MySeat.TableMoney != r.StartChips, T));
            Do("click Graphic_HoldemUser.OnClickProfile");
            Graphic_GameChart chart = EngineHost.Find<Graphic_GameChart>();
            Assert.True(WaitFor(() => chart.holdemContent.gameObject.activeSelf, T));
            // Text the hold'em tab shows here; the tournament tab must show something else after
            // its hands.
            Assert.Equal(StringTable.GetString268(), chart.holdemContent.t_hand.text);
            Do("click Graphic_GameChart.OnClickTornamentTab");
            Assert.True(WaitFor(() => chart.tornamentContent.gameObject.activeSelf, T));
            Assert.NotEqual(StringTable.GetString268(), chart.tornamentContent.t_hand.text);
            Assert.NotEqual(StringTable.GetString268(), chart.tornamentContent.t_bestHand.text);
        }

        [Fact]
        public void D3_PlaysASitAndGoToItsResult()
        {
            TourneyRules r = TourneyRules.SitAndGo();
            r.HandSeconds = 0.2;
            r.LevelSeconds = 1;
            // Fast hands, one-second levels and small stacks let the sit-and-go finish within the
            // wait.
            r.StartChips = 1000;
            Server.SitAndGo.Rules = r;
            // The lobby's sit-and-go list, its row joined: the lobby launches the table.
            Master_Holdem h = BootTable(LobbyArgument(null, () =>
            {
                Do("click Panel_GameList.OnClickSitAndGo");
                // Waits until the room list dump holds the sit-and-go row before joining.
                Assert.True(WaitFor(() => Do("show Panel_RoomList").Contains("SitAndGo 1000"), 10f));
                Do("click SitAndGoRoomItem#2.OnClickJoin");
            }));
            Assert.True(WaitFor(() => h.Data.MySeat != null));
            Graphic_SitAndGoWin win = Popup<Graphic_SitAndGoWin>("graphic_win");
            Graphic_SitAndGoFail fail = Popup<Graphic_SitAndGoFail>("graphic_fail");
            // Either popup means the player's game is over; the limit is long because whole hands
            // must be played.
            Assert.True(WaitFor(() => win.isOpen || fail.isOpen, 1200f));
            // Single also requires that the test player is the one entrant with an account.
            Entrant me = Server.SitAndGo.Current.Entrants.Single(e => e.Account != null);
            // The win popup opens exactly when the player earned a prize.
            Assert.Equal(me.Prize > 0, win.isOpen);
            if (win.isOpen) Assert.Equal(me.Rank + StringTable.GetString7810(), win.t_rank.text);
            // The 1100 entry is taken and the prize is added.
            Assert.Equal(1000000 - 1100 + me.Prize, MoneyOnServer());
        }
        /// <summary>The table's one-button dialogs, by their text.</summary>
        private static List<string> Dialogs(Master_Holdem h)
        {
            List<string> labels = new List<string>();
            // Records the label of each one-button dialog raised after this call.
            h.Events.AddListener<DialogOptions>(eHoldemEventType.OneButtonT1, d => labels.Add(d.Label));
            return labels;
        }

        [Fact]
        public void RebuyIsOfferedWithTheMoneyForItAndRefusedWithout()
        {
            Master_Holdem h = Join(Server.Tournaments[0], Slow(new TourneyRules()));
            Assert.True(WaitFor(() => h.Data.MySeat != null));
            List<string> dialogs = Dialogs(h);
            // 5000 is below the 11000 the other tests pay per entry, so the rebuy cannot be
            // afforded.
            Server.Execute("money " + Id + " 5000");
            Server.Execute("tourney chips " + Id + " 0");
            Graphic_TournamentRebuy rebuy = Popup<Graphic_TournamentRebuy>("graphic_TournamentRebuy");
            Assert.True(WaitFor(() => rebuy.isOpen, 300f));
            Assert.False(rebuy.b_rebuy.interactable);
            Do("click Graphic_TournamentRebuy.B_Ok");
            Assert.True(WaitFor(() => dialogs.Contains(PopupMessages.TournamentNoRebuy1), 300f));
            // The refused rebuy charged nothing; the money set by the console is untouched.
            Assert.Equal(5000, MoneyOnServer());
        }

        [Fact]
        public void AddOnIsOfferedInTheBreakAndRefusedWithoutTheMoney()
        {
            // Two-second levels with a break after the first, so the add-on comes early.
            TourneyRules r = Slow(new TourneyRules { LevelSeconds = 2, BreakAfterLevel = 1 });
            Master_Holdem h = Join(Server.Tournaments[0], r);
            Assert.True(WaitFor(() => h.Data.MySeat != null));
            List<string> dialogs = Dialogs(h);
            Server.Execute("money " + Id + " 5000");
            Graphic_TournamentAddOn addOn = Popup<Graphic_TournamentAddOn>("graphic_TournamentAddOn");
            Assert.True(WaitFor(() => addOn.isOpen, 300f));
            Do("click Graphic_TournamentAddOn.B_Ok");
            Assert.True(WaitFor(() => dialogs.Contains(PopupMessages.TournamentNoAddOn1), 300f));
            Assert.Equal(5000, MoneyOnServer());
        }

        [Fact]
        public void KnockedOutPlayerChoosesReEntry()
        {
            // No rebuy levels, so going out offers re-entry instead.
            Master_Holdem h = Join(Server.Tournaments[0], Slow(new TourneyRules { RebuyLevels = 0 }));
            Assert.True(WaitFor(() => h.Data.MySeat != null));
            Server.Execute("tourney chips " + Id + " 0");
            Graphic_SitAndGoFail fail = Popup<Graphic_SitAndGoFail>("graphic_fail");
            Assert.True(WaitFor(() => fail.isOpen, 300f));
            Assert.Equal(StringTable.CachedString7760(), fail.t_observeOrEntry.text);
            Do("click Graphic_SitAndGoFail.OnClickObserve");
            // The `?.` allows for the seat being null while the table re-seats the player;
            // re-entry costs a second 11000 and gives 10000 chips.
            Assert.True(WaitFor(() => MoneyOnServer() == 1000000 - 2 * 11000 && h.Data.MySeat?.TableMoney == 10000, 300f));
        }

        [Fact]
        public void WinnerSeesRankAndPrize()
        {
            GameServer tour = Server.Tournaments[0];
            // A field of 2 means one opponent.
            Master_Holdem h = Join(tour, Slow(new TourneyRules { Field = 2 }));
            Assert.True(WaitFor(() => h.Data.MySeat != null));
            // Knocking out the only entrant without an account leaves the player first.
            Server.Execute("tourney chips " + tour.Current.Entrants.Single(e => e.Account == null).Nick + " 0");
            Graphic_SitAndGoWin win = Popup<Graphic_SitAndGoWin>("graphic_win");
            Assert.True(WaitFor(() => win.isOpen, 300f));
            Assert.Equal(1 + StringTable.GetString7810(), win.t_rank.text);
            Assert.False(win.g_cancle.activeSelf);
            // 1000000 - 11000 + 20000 / 2 = 999000.
            Assert.Equal(1000000 - 11000 + 20000 / 2, MoneyOnServer());
        }

        [Fact]
        public void BlindLevelChangeReachesTheTable()
        {
            TourneyRules r = Slow(TourneyRules.SitAndGo());
            r.LevelSeconds = 2;
            Master_Holdem h = Join(Server.SitAndGo, r);
            Assert.True(WaitFor(() => h.Data.MySeat != null));
            // Level index 1 follows the first two-second level.
            BlindLevel next = Server.SitAndGo.Current.Rules.Levels[1];
            Assert.True(WaitFor(() => h.Data.RoomSettings.BigBlind == next.Big, 300f));
            Assert.Equal(next.Small, h.Data.RoomSettings.SmallBlind);
            Assert.Equal(next.Ante, h.Data.RoomSettings.Ante);
        }
        [Fact]
        public void BrokenTableMovesThePlayerToTheFinalTable()
        {
            GameServer tour = Server.Tournaments[0];
            Master_Holdem h = Join(tour, Slow(new TourneyRules { Field = 8 }));
            Assert.True(WaitFor(() => h.Data.MySeat != null));
            bool final = false;
            // Set when the final-table event reaches the table.
            h.Events.AddListener(eHoldemEventType.RecvFinalTable, () => final = true);
            Entrant me = tour.Current.Entrants.Single(e => e.Account != null);
            int from = me.Table;
            // Four a table; two knocked out at the player's table leave six players: that table breaks up.
            foreach (Entrant e in tour.Current.Entrants.Where(e => e.Table == from && e != me).Take(2).ToList())
                Server.Execute("tourney chips " + e.Nick + " 0");
            Assert.True(WaitFor(() => final, 300f));
            Assert.NotEqual(from, me.Table);
            // The table's room number is one more than the entrant's table number on the server.
            Assert.Equal(me.Table + 1, h.Data.RoomSettings.RoomNo);
            Assert.True(WaitFor(() => h.Data.MySeat != null && h.Data.MySeat.UserIdx == me.UserIdx, 300f));
            // Each player left shows once at the final table: no seat shows a knocked-out or moved player, no nick twice.
            Assert.True(WaitFor(() =>
            {
                string[] nicks = Do("show Panel_HoldemUser").Split('\n').Where(l => l.Contains("t_nick")).ToArray();
                // The nick lines must number as many as the players still in, and each nick must
                // appear, in quotes, exactly once.
                return nicks.Length == tour.Current.Alive.Count() && tour.Current.Alive.All(e => nicks.Count(l => l.Contains("'" + e.Nick + "'")) == 1);
            }, 300f));
        }

        [Fact]
        public void D2_InfoPopupRankAndPrizeTabsShowTheLobbysRunningTournament()
        {
            // Registered for the lobby's tournament, started now: the table enters as the lobby's start launches it.
            AddAccount();
            Tournament t = Server.Store.Tournaments.First(x => x.Title == "Tournament 30" && x.Paid == 1);
            // Registration must succeed before the tournament is started from the console.
            Assert.Equal(eErrorSymbol.SUCCESS, Server.Store.RegisterTournament(Id, t.Idx, DateTime.UtcNow));
            Server.Execute("tourney start " + t.Idx + " 0");
            GameServer tour = Server.Tournaments[0];
            tour.Rules = Slow(new TourneyRules());
            Master_Holdem h = JoinTable(new RoomConfig { Kind = GameType.Tornament, Name = t.Title, Port = tour.Port, BuyIn = t.BuyIn });
            // The seat alone is not enough; the paid flag shows the paid event's game init has
            // arrived.
            Assert.True(WaitFor(() => h.Data.MySeat != null && h.Data.RoomSettings.IsPaid));   // the game init of the paid event
            // Dispatching the event opens the menu without the button.
            h.Events.Dispatch(eHoldemEventType.OnClickMenu);
            Do("click Graphic_MenuPanel.OnClickRoomInfo");
            Graphic_TournamentInfoPopup info = EngineHost.Find<Graphic_TournamentInfoPopup>();
            RankEntry[] Rows(string view)
            {
                // The popup's views are private fields; each holds a ScrollRect in a field named
                // "rect".
                object panel = typeof(Graphic_TournamentInfoPopup).GetField(view, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(info);
                // Passing true includes inactive rows, so hidden rows are counted too.
                return ((UnityEngine.UI.ScrollRect)panel.GetType().GetField("rect").GetValue(panel)).content.GetComponentsInChildren<RankEntry>(true);
            }
            Do("click Graphic_TournamentInfoPopup.OnClickRank");
            // One register row is expected for each entrant.
            Assert.True(WaitFor(() => Rows("graphic_register").Length == tour.Current.Entrants.Count, 300f));
            RankEntry mine = Rows("graphic_register").Single(r => r.t_nick.text == Nick);
            // The player's row rank must equal the table's _Ante_Reentry_Check value.
            Assert.Equal(mine.t_rank.text, h.Data.RoomSettings._Ante_Reentry_Check.ToString());
            Do("click Graphic_TournamentInfoPopup.OnClickPrize");
            // The prize tab lists ranks 1, 2 and 3 in that order.
            Assert.True(WaitFor(() => Rows("graphic_prize").Select(r => r.t_rank.text).SequenceEqual(new[] { "1", "2", "3" }), 300f));
        }

        [Fact]
        public void SitAndGoInfoShowsTheFieldAndTheRanks()
        {
            Master_Holdem h = Join(Server.SitAndGo, Slow(TourneyRules.SitAndGo()));
            Assert.True(WaitFor(() => h.Data.MySeat != null));
            h.Events.Dispatch(eHoldemEventType.OnClickMenu);    // the room holder's menu button
            Do("click Graphic_MenuPanel.OnClickRoomInfo");
            Graphic_SitAndGoRoomInfo info = Popup<Graphic_SitAndGoRoomInfo>("graphic_roomInfo");
            // The expected remaining-players text has 6 in both places.
            string remain = StringTable.CachedString7765() + 6 + StringTable.GetString386() + 6 + StringTable.GetString124();
            Assert.True(WaitFor(() => info.isOpen && info.graphic_info.t_remainUser.text == remain, 300f));
            Do("click Graphic_SitAndGoRoomInfo.OnClickRank");
            Assert.True(WaitFor(() => info.graphic_rank.rect.content.GetComponentsInChildren<RankEntry>(true).Any(r => r.t_nick.text.Contains(Nick)), 300f));
        }
    }
}
