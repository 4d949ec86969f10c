/*
 * Checks single rules that the table flows rest on. Buy-in capping and the loss-limit refusal run
 * through a table launched from the lobby. The turn's allowed actions are tested on a bare
 * Data_Holdem, the insurance cost on a table scene bound by hand, and packet layouts through
 * marshaling. The lobby's table argument is read back by Master_TableBoot. Seats gives seats 0 and
 * 1 the user indices 7 and 8, and the tests that use it make 7 the own player, so seat 0 is the
 * own seat.
 */
using System.Linq;
using System.Runtime.InteropServices;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Holdem;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>The rules the table jobs rest on: buy-in limits, the turn's choices, insurance, packets and the table argument.</summary>
    public class TableRuleTests : TableTest
    {
        private static gd.game_playerinfo[] Seats()
        {
            // Builds MAX_SEAT entries, each with an empty Nick rather than null.
            gd.game_playerinfo[] seats = Enumerable.Range(0, Packets.MAX_SEAT).Select(i => new gd.game_playerinfo { Nick = "" }).ToArray();
            seats[0].UserIdx = 7;
            seats[1].UserIdx = 8;
            return seats;
        }

        [Fact]
        public void ABuyInAboveTheMaximumIsCutToIt()
        {
            RoomConfig room = CashRoom();
            Master_Holdem table = JoinTable(room);
            Assert.True(WaitFor(() => table.Data.Seats != null, T));
            Do("click Graphic_HoldemUser.OnClickJoin");
            Assert.True(WaitFor(() => Do("show Graphic_BuyInPopup").Contains("sl_buyin"), T));
            // Types three times the room maximum into the buy-in slider.
            Do("type Graphic_BuyInPopup.sl_buyin " + room.MaxMoney * 3);
            Do("click Graphic_BuyInPopup.OnClickOK");
            Assert.True(WaitFor(() => ServerSeat() != null && ServerSeat().Stack > 0, T));
            // The server seats the player with exactly MaxMoney; for example, a maximum of 100000
            // typed as 300000 lands as 100000.
            Assert.Equal(room.MaxMoney, ServerSeat().Stack);
        }

        [Fact]
        public void WithLessLeftOfTodaysLossLimitThanTheMinimumThePopupRefusesTheSeat()
        {
            RoomConfig room = CashRoom();
            AddAccount();
            // Leaves one less than the room minimum of today's loss limit.
            Server.Store.Update(Id, a => a.LossLimit = room.MinMoney - 1);
            Master_Holdem table = JoinTable(room);
            // Waits until the client's Amount1 shows that remainder, so the popup decides on it
            // and not on an earlier value.
            Assert.True(WaitFor(() => table.Data.Seats != null && Global_Data.Amount1 == room.MinMoney - 1, T));
            Do("click Graphic_HoldemUser.OnClickJoin");
            Assert.True(WaitFor(() => Do("show Panel_HoldemUp").Contains(PopupMessages.RECHECK_POINT), T));
            // No server seat carries this user's index, so the player was not seated.
            Assert.True(WaitFor(() => Server.Holdem.Tables()[0].Seats.All(p => p == null || p.UserIdx != Server.Store.Find(Id).UserIdx), T));
        }

        [Fact]
        public void TheTurnOffersCheckOrCallAsTheBetStands()
        {
            // Index 7 matches seat 0 from Seats, making it the own seat.
            Global_Data.ServerInfo = new PlayerSnapshot(7, "me");
            Data_Holdem data = new Data_Holdem();
            data.SetPlayers(Seats());

            data.SetBettingInfo(7, 0, 100, 5000);
            // With the second argument at 0 the allowed actions read {1, 1, 0, 1}; with 300 below
            // they read {1, 0, 1, 2}, and slot 2's amount equals that 300.
            Assert.Equal(new[] { 1, 1, 0, 1 }, data.CurrentTurn.AllowedActions);
            data.SetBettingInfo(7, 300, 700, 300);
            Assert.Equal(new[] { 1, 0, 1, 2 }, data.CurrentTurn.AllowedActions);
            Assert.Equal(300, data.CurrentTurn.AllowedAmounts[2]);
            // After the own blind, the next player's turn lets the own seat choose its action ahead again.
            data.SetTurnRequestFlag(7, false);
            // After clearing seat 7's request flag, the turn moving to player 8 still lets the own
            // seat act.
            data.SetBettingInfo(8, 300, 700, 5000);
            Assert.True(data.CurrentTurn.CanAct);
        }

        [Fact]
        public void InsuranceCostsThePayoutOverTheOddsOfTheChosenOuts()
        {
            // The table scene without its boot's argument: the insurance popup bound by hand.
            Program.RegisterTable(GameType.Holdem);
            SceneManager.LoadScene(SceneLoader.GetSceneKey(SCENE.TABLE));
            // One frame is enough for the loaded scene's Master_Holdem to exist.
            EngineHost.Step();
            Master_Holdem master = EngineHost.Find<Master_Holdem>();
            Global_Data.ServerInfo = new PlayerSnapshot(7, "me");
            master.Data.SetPlayers(Seats());
            EngineHost.Find<Graphic_Insurance>().BindInsuranceHoldem(master);
            HandResult sent = null;
            // Captures the HandResult that the popup's confirm sends.
            master.Events.AddListener<HandResult>(eHoldemEventType.SendInsurance, r => sent = r);
            // Four outs followed by 16 zeros, 20 entries in all.
            int[] outs = new[] { 3, 16, 29, 42 }.Concat(new int[16]).ToArray();
            master.Events.Dispatch(eHoldemEventType.RecvInsurance, new InsuranceNotice { memberIndex = 7, InsurancePotMoney = 10000, InsuranceBetInfoBettedMoney = 10000,
                InsuranceOutsCards = outs, InsuranceOpponentClientNum = 8, InsuranceMyAllRemainCards = new[] { 1, 14 }, InsuranceOpponentAllRemainCards = new[] { 2, 15 },
                InsuranceCommunityRemainCards = new[] { 5, 19, 33, 0, 0 }, timeout = 60 });
            Do("click Graphic_Insurance.OnClickConfirm");
            Assert.True(sent.IsWinner);
            Assert.Equal(4, sent.Place);
            Assert.Equal(10000, sent.Payout);
            // With four outs on a 10000 bet, the refund is 10000 / 8 = 1250 and the payout is the
            // full 10000.
            Assert.Equal(10000 / 8, sent.Refund);
        }

        [Fact]
        public void EveryTablePacketBeginsWithItsHeaderAndTheTournamentsRoomRequestsHaveTheSizeItSends()
        {
            foreach (System.Type t in typeof(Packets).GetNestedTypes().Where(t => t.IsClass && t.GetField("Header") != null))
                Assert.Equal(0, (int)Marshal.OffsetOf(t, "Header"));
            // Each room request marshals to the same size as the info struct it sends.
            Assert.Equal(Marshal.SizeOf(typeof(RoomInfo)), Marshal.SizeOf(typeof(ServerData2.RoomIntoRequest)));
            Assert.Equal(Marshal.SizeOf(typeof(RoomMakeInfo)), Marshal.SizeOf(typeof(ServerData2.RoomMakeRequest)));
            // The betting request marshals to 20 bytes, written as its 8 + 4 + 8 parts.
            Assert.Equal(8 + 4 + 8, Marshal.SizeOf(typeof(BettingRequest)));
        }

        [Fact]
        public void TheTableArgumentOfTheLobbyDecryptsToItsRoomAndUser()
        {
            RoomConfig room = CashRoom();
            // Find picks the table argument out of an argv-like array with other entries around
            // it.
            string argument = Master_TableBoot.Find(new[] { "x", LobbyArgument(room), "y" });
            Data_ProcessInfo info = Master_TableBoot.Read(argument);
            Assert.Equal(Id, info._userid);
            Assert.Equal(Pw, info._password);
            Assert.Equal(Server.Options.Holdem, info._port);
            Assert.Equal(room.BigBlind, info._bigBlind);
            Assert.Equal(room.MaxMoney, info._maxMoney);
            // The local port read back is the one ConnectionManager uses.
            Assert.Equal(ConnectionManager.localPort, info._localport);
        }
    }
}
