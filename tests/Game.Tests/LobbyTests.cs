/*
 * Exercises the lobby end to end. Each test logs in through EnterLobby and drives panels with
 * console-player lines (type, click, show). It sets up or changes server state through
 * Server.Execute commands or direct store calls, then waits until the client and the server's
 * account (Me) agree. Helpers read UI fields by reflection, pick the n-th active component of a
 * type through a "Type#n" name, and match message dialogs by their shown text, with errors matched
 * by their numeric eErrorSymbol code.
 */
using System;
using System.Linq;
using App.Resources;
using StandInServer;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Lobby;
using TALRAREL.Tcp;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Jobs B1-B26 in the lobby scene, and the rules they rest on.</summary>
    public class LobbyTests : LobbyTest
    {
        /// <summary>
        /// Reads an instance field by name, public or not, to check UI state the show command does
        /// not print. A missing field makes GetField return null, and the call then throws.
        /// </summary>
        private static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic
                | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy).GetValue(owner);
        }

        /// <summary>
        /// True only while a MessageDialog exists and its shown texts contain the given text, so it
        /// can be polled inside WaitFor.
        /// </summary>
        private static bool DialogShows(string text)
        {
            return EngineHost.Find<MessageDialog>() != null && Do("show MessageDialog").Contains(text);
        }

        /// <summary>
        /// Clicks the dialog's OK button to get it out of the way before the next step.
        /// </summary>
        private static void CloseDialog()
        {
            Do("click MessageDialog.OnClickOk");
        }

        // ---- B1-B7: lobby, room lists, tournaments, recovery, friend rooms ----

        [Fact]
        public void B1_TheLobbyShowsTheAccountAndRefreshesItsMoney()
        {
            EnterLobby();
            Assert.Contains("Lobby1", Do("show Graphic_LobbyUserInfo"));
            Assert.Equal(Me.Money, Global_Data.ServerInfo.Money);
            // The lobby pings its connection every 5 s (SendPing); the session stays up.
            int pings = 0;
            // Counts each SendPing event the lobby dispatches.
            GlobalEventSystem.Instance.AddSecondaryListener(eEventType.SendPing, () => pings++);
            EngineHost.Run(11f);
            // Eleven seconds at one ping every 5 s gives at least two, such as at 5 s and 10 s.
            Assert.True(pings >= 2);
            // The server still counts the user's session as online after the pings.
            Assert.True(Server.Lobby.IsOnline(Me.UserIdx));
        }

        [Fact]
        public void B2_TheCashRoomListShowsTheServersRooms()
        {
            EnterLobby();
            Do("click Panel_GameList.OnClickCashHoldem");
            // Waits until eight copies of the row prefab are active.
            Assert.True(WaitFor(() => EngineHost.AllObjects.Count(go => go.name == "roomInfo[0](Clone)" && go.activeInHierarchy) == 8, 10f));
            string shown = Do("show Panel_RoomList");
            // Each paid holdem room in the store must have its title in the panel's shown text.
            foreach (Room r in Server.Store.Rooms.Where(r => r.GameKind == (int)GameType.Holdem && r.Paid == 1))
                Assert.Contains("t_title [Text]: " + r.Title, shown);
            // Every 10 s the paid list's player counts are fetched again.
            Room first = Server.Store.Rooms.First(r => r.GameKind == (int)GameType.Holdem && r.Paid == 1);
            // The first row copy's component is kept to read its player count later.
            GameRoomItem row = EngineHost.AllObjects.First(go => go.name == "roomInfo[0](Clone)").GetComponent<GameRoomItem>();
            // The seat count is changed under the store's lock, since the server may read the
            // rooms meanwhile.
            lock (Server.Store.Lock) first.Seated = 2;
            // Eleven seconds cover one 10 s refresh.
            EngineHost.Run(11f);
            // The row reads the seated count, then the table's separator string, then the room's
            // maximum.
            Assert.True(WaitFor(() => row.t_person.text == "2" + StringTable.GetString278() + first.MaxPlayers, 10f));
        }

        [Fact]
        public void B3_TournamentRowsShowTheirStatusAndCountDown()
        {
            EnterLobby();
            // Adds a tournament that started 30 minutes ago, with registration open since two
            // hours ago and 60 s of late registration.
            lock (Server.Store.Lock)
                Server.Store.Tournaments.Add(new Tournament { Idx = "90", Title = "Running", Paid = 1, BuyIn = 100, StartChip = 1000, MaxUsers = 9,
                    RegStart = DateTime.UtcNow.AddHours(-2), Start = DateTime.UtcNow.AddMinutes(-30), LateRegSeconds = 60 });
            Do("click Panel_GameList.OnClickHoldemTour");
            // The row found as #5 must show the new title before the sprites are checked.
            Assert.True(WaitFor(() => Do("show Graphic_TourRoomList#5").Contains("Running"), 10f));
            // Under an hour to the start is the hurried registration, over an hour the plain one; a started one runs.
            Graphic_TourRoomList soon = (Graphic_TourRoomList)ConsolePlayerTarget("Graphic_TourRoomList#2");
            Graphic_TourRoomList later = (Graphic_TourRoomList)ConsolePlayerTarget("Graphic_TourRoomList#4");
            Graphic_TourRoomList running = (Graphic_TourRoomList)ConsolePlayerTarget("Graphic_TourRoomList#5");
            // Each row's status image must be the very sprite its own array holds at that status's
            // index.
            Assert.Same(soon.sprite_status[(int)StatusType.RegisteringHurry], soon.i_status.sprite);
            Assert.Same(later.sprite_status[(int)StatusType.Registering], later.i_status.sprite);
            Assert.Same(running.sprite_status[(int)StatusType.Proceeding], running.i_status.sprite);
            // A running tournament also swaps the countdown title for the proceeding label.
            Assert.Equal(StringTable.ProceedingTitle(), running.t_remainTimeTitle.text);
        }

        /// <summary>
        /// Splits "Type#n" and returns the n-th active component whose type name is Type, in
        /// AllObjects order. With fewer matches, First throws InvalidOperationException, and a name
        /// without '#' fails on p[1].
        /// </summary>
        private static Component ConsolePlayerTarget(string name)
        {
            string[] p = name.Split('#');
            return EngineHost.AllObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<Component>())
                .Where(c => c.GetType().Name == p[0]).Skip(int.Parse(p[1])).First();
        }

        /// <summary>
        /// Opens the tournament list and waits for the row. It then opens the row's details and
        /// waits until the panel is open with a tournament title.
        /// </summary>
        private void OpenTournament(int row)
        {
            Do("click Panel_GameList.OnClickHoldemTour");
            Assert.True(WaitFor(() => ConsolePlayerTargetOrNull("Graphic_TourRoomList#" + row) != null, 10f));
            Do("click Graphic_TourRoomList#" + row + ".OnClickShowRoomInfo");
            Assert.True(WaitFor(() => EngineHost.Find<Panel_TournamentRoomInfo>().isOpen && Do("show Panel_TournamentRoomInfo").Contains("t_title [Text]: Tournament"), 10f));
        }

        /// <summary>
        /// Turns only the too-few-matches case into null, so WaitFor can poll for a row that does
        /// not exist yet.
        /// </summary>
        private static Component ConsolePlayerTargetOrNull(string name)
        {
            try { return ConsolePlayerTarget(name); } catch (InvalidOperationException) { return null; }
        }

        [Fact]
        public void B4_TournamentDetailsShowTheTournamentAndEachTab()
        {
            EnterLobby();
            // Another registered account at its table: the tournament runs on its server, the field filled with the server's players.
            Tournament t = Server.Store.Tournaments.First(x => x.Title == "Tournament 30" && x.Paid == 1);
            AddAccount("lobby2", "pw2", "Lobby2");
            // lobby2 is entered straight into the store, so the field holds an entrant besides the
            // viewer.
            Assert.Equal(eErrorSymbol.SUCCESS, Server.Store.RegisterTournament("lobby2", t.Idx, DateTime.UtcNow));
            // Starts that tournament on tournament server 0.
            Server.Execute("tourney start " + t.Idx + " 0");
            GameServer tour = Server.Tournaments[0];
            // A long hand time keeps the first hand from moving on while the tabs are read.
            tour.Rules.HandSeconds = 1000;
            using System.Net.Sockets.TcpClient table = new System.Net.Sockets.TcpClient("127.0.0.1", tour.Port);
            // A raw TCP client plays lobby2's seat. It writes a login packet made with id 5001,
            // then a packet made with id 5101, both in the lobby's byte form.
            LoginRequest login = GameServer.Make<LoginRequest>(5001);
            login.UserTag = "lobby2";
            login.Token = "pw2";
            foreach (byte[] b in new[] { LobbyServer.ToBytes(login), LobbyServer.ToBytes(GameServer.Make<PacketBase>(5101)) })
                table.GetStream().Write(b, 0, b.Length);
            // Current is read with ?. because it may be null until the tournament is set up.
            Assert.True(WaitFor(() => tour.Current?.Started == true, 10f));

            // Row #3 is expected to be the paid "Tournament 30", which the next title check
            // confirms.
            OpenTournament(3);
            Panel_TournamentRoomInfo info = EngineHost.Find<Panel_TournamentRoomInfo>();
            Assert.Contains("t_title [Text]: Tournament 30", Do("show Panel_TournamentRoomInfo"));
            PanelTab[] tabs = Get<PanelTab[]>(info, "tabs");
            // Clicks a tab by its PanelType name and waits until that tab's content alone is
            // active. It then returns every T under the ScrollRect content of the named view
            // field, inactive ones included. With no view, it only checks the tab switch.
            T[] Tab<T>(string tab, string view) where T : Component
            {
                Do("click Panel_TournamentRoomInfo.OnClick" + tab);
                // The enum value doubles as the tab's index in the tabs array, so the tab names
                // must match the PanelType names.
                int i = (int)Enum.Parse(typeof(Panel_TournamentRoomInfo.PanelType), tab);
                Assert.True(WaitFor(() => tabs[i].g_content.activeSelf, 10f));
                Assert.Single(tabs, x => x.g_content.activeSelf);
                return view == null ? null : Get<ScrollRect>(Get<object>(info, view), "rect").content.GetComponentsInChildren<T>(true);
            }
            // There is one blind row per level of the running tournament's rules.
            Assert.Equal(tour.Current.Rules.Levels.Count, Tab<BlindItemView>("Blind", "graphic_blind").Length);
            RankEntry[] ranks = Tab<RankEntry>("Register", "graphic_register");
            // Ranks read 1 to N in order, N being the entrant count; two entrants give "1", "2".
            Assert.Equal(Enumerable.Range(1, tour.Current.Entrants.Count).Select(n => n.ToString()), ranks.Select(r => r.t_rank.text));
            Assert.Contains(ranks, r => r.t_nick.text == "Lobby2");
            TourTableItem[] tables = Tab<TourTableItem>("Table", "graphic_table");
            // Each table row's player text is the number of non-null seats at the matching server
            // table, in the same order.
            Assert.Equal(tour.Current.Tables.Select(x => x.Count(e => e != null).ToString()), tables.Select(x => x.t_player.text));
            // The prize tab lists ranks 1 to 3.
            Assert.Equal(new[] { "1", "2", "3" }, Tab<RankEntry>("Prize", "graphic_prize").Select(r => r.t_rank.text));
            // The Info tab has no list, so only the tab switch is checked.
            Tab<Component>("Info", null);
        }

        [Fact]
        public void B5_RegisterForATournamentThenCancel()
        {
            EnterLobby();
            Tournament t = Server.Store.Tournaments.First(x => x.Title == "Tournament 30" && x.Paid == 1);
            OpenTournament(3);
            Do("click Panel_TournamentRoomInfo.OnClickRoomInto");
            Assert.True(WaitFor(() => EngineHost.Find<Panel_TournamentRegisterPopup>().isOpen, 5f));
            Do("click Panel_TournamentRegisterPopup.OnClickOK");
            // The entrant list holds the user index once the registration reaches the server.
            Assert.True(WaitFor(() => t.Entrants.Contains(Me.UserIdx) && EngineHost.Find<Panel_TournamentRegisterSuccessFail>().isOpen, 10f));
            // New accounts start with 1 000 000, and registering takes both the buy-in and the
            // fee.
            Assert.Equal(1000000 - t.BuyIn - t.Fee, Me.Money);
            // Registered, 30 minutes before the start: the details button cancels.
            OpenTournament(3);
            // The user count must read 1, which shows the details were reloaded with the viewer
            // registered.
            Assert.True(WaitFor(() => Do("show Panel_TournamentRoomInfo").Contains("t_user [Text]: " + StringTable.GetUserCountLabel() + "1"), 10f));
            // The same button now cancels the registration.
            Do("click Panel_TournamentRoomInfo.OnClickRoomInto");
            Assert.True(WaitFor(() => t.Entrants.Count == 0, 10f));
            // Cancelling refunds both the buy-in and the fee.
            Assert.Equal(1000000, Me.Money);
        }

        // ---- B8-B13: shop, item shop, purchase, safe, pads, points ----

        [Fact]
        public void B8_DepositAndWithdrawRequestsShowInTheHistory()
        {
            EnterLobby();
            Do("click LobbyMenu.OnClickShop");
            // The shop is ready once the withdrawal account field shows the account's bank number.
            Assert.True(WaitFor(() => Do("show Panel_ShopRenewal").Contains("_accNumW [InputField]: " + Me.BankNumber), 10f));
            Do("type Panel_ShopRenewal._DTouchLimit 30000");
            Do("click Panel_ShopRenewal.OnClickDGo");
            // A 30 000 deposit request is acknowledged with the done message.
            Assert.True(WaitFor(() => DialogShows(StringTable.GetDepositDoneMessage()), 10f));
            CloseDialog();
            // Below the minimum the field shows a message instead of a number: the deposit sends nothing, and the
            // withdrawal is refused with the lobby's overlay taken down again.
            Do("type Panel_ShopRenewal._DTouchLimit 9999");
            Do("click Panel_ShopRenewal.OnClickDGo");
            // Parsing the field's message text must not log a FormatException.
            Assert.DoesNotContain(Logs, l => l.Contains(nameof(FormatException)));
            Do("click Panel_ShopRenewal.OnClickToggleW on");
            Do("type Panel_ShopRenewal._chargeWNum 5000");
            Do("click Panel_ShopRenewal.OnClickWGo");
            // A 5 000 withdrawal is refused by the withdrawal limit check.
            Assert.True(WaitFor(() => DialogShows(StringTable.GetWithdrawLimitMessage()), 10f));
            // The lobby's overlay must not stay up after the refusal.
            Assert.False(Get<GameObject>(LobbyController.GetInstance(), "overlayObject").activeSelf);
            CloseDialog();
            // After the price button for 2, the withdrawal goes through, and 20 000 leaves the
            // balance when it is requested.
            Do("click Panel_ShopRenewal.OnClickWPrice 2");
            Do("click Panel_ShopRenewal.OnClickWGo");
            Assert.True(WaitFor(() => DialogShows(StringTable.GetWithdrawDoneMessage()), 10f));
            CloseDialog();
            // The withdrawal is taken on request, and the pending deposit has not been credited
            // yet.
            Assert.Equal(1000000 - 20000, Me.Money);
            Do("click Panel_ShopRenewal.OnClickToggleList on");
            // There are two history rows: the deposit and the withdrawal.
            Assert.True(WaitFor(() => EngineHost.AllObjects.Count(go => go.name == "DWSlot(Clone)" && go.activeSelf) == 2, 10f));
            string rows = Do("show DWSlot#1") + Do("show DWSlot#2");    // each row its own texts (#0: the prefab)
            Assert.Contains(StringTable.GetDWDepositText(), rows);
            Assert.Contains(StringTable.GetDWWithdrawText(), rows);
            // Approving with the dw command credits the 30 000 deposit: 980 000 + 30 000 = 1 010
            // 000, so the withdrawal stays taken.
            Server.Execute("dw " + Id + " ok");
            Assert.Equal(1000000 + 10000, Me.Money);
        }

        [Fact]
        public void DepositAndWithdrawAmountsRoundDownToTenThousandsWithinTheLimits()
        {
            EnterLobby();
            Do("click LobbyMenu.OnClickShop");
            InputField d = Get<InputField>(EngineHost.Find<Panel_ShopRenewal>(), "_DTouchLimit");
            // Each pair is the text entered and the text expected after editing ends. 25 300
            // rounds down to 20 000, and 300 000 000 is cut to 100 000 000. The below-minimum and
            // non-numeric cases show the string table's texts.
            foreach (var c in new[] { ("25300", "20000"), ("9999", StringTable.GetString316()), ("300000000", "100000000"), ("x", StringTable.GetString127()) })
            {
                d.text = c.Item1;
                // Setting text does not raise onEndEdit, so the event is invoked by hand to run
                // the field's check.
                d.onEndEdit.Invoke(d.text);
                Assert.Equal(c.Item2, d.text);
            }
            // The price buttons stop below 100 000 000 for a deposit and at the balance for a withdrawal.
            for (int i = 0; i < 12; i++) Do("click Panel_ShopRenewal.OnClickDPrice 1000");
            // Each 1000 click adds 1000 × 10 000 = 10 000 000, so the field stops at 90 000 000,
            // the last step below 100 000 000.
            Assert.Equal("90000000", d.text);
            Do("click Panel_ShopRenewal.OnClickToggleW on");
            InputField w = Get<InputField>(EngineHost.Find<Panel_ShopRenewal>(), "_chargeWNum");
            for (int i = 0; i < 3; i++) Do("click Panel_ShopRenewal.OnClickWPrice 50");
            // Three clicks of 50 would pass the 1 000 000 balance, so the field stops at the
            // balance.
            Assert.Equal("1000000", w.text);
        }

        [Fact]
        public void B9_BuyingACardBackWithGemsChangesTheBalance()
        {
            EnterLobby();
            // Gives the account 100 gems to spend.
            Server.Execute("gem " + Id + " 100");
            // No catalogue request exists in the client: the list is given its product here.
            EngineHost.Find<CardShopList>().RefreshCardList(new[] { new CardShopData { idx = 3, NAME = "Back", Gem = WebServer.GemPrice(3), Img = "" } });
            // The first card item is kept so the same product can be bought again.
            CardShopItem item = (CardShopItem)ConsolePlayerTarget("CardShopItem#0");
            Do("click CardShopItem#0.OnClickBuy");
            Assert.True(WaitFor(() => EngineHost.Find<MessageDialog>() != null, 5f));
            CloseDialog();
            // The balance falls from 100 to 70, so product 3 costs 30 gems here.
            Assert.True(WaitFor(() => Global_Data.ServerInfo.Gem == 70, 10f));
            Assert.Contains(3, Me.Cards);
            item.OnClickBuy();
            CloseDialog();
            // Buying a card already owned is refused with the ALREADYSHOPIDX code and costs
            // nothing.
            Assert.True(WaitFor(() => DialogShows(((int)eErrorSymbol.ALREADYSHOPIDX).ToString()), 10f));
            Assert.Equal(70, Me.Gem);
        }

        [Fact]
        public void B10_AnUnpaidPurchaseFailsAndOnlyAPaidOneReachesTheVerifyRequest()
        {
            EnterLobby();
            // Sets up the store with one product, index 2 bound to the gems200 key, and gives it a
            // second to start.
            EngineHost.Find<IapManager>().StartCoroutine(IapManager.InitializeStore(new[] { new GemShopData { Idx = 2, Google_Key = "gems200" } }));
            EngineHost.Run(1f);
            // The product is not yet marked paid in StandInStore, so the purchase fails and no
            // gems are credited.
            IapManager.StartPurchase(2);
            Assert.True(WaitFor(() => DialogShows(((int)eErrorSymbol.IAPPURCHASEFAIL).ToString()), 5f));
            CloseDialog();
            Assert.Equal(0, Me.Gem);
            // Marks the product paid, so the next purchase is verified and credits 200 gems.
            StandInStore.SetPaid("gems200");
            IapManager.StartPurchase(2);
            Assert.True(WaitFor(() => Global_Data.ServerInfo.Gem == 200, 10f));
            Assert.Equal(200, Me.Gem);
        }

        [Fact]
        public void B11_TheSafeTakesMoneyInAndOutWithTheNumberPad()
        {
            EnterLobby();
            Do("click LobbyMenu.OnClickSafe");
            Assert.True(WaitFor(() => EngineHost.Find<Panel_BankBook>().isOpen, 10f));
            // Each tuple is the toggle state, the typed amount and the expected safe balance: 50
            // 000 in, then 20 000 out, leaves 30 000.
            foreach (var (io, amount, safe) in new[] { ("true", "50000", 50000), ("false", "20000", 30000) })
            {
                Do("type Panel_BankBook.ToggleItems[0].toggle " + io);     // on: deposit, off: withdraw
                Do("click Panel_BankBook.OnClickIO");
                // Types the amount one digit at a time on the number pad.
                foreach (char c in amount) Do("click Logic_NumberPad.OnClickNum " + c);
                Do("click Panel_BankBook.OnClickConfirm");
                // The safe balance is shown with "n0" group separators, such as 50000 as 50,000 in
                // an English culture.
                Assert.True(WaitFor(() => Do("show Panel_BankBook").Contains("safeBalance [Text]: " + safe.ToString("n0")), 10f));
            }
            Assert.Equal(30000, Me.SafeMoney);
            // The wallet lost exactly what the safe kept.
            Assert.Equal(1000000 - 30000, Me.Money);
        }

        [Fact]
        public void B12_TheNumberPadStopsAtTheSafesBalance()
        {
            EnterLobby();
            // The safe holds 300, less than the 5 000 typed next.
            Server.Store.Update(Id, a => a.SafeMoney = 300);
            Do("click LobbyMenu.OnClickBankBook");
            Assert.True(WaitFor(() => EngineHost.Find<Panel_BankBook>().isOpen, 10f));
            foreach (char c in "5000") Do("click Logic_NumberPad.OnClickNum " + c);
            // The pad is held at the safe's balance.
            Assert.Equal(300, EngineHost.Find<Logic_NumberPad>().GetValue());
        }

        [Fact]
        public void B13_MyPointsTurnRakebackIntoGold()
        {
            EnterLobby();
            // Gives the account points. The claim below turns them into 500 gold and leaves
            // RakePoint at 0.
            Server.Execute("points " + Id + " 500 0");
            Do("click Graphic_LobbyUserInfo.OnClickAvatar");
            Do("click Panel_Profile_BRALAVIK.OnClickMyPoint");
            // One second lets the points panel load before the claim.
            EngineHost.Run(1f);
            Do("click Panel_MyPoint.GetMyPoint true");
            Assert.True(WaitFor(() => Me.Gold == 500, 10f));
            Assert.Equal(0, Me.RakePoint);
        }

        // ---- B14-B19: missions, attendance, coupon, inbox, notices ----

        [Fact]
        public void B14_ADoneMissionIsClaimedOnce()
        {
            EnterLobby();
            // One game played completes a one-game daily mission.
            Server.Execute("games " + Id + " 1");
            Do("click LobbyMenu.OnClickMission");
            Assert.True(WaitFor(() => Do("show Panel_Mission").Contains("(1 / 1"), 10f));
            MissionItem done = EngineHost.AllObjects.Where(go => go.name == "missionPrefab(Clone)").Select(go => go.GetComponent<MissionItem>())
                .First(m => m.t_title.text.EndsWith("(1 / 1"));
            // Claiming the done mission pays 1 000 gold.
            done.OnClickRecv();
            Assert.True(WaitFor(() => Me.Gold == 1000, 10f));
            // A second claim is refused with ALREADYUSE and pays nothing.
            done.OnClickRecv();
            Assert.True(WaitFor(() => DialogShows(((int)eErrorSymbol.ALREADYUSE).ToString()), 10f));
            Assert.Equal(1000, Me.Gold);
            // Claiming the weekly ones reloads the weekly list, which then counts the claimed mission.
            CloseDialog();
            // Seven games are counted toward the weekly missions.
            Server.Execute("games " + Id + " 7");
            Do("click Panel_Mission.OnClickWeeklyTab");
            Text progress = Get<Text>(EngineHost.Find<Graphic_MissionWeeklyContent>(), "t_progress");
            // Progress counts claimed weekly missions, so it reads 0 before any claim.
            Assert.True(WaitFor(() => progress.text.EndsWith(" 0 / 4"), 10f));
            Do("click Graphic_MissionWeeklyContent.OnClickRecvAll");
            Assert.True(WaitFor(() => progress.text.EndsWith(" 1 / 4"), 10f));
            // The weekly claim adds 1 000 more, for 2 000 in all.
            Assert.Equal(2000, Me.Gold);
        }

        [Fact]
        public void MissionsNotDoneCannotBeClaimedAndClaimAllTakesOnlyTheDoneOnes()
        {
            EnterLobby();
            Server.Execute("games " + Id + " 3");
            Do("click LobbyMenu.OnClickMission");
            Assert.True(WaitFor(() => Do("show Panel_Mission").Contains("(3 / 5"), 10f));
            MissionItem notDone = EngineHost.AllObjects.Where(go => go.name == "missionPrefab(Clone)").Select(go => go.GetComponent<MissionItem>())
                .First(m => m.t_title.text.EndsWith("(3 / 5"));
            // A mission at 3 of 5 is refused with the OVERTIME code.
            notDone.OnClickRecv();
            Assert.True(WaitFor(() => DialogShows(((int)eErrorSymbol.OVERTIME).ToString()), 10f));
            CloseDialog();
            Do("click Graphic_MissionDailyContent.OnClickRecvAll");
            // Claim all pays 3 000 for the done daily missions and nothing for the unfinished one.
            Assert.True(WaitFor(() => Me.Gold == 1000 + 2000, 10f));
        }

        [Fact]
        public void B15_AttendanceOpens()
        {
            EnterLobby();
            Do("click LobbyMenu.OnClickAttendance");
            // The panel is open in the same frame, with no server answer waited for.
            Assert.True(EngineHost.Find<Panel_Attendance>().isOpen);
        }

        [Fact]
        public void B16_ACouponIsRedeemedOnce()
        {
            EnterLobby();
            // Creates the code FREE10, worth 5 000.
            Server.Execute("coupon FREE10 5000");
            Do("click LobbyMenu.OnClickCoupon");
            Do("type Panel_Coupon.inputField FREE10");
            Do("click Panel_Coupon.OnClickOK");
            Assert.True(WaitFor(() => DialogShows(PopupMessages.gift_complete), 10f));
            // The starting 1 000 000 plus 5 000.
            Assert.Equal(1005000, Me.Money);
        }

        [Fact]
        public void CouponErrorsRefuseEmptyUnknownAndUsedCodes()
        {
            EnterLobby();
            Server.Execute("coupon FREE10 5000");
            // The code is used up directly in the store before the UI tries it.
            Server.Store.RedeemCoupon(Id, "FREE10");
            // null leaves the field untyped. The empty, unknown and used cases each get the same
            // NOCOUPON code.
            foreach (string code in new[] { null, "NOPE", "FREE10" })
            {
                Do("click LobbyMenu.OnClickCoupon");
                if (code != null) Do("type Panel_Coupon.inputField " + code);
                Do("click Panel_Coupon.OnClickOK");
                Assert.True(WaitFor(() => DialogShows(((int)eErrorSymbol.NOCOUPON).ToString()), 10f));
                CloseDialog();
            }
            // Only the direct redemption paid out, so the balance is 1 005 000.
            Assert.Equal(1005000, Me.Money);
        }

        [Fact]
        public void B17_AnInboxGiftIsReceived()
        {
            EnterLobby();
            // Sends a 7 000 gift to the account's inbox.
            Server.Execute("gift " + Id + " 7000");
            Do("click LobbyMenu.OnClickInBox");
            Assert.True(WaitFor(() => ConsolePlayerTargetOrNull("InboxItem#0") != null, 10f));
            Do("click InboxItem#0.OnClickRecv");
            // Both the server's account and the client's copy must show the gift.
            Assert.True(WaitFor(() => Me.Money == 1007000 && Global_Data.ServerInfo.Money == 1007000, 10f));
        }

        [Fact]
        public void B18_NoticesReachTheBannersAndTheTicker()
        {
            // The notice is set before login, so the lobby finds it when it loads.
            Server.Execute("notice Welcome");
            EnterLobby();
            Assert.True(WaitFor(() => EngineHost.Find<RotatingNoticeTicker>().Messages.Contains("Welcome"), 10f));
            // A cloned object holding a NoticeBannerItem shows the banner list was built.
            Assert.True(WaitFor(() => EngineHost.AllObjects.Any(go => go.name.EndsWith("(Clone)") && go.GetComponents<NoticeBannerItem>().Length > 0), 10f));
        }

        // ---- B20-B26: profile, limits, settings, connection, web view, video ----

        [Fact]
        public void B20_TheProfileShowsTheNickAndTheAvatarChanges()
        {
            EnterLobby();
            Do("click Graphic_LobbyUserInfo.OnClickAvatar");
            // One second lets the profile fill.
            EngineHost.Run(1f);
            Assert.Contains("nickName [Text]: Lobby1", Do("show Panel_Profile_BRALAVIK"));
            Do("click EventButtonHandler.OnClickAvatarEdit");
            Assert.True(WaitFor(() => EngineHost.Find<Panel_AvatarEdit>().isOpen, 10f));
            Do("click Panel_AvatarEdit.SelectAvatar 3");
            Do("click Panel_AvatarEdit.OnClickOK");
            // The choice must reach both the server and the client's copy.
            Assert.True(WaitFor(() => Me.Avatar == 3 && Global_Data.ServerInfo.Avatar == 3, 10f));
        }

        [Fact]
        public void B21_ALimitIsSetOnceAndSelfExclusionNeedsAFutureDate()
        {
            EnterLobby();
            Do("click Graphic_LobbyUserInfo.OnClickAvatar");
            Do("click Panel_Profile_BRALAVIK.OnClickLimitControll");
            Panel_MaxControll_BRALAVIK p = EngineHost.Find<Panel_MaxControll_BRALAVIK>();
            // Waits until the purchase limit button can be used.
            Assert.True(WaitFor(() => p.isOpen && Get<Button>(p, "b_LimitPurchaseBtn").interactable, 10f));
            Do("type Panel_MaxControll_BRALAVIK.IF_SetLimitPurchase 50000");
            Do("click Panel_MaxControll_BRALAVIK.OnClickConfirmLimitPurchase");
            // Once the limit is set, its button is disabled, so the limit can be set only once.
            Assert.True(WaitFor(() => Me.PurchaseLimit == 50000 && !Get<Button>(p, "b_LimitPurchaseBtn").interactable, 10f));
            // 1234 is not a six-digit yyMMdd date. The client refuses it at once, which is why the
            // dialog check below does not wait.
            Do("type Panel_MaxControll_BRALAVIK.IF_LimitGameDate 1234");
            Do("click Panel_MaxControll_BRALAVIK.OnClickConfirmLimitGameDate");
            Assert.True(DialogShows(PopupMessages.InvalidDateMessage));
            CloseDialog();
            // Yesterday's date is refused by the server with LESSDATE.
            Do("type Panel_MaxControll_BRALAVIK.IF_LimitGameDate " + DateTime.UtcNow.AddDays(-1).ToString("yyMMdd"));
            Do("click Panel_MaxControll_BRALAVIK.OnClickConfirmLimitGameDate");
            Assert.True(WaitFor(() => DialogShows(((int)eErrorSymbol.LESSDATE).ToString()), 10f));
            CloseDialog();
            Do("type Panel_MaxControll_BRALAVIK.IF_LimitGameDate " + DateTime.UtcNow.AddDays(7).ToString("yyMMdd"));
            Do("click Panel_MaxControll_BRALAVIK.OnClickConfirmLimitGameDate");
            // Seven days ahead sets ExcludedUntil to that UTC date at midnight.
            Assert.True(WaitFor(() => Me.ExcludedUntil == DateTime.UtcNow.Date.AddDays(7), 10f));
        }

        [Fact]
        public void B24_ServerCheckCountsDownThenLogsOut()
        {
            EnterLobby();
            // Announces a server check. The countdown shows the number 5 followed by the table's
            // string.
            Server.Execute("servercheck 5");
            Assert.True(WaitFor(() => Do("show").Contains("5" + StringTable.GetServerCheck3()), 10f));
            // The announcement alone does not end the session.
            Assert.True(Server.Lobby.IsOnline(Me.UserIdx));
            Server.Execute("servercheck off");
            // Turning the check off takes the countdown down.
            Assert.True(WaitFor(() => !Do("show").Contains("5" + StringTable.GetServerCheck3()), 10f));
            Server.Execute("servercheck now");
            // An immediate check ends the lobby session.
            Assert.True(WaitFor(() => !Server.Lobby.IsOnline(Me.UserIdx), 10f));
        }

        [Fact]
        public void AForcedLogoutIsHandledByTheClient()
        {
            EnterLobby();
            // The server ends the session itself.
            Server.Execute("logout " + Id);
            // The client's forced-logout handler runs (its own log line).
            Assert.True(WaitFor(() => Logs.Contains("[---] Force Logged Out"), 10f));
            Assert.False(Server.Lobby.IsOnline(Me.UserIdx));
        }

        [Fact]
        public void TheLobbyConnectionStaysUpWhateverItReceives()
        {
            EnterLobby();
            // The session line is found by the user index, and its first token is compared later.
            string session = Server.Lobby.Online().Single(l => l.Contains("user " + Me.UserIdx));
            // More than the client's 20000-byte buffers, in packets a few frames apart, as a long session gets them.
            for (int i = 0; i < 150; i++)
            {
                // Sends one server-check packet per loop, with 0.1 s of frames between packets,
                // 150 times.
                Server.Lobby.SendServerCheck(0, 0);
                EngineHost.Run(0.1f);
            }
            // The same first token of the session line shows that the client kept the same
            // connection.
            Assert.Equal(session.Split(' ')[0], Server.Lobby.Online().Single(l => l.Contains("user " + Me.UserIdx)).Split(' ')[0]);
        }

        [Fact]
        public void B25_TheWebViewLoadsThePage()
        {
            EnterLobby();
            // Dispatches the web-view event with the page's address.
            GlobalEventSystem.Instance.Dispatch(eEventType.ShowWebView, "http://127.0.0.1/page");
            // One frame lets the handler run.
            EngineHost.Step();
            Assert.Equal("http://127.0.0.1/page", EngineHost.Find<UniWebView>().Url);
        }

        [Fact]
        public void B26_TheLobbyVideoPlays()
        {
            EnterLobby();
            VideoBackground v = EngineHost.Find<VideoBackground>();
            // Waits until the player has prepared before playing.
            Assert.True(WaitFor(() => v.mVideoPlayer.isPrepared, 10f));
            v.ShowAndPlay();
            // The shown state must read no clip, prepared and playing.
            Assert.Contains("mVideoPlayer [VideoPlayer]: no clip, prepared, playing", Do("show VideoBackground"));
        }
    }
}
