using System;
using System.IO;
using System.Linq;
using App.Resources;
using StandInServer;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Holdem;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A table process in process: the user logs in, the lobby's Global_HoldemRoom launches the table for a room
    /// (a recorder stands where the launcher is and keeps the argument), then the program starts afresh with that
    /// argument, as the launched process does, and reaches its table. The game type of the room picks the TCP class.
    /// </summary>
    public abstract class TableTest : GameTest
    {
        protected const string Id = "table1";
        protected const string Pw = "secret1";
        protected const string Nick = "Table1";

        /// <summary>Engine seconds to wait for the server, which paces itself on the wall clock (the engine runs faster).</summary>
        protected const float T = 600f;

        /// <summary>The RoomConfig a lobby room row (GameRoomItem.OnClickJoin) hands on for a room of the store.</summary>
        protected RoomConfig Room(Room room, int port)
        {
            return new RoomConfig { Kind = (GameType)room.GameKind, Name = room.Title, BigBlind = room.BigBlind, SmallBlind = room.SmallBlind,
                MinMoney = room.MinBuyIn, MaxMoney = room.MaxBuyIn, BuyIn = room.MinBuyIn, Ante = room.Ante, Port = port, IsPaid = room.Paid != 0,
                Channel = room.Channel, Position = room.RoomNo };
        }

        /// <summary>The first cash room of the store with paid money.</summary>
        protected RoomConfig CashRoom()
        {
            lock (Server.Store.Lock)
                return Room(Server.Store.Rooms.First(x => x.GameKind == (int)GameType.Holdem && x.Paid == 1), Server.Options.Holdem);
        }

        protected void AddAccount()
        {
            if (!Server.Store.Exists(Id))
                Server.Store.Register(new Account { Id = Id, Password = Pw, Nick = Nick, Social = 4, Consent = true });
        }

        /// <summary>The table argument that the lobby builds for this room (none: the one it relaunches by itself, or
        /// launches for what the user does there).</summary>
        protected string LobbyArgument(RoomConfig room, System.Action inLobby = null)
        {
            AddAccount();
            Booted();
            string launcher = Application.dataPath + StringTable.GetString8446() + Application.productName;
            File.Delete(launcher + ".arg");
            File.WriteAllText(launcher, "#!/bin/sh\nprintf '%s' \"$1\" > \"$0.tmp\" && mv \"$0.tmp\" \"$0.arg\"\n");
            File.SetUnixFileMode(launcher, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            Do("type Graphic_LoginContent.id " + Id);
            Do("type Graphic_LoginContent.pw " + Pw);
            Do("click Graphic_LoginContent.OnClickPreStartCheck");
            Assert.True(WaitFor(() => InScene(SCENE.LOBBY_HOLDEM)));
            if (room != null) GlobalEventSystem.Instance.Dispatch<RoomConfig>(eEventType.Holdem_JoinT1, room);
            inLobby?.Invoke();
            Assert.True(WaitFor(() => File.Exists(launcher + ".arg"), 10f));
            return File.ReadAllText(launcher + ".arg");
        }

        /// <summary>Starts the program afresh with the table argument and waits for its table (none: for the title).</summary>
        protected static Master_Holdem BootTable(string argument)
        {
            ConnectionManager.Close();
            EngineHost.Reset();
            ResetStatics();
            Master_TableBoot.Argument = argument == null ? null : Master_TableBoot.Find(new[] { argument });
            Program.RegisterScenes();
            SceneManager.LoadScene(SceneLoader.GetSceneKey(SCENE.LOAD));
            Assert.True(WaitFor(() => InScene(argument == null ? SCENE.INTRO : SCENE.TABLE)));
            return EngineHost.Find<Master_Holdem>();
        }

        protected Master_Holdem JoinTable(RoomConfig room)
        {
            return BootTable(LobbyArgument(room));
        }

        /// <summary>Joins the room's table, clicks the first free seat and takes the buy-in the popup offers (after a
        /// command given).</summary>
        protected Master_Holdem Seated(RoomConfig room, long buyIn = 0, string beforeBuyIn = null)
        {
            Server.Holdem.Pace = 60;
            return BuyIn(JoinTable(room), buyIn, beforeBuyIn);
        }

        protected Master_Holdem BuyIn(Master_Holdem table, long buyIn = 0, string beforeBuyIn = null)
        {
            Assert.True(WaitFor(() => table.Data.Seats != null));
            Do("click Graphic_HoldemUser.OnClickJoin");
            Assert.True(WaitFor(() => Do("show Graphic_BuyInPopup").Contains("sl_buyin"), T));
            if (buyIn > 0)
                Do("type Graphic_BuyInPopup.sl_buyin " + buyIn);
            if (beforeBuyIn != null)
                Do(beforeBuyIn);
            Do("click Graphic_BuyInPopup.OnClickOK");
            Assert.True(WaitFor(() => table.Data.MySeat != null && table.Data.MySeat.TableMoney > 0, T));
            return table;
        }

        protected static bool Status(Master_Holdem table, RoomStatusType status)
        {
            return table.Data.RoomStatus != null && table.Data.RoomStatus.Status == status;
        }

        protected static void MyTurn(Master_Holdem table)
        {
            Assert.True(WaitFor(() => Status(table, RoomStatusType.MyTurn) && table.Data.IsMyTurn, T));
        }

        /// <summary>The server's view of the user at the table.</summary>
        protected HoldemTable.Player ServerSeat()
        {
            return Server.Holdem.Tables().Select(t => t.Find(Server.Store.Find(Id).UserIdx)).FirstOrDefault(p => p != null);
        }
    }
}
