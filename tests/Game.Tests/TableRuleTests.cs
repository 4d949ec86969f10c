using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using StandInServer;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Holdem;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Player = StandInServer.HoldemTable.Player;

namespace Game.Tests
{
    /// <summary>The rules the table jobs rest on: buy-in limits, bets, pots, insurance, packets and the table argument.</summary>
    public class TableRuleTests : TableTest
    {
        private static int C(int rank, int suit) { return suit * 13 + rank; }

        private static gd.game_playerinfo[] Seats()
        {
            gd.game_playerinfo[] seats = Enumerable.Range(0, Packets.MAX_SEAT).Select(i => new gd.game_playerinfo { Nick = "" }).ToArray();
            seats[0].UserIdx = 7;
            seats[1].UserIdx = 8;
            return seats;
        }

        private static Player P(long total, bool allIn, params int[] cards)
        {
            return new Player { Total = total, AllIn = allIn, Cards = cards };
        }

        [Fact]
        public void BuyInAboveTheMaximumIsCutToItAndTheDailyLossLimitRefusesTheSeat()
        {
            RoomConfig room = CashRoom();
            Master_Holdem table = JoinTable(room);
            Assert.True(WaitFor(() => table.Data.Seats != null, T));
            Do("click Graphic_HoldemUser.OnClickJoin");
            Assert.True(WaitFor(() => Do("show Graphic_BuyInPopup").Contains("sl_buyin"), T));
            Do("type Graphic_BuyInPopup.sl_buyin " + room.MaxMoney * 3);
            Do("click Graphic_BuyInPopup.OnClickOK");
            Assert.True(WaitFor(() => ServerSeat() != null && ServerSeat().Stack > 0, T));
            Assert.Equal(room.MaxMoney, ServerSeat().Stack);

            // The server refuses what the popup would not offer.
            Room limits = new Room { MinBuyIn = room.MinMoney, MaxBuyIn = room.MaxMoney };
            Assert.Equal(-1, HoldemTable.BuyInResult(limits, room.MinMoney - 1, long.MaxValue, long.MaxValue, 0));
            Assert.Equal(-5, HoldemTable.BuyInResult(limits, room.MinMoney, room.MinMoney - 1, long.MaxValue, 0));
            Assert.Equal(-7, HoldemTable.BuyInResult(limits, room.MinMoney, long.MaxValue, room.MinMoney * 2, room.MinMoney + 1));

        }

        [Fact]
        public void WithLessLeftOfTodaysLossLimitThanTheMinimumThePopupRefusesTheSeat()
        {
            RoomConfig room = CashRoom();
            AddAccount();
            Server.Store.Update(Id, a => a.LossLimit = room.MinMoney - 1);
            Master_Holdem table = JoinTable(room);
            Assert.True(WaitFor(() => table.Data.Seats != null && Global_Data.Amount1 == room.MinMoney - 1, T));
            Do("click Graphic_HoldemUser.OnClickJoin");
            Assert.True(WaitFor(() => Do("show Panel_HoldemUp").Contains(PopupMessages.RECHECK_POINT), T));
            Assert.True(WaitFor(() => Server.Holdem.Tables()[0].Seats.All(p => p == null || p.UserIdx != Server.Store.Find(Id).UserIdx), T));
        }

        [Fact]
        public void TheTurnOffersCheckOrCallAndARaiseOnlyAboveTheMinimum()
        {
            Global_Data.ServerInfo = new PlayerSnapshot(7, "me");
            Data_Holdem data = new Data_Holdem();
            data.SetPlayers(Seats());

            data.SetBettingInfo(7, 0, HoldemTable.MinRaise(0, 0, 100), 5000);
            Assert.Equal(new[] { 1, 1, 0, 1 }, data.CurrentTurn.AllowedActions);
            data.SetBettingInfo(7, 300, HoldemTable.MinRaise(300, 100, 100), 300);
            Assert.Equal(new[] { 1, 0, 1, 2 }, data.CurrentTurn.AllowedActions);
            Assert.Equal(300, data.CurrentTurn.AllowedAmounts[2]);

            // The smallest raise: a big blind over the own bet with nothing to call, else twice the call over it.
            Assert.Equal(200, HoldemTable.MinRaise(0, 100, 100));
            Assert.Equal(700, HoldemTable.MinRaise(300, 100, 100));
            Assert.False(HoldemTable.Valid(new Tally { Count = (int)BetType.Raise, Total = 600 }, 300, 700, 100, 5000));
            Assert.True(HoldemTable.Valid(new Tally { Count = (int)BetType.Raise, Total = 600 }, 300, 700, 100, 500));
            Assert.False(HoldemTable.Valid(new Tally { Count = (int)BetType.Check }, 300, 700, 100, 5000));
        }

