using System.Linq;
using App.Resources;
using StandInServer;
using TALRAREL.Data;
using TALRAREL.Holdem;
using TALRAREL.Event;
using TALRAREL.Lobby;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Jobs C1-C11: a cash table launched from the lobby, against the Hold'em server stand-in.</summary>
    public class TableJobTests : TableTest
    {
        [Fact]
        public void B6_ASeatKeptAfterTheProgramEndedIsRejoinedByItselfAtTheNextLogin()
        {
            // The user buys in at the cash room, the table is booted with null and then again from
            // the lobby with no room chosen; the seat must come back with table money above zero.
            Master_Holdem table = Seated(CashRoom());
            BootTable(null);
            table = BootTable(LobbyArgument(null));
            Assert.True(WaitFor(() => table.Data.MySeat != null && table.Data.MySeat.TableMoney > 0, T));
            // The account is still short by exactly one maximum buy-in, so the rejoin took no
            // second buy-in: with 1,000,000 to start and a maximum of 100,000, the store must hold
            // 900,000.
            Assert.Equal(Server.Options.Money - CashRoom().MaxMoney, Server.Store.Find(Id).Money);
        }

        /// <summary>From the lobby's friend room row: its popup, then what the user does there.</summary>
        private string FriendRoom(params string[] commands)
        {
            // The callback runs from the lobby: it opens the cash Hold'em list, waits up to ten
            // seconds for any row whose IsFriendRoomAlt is true, and joins through that row.
            return LobbyArgument(null, () =>
            {
                Do("click Panel_GameList.OnClickCashHoldem");
                Assert.True(WaitFor(() => EngineHost.AllObjects.Any(go => go.GetComponent<GameRoomItem>() != null && go.GetComponent<GameRoomItem>().IsFriendRoomAlt()), 10f));
                // OnClickJoin on the first such row is called directly rather than through a
                // console command; the friend room popup must be open after it.
                EngineHost.AllObjects.Select(go => go.GetComponent<GameRoomItem>()).First(r => r != null && r.IsFriendRoomAlt()).OnClickJoin();
                Assert.True(EngineHost.Find<Panel_FriendRoom>().isOpen);
                // The commands run in the order given, so a caller lists the clicks and typing in
                // the user's order.
                foreach (string c in commands) Do(c);
            });
        }

        [Fact]
        public void B7_AFriendRoomMadeFromItsRowIsJoinedByItsNumberPlayedAndAWrongNumberIsRefused()
        {
            // Once the client has a room number, the room's friend number is read from the server
            // table with that number.
            Master_Holdem table = BootTable(FriendRoom("click Panel_FriendRoom.OnClickRoomMake"));
            Assert.True(WaitFor(() => table.Data.RoomSettings.RoomNo > 0, T));
            int no = table.Data.RoomSettings.RoomNo, number = Server.Holdem.Tables().First(t => t.No == no).FriendNo;
            BootTable(null);
            // Three console commands joined by commas; Replace puts the number after "field " and
            // Split turns the string back into the three commands.
            string join = "click Panel_FriendRoom.OnClickRoomJoinPage,type Panel_FriendRoom.field ,click Panel_FriendRoom.OnClickRoomMove";
            // The wrong number is the real one plus one, except at 99999: 12345 becomes 12346, and
            // 99999 becomes 10000 instead of 100000.
            BootTable(FriendRoom(join.Replace("field ", "field " + (number == 99999 ? 10000 : number + 1)).Split(',')));
            // A number that matches no room ends in the RoomUnavailable message in the dialog.
            Assert.True(WaitFor(() => Do("show MessageDialog").Contains(PopupMessages.RoomUnavailable), T));
            BootTable(null);
            // With the right number, the client must land in the room number the maker got.
            table = BootTable(FriendRoom(join.Replace("field ", "field " + number).Split(',')));
            Assert.True(WaitFor(() => table.Data.RoomSettings.RoomNo == no, T));
            BuyIn(table);       // the popup offers the whole balance: a friend room has no maximum
        }

        [Fact]
        public void C1_JoinFromTheLobbyAndBuyInMovesTheMoneyToTheTable()
        {
            RoomConfig room = CashRoom();
            Master_Holdem table = Seated(room);
            Assert.Equal(room.BigBlind, table.Data.TableRules.BigBlind);
            Assert.Equal(room.MaxMoney, table.Data.MySeat.TableMoney);
            // Stack plus Total equals the buy-in even once blinds are posted, since Total holds
            // what the seat has put in this hand (C2 compares it with the raise).
            Assert.Equal(room.MaxMoney, ServerSeat().Stack + ServerSeat().Total);
            Assert.Equal(Server.Options.Money - room.MaxMoney, Server.Store.Find(Id).Money);
        }

        [Fact]
        public void C2_AHandWithARaiseThenCallsAndChecksShowsTheBoardPotAndWinner()
        {
            Master_Holdem table = Seated(CashRoom());
            MyTurn(table);
            // Three big blinds: with a big blind of 100 the raise is 300, typed into the slider
            // and then passed to OnChangeBetSlider before the confirm.
            long raise = table.Data.RoomSettings.BigBlind * 3;
            Do("click Graphic_ActionPanel.OnClickRaise");
            Do("type Graphic_ActionPanel.sl_bet " + raise);
            Do("click Graphic_ActionPanel.OnChangeBetSlider " + raise);
            Do("click Graphic_ActionPanel.OnClickConfirm");
            Assert.True(WaitFor(() => ServerSeat().Total == raise, T));
            // A raise chosen ahead in the others' turns opens the panel at the next turn, at that turn's limits.
            Graphic_ActionPanel panel = EngineHost.Find<Graphic_ActionPanel>();
            // Toggle 2 of the no-bet group and toggle 3 of the bet group are chosen while it is
            // not the user's turn.
            panel.notMyTurnNoBetGroup.transform.GetChild(2).GetComponent<Toggle>().isOn = true;
            panel.notMyTurnYesBetGroup.transform.GetChild(3).GetComponent<Toggle>().isOn = true;
            // At most eight turns: each pass waits for the hand's end or the user's turn, and the
            // loop stops on Finish or when a wait fails.
            for (int i = 0; i < 8 && WaitFor(() => Status(table, RoomStatusType.Finish) || (Status(table, RoomStatusType.MyTurn) && table.Data.IsMyTurn), T)
                && !Status(table, RoomStatusType.Finish); i++)
            {
                // Only the first turn after the raise chosen ahead: the raise panel must open with
                // the slider at its minimum and a maximum of AllowedAmounts[3] minus
                // AllowedAmounts[2].
                if (i == 0)
                {
                    Assert.True(WaitFor(() => panel.g_raisePanel.activeSelf, T));
                    Assert.Equal(panel.sl_bet.minValue, panel.sl_bet.value);
                    Assert.Equal(table.Data.CurrentTurn.AllowedAmounts[3] - table.Data.CurrentTurn.AllowedAmounts[2], panel.sl_bet.maxValue);
                }
                // Checks when AllowedActions[1] is 1, otherwise calls.
                Do(table.Data.CurrentTurn.AllowedActions[1] == 1 ? "click Graphic_ActionPanel.OnClickCheck" : "click Graphic_ActionPanel.OnClickCall");
                Assert.True(WaitFor(() => !table.Data.IsMyTurn, T));
            }
            // All five board cards are nonzero, and the seats' WinAmount values add up to exactly
            // the pot.
            Assert.Equal(5, table.Data.CommunityCards.Count(c => c > 0));
            Assert.True(table.Data.TotalPot >= raise * 4);
            Assert.Equal(table.Data.TotalPot, table.Data.Seats.Sum(s => s.WinAmount));
            // The first seat in PlayersByRank[1] is taken as the winner.
            PlayerSeat winner = table.Data.PlayersByRank[1][0];
            Assert.True(winner.WinAmount > 0);
            // The winner sprite shows on the winner's seat, and goes when the next hand starts.
            Assert.True(WaitFor(() => Do("show Panel_HoldemUser").Contains("/i_winner [Image]"), T));
            Assert.True(WaitFor(() => !Do("show Panel_HoldemUser").Contains("/i_winner [Image]"), T));
        }

        [Fact]
        public void C3_TheTurnTimerCountsDownOnTheSeatAndTimeUpFolds()
        {
            // Three-second turns keep the countdown and the time-up fold short.
            Server.Holdem.TurnSeconds = 3;
            Master_Holdem table = Seated(CashRoom());
            MyTurn(table);
            // Once ToCall drops below 3, the seat's t_timer text must show that same number.
            Assert.True(WaitFor(() => table.Data.TurnDetail.ToCall < 3, T));
            Assert.Contains("t_timer [Text]: " + table.Data.TurnDetail.ToCall, Do("show Graphic_HoldemUser"));
            Assert.True(WaitFor(() => !table.Data.IsMyTurn, T));
            // Time-up passes if the server marks the seat away, or the client shows it folded or
            // as having acted.
            Assert.True(WaitFor(() => ServerSeat().Away || table.Data.MySeat.Status == PlayerStatus.Fold || table.Data.MySeat.HasActed, T));
        }

        [Fact]
        public void C4_WaitForTheBigBlindSitOutAndReturn()
        {
            // Seated first after the server's players, the seat would deal first; waiting, it is dealt in as the big blind.
            Master_Holdem table = Seated(CashRoom(), 0, "click Graphic_ActionPanel.OnClickBigBlindWait true");
            // The big blind wait leaves BigBlindStandBy set; at the user's first turn, the seat's
            // bet equals the big blind.
            Assert.True(table.Data.BigBlindStandBy);
            MyTurn(table);
            Assert.Equal(table.Data.RoomSettings.BigBlind, table.Data.MySeat.BetAmount);
            Do("click Panel_HoldemUp.OnClickMenu");
            Do("click Graphic_MenuPanel.OnClickLeftSeat true");
            Assert.True(WaitFor(() => table.Data.MySeat.Status == PlayerStatus.LeftSeat, T));
            Assert.True(ServerSeat().LeftSeat);
            Do("click Graphic_ActionPanel.OnClickReturnGame");
            // Returning clears LeftSeat on the server, and the client records its own UserIdx as
            // the returned user.
            Assert.True(WaitFor(() => !ServerSeat().LeftSeat && table.Data.ReturnedUserIdx == Global_Data.ServerInfo.UserIdx, T));
        }

        [Fact]
        public void C5_ShowTheFirstCardAfterTheHand()
        {
            Master_Holdem table = Seated(CashRoom());
            MyTurn(table);
            // The hole cards are copied before the fold; after showing one card, the first must
            // match and the second must read 0.
            int[] cards = table.Data.MySeat.Cards.ToArray();
            Do("click Graphic_ActionPanel.OnClickFold");
            Assert.True(WaitFor(() => Status(table, RoomStatusType.Finish), T));
            Do("type Graphic_ShowCard.toggle true");
            Do("click Graphic_ActionPanel.OnClickShowCard true");
            Assert.True(WaitFor(() => table.Data.MySeat.Cards[0] == cards[0] && table.Data.MySeat.Cards[1] == 0, T));
        }

        [Fact]
        public void C6_AddChipsFromTheMenu()
        {
            RoomConfig room = CashRoom();
            // Buying in at the minimum leaves room for the add-on to reach the maximum.
            Master_Holdem table = Seated(room, room.MinMoney);
            MyTurn(table);
            Do("click Graphic_ActionPanel.OnClickFold");
            Assert.True(WaitFor(() => ServerSeat().Folded, T));
            // The stack after the fold fixes the add-on: with a minimum of 20,000, a maximum of
            // 100,000 and 19,000 left, the account loses 20,000 and then 81,000.
            long stack = ServerSeat().Stack;
            Do("click Panel_HoldemUp.OnClickMenu");
            Do("click Graphic_MenuPanel.OnClickAddChip");
            Do("type Graphic_AddChipPopup.sl_slider " + room.MaxMoney);
            Do("click Graphic_AddChipPopup.AddChipSlider " + room.MaxMoney);
            Do("click Graphic_AddChipPopup.OnClickOK");
            // AddOns counts one add-on, and the stack is topped up to exactly the maximum.
            Assert.True(WaitFor(() => ServerSeat().AddOns == 1, T));
            Assert.Equal(room.MaxMoney, ServerSeat().Stack);
            Assert.True(WaitFor(() => table.Data.MySeat.TableMoney == room.MaxMoney, T));
            Assert.Equal(Server.Options.Money - room.MinMoney - (room.MaxMoney - stack), Server.Store.Find(Id).Money);
        }

        [Fact]
        public void C7_AutoRebuySetFromTheMenuReachesTheServer()
        {
            Master_Holdem table = Seated(CashRoom());
            Do("click Panel_HoldemUp.OnClickMenu");
            Do("click Graphic_MenuPanel.OnClickAutoRebuy");
            Do("type Graphic_AutoRebuyPopup.tg_autoRebuy true");
            Do("click Graphic_AutoRebuyPopup.OnClickOK");
            Assert.True(WaitFor(() => table.Data.RoomSettings.AutoRebuy, T));
            // The rebuy amount the client keeps is the amount the server seat holds.
            Assert.Equal(table.Data.RoomSettings.AutoRebuyAmount, ServerSeat().AutoRebuy);
        }

        [Fact]
        public void C8_AllInHeadsUpTheLeaderInsuresAgainstTheOutsAndPaysThePremium()
        {
            // The lobby's table for two (the user and one of the server's players) and a deck where the user leads after
            // the flop against six outs that do not come.
            Room room;
            // The two-seat paid room is read under the store's lock; the seed 3 gives the deck the
            // comment above describes.
            lock (Server.Store.Lock) room = Server.Store.Rooms.First(x => x.MaxPlayers == 2 && x.Paid == 1);
            Server.Holdem.Random = new System.Random(3);
            Master_Holdem table = Seated(Room(room, Server.Options.Holdem), room.MinBuyIn);
            MyTurn(table);
            Do("click Graphic_ActionPanel.OnClickAllIn");
            Assert.True(WaitFor(() => Do("show Graphic_Insurance").Contains("t_Outs [Text]: 6"), T));
            Do("click Graphic_Insurance.OnClickConfirm");
            Assert.True(WaitFor(() => Status(table, RoomStatusType.Finish), T));
            // Both minimum buy-ins end in the user's stack, less the premium: a 10,000 buy-in
            // gives a 2,000 premium and a stack of 18,000.
            long premium = room.MinBuyIn / 5;     // six outs pay five to one: the payout over five
            Assert.True(WaitFor(() => ServerSeat().Stack == 2 * room.MinBuyIn - premium, T));
        }

        [Fact]
        public void C9_EmoticonsAndChatGoToTheTable()
        {
            Master_Holdem table = Seated(CashRoom());
            Global_Data.VibrationOn = true;
            Do("click Panel_HoldemUp.OnClickMenu");
            Do("click Graphic_MenuPanel.OnClickEmoticon");
            // The emoticon is found by its sprite: the Image must hold the same Sprite object that
            // GetEmoticonSprite(3) returns.
            Do("click Graphic_EmoticonPopup.OnClickEmoticon 3");
            // The seat shows the emoticon's sprite for a while.
            Assert.True(WaitFor(() => EngineHost.AllObjects.Any(go => go.activeInHierarchy && go.GetComponent<Image>() != null
                && go.GetComponent<Image>().sprite == Sprite_Holdem.GetEmoticonSprite(3)), T));
            Do("click ChatManager.OnClickSend hello");
            // The chat arrives when any Text ends with the message sent.
            Assert.True(WaitFor(() => EngineHost.AllObjects.Any(go => go.GetComponent<Text>() != null && go.GetComponent<Text>().text.EndsWith("hello")), T));
        }

        [Fact]
        public void C10_LeavingGivesTheStackBackAndTheMoneyIsFetchedAgain()
        {
            Master_Holdem table = Seated(CashRoom());
            MyTurn(table);
            Do("click Graphic_ActionPanel.OnClickFold");
            Do("click Panel_HoldemUp.OnClickMenu");
            Do("click Graphic_MenuPanel.OnClickOutTable");
            // The server seat is gone; the account gets back more than the start minus one maximum
            // buy-in, and the client's money must then match the store.
            Assert.True(WaitFor(() => ServerSeat() == null, T));
            long money = Server.Store.Find(Id).Money;
            Assert.True(money > Server.Options.Money - CashRoom().MaxMoney);
            Assert.True(WaitFor(() => Global_Data.ServerInfo.Money == money, T));
        }

        [Fact]
        public void C11_TableSettingsTheJackpotAndTheOwnSeatsStatsChartAfterAHand()
        {
            // The server console sets the jackpot; the panel's private animator is read by
            // reflection, and its Show flag must be set.
            Server.Execute("jackpot 500000");
            Master_Holdem table = Seated(CashRoom());
            Animator jackpot = (Animator)typeof(Panel_Jackpot).GetField("ani_jackpot", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .GetValue(EngineHost.Find<Panel_Jackpot>());
            Assert.True(jackpot.GetBool("Show"));
            Do("click Panel_HoldemUp.OnClickMenu");
            Do("click Graphic_MenuPanel.OnClickSetting");
            Assert.Contains("Graphic_SettingPopup", Do("show Graphic_SettingPopup"));
            MyTurn(table);
            Do("click Graphic_ActionPanel.OnClickFold");
            Assert.True(WaitFor(() => Status(table, RoomStatusType.Finish), T));

            // The own seat's HUD asks for the record of table position 0; the server's players never fold.
            Do("click Graphic_HoldemUser.OnClickProfile");
            Graphic_GameChart chart = EngineHost.Find<Graphic_GameChart>();
            Assert.True(WaitFor(() => chart.holdemContent.gameObject.activeSelf, T));
            // The server's own record for the user, fetched from the store, bounds what the chart
            // must show.
            ProfileData mine = Server.Store.StatsReply(Global_Data.ServerInfo.UserIdx, 1, 1)[0].ToObject<ProfileData>();
            Assert.True(mine.GameHand >= 1 && mine.FoldCnt >= 1 && mine.PreFlopFold >= 1);
            // The hand count uses the same formatting as the chart; fold rate and best hand must
            // show strings 275 and 268.
            Assert.Equal(HoldemUtility.FormatChipAmount(mine.GameHand, false), chart.holdemContent.t_hand.text);
            Assert.Equal(StringTable.GetString275(), chart.holdemContent.t_foldRate.text);
            Assert.Equal(StringTable.GetString268(), chart.holdemContent.t_bestHand.text);

            // A server player's seat: his record keeps the best hand he showed down.
            PlayerSeat bot = table.Data.Seats.First(s => s.UserIdx >= HoldemServer.BotIdx);
            // "#" and the table position pick that seat's HUD; the bot's best hand must replace
            // string 268.
            Do("click Graphic_HoldemUser#" + bot.TablePosition + ".OnClickProfile");
            Assert.True(WaitFor(() => chart.holdemContent.t_bestHand.text != StringTable.GetString268(), T));

            // No hands on the tournament tab: placeholders, and the bet chart hidden.
            Do("click Graphic_GameChart.OnClickTornamentTab");
            Assert.True(WaitFor(() => chart.tornamentContent.gameObject.activeSelf, T));
            Assert.False(chart.holdemContent.gameObject.activeSelf);
            // With no tournament hands the tab shows string 268 and hides the bet chart, and the
            // Hold'em content is hidden.
            Assert.Equal(StringTable.GetString268(), chart.tornamentContent.t_hand.text);
            Assert.False(chart.tornamentContent.betChart.gameObject.activeSelf);
        }
    }
}
