/*
 * Runs the tournament side of the hold'em TCP client on top of the sit-and-go client. Outgoing
 * traffic starts as MasterHoldem events, which RegisterEventHandlers wires to Send methods. Each
 * of those fills a fixed-layout request struct, puts its Marshal.SizeOf size and a type code in
 * the header, and passes the bytes to SendBytes. Incoming traffic goes through ProcessRecvBuffer,
 * which pins the receive buffer, switches on the header type, and then hands the same buffer to
 * the base class. Each Recv handler copies the pinned bytes into its own struct, updates the
 * shared MasterHoldem.Data and Global_Data state, and raises UI events. Login, room make or join,
 * and room moves form a chain of requests and replies across these handlers.
 */
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using GamePackets;
using ServerData2;
using ProtocolMessages;
using ServerMessages;
using Newtonsoft.Json;
using System.Collections;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.Events;

#region temp
namespace TALRAREL.Tcp
{
    /// <summary>
    /// Adds tournament packets and overrides to the sit-and-go client. Every handler reads and
    /// writes the same MasterHoldem.Data and Global_Data.ServerInfo, so the order of steps inside a
    /// handler decides what listeners see.
    /// </summary>
    public class TCP_Tournament : TCP_SitAndGo
    {
        private const string TAG = "TCP_Tournament";

        /// <summary>
        /// The base registration runs first, so the sit-and-go listeners stay in place and the
        /// tournament ones are added beside them. Byte arguments from the events reach the Send
        /// methods unchanged. For SendReEntry, the first byte is the dozen type and the second is
        /// the re-entry value.
        /// </summary>
        public override void RegisterEventHandlers()
        {
            base.RegisterEventHandlers();

            MasterHoldem.Events.AddListener<byte>(eHoldemEventType.SendRebuyT1, SendRebuy);
            MasterHoldem.Events.AddListener<byte>(eHoldemEventType.SendAddOnT1, SendAddOn);
            MasterHoldem.Events.AddListener<byte, byte>(eHoldemEventType.SendReentryT2, SendReEntry);
            MasterHoldem.Events.AddListener(eHoldemEventType.SendGameTourInfo, SendGameTourInfo);
            MasterHoldem.Events.AddListener(eHoldemEventType.SendGameTourPrize, SendGameTourPrize);
            MasterHoldem.Events.AddListener(eHoldemEventType.SendGameTourTable, SendGameTourTable);
            MasterHoldem.Events.AddListener(eHoldemEventType.SendFinalTable, SendFinalTable);
            MasterHoldem.Events.AddListener(eHoldemEventType.SendReentryPop, SendReentryPop);
            MasterHoldem.Events.AddListener(eHoldemEventType.SendRebuyChoice, SendRebuyChoice);
        }

        #region RECV

        protected override void ProcessRecvBuffer()
        {
            // The buffer is pinned so its address cannot move while PtrToStructure and every
            // handler below read from it. The same handle is passed to each handler.
            GCHandle pinnedPacket = GCHandle.Alloc(recvBuffer, GCHandleType.Pinned);

            // Only the common header is read here, to get the packet size and type. Each handler
            // re-reads the whole buffer into its own struct type.
            PacketBase pHead =
                (PacketBase)Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), typeof(PacketBase));