        [Fact]
        public void AShortAllInWinsOnlyTheMainPotAndEqualHandsSplit()
        {
            List<int> board = new List<int> { C(2, 0), C(7, 1), C(9, 2), C(11, 3), C(4, 0) };
            Player shortAces = P(100, true, C(1, 1), C(1, 2));
            Player kings = P(300, false, C(13, 1), C(13, 2));
            Player queens = P(300, false, C(12, 1), C(12, 2));
            Player folded = P(50, false, C(3, 1), C(5, 2));
            folded.Folded = true;
            Dictionary<Player, long> won = HoldemTable.Split(new List<Player> { shortAces, kings, queens, folded }, board);
            Assert.Equal(350, won[shortAces]);
            Assert.Equal(400, won[kings]);
            Assert.Equal(0, won[queens] + won[folded]);

            Player aces2 = P(200, false, C(1, 0), C(1, 3));
            Player aces3 = P(200, false, C(1, 1), C(1, 2));
            Player folder = P(1, false, C(3, 1), C(5, 2));
            folder.Folded = true;
            won = HoldemTable.Split(new List<Player> { aces2, aces3, folder }, board);
            Assert.Equal(401, won[aces2] + won[aces3]);
            Assert.Equal(1, System.Math.Abs(won[aces2] - won[aces3]));
        }

        [Fact]
        public void InsuranceCostsThePayoutOverTheOddsOfTheChosenOuts()
        {
            // The table scene without its boot's argument: the insurance popup bound by hand.
            Program.RegisterTable(GameType.Holdem);
            SceneManager.LoadScene(SceneLoader.GetSceneKey(SCENE.TABLE));
            EngineHost.Step();
            Master_Holdem master = EngineHost.Find<Master_Holdem>();
            Global_Data.ServerInfo = new PlayerSnapshot(7, "me");
            master.Data.SetPlayers(Seats());
            EngineHost.Find<Graphic_Insurance>().BindInsuranceHoldem(master);
            HandResult sent = null;
            master.Events.AddListener<HandResult>(eHoldemEventType.SendInsurance, r => sent = r);
            int[] outs = new[] { 3, 16, 29, 42 }.Concat(new int[16]).ToArray();
            master.Events.Dispatch(eHoldemEventType.RecvInsurance, new InsuranceNotice { memberIndex = 7, InsurancePotMoney = 10000, InsuranceBetInfoBettedMoney = 10000,
                InsuranceOutsCards = outs, InsuranceOpponentClientNum = 8, InsuranceMyAllRemainCards = new[] { 1, 14 }, InsuranceOpponentAllRemainCards = new[] { 2, 15 },
                InsuranceCommunityRemainCards = new[] { 5, 19, 33, 0, 0 }, timeout = 60 });
            Do("click Graphic_Insurance.OnClickConfirm");
            Assert.True(sent.IsWinner);
            Assert.Equal(4, sent.Place);
            Assert.Equal(10000, sent.Payout);
            Assert.Equal(10000 / 8, sent.Refund);
            Assert.Equal(sent.Refund, HoldemTable.Premium(sent.Payout, 4, 4));
        }

        [Fact]
        public void EveryTablePacketBeginsWithItsHeaderAndTheTournamentsRoomRequestsHaveTheSizeItSends()
        {
            foreach (System.Type t in typeof(Packets).GetNestedTypes().Where(t => t.IsClass && t.GetField("Header") != null))
                Assert.Equal(0, (int)Marshal.OffsetOf(t, "Header"));
            Assert.Equal(Marshal.SizeOf(typeof(RoomInfo)), Marshal.SizeOf(typeof(ServerData2.RoomIntoRequest)));
            Assert.Equal(Marshal.SizeOf(typeof(RoomMakeInfo)), Marshal.SizeOf(typeof(ServerData2.RoomMakeRequest)));
            Assert.Equal(8 + 4 + 8, Marshal.SizeOf(typeof(BettingRequest)));
        }

        [Fact]
        public void TheTableArgumentOfTheLobbyDecryptsToItsRoomAndUser()
        {
            RoomConfig room = CashRoom();
            string argument = Master_TableBoot.Find(new[] { "x", LobbyArgument(room), "y" });
            Data_ProcessInfo info = Master_TableBoot.Read(argument);
            Assert.Equal(Id, info._userid);
            Assert.Equal(Pw, info._password);
            Assert.Equal(Server.Options.Holdem, info._port);
            Assert.Equal(room.BigBlind, info._bigBlind);
            Assert.Equal(room.MaxMoney, info._maxMoney);
            Assert.Equal(ConnectionManager.localPort, info._localport);
        }
    }
}