            // A packet is handled only once all of its bytes have arrived and its size is nonzero.
            // For example, a header with nSize 120 and recvLength 80 skips both the switch and the
            // base call for this pass. A zero size is skipped too.
            if (recvLength >= pHead.Header.nSize && pHead.Header.nSize != 0)
            {
                try
                {
                    // Type codes that match no case are left for base.ProcessRecvBuffer below,
                    // which receives every complete packet whether or not a case here matched.
                    switch (pHead.Header.nType)
                    {
                        case 6302:
                            RecvBreakingTimeStart(pinnedPacket);
                            break;
                        case 6303:
                            RecvBreakingTimeEnd(pinnedPacket);
                            break;
                        case 6304:
                            RecvAddOnPop(pinnedPacket);
                            break;
                        case 6305:
                            RecvAddOn(pinnedPacket);
                            break;
                        case 6306:
                            RecvRebuyPoup(pinnedPacket);
                            break;
                        case 6307:
                            RecvRebuy(pinnedPacket);
                            break;
                        case 6308:
                            RecvReEntryPopup(pinnedPacket);
                            break;
                        case 6309:
                            RecvReEntry(pinnedPacket);
                            break;
                        case 6289:
                            RecvRoomMove(pinnedPacket);
                            break;
                        case 6312:
                            RecvGameTourTable(pinnedPacket);
                            break;
                        case 6311:
                            RecvGameTourPrize(pinnedPacket);
                            break;
                        case 6310:
                            RecvGameTourInfo(pinnedPacket);
                            break;
                        case 6313:
                            RecvGameTableBalancing(pinnedPacket);
                            break;
                        case 6314:
                            RecvGameFinalTable(pinnedPacket);
                            break;
                        case 6316:
                            RecvGameRebuyCancel(pinnedPacket);
                            break;
                        case 6232:
                            RecvRebuyChoice(pinnedPacket);
                            break;

                        //MTS
                        case 6290:
                            break;
                        case 6291:
                            break;
                        case 6292:
                            break;
                        case 6293:
                            break;
                        case 6294:
                            break;
                        case 6295:
                            break;
                        case 6296:
                            break;
                        case 6297:
                            break;
                        case 6298:
                            break;
                        case 6299:
                            break;
                        case 6300:
                            break;
                        case 6301:
                            break;
                        case 6315:
                            break;
                    }
                }
                catch (System.Exception e)
                {
                    // An exception in any tournament handler is logged here and swallowed, so the
                    // base processing that follows still runs for the same packet.
                    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), e.ToString(), true);
                }
                // This runs after the tournament switch, and only inside the size check.
                base.ProcessRecvBuffer();
            }
            // The pin is released on both paths: after a handled packet and after an incomplete
            // one.
            pinnedPacket.Free();
        }

        #endregion

        #region COROUTINE

        /// <summary>
        /// The override refreshes the aspect ratio and finishes on its first step. It never yields
        /// and has no reconnect step of its own.
        /// </summary>
        protected override IEnumerator RetryConnectRoutine()
        {
            HoldemUtility.RefreshAspectRatio();
            yield break;
        }

        #endregion

        #region SEND

        /// <summary>
        /// The header size comes from Marshal.SizeOf, so it always matches the byte length
        /// StructToBytes produces for the struct. The character tag and token come from
        /// Global_Data, so they must be set before login is sent. RecvLogin handles the reply.
        /// </summary>
        protected override void SendLogin()//5001
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString134(), false);

            LoginRequest sendData = new LoginRequest();
            sendData.Header.nSize = Marshal.SizeOf(typeof(LoginRequest));
            sendData.Header.nType = 5001;
            sendData.CharacterTag = Global_Data.ServerInfo.Tag;
            sendData.Token = Global_Data.LastLoginToken;
            sendData.Version = 20230925;
            sendData.Mode = 0;
            sendData.Email = Global_Data.SendEmail;

            SendBytes(StructToBytes(sendData), sendData.Header.nSize);
        }

        /// <summary>
        /// Sends a join request using the room number and buy-in from TableRules. After a room
        /// move, TableRules.RoomNo holds the target room written by RecvRoomMove. The reply is
        /// handled by RecvRoomInto.
        /// </summary>
        protected override void SendRoomInto()//5102
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8075(), false);

            RoomIntoRequest sendData = new RoomIntoRequest();

            sendData.Header.nSize = Marshal.SizeOf(typeof(RoomIntoRequest));
            sendData.Header.nType = 5102;

            sendData.RoomNo = MasterHoldem.Data.TableRules.RoomNo;
            sendData.BuyIn = MasterHoldem.Data.TableRules.BuyIn;
            sendData.SeatNo = -1; //아무 자리나 넣어주세요

            SendBytes(StructToBytes(sendData), sendData.Header.nSize);
        }

        /// <summary>
        /// Unlike the join request, this carries no room number, only the seat and the buy-in from
        /// TableRules. RecvLogin sends it when TableRules.IsMake is true, and RecvRoomInto sends it
        /// when a join fails in a way it doesn't handle itself. The reply is handled by
        /// RecvRoomMake.
        /// </summary>
        protected override void SendRoomMake()//5101
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8076(), false);

            RoomMakeRequest sendData = new RoomMakeRequest();

            sendData.Header.nSize = Marshal.SizeOf(typeof(RoomMakeRequest));
            sendData.Header.nType = 5101;

            sendData.SeatNo = -1; //아무 자리나 넣어주세요
            sendData.BuyIn = MasterHoldem.Data.TableRules.BuyIn;

            SendBytes(StructToBytes(sendData), sendData.Header.nSize);
        }

        /// <summary>
        /// Triggered by the SendAddOnT1 event. The byte is copied into the request as is. The
        /// result comes back as RecvAddOn, and the offer itself comes from RecvAddOnPop.
        /// </summary>
        void SendAddOn(byte addon)//5305
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8141(), false);
            AddOnRequest sendData = new AddOnRequest();
            sendData.Header.nSize = Marshal.SizeOf(typeof(AddOnRequest));
            sendData.Header.nType = 5305;
            sendData.AddOn = addon;
            SendBytes(StructToBytes(sendData), sendData.Header.nSize);

        }

        /// <summary>
        /// Triggered by the SendRebuyT1 event. The byte is sent unchanged, and the server's answer
        /// arrives in RecvRebuy.
        /// </summary>
        void SendRebuy(byte rebuy)//5307
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8142(), false);
            RebuyRequest sendData = new RebuyRequest();
            sendData.Header.nSize = Marshal.SizeOf(typeof(RebuyRequest));
            sendData.Header.nType = 5307;
            sendData.Rebuy = rebuy;
            SendBytes(StructToBytes(sendData), sendData.Header.nSize);
        }

        /// <summary>
        /// Triggered by the SendReentryT2 event, with the two bytes in listener argument order. The
        /// answer arrives in RecvReEntry.
        /// </summary>
        void SendReEntry(byte dozenType, byte reentry) // 5309
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8143(), false);
            ReEntryRequest sendData = new ReEntryRequest();
            sendData.Header.nSize = Marshal.SizeOf(typeof(ReEntryRequest));
            sendData.Header.nType = 5309;
            sendData.DozenType = dozenType;
            sendData.ReEntry = reentry;
            SendBytes(StructToBytes(sendData), sendData.Header.nSize);
        }

        /// <summary>
        /// Sends a header-only request. It is raised by an event from RecvGameInit and
        /// RecvGameSpectate, and is called directly by RecvGameRank, so each rank update also
        /// requests fresh tournament info. The reply is handled by RecvGameTourInfo.
        /// </summary>
        void SendGameTourInfo()
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8144(), false);
            GameTourInfoRequest sendData = new GameTourInfoRequest();
            sendData.Header.nSize = Marshal.SizeOf(typeof(GameTourInfoRequest));
            sendData.Header.nType = 5310;
            SendBytes(StructToBytes(sendData), sendData.Header.nSize);
        }

        /// <summary>
        /// Sends a header-only request for the prize table. The reply is forwarded by
        /// RecvGameTourPrize.
        /// </summary>
        void SendGameTourPrize()
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8145(), false);
            GameTourPrizeRequest sendData = new GameTourPrizeRequest();
            sendData.Header.nSize = Marshal.SizeOf(typeof(GameTourPrizeRequest));
            sendData.Header.nType = 5311;
            SendBytes(StructToBytes(sendData), sendData.Header.nSize);
        }
        /// <summary>
        /// Sends a header-only request for the tournament table list. The reply is forwarded by
        /// RecvGameTourTable.
        /// </summary>
        void SendGameTourTable()
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8146(), false);
            GameTourTableRequest sendData = new GameTourTableRequest();
            sendData.Header.nSize = Marshal.SizeOf(typeof(GameTourTableRequest));
            sendData.Header.nType = 5312;
            SendBytes(StructToBytes(sendData), sendData.Header.nSize);
        }

        /// <summary>
        /// Sends a header-only request. It is reachable only through the SendFinalTable event
        /// registered above.
        /// </summary>
        void SendFinalTable()
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8147(), false);
            FinalTableRequest sendData = new FinalTableRequest();
            sendData.Header.nSize = Marshal.SizeOf(typeof(FinalTableRequest));
            sendData.Header.nType = 5314;
            SendBytes(StructToBytes(sendData), sendData.Header.nSize);
        }

        /// <summary>
        /// Sends a header-only request, reached through the SendReentryPop event. The server's
        /// popup data is handled by RecvReEntryPopup.
        /// </summary>
        void SendReentryPop()
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8148(), false);

            ReEntryPopupRequest sendData = new ReEntryPopupRequest();
            sendData.Header.nSize = Marshal.SizeOf(typeof(ReEntryPopupRequest));
            sendData.Header.nType = 5308;
            SendBytes(StructToBytes(sendData), sendData.Header.nSize);
        }

        /// <summary>
        /// Sends a header-only request. Besides its event, RecvRebuyChoice calls it directly when
        /// the local seat is not in the packet's list.
        /// </summary>
        void SendRebuyChoice()
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8149(), false);
            RebuyChoiceRequest sendData = new RebuyChoiceRequest();
            sendData.Header.nSize = Marshal.SizeOf(typeof(RebuyChoiceRequest));
            sendData.Header.nType = 5287;
            SendBytes(StructToBytes(sendData), sendData.Header.nSize);
        }

        #endregion

        #region RECVPACKET_PROCESS

        /// <summary>
        /// LoginResult is stored before branching, so it holds the server code for both success and
        /// failure. On success, ServerInfo is rebuilt from the packet but keeps the existing Tag.
        /// Then a room is made or joined depending on TableRules.IsMake.
        /// </summary>
        protected override void RecvLogin(GCHandle pinnedPacket) //5002
        {
            LoginResponse test_login_success = new LoginResponse();

            Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), test_login_success);
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8006() + test_login_success.nResult, false);
            Data.Global_Data.LoginResult = test_login_success.nResult;
            if (test_login_success.nResult == 0)
            {
                Data.Global_Data.ServerInfo = new PlayerSnapshot(test_login_success.Info, Data.Global_Data.ServerInfo.Tag);
                if (MasterHoldem.Data.TableRules.IsMake == true)
                {
                    this.SendRoomMake();
                }
                else
                {
                    this.SendRoomInto();
                }
                return;
            }
            else
            {
                // On failure, the tournament info view is closed, the connection is reset, the
                // room-out flag is cleared, and the login block is removed. This happens before
                // any result-specific handling.
                GlobalEventSystem.Instance.Dispatch(eEventType.CloseTournamentInfo);

                this.ResetConnection();
                Data.Global_Data.Is_Send_Room_Out = false;
                GlobalEventSystem.Instance.Dispatch(eEventType.DestroyBlockT1, BlockEnum.HoldemTCPLogin);

                switch (test_login_success.nResult)
                {
                    // A -9 result starts a re-login with the current TableRules and raises the
                    // fail event at once. In the other failure cases, Game_Login_Fail is raised
                    // only when the user confirms the dialog.
                    case -9:
                        GlobalEventSystem.Instance.Dispatch(eEventType.ReLoginTry, MasterHoldem.Data.TableRules);
                        GlobalEventSystem.Instance.Dispatch(eEventType.Game_Login_Fail);
                        break;
                    case -6:
                        GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.Notice,
                            () => { GlobalEventSystem.Instance.Dispatch(eEventType.Game_Login_Fail); }, null, null));
                        break;
                    default:
                        GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.ServerFault,
                            () => { GlobalEventSystem.Instance.Dispatch(eEventType.Game_Login_Fail); }, null, null));
                        break;
                }
            }
        }

        /// <summary>
        /// Handles the first full state for a table the client has just entered. Unlike the
        /// spectate handler, it carries no cards, bets or turn data.
        /// </summary>
        protected override void RecvGameInit(GCHandle pinnedPacket)//6027
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8039(), false);

            PT_GAME_INIT recvData = new PT_GAME_INIT();

            Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), recvData);
            Data.Global_Data.LoginResult = 0;

            // Room data is reset first, so every field set below starts from a fresh state. The seats stay: this
            // init carries none (they come with 6218), and MySeat is read below.
            PlayerSeat[] seats = this.MasterHoldem.Data.Seats;
            PlayerSeat mySeat = this.MasterHoldem.Data.MySeat;
            this.MasterHoldem.Data.ResetTable();
            this.MasterHoldem.Data.Seats = seats;
            this.MasterHoldem.Data.MySeat = mySeat;
            // If this init arrives while a room move is in progress, a room-out request is raised
            // through the event bus. IsRoomMoving itself is cleared only by a successful
            // RecvRoomInto.
            if (this.MasterHoldem.Data.IsRoomMoving)
            {
                this.MasterHoldem.Events.Dispatch(eHoldemEventType.SendRoomOut);
            }

            this.MasterHoldem.Data.RoomSettings.IsPaid = recvData.nIsPaid != 0;
            this.MasterHoldem.Data.RoomSettings.BigBlind = recvData.n64BigBlind;
            this.MasterHoldem.Data.RoomSettings.SmallBlind = recvData.n64SmallBlind;

            this.MasterHoldem.Data.n64GetMoneyInfo = recvData.n64GetMoneyInfo;
            // Add-on state is cleared here, and then SetAddOnMoney loads the packet's list. Values
            // from the previous table don't carry over.
            this.MasterHoldem.Data.n64AddOnMoney = 0;
            this.MasterHoldem.Data.addOnInfo = null;

            if (this.MasterHoldem.Data.MySeat != null)
            {
                this.MasterHoldem.Data.MySeat.m_bHaveData = true;
            }
            // This handler sets the flag to true. The spectate handler sets it to false, so the
            // flag tells which of the two last set the room state.
            this.MasterHoldem.Data.bGameInitReceived = true;
            this.MasterHoldem.Data.UpdateBlind(recvData.BlindInfo);
            this.MasterHoldem.Data.SetAddOnMoney(recvData.AddOnMoneyList);
            this.MasterHoldem.Data.TournamentGameInfo(recvData.GameInfo);
            this.MasterHoldem.Data.CalcSidePot(recvData.SidePotInfo);
            this.MasterHoldem.Data.Is_RunningHand = recvData.n64Running_Hand;

            // If there is no local seat, the client observes. If there is one, it waits. This
            // handler never sets MyTurn, because the init packet carries no turn data.
            if (this.MasterHoldem.Data.MySeat == null)
            {
                this.MasterHoldem.Data.UpdateRoomStatus(RoomStatusType.Oberseve);
            }
            else
            {
                this.MasterHoldem.Data.UpdateRoomStatus(RoomStatusType.Wait);
            }

            // The global event carries the status that was just set. The SendGameTourInfo event
            // then reaches SendGameTourInfo through the listener registered in
            // RegisterEventHandlers.
            GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_RecvGameInitT1, MasterHoldem.Data.RoomStatus);
            MasterHoldem.Events.Dispatch(eHoldemEventType.RecvGameInit);
            MasterHoldem.Events.Dispatch(eHoldemEventType.SendGameTourInfo);

            // Both requests go out after the local state is filled. A later rank packet in turn
            // triggers another tour-info request in RecvGameRank.
            this.SendGameInfo();
            this.SendGameRank();

            // Asks the connection manager to refresh money after every init. The spectate handler
            // and the money-changing tournament handlers do the same.
            ConnectionManager.HandleMessage(new UpdateMoneyMessage());
        }

        /// <summary>
        /// Rebuilds a hand that is already in progress: blinds, cards, bets, pot, side pots, hand
        /// cards and the turn timer. The room is not reset first, so fields the packet doesn't
        /// carry keep their old values.
        /// </summary>
        protected override void RecvGameSpectate(GCHandle pinnedPacket)//6028
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8040(), false);

            PT_GAME_SPECTATE recvData = new PT_GAME_SPECTATE();

            Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), recvData);

            this.MasterHoldem.Data.RoomSettings.BigBlind = recvData.n64BigBlind;
            this.MasterHoldem.Data.RoomSettings.SmallBlind = recvData.n64SmallBlind;
            this.MasterHoldem.Data.n64GetMoneyInfo = recvData.n64GetMoneyInfo;

            this.MasterHoldem.Data.RoundMaxBettingMoney = recvData.n64RoundMaxBet;
            this.MasterHoldem.Data.AddOnCommunityBet = recvData.n64AddOnCommunityBet;
            // Marks the state as coming from a spectate packet rather than a game init.
            this.MasterHoldem.Data.bGameInitReceived = false;

            this.MasterHoldem.Data.Is_RunningHand = recvData.n64Running_Hand;
            this.MasterHoldem.Data.IsRoundActive = recvData.nRoundActive == 1;
            this.MasterHoldem.Data.ShowdownCount = recvData.nRound;
            this.MasterHoldem.Data.n64AddOnMoney = recvData.n64AddOnMoney;
            this.MasterHoldem.Data.addOnInfo = recvData.AddOnInfo;
            this.MasterHoldem.Data.RoomSettings.IsPaid = recvData.nIsPaid != 0;

            this.MasterHoldem.Data.SetCardList(recvData.Cards, 20);
            this.MasterHoldem.Data.UpdateBlind(recvData.BlindInfo);
            this.MasterHoldem.Data.SetAddOnMoney(recvData.AddOnMoneyList);
            this.MasterHoldem.Data.CalcSidePot(recvData.SidePotInfo);
            this.MasterHoldem.Data.SetPlayerBetMoney(recvData.BetSeatList, recvData.BetMoneyList);
            this.MasterHoldem.Data.TournamentGameInfo(recvData.GameInfo);
            this.MasterHoldem.Data.PotAmount = recvData.PotMoney;
            if (this.MasterHoldem.Data.MySeat != null)
            {
                // Hand cards are applied only when the client has a seat. Observers skip this
                // step.
                this.MasterHoldem.Data.MySeat.SetHandCards(recvData.HandInfo);
            }
            this.MasterHoldem.Data.SetCurrentTurn(recvData.Timeout, 20);


            // The acting seat is selected only when nRound is greater than 1. When nRound is 0 or
            // 1, the current selection is left unchanged.
            if (recvData.nRound > 1)
            {
                this.MasterHoldem.Data.SelectActingSeat((int)recvData.n64TurnUserIdx);
            }

            this.MasterHoldem.Data.WinLoseMoney = recvData.n64WinLoseMoney;
            this.MasterHoldem.Data.SetExitWaitingHands(recvData.ExitWaitingHands);

            // These events fire before the room status is updated below. Listeners of
            // RecvGameSpectate read the previous status, while Holdem_RecvGameInitT1 further down
            // carries the new one.
            MasterHoldem.Events.Dispatch(eHoldemEventType.RecvGameSpectate);
            MasterHoldem.Events.Dispatch(eHoldemEventType.UpdateTimer);

            this.SendGameInfo();
            this.SendGameRank();

            // There are three outcomes. With no local seat, the client observes. If n64TurnUserIdx
            // equals the client's UserIdx, it is the client's turn. Otherwise it waits.
            if (this.MasterHoldem.Data.MySeat == null)
            {
                this.MasterHoldem.Data.UpdateRoomStatus(RoomStatusType.Oberseve);
            }
            else if (recvData.n64TurnUserIdx == Data.Global_Data.ServerInfo.UserIdx)
            {
                this.MasterHoldem.Data.UpdateRoomStatus(RoomStatusType.MyTurn);
            }
            else
            {
                this.MasterHoldem.Data.UpdateRoomStatus(RoomStatusType.Wait);
            }

            GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_RecvGameInitT1, MasterHoldem.Data.RoomStatus);
            MasterHoldem.Events.Dispatch(eHoldemEventType.SendGameTourInfo);

            ConnectionManager.HandleMessage(new UpdateMoneyMessage());
        }


        /// <summary>
        /// Is_Send_Room_Out is cleared for every result. On success, the room number is stored both
        /// globally and in RoomSettings. IsPaid is copied from the requested TableRules, not from
        /// the packet.
        /// </summary>
        protected override void RecvRoomMake(GCHandle pinnedPacket)//6005
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8007(), false);

            PT_T_ROOM_MAKE recvData = new PT_T_ROOM_MAKE();

            Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), recvData);

            int result = recvData.nRoomMakeResult;

            Data.Global_Data.Is_Send_Room_Out = false;

            if (result == 0)
            {
                Data.Global_Data.RoomInfoIndex = recvData.cRoomInfo.RoomNo;
                this.MasterHoldem.Data.RoomSettings.RoomNo = recvData.cRoomInfo.RoomNo;
                this.MasterHoldem.Data.RoomSettings.IsPaid = this.MasterHoldem.Data.TableRules.IsPaid;
                this.MasterHoldem.Data.RoomSettings.BigBlind = recvData.cRoomInfo.BigBlind;

                this.MasterHoldem.Data.tournamentMoney = recvData.nBuyMoney;
                this.MasterHoldem.Data.tournamentMinBuyChip = recvData.nMinBuyChip;

                MasterHoldem.Events.Dispatch(eHoldemEventType.RecvRoomIntoRoomMake);
            }
            else
            {
                // On failure, the client leaves the table first. Only -3 adds a dialog, chosen by
                // the paid flag. Other codes are just logged after the login block is removed.
                GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_OutT1, this.MasterHoldem.Data.RoomNumber);
                switch (result)
                {
                    case -3:
                        GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(this.MasterHoldem.Data.RoomSettings.IsPaid ? PopupMessages.NoRoom2 : PopupMessages.NoRoom, null, null, null));
                        break;
                }
                GlobalEventSystem.Instance.Dispatch(eEventType.DestroyBlockT1, BlockEnum.HoldemTCPLogin);
                HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8008() + result, false);
            }
            // This runs for both outcomes. After a failure, RoomInfoIndex still holds the value
            // from before this packet.
            Debug.LogError(StringTable.GetString8150() + JsonConvert.SerializeObject(Global_Data.RoomInfoIndex));
        }

        /// <summary>
        /// Room number, big blind, paid flag and tournament money are copied before the result is
        /// checked. A failed join therefore still overwrites RoomInfoIndex and RoomSettings with
        /// the packet's values.
        /// </summary>
        protected override void RecvRoomInto(GCHandle pinnedPacket)//6004
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8009(), false);

            PT_T_ROOM_INTO recvData = new PT_T_ROOM_INTO();

            Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), recvData);

            int result = recvData._nResult;
            Data.Global_Data.Is_Send_Room_Out = false;
            Data.Global_Data.RoomInfoIndex = recvData.cRoomInfo.RoomNo;
            this.MasterHoldem.Data.RoomSettings.RoomNo = recvData.cRoomInfo.RoomNo;
            this.MasterHoldem.Data.RoomSettings.BigBlind = recvData.cRoomInfo.BigBlind;
            this.MasterHoldem.Data.RoomSettings.IsPaid = this.MasterHoldem.Data.TableRules.IsPaid;

            this.MasterHoldem.Data.tournamentMoney = recvData.nBuyMoney;
            this.MasterHoldem.Data.tournamentMinBuyChip = recvData.nMinBuyChip;

            if (result == 0)
            {
                // A successful join ends any room move that RecvRoomMove started, by clearing
                // IsRoomMoving.
                MasterHoldem.Events.Dispatch(eHoldemEventType.RecvRoomIntoRoomMake);
                this.MasterHoldem.Data.IsRoomMoving = false;
                return;
            }
            else
            {
                HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8010() + result, false);

                switch (result)
                {
                    // For -6 and -5, the dialog's confirm callback leaves the table. For -5 at a
                    // paid table, the callback opens the shop first and then leaves.
                    case -6:
                        GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1,
                            new DialogOptions(PopupMessages.NoChip,
                            () => { GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_OutT1, this.MasterHoldem.Data.RoomNumber); }, null, null));
                        return;

                    case -5:
                        if (this.MasterHoldem.Data.TableRules.IsPaid == true)
                        {
                            GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1,
                          new DialogOptions(PopupMessages.NoRoom2,
                          () => { GlobalEventSystem.Instance.Dispatch(eEventType.OnClickShop); GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_OutT1, this.MasterHoldem.Data.RoomNumber); }, null, null));
                        }
                        else
                        {
                            GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1,
                               new DialogOptions(PopupMessages.NoRoom,
                               () => { GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_OutT1, this.MasterHoldem.Data.RoomNumber); }, null, null));
                        }
                        return;

                    // A -1 result at a free table shows a no-button dialog, and its last callback
                    // leaves the table. A -1 at a paid table breaks out to the fallback below.
                    case -1:
                        if (this.MasterHoldem.Data.TableRules.IsPaid == false)
                        {
                            GlobalEventSystem.Instance.Dispatch(eEventType.NoButtonT1,
                        new DialogOptions(PopupMessages.TournamentFail,
                        null, null, () => { GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_OutT1, this.MasterHoldem.Data.RoomNumber); }));
                            return;
                        }
                        break;
                }
                // This is reached by a paid -1 and by any code without a case. For example, a
                // result of -2 falls through to here and asks the server to make a room instead.
                SendRoomMake();
                HoldemUtility.RefreshAspectRatio();
            }
        }

        #region BreakingTime_Recv

        /// <summary>
        /// The break length is written to n64PlayTime before the UI event, so listeners read the
        /// new value.
        /// </summary>
        void RecvBreakingTimeStart(GCHandle pinnedPacket)//6302
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8151(), false);

            PT_GAME_BREAK_TIME_START recvPacket = new PT_GAME_BREAK_TIME_START();
            Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), recvPacket);

            //update roomdata
            this.MasterHoldem.Data.n64PlayTime = recvPacket.n64BreakTime;
            //update ui
            MasterHoldem.Events.Dispatch(eHoldemEventType.RecvGameBreakTimeStart);
        }

        /// <summary>
        /// The packet is read, but none of its fields are used. Only the UI event is raised.
        /// </summary>
        void RecvBreakingTimeEnd(GCHandle pinnedPacket)//6303
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8152(), false);

            PT_GAME_BREAK_TIME_END recvPacket = new PT_GAME_BREAK_TIME_END();
            Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), recvPacket);

            MasterHoldem.Events.Dispatch(eHoldemEventType.RecvGameBreakTimeEnd);
        }

        #endregion

        #region AddOn_Rebuy_Recv

        /// <summary>
        /// The user's money is updated and the lobby refreshed before the popup receives the whole
        /// packet, so the popup can show the current balance.
        /// </summary>
        void RecvAddOnPop(GCHandle pinnedPacket)//6304
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8153(), false);

            AddOnInfo recvPacket = new AddOnInfo();
            Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), recvPacket);

            Data.Global_Data.ServerInfo.Money = recvPacket.n64UserMoney;
            GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_UpdateUserInfo);
            MasterHoldem.Events.Dispatch(eHoldemEventType.RecvAddOnPopT1, recvPacket);
        }

        /// <summary>
        /// The packet's nSeatNo is compared with the client's UserIdx. Only a match updates the
        /// local money, and only a match gets a failure dialog.
        /// </summary>
        void RecvAddOn(GCHandle pinnedPacket)//6305
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8154(), false);

            PT_T_ADD_ON recvPacket = new PT_T_ADD_ON();
            Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), recvPacket);

            if (recvPacket.nSeatNo == Data.Global_Data.ServerInfo.UserIdx)
            {
                Data.Global_Data.ServerInfo.Money = recvPacket.n64UserMoney;
                GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_UpdateUserInfo);
            }

            // Add-on money and table money are updated for any seat that succeeds. The success
            // event's flag tells listeners whether that seat is the local user's.
            if (recvPacket.CResult == 0)//에드온 성공
            {
                // The amount added is the new total minus the seat's current stake. For example,
                // n64AdMoney 15000 with TableMoney 10000 adds 5000. The current stake is read
                // before SetTableMoneyByUser runs, so keep that order.
                this.MasterHoldem.Data.IncreaseAddOnMoney(recvPacket.nSeatNo,
                    recvPacket.n64AdMoney
                    - this.MasterHoldem.Data.FindSeat(recvPacket.nSeatNo, false).TableMoney);
                this.MasterHoldem.Data.SetTableMoneyByUser(recvPacket.nSeatNo, recvPacket.n64AdMoney);
                MasterHoldem.Events.Dispatch(eHoldemEventType.RecvAddOnSuccessT1, recvPacket.nSeatNo == Data.Global_Data.ServerInfo.UserIdx);
            }
            else//실패
            {
                if (recvPacket.nSeatNo == Data.Global_Data.ServerInfo.UserIdx)
                {
                    // -5 chooses its message by the paid flag, -18 is the time-limit case, and
                    // every other code shares one message.
                    switch (recvPacket.CResult)
                    {
                        case -5:
                            MasterHoldem.Events.Dispatch(eHoldemEventType.OneButtonT1,
                                new DialogOptions(this.MasterHoldem.Data.RoomSettings.IsPaid == true ? PopupMessages.TournamentNoAddOn1 : PopupMessages.TournamentNoAddOn2, null, null, null));
                            break;
                        case -18:
                            MasterHoldem.Events.Dispatch(eHoldemEventType.OneButtonT1,
                               new DialogOptions(PopupMessages.TournamentOutOfTime, null, null, null));
                            break;
                        default:
                            MasterHoldem.Events.Dispatch(eHoldemEventType.OneButtonT1,
                               new DialogOptions(PopupMessages.TournamentNoAddIn, null, null, null));
                            break;
                    }
                }
            }
            // The money refresh runs after success and after failure, and for other users' packets
            // too.
            ConnectionManager.HandleMessage(new UpdateMoneyMessage());
        }

        /// <summary>
        /// Money and the lobby are updated only when nRebuyPop is 1. The popup event is raised for
        /// every value, with each field copied into RebuyPopupData.
        /// </summary>
        void RecvRebuyPoup(GCHandle pinnedPacket)//6306
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8155(), false);

            PT_T_REBUY_POPUP recvPacket = new PT_T_REBUY_POPUP();
            Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), recvPacket);

            if (recvPacket.nRebuyPop == 1)
            {
                Data.Global_Data.ServerInfo.Money = recvPacket.n64UserMoney;
                GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_UpdateUserInfo); //수량 갱신
            }
            MasterHoldem.Events.Dispatch(eHoldemEventType.RecvRebuyPopT1, new RebuyPopupData
            {
                RebuyPop = recvPacket.nRebuyPop,
                n64UserMoney = recvPacket.n64UserMoney,
                RebuyMoney = recvPacket.n64RebuyMoney,
                Fee = recvPacket.n64Fee,
                RebuyChip = recvPacket.n64RebuyChip,
                RebuyRemainCnt = recvPacket.nRebuyRemainCnt,
                RebuyTotalCnt = recvPacket.nRebuyTotalCnt
            });//리바인 창 열기
        }

        /// <summary>
        /// Each branch acts only when nSeatNo matches the client's UserIdx. A positive nonzero
        /// result matches neither branch and leads only to the money refresh.
        /// </summary>
        void RecvRebuy(GCHandle pinnedPacket)//6307
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8156(), false);

            PT_T_REBUY recvPacket = new PT_T_REBUY();
            Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), recvPacket);

            if (recvPacket.nResult == 0)//리바인
            {
                if (recvPacket.nSeatNo == Data.Global_Data.ServerInfo.UserIdx)
                {
                    Data.Global_Data.ServerInfo.Money = recvPacket.n64UserMoney;
                    GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_UpdateUserInfo);
                    // The added amount is the new total minus MySeat's stake, read before
                    // SetTableMoneyByUser. For example, a total of 20000 with a stake of 0 adds
                    // 20000. This reads MySeat rather than FindSeat, which is correct here because
                    // this branch runs only for the local user.
                    this.MasterHoldem.Data.IncreaseAddOnMoney(recvPacket.nSeatNo,
                        recvPacket.n64TotalBetMoney
                        - this.MasterHoldem.Data.MySeat.TableMoney);
                    this.MasterHoldem.Data.SetTableMoneyByUser(recvPacket.nSeatNo, recvPacket.n64TotalBetMoney);
                    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvRebuy);
                }
            }
            else if (recvPacket.nResult < 0 && recvPacket.nSeatNo == Data.Global_Data.ServerInfo.UserIdx)//실패
            {
                // -16 and -17 have their own messages, and -5 chooses its message by the paid
                // flag. Any other negative code shows the number followed by a table string.
                switch (recvPacket.nResult)
                {
                    case -16:
                        MasterHoldem.Events.Dispatch(eHoldemEventType.OneButtonT1,
                               new DialogOptions(PopupMessages.TournamentNoRebuy3, null, null, null));
                        break;
                    case -17:
                        MasterHoldem.Events.Dispatch(eHoldemEventType.OneButtonT1,
                          new DialogOptions(PopupMessages.TournamentNoRebuy4, null, null, null));
                        break;
                    case -5:
                        MasterHoldem.Events.Dispatch(eHoldemEventType.OneButtonT1,
                                new DialogOptions(this.MasterHoldem.Data.RoomSettings.IsPaid == true ? PopupMessages.TournamentNoRebuy1 : PopupMessages.TournamentNoRebuy2, null, null, null));
                        break;
                    case -18:
                        MasterHoldem.Events.Dispatch(eHoldemEventType.OneButtonT1,
                           new DialogOptions(PopupMessages.TournamentOutOfTime, null, null, null));
                        break;

                    default:
                        MasterHoldem.Events.Dispatch(eHoldemEventType.OneButtonT1,
                               new DialogOptions(recvPacket.nResult + StringTable.GetString8119(), null, null, null));
                        break;
                }
            }
            ConnectionManager.HandleMessage(new UpdateMoneyMessage());
        }

        /// <summary>
        /// Money is updated for every popup packet, with no seat check. Then the whole packet goes
        /// to the popup listeners.
        /// </summary>
        void RecvReEntryPopup(GCHandle pinnedPacket)//6308
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8157(), false);

            PT_T_REENTRY_POPUP recvPacket = new PT_T_REENTRY_POPUP();
            Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), recvPacket);

            Data.Global_Data.ServerInfo.Money = recvPacket.n64UserMoney;
            GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_UpdateUserInfo);
            MasterHoldem.Events.Dispatch(eHoldemEventType.RecvReentryPopT1, recvPacket);
        }

        /// <summary>
        /// On success, only the local user's seat gets the money and add-on updates. The re-entry
        /// event and money refresh still fire for every seat.
        /// </summary>
        void RecvReEntry(GCHandle pinnedPacket)//6309
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8158(), false);

            PT_T_REENTRY recvPacket = new PT_T_REENTRY();
            Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), recvPacket);

            if (recvPacket.nResult == 0)
            {
                // Same order as the add-on case: the increase is the new total minus the seat's
                // current stake, read before the stake is overwritten.
                if (Data.Global_Data.ServerInfo.UserIdx == recvPacket.nSeatNo)
                {
                    Data.Global_Data.ServerInfo.Money = recvPacket.n64UserMoney;
                    GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_UpdateUserInfo);
                    this.MasterHoldem.Data.IncreaseAddOnMoney(recvPacket.nSeatNo,
                        recvPacket.n64TotalBetMoney
                        - this.MasterHoldem.Data.FindSeat(recvPacket.nSeatNo, false).TableMoney);
                    this.MasterHoldem.Data.SetTableMoneyByUser(recvPacket.nSeatNo, recvPacket.n64TotalBetMoney);
                }
                MasterHoldem.Events.Dispatch(eHoldemEventType.RecvReentry);
                ConnectionManager.HandleMessage(new UpdateMoneyMessage());
            }
            else if (Data.Global_Data.ServerInfo.UserIdx == recvPacket.nSeatNo)
            {
                switch (recvPacket.nResult)
                {
                    case -18:
                        MasterHoldem.Events.Dispatch(eHoldemEventType.OneButtonT1,
                              new DialogOptions(PopupMessages.TournamentOutOfTime, null, null, null));
                        break;
                    default:
                        HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8159() + recvPacket.nResult, false);
                        MasterHoldem.Events.Dispatch(eHoldemEventType.OneButtonT1,
                              new DialogOptions(PopupMessages.ReEntryFail, null, null, null));
                        break;
                }
            }
        }

        /// <summary>
        /// With no local seat, the packet is ignored. Otherwise the client's own seat index is
        /// searched for in SetList.
        /// </summary>
        void RecvRebuyChoice(GCHandle pinnedPacket)//6232
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8160(), false);

            PT_T_REBUYC recvPacket = new PT_T_REBUYC();
            Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), recvPacket);

            if (this.MasterHoldem.Data.MySeat == null)
            {
                return;
            }

            bool coincide = false;
            // If the local seat index is in the list, the choice UI is raised once and the loop
            // stops. If it is not, the client answers the server at once. For example, with
            // SetList {2, 5}, index 5 raises the event and index 3 sends the request.
            foreach (int pos in recvPacket.SetList)
            {
                if (pos == this.MasterHoldem.Data.IndexOfUser(this.MasterHoldem.Data.MySeat.UserIdx))
                {
                    coincide = true;
                    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvRebuyChoice);
                    break;
                }
            }
            if (coincide == false)
            {
                this.SendRebuyChoice();
            }

        }

        /// <summary>
        /// The target room goes into TableRules.RoomNo, which SendRoomInto reads. IsRoomMoving
        /// stays set until a successful RecvRoomInto. While it is set, RecvGameInit also raises a
        /// room-out request.
        /// </summary>
        void RecvRoomMove(GCHandle pinnedPacket)//6289
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8033(), false);

            PT_ROOM_MOVE recvPacket = new PT_ROOM_MOVE();
            Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), recvPacket);
            this.MasterHoldem.Data.TableRules.RoomNo = recvPacket.nRoomNo;

            this.MasterHoldem.Data.IsRoomMoving = true;
            SendRoomOut();
        }

        #endregion  

        #region RECV_COMMON

        /// <summary>
        /// Only the packet for the local user's seat is turned into InGamePrizeData for the prize
        /// view. Prizes for other seats are dropped.
        /// </summary>
        protected override void RecvGamePrize(GCHandle pinnedPacket)//6031
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8138(), false);

            PT_GAME_PRIZE recvPacket = new PT_GAME_PRIZE();
            Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), recvPacket);

            if (recvPacket.nSeat == Data.Global_Data.ServerInfo.UserIdx)
            {
                MasterHoldem.Events.Dispatch(eHoldemEventType.RecvPrize, new InGamePrizeData()
                {
                    tourloseuser = recvPacket.tourloseuser,
                    Rank = recvPacket.nRank,
                    Title = recvPacket.cTitle,
                    Prize = recvPacket.n64Prize,
                    LoseCnt = recvPacket.nLoseCnt,
                    Finish = recvPacket.nFinish,
                    Ticket = recvPacket.nCoin,
                    TicketName = recvPacket.cCoinName
                });
            }
        }

        /// <summary>
        /// This override only logs. The packet is not read into a struct, and tournament info
        /// reaches the UI through RecvGameTourInfo instead.
        /// </summary>
        protected override void RecvGameInfo(GCHandle pinnedPacket)//6032
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8133(), false);
        }

        /// <summary>
        /// Each rank update requests new tournament info before passing the rank packet to
        /// listeners.
        /// </summary>
        protected override void RecvGameRank(GCHandle pinnedPacket)//6040
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8134(), false);

            PT_GAME_RANK recvPacket = new PT_GAME_RANK();
            Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), recvPacket);

            this.SendGameTourInfo();
            MasterHoldem.Events.Dispatch(eHoldemEventType.RecvGameRank, recvPacket);
        }

        /// <summary>
        /// The blind data is forwarded to listeners only. Unlike init and spectate, nothing is
        /// written to UpdateBlind here.
        /// </summary>
        protected override void RecvGameBlind(GCHandle pinnedPacket)//6043
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8135(), false);

            BlindData recvPacket = new BlindData();
            Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), recvPacket);

            MasterHoldem.Events.Dispatch(eHoldemEventType.RecvBlindInfo, recvPacket);
        }

        /// <summary>
        /// Uses the base result handling without change.
        /// </summary>
        protected override void RecvGameBettingResult(GCHandle pinnedPacket)//6044
        {
            base.RecvGameBettingResult(pinnedPacket);
        }

        #endregion  

        #region TOURNAMENT_Recv

        /// <summary>
        /// The BB alert value is stored in RoomSettings before the packet is forwarded, so
        /// listeners can read it from either place.
        /// </summary>
        void RecvGameTourInfo(GCHandle pinnedPacket)//6310
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8161(), false);

            GameInfoMessage recvPacket = new GameInfoMessage();
            Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), recvPacket);

            this.MasterHoldem.Data.RoomSettings.BBAlert = recvPacket.n64BBAlert;
            MasterHoldem.Events.Dispatch(eHoldemEventType.RecvGameInfo, recvPacket);
        }

        /// <summary>
        /// Forwards the prize table as is. Nothing is stored on the client.
        /// </summary>
        void RecvGameTourPrize(GCHandle pinnedPacket)//6311
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8162(), false);

            RankPrizeInfo recvPacket = new RankPrizeInfo();
            Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), recvPacket);

            MasterHoldem.Events.Dispatch(eHoldemEventType.RecvGameTourPrize, recvPacket);
        }

        /// <summary>
        /// Forwards the table list as is. Nothing is stored on the client.
        /// </summary>
        void RecvGameTourTable(GCHandle pinnedPacket)//6312
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8163(), false);

            TourTableMessage recvPacket = new TourTableMessage();
            Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), recvPacket);

            MasterHoldem.Events.Dispatch(eHoldemEventType.RecvGameTourTableT1, recvPacket);
        }

        /// <summary>
        /// Only the table number from the balancing packet is passed on.
        /// </summary>
        void RecvGameTableBalancing(GCHandle pinnedPacket)//6313
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8164(), false);

            PT_GAME_TABLE_BALANCING recvPacket = new PT_GAME_TABLE_BALANCING();
            Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), recvPacket);

            MasterHoldem.Events.Dispatch(eHoldemEventType.RecvBalancingTableT1, recvPacket.cTableNo);
        }

        /// <summary>
        /// The packet body is not read. The event alone tells listeners the final table has begun.
        /// </summary>
        void RecvGameFinalTable(GCHandle pinnedPacket)//6314
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8165(), false);

            MasterHoldem.Events.Dispatch(eHoldemEventType.RecvFinalTable);
        }

        /// <summary>
        /// Only the local user's seat gets a dialog. It uses the same message as a -16 rebuy
        /// result.
        /// </summary>
        void RecvGameRebuyCancel(GCHandle pinnedPacket)//6316
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8166(), false);

            PT_GAME_REBUY_CANCEL recvPacket = new PT_GAME_REBUY_CANCEL();
            Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), recvPacket);

            if (recvPacket.nSeat == Data.Global_Data.ServerInfo.UserIdx)
            {
                MasterHoldem.Events.Dispatch(eHoldemEventType.OneButtonT1,
                                new DialogOptions(PopupMessages.TournamentNoRebuy3, null, null, null));
            }
        }
        #endregion

        /// <summary>
        /// Seat data is written to the packet's seat and to the index found for n64Seat, and that
        /// seat is set to Waiting. This happens before the result is checked, so it runs on failure
        /// too.
        /// </summary>
        protected override void RecvGameSeatOn(GCHandle pinnedPacket)//6015
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8015(), false);

            SeatOnResponse recvPacket = new SeatOnResponse();
            Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), recvPacket);

            int result = recvPacket.result;

            this.MasterHoldem.Data.SetPlayer(recvPacket.nSeat, recvPacket.GameInfo);
            this.MasterHoldem.Data.SetPlayer(MasterHoldem.Data.IndexOfUser(recvPacket.n64Seat), recvPacket.GameInfo);
            this.MasterHoldem.Data.Seats[recvPacket.nSeat].Status = PlayerStatus.Waiting;

            // For the local user, a failure raises the fail event and a dialog for the code. A -5
            // result adds a second, room-specific dialog after the first.
            if (result < 0)
            {
                if (recvPacket.n64Seat == Data.Global_Data.ServerInfo.UserIdx)
                {
                    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvSeatOnFail);
                    HoldemUtility.DispatchOneButtonEvent(this.MasterHoldem, result);
                }

                if (result == -5 && recvPacket.n64Seat == Data.Global_Data.ServerInfo.UserIdx)
                {
                    MasterHoldem.Events.Dispatch(eHoldemEventType.OneButtonT1, new DialogOptions(this.MasterHoldem.Data.RoomSettings.IsPaid == true ? PopupMessages.NoRoom2 : PopupMessages.NoRoom, null, null, null));
                }
            }
            else
            {
                // On success, only the local user's status changes to Wait. The seat-on event is
                // raised for every seat.
                if (recvPacket.n64Seat == Data.Global_Data.ServerInfo.UserIdx)
                {
                    this.MasterHoldem.Data.UpdateRoomStatus(RoomStatusType.Wait);
                    GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_RecvGameSeatOnT1, MasterHoldem.Data.RoomStatus);
                }

                MasterHoldem.Events.Dispatch(eHoldemEventType.RecvSeatOnT1, recvPacket.nSeat);
            }
        }

        /// <summary>
        /// Only errors addressed to the local user are shown. Error type 0 passes both the message
        /// and the code. Any other type passes the message only.
        /// </summary>
        protected override void RecvGameFail(GCHandle pinnedPacket)//6000
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetString8140(), StringTable.GetString8137(), false);

            PT_GAME_FAIL recvPacket = new PT_GAME_FAIL();
            Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), recvPacket);

            if (recvPacket.n64Seat == Global_Data.ServerInfo.UserIdx)
            {
                #region CODE_SELECT
                if (recvPacket.nErrorType == 0)
                {
                    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvFailT2, recvPacket.cMessage, recvPacket.nCode);
                }
                else
                {
                    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvFailT1, recvPacket.cMessage);
                }
                #endregion
            }


        }
        #endregion

    }
}
#endregion
