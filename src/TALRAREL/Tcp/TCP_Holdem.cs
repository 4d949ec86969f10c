/*
 * Runs the hold'em table's side of a TCP connection. It decodes server packets into the shared
 * table state held by MasterHoldem.Data and turns table events raised by MasterHoldem.Events into
 * outgoing request structs. Incoming bytes are pinned and marshalled into a PacketBase header. The
 * header type then picks one Recv handler, which copies fields into the table data and dispatches
 * follow-up events for the UI. The outgoing side is wired in RegisterEventHandlers, so
 * SetMasterHoldem must run first. Several flows chain across methods: login leads to room make or
 * room into, and a room move runs through room out, then room into, then room make.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Holdem;
using TALRAREL.Lobby;
using TALRAREL.Network;
using TALRAREL.Sound;
using UnityEngine;
using UnityEngine.Events;
using static Packets;

namespace TALRAREL.Tcp
{
    /// <summary>
    /// Overrides the buffer-processing, login, room and ping hooks of TCPBase with hold'em packet
    /// layouts, and adds handlers for the game-specific packets.
    /// </summary>
    public class TCP_Holdem : TCPBase
    {
	    private const string LogTag = "TCP_HOLDEM";
	    /// <summary>
	    /// Shared table controller that holds the event bus, the table data, the chat manager and
	    /// the user panel; it stays null until SetMasterHoldem runs, and the handlers below
	    /// dereference it without checking.
	    /// </summary>
	    protected Master_Holdem MasterHoldem;
	    public void SetMasterHoldem(Master_Holdem master)
	    {
		    MasterHoldem = master;
	    }

	    /// <summary>
	    /// Subscribes the outgoing Send methods to the table's event bus and one global event; it
	    /// reads MasterHoldem.Events directly, so calling it before SetMasterHoldem throws a
	    /// NullReferenceException.
	    /// </summary>
	    public virtual void RegisterEventHandlers()
	    {
		    // The login event carries two payloads: an untyped endpoint object and the RoomConfig
		    // that becomes the table rules.
		    MasterHoldem.Events.AddListener<object, RoomConfig>(eHoldemEventType.SendLoginT2, HandleLoginRequest);
		    MasterHoldem.Events.AddListener(eHoldemEventType.SendRoomReady, SendRoomReady);
		    MasterHoldem.Events.AddListener(eHoldemEventType.SendGameInit, SendGameInit);
		    MasterHoldem.Events.AddListener(eHoldemEventType.SendGameDealer, SendGameDealer);
		    MasterHoldem.Events.AddListener(eHoldemEventType.SendPostBlind, SendGamePostBlind);
		    // The small-blind and big-blind events both feed SendGameBlind; the int payload, not
		    // the event, tells the server which blind is meant.
		    MasterHoldem.Events.AddListener<int>(eHoldemEventType.SendSmallBlindT1, SendGameBlind);
		    MasterHoldem.Events.AddListener<int>(eHoldemEventType.SendBigBlindT1, SendGameBlind);
		    MasterHoldem.Events.AddListener(eHoldemEventType.SendPreflop, SendGamePreflop);
		    MasterHoldem.Events.AddListener(eHoldemEventType.SendRecvFlop, SendGameFlop);
		    MasterHoldem.Events.AddListener(eHoldemEventType.SendTurn, SendGameTurn);
		    MasterHoldem.Events.AddListener(eHoldemEventType.SendRiver, SendGameRiver);
		    MasterHoldem.Events.AddListener(eHoldemEventType.SendRecvShowdown, SendGameShowDown);
		    MasterHoldem.Events.AddListener(eHoldemEventType.SendFinish, SendGameFinish);
		    MasterHoldem.Events.AddListener<Tally>(eHoldemEventType.SendBettingT1, SendGameBetting);
		    MasterHoldem.Events.AddListener(eHoldemEventType.SendBettingResult, SendGameBettingResult);
		    MasterHoldem.Events.AddListener(eHoldemEventType.SendBettingPlay, SendGameBettingPlay);
		    MasterHoldem.Events.AddListener<BetRecord>(eHoldemEventType.SendSeatOnT1, SendGameSeatOn);
		    MasterHoldem.Events.AddListener<int>(eHoldemEventType.OnClickJoinT1, SendGameBookingReady);
		    MasterHoldem.Events.AddListener(eHoldemEventType.OnClickCardOpen, OnClickCardOpen);
		    // Leaving the table can be triggered from three places: the table's out button, an
		    // explicit SendRoomOut event, and the global TryGameClose primary listener two lines
		    // further down.
		    MasterHoldem.Events.AddListener(eHoldemEventType.OnClickOutTable, SendRoomOut);
		    MasterHoldem.Events.AddListener(eHoldemEventType.SendRoomOut, SendRoomOut);
		    MasterHoldem.Events.AddListener(eHoldemEventType.SendSeatOff, SendGameSeatOff);
		    MasterHoldem.Events.AddListener(eHoldemEventType.SendRoomMove, SendRoomMove);
		    MasterHoldem.Events.AddListener<long>(eHoldemEventType.SendGameAddOn, SendGameAddon);
		    MasterHoldem.Events.AddListener<EmoticonData>(eHoldemEventType.OnClickEmoticonT1, SendEmoticon);
		    MasterHoldem.Events.AddListener<int>(eHoldemEventType.OnClickBigBlindWaitT1, SendBigBlindStandBy);
		    MasterHoldem.Events.AddListener<BetRecord>(eHoldemEventType.SendGameRebuyT1, SendGameRebuy);
		    MasterHoldem.Events.AddListener<int>(eHoldemEventType.SendCardOpenT1, SendCardOpen);
		    MasterHoldem.Events.AddListener(eHoldemEventType.SendGameAway, SendGameAway);
		    MasterHoldem.Events.AddListener(eHoldemEventType.SendTodayMoney, SendTodayMoney);
		    MasterHoldem.Events.AddListener<StatusCode>(eHoldemEventType.SendGameAutoRebuyT1, SendGameAutoRebuy);
		    // A server error from the table layer resets the whole connection instead of sending
		    // anything.
		    MasterHoldem.Events.AddListener(eHoldemEventType.ServerError, ResetConnection);
		    GlobalEventSystem.Instance.AddPrimaryListener(eEventType.TryGameClose, SendRoomOut);
		    MasterHoldem.Events.AddListener<HandResult>(eHoldemEventType.SendInsurance, SendGameInsurance);
		    MasterHoldem.Events.AddListener(eHoldemEventType.SendLeftSeat, SendLeftSeat);
		    MasterHoldem.Events.AddListener(eHoldemEventType.SendLeftSeatCancel, SendLeftSeatCancel);
		    MasterHoldem.Events.AddListener<string>(eHoldemEventType.SendChat, OnSendChat);
	    }

	    /// <summary>
	    /// Handles one complete packet at the front of recvBuffer. The buffer is pinned so its
	    /// first bytes can be marshalled as a PacketBase to read the size and type; the handle is
	    /// freed on both exit paths.
	    /// </summary>
	    protected override void ProcessRecvBuffer()
	    {
		    GCHandle gcHandle = GCHandle.Alloc(recvBuffer, GCHandleType.Pinned);
		    PacketBase packetBase = new PacketBase();
		    Marshal.PtrToStructure(gcHandle.AddrOfPinnedObject(), packetBase);
		    // The packet is not complete yet when fewer bytes are buffered than the header claims;
		    // for example, recvLength 40 with nSize 64 returns here without consuming anything. A
		    // zero size is treated the same way, so nothing is consumed.
		    if (recvLength < packetBase.Header.nSize || packetBase.Header.nSize == 0)
		    {
			    gcHandle.Free();
			    return;
		    }

		    // The true flag marks the timestamp as coming from the receive buffer;
		    // ProcessPendingBuffer records with false.
		    RecordTimestamp(true, packetBase.Header.nType, packetBase.Header.nSize);
		    try
		    {
			    // Routes by header type to a handler that re-marshals the same pinned bytes as its
			    // own response struct; a type with no case is skipped but still consumed below.
			    switch (packetBase.Header.nType)
			    {
				    case 6201:
				    {
					    RecvGameInit(gcHandle);
					    break;
				    }
				    case 6214:
				    {
					    RecvGameSpectate(gcHandle);
					    break;
				    }
				    case 6202:
				    {
					    RecvGameStart(gcHandle);
					    break;
				    }
				    case 6203:
				    {
					    RecvGameDealer(gcHandle);
					    break;
				    }
				    case 6285:
				    {
					    RecvGameAnteBeting(gcHandle);
					    break;
				    }
				    case 6286:
				    {
					    RecvGameAntePlay(gcHandle);
					    break;
				    }
				    case 6204:
				    {
					    RecvGameBlindBeting(gcHandle);
					    break;
				    }
				    case 6224:
				    {
					    RecvGamePostBlindBeting(gcHandle);
					    break;
				    }
				    case 6205:
				    {
					    RecvGamePreFlop(gcHandle);
					    break;
				    }
				    case 6209:
				    {
					    RecvGameFlop(gcHandle);
					    break;
				    }
				    case 6210:
				    {
					    RecvGameTurn(gcHandle);
					    break;
				    }
				    case 6211:
				    {
					    RecvGameRiver(gcHandle);
					    break;
				    }
				    case 6299:
				    {
					    RecvGameFinish(gcHandle);
					    break;
				    }
				    case 6212:
				    {
					    RecvGameShowDown(gcHandle);
					    break;
				    }
				    case 6920:
				    {
					    RecvGameInsurance(gcHandle);
					    break;
				    }
				    case 6921:
				    {
					    RecvGameInsuranceResult(gcHandle);
					    break;
				    }
				    case 6922:
				    {
					    RecvGameInsurancePayout(gcHandle);
					    break;
				    }
				    case 6923:
				    {
					    RecvGameJackpot(gcHandle);
					    break;
				    }
				    case 6924:
				    {
					    RecvGameBadbeatJackpotUser(gcHandle);
					    break;
				    }
				    case 6928:
				    {
					    RecvGameRoyalFlushJackpotUser(gcHandle);
					    break;
				    }
				    case 6925:
				    {
					    RecvGameLeftSeat(gcHandle);
					    break;
				    }
				    case 6926:
				    {
					    RecvGameLeftSeatCancel(gcHandle);
					    break;
				    }
				    case 6207:
				    {
					    RecvGameBetting(gcHandle);
					    break;
				    }
				    case 6208:
				    {
					    RecvGameBettingResult(gcHandle);
					    break;
				    }
				    case 6225:
				    {
					    RecvGameBettingPlay(gcHandle);
					    break;
				    }
				    case 6206:
				    {
					    RecvTurnUser(gcHandle);
					    break;
				    }
				    case 3001:
				    {
					    RecvTimerUpdate(gcHandle);
					    break;
				    }
				    case 6296:
				    {
					    RecvGameTodayMoney(gcHandle);
					    break;
				    }
				    case 6315:
				    {
					    RecvFreeCharge(gcHandle);
					    break;
				    }
			    }
		    }
		    catch (Exception ex)
		    {
			    Debug.LogError(packetBase.Header.nType.ToString() + StringTable.GetString8003() + ex);
		    }

		    // Consumes exactly the header's nSize bytes after handling, whether the handler
		    // succeeded, threw, or the type was unknown.
		    ConsumeRecvBytes(packetBase.Header.nSize);
		    gcHandle.Free();
	    }

	    /// <summary>
	    /// Same framing as ProcessRecvBuffer but over pendingBuffer and pendingLength, with its own
	    /// set of packet types: login, room, seat, rebuy and chat traffic.
	    /// </summary>
	    protected override void ProcessPendingBuffer()
	    {
		    GCHandle gcHandle = GCHandle.Alloc(pendingBuffer, GCHandleType.Pinned);
		    PacketBase packetBase = new PacketBase();
		    Marshal.PtrToStructure(gcHandle.AddrOfPinnedObject(), packetBase);
		    // An incomplete or zero-size packet leaves the pending bytes in place and only unpins
		    // the buffer.
		    if (pendingLength < packetBase.Header.nSize || packetBase.Header.nSize == 0)
		    {
			    gcHandle.Free();
			    return;
		    }

		    // The false flag distinguishes pending-buffer timestamps from receive-buffer ones.
		    RecordTimestamp(false, packetBase.Header.nType, packetBase.Header.nSize);
		    try
		    {
			    switch (packetBase.Header.nType)
			    {
				    case 6001:
				    {
					    RecvLogin(gcHandle);
					    break;
				    }
				    case 6103:
				    {
					    RecvRoomOut(gcHandle);
					    break;
				    }
				    case 6102:
				    {
					    RecvRoomInto(gcHandle);
					    break;
				    }
				    case 6101:
				    {
					    RecvRoomMake(gcHandle);
					    break;
				    }
				    case 6215:
				    {
					    RecvGameUserInfo(gcHandle);
					    break;
				    }
				    case 6213:
				    {
					    RecvGameBlindStandBy(gcHandle);
					    break;
				    }
				    case 6223:
				    {
					    RecvGameBookingReady(gcHandle);
					    break;
				    }
				    case 6218:
				    {
					    RecvGameSeatOn(gcHandle);
					    break;
				    }
				    case 6219:
				    {
					    RecvGameSeatOff(gcHandle);
					    break;
				    }
				    case 6221:
				    {
					    RecvGameAway(gcHandle);
					    break;
				    }
				    case 6216:
				    {
					    RecvGameRebuy(gcHandle);
					    break;
				    }
				    case 6217:
				    {
					    RecvGameAddOn(gcHandle);
					    break;
				    }
				    case 6222:
				    {
					    RecvGameEmoticon(gcHandle);
					    break;
				    }
				    case 6228:
				    {
					    RecvGameWatch(gcHandle);
					    break;
				    }
				    case 6220:
				    {
					    RecvGameRoomOut(gcHandle);
					    break;
				    }
				    case 6298:
				    {
					    RecvGameDestroy(gcHandle);
					    break;
				    }
				    case 6229:
				    {
					    RecvGameAutoRebuy(gcHandle);
					    break;
				    }
				    case 6230:
				    {
					    RecvRoomMove(gcHandle);
					    break;
				    }
				    case 6226:
				    {
					    RecvGameBagUpdate(gcHandle);
					    break;
				    }
				    case 6227:
				    {
					    RecvGameOpencard(gcHandle);
					    break;
				    }
				    case 6231:
				    {
					    RecvGameRebuyResult(gcHandle);
					    break;
				    }
				    case 6297:
				    {
					    RecvGameDisconn(gcHandle);
					    break;
				    }
				    case 6910:
				    {
					    RecvCheckServer(gcHandle);
					    break;
				    }
				    case 6003:
				    {
					    // This packet type goes to HandlePacket, which reads it as a chat
					    // response.
					    HandlePacket(gcHandle);
					    break;
				    }
			    }
		    }
		    catch (Exception ex)
		    {
			    Debug.LogError(packetBase.Header.nType.ToString() + StringTable.GetString8004() + ex);
		    }

		    ConsumePendingBytes(packetBase.Header.nSize);
		    gcHandle.Free();
	    }

	    /// <summary>
	    /// Only forwards the reset to TCPBase when the reset targets this table's room number;
	    /// resets for other rooms are ignored.
	    /// </summary>
	    protected override void OnConnectionReset(int data)
	    {
		    if (data == MasterHoldem.Data.RoomNumber)
		    {
			    base.OnConnectionReset(data);
		    }
	    }

	    /// <summary>
	    /// Runs to completion in one step instead of looping. When no hold'em room processes are
	    /// running it asks the app to terminate all processes, then refreshes the aspect ratio.
	    /// </summary>
	    protected override IEnumerator RetryConnectRoutine()
	    {
		    if (Global_HoldemRoom.CountRunningProcesses() == 0)
		    {
			    GlobalEventSystem.Instance.Dispatch(eEventType.OnTerminateAllProcess);
		    }

		    HoldemUtility.RefreshAspectRatio();
		    yield break;
	    }

	    /// <summary>
	    /// Starts a login attempt. It raises the HoldemTCPLogin block, resets the connection,
	    /// stores the rules and endpoint in the table data, and runs ConnectWorker on a thread. The
	    /// failure paths in RecvLogin, RecvRoomMake and RecvRoomInto destroy the block.
	    /// </summary>
	    protected virtual void HandleLoginRequest(object data, RoomConfig config)
	    {
		    GlobalEventSystem.Instance.Dispatch(eEventType.MakeBlockT1, BlockEnum.HoldemTCPLogin);
		    ResetConnection();
		    try
		    {
			    // The untyped payload must be a ServerEndpoint; any other type throws an
			    // InvalidCastException, which the catch below does not handle.
			    ServerEndpoint endpoint = (ServerEndpoint)data;
			    // The endpoint is attached after the rules object is stored, so TableRules carries
			    // both the config and the server address for later requests.
			    MasterHoldem.Data.TableRules = config;
			    MasterHoldem.Data.TableRules.Endpoint = endpoint;
			    // A Thread object cannot be restarted once it has stopped, so a new one is created
			    // when there is none or the old one is Stopped. Otherwise the existing object is
			    // reused.
			    if (connectThread == null || connectThread.ThreadState == ThreadState.Stopped)
			    {
				    connectThread = new Thread(ConnectWorker);
			    }

			    // Calling Start on a thread that is already running throws ThreadStateException,
			    // which is caught and logged below, so an overlapping login attempt is dropped.
			    connectThread.Start(data);
		    }
		    catch (ThreadStateException ex)
		    {
			    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), ex.ToString(), checkUpdate: false);
		    }
	    }

	    /// <summary>
	    /// Shows a one-button server-disconnected dialog; closing it only refreshes the aspect
	    /// ratio.
	    /// </summary>
	    protected override void OnConnectionLost()
	    {
		    GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.ServerDisconnected, () => HoldemUtility.RefreshAspectRatio(), null, null));
	    }

	    /// <summary>
	    /// Reads the pinned bytes as a ChatResponse and shows the nick and message both in the chat
	    /// log and on the user panel.
	    /// </summary>
	    protected override void HandlePacket(GCHandle pinnedPacket)
	    {
		    ChatResponse packet = new ChatResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    ChatMessage chatMessage = new ChatMessage();
		    chatMessage.Name = packet.Nick;
		    chatMessage.Text = packet.Message;
		    MasterHoldem.chatManager.AddMessage(chatMessage);
		    MasterHoldem.GetUserPanel().OnPlayerMessage(chatMessage);
	    }

	    /// <summary>
	    /// Handles the login reply. Result 0 stores the server-assigned UserIdx and continues
	    /// straight to creating or entering a room. Any other result tears the login down and shows
	    /// a dialog.
	    /// </summary>
	    protected override void RecvLogin(GCHandle pinnedPacket)
	    {
		    LoginResponse packet = new LoginResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8006() + packet.Result, checkUpdate: false);
		    if (packet.Result == 0)
		    {
			    // A new PlayerSnapshot is built with the new UserIdx and the existing Tag, so the
			    // tag sent in SendLogin is kept.
			    Global_Data.ServerInfo = new PlayerSnapshot(packet.UserIdx, Global_Data.ServerInfo.Tag);
			    // TableRules.IsMake, taken from the RoomConfig given at login, decides whether the
			    // next request creates a room or joins one.
			    if (MasterHoldem.Data.TableRules.IsMake)
			    {
				    SendRoomMake();
			    }
			    else
			    {
				    SendRoomInto();
			    }
		    }
		    else
		    {
			    // A result of -10 picks the duplicate-login message for both the log and the
			    // dialog; every other nonzero result uses the generic login-failed texts.
			    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), ((packet.Result == -10) ? PopupMessages.DuplicateLogin : PopupMessages.LoginFailed) + packet.Result, checkUpdate: true);
			    ResetConnection();
			    // Clears the connecting flag and removes the login block so the lobby becomes
			    // usable again, then tells listeners the game login failed.
			    Global_Data.IsConnecting = false;
			    GlobalEventSystem.Instance.Dispatch(eEventType.DestroyBlockT1, BlockEnum.HoldemTCPLogin);
			    GlobalEventSystem.Instance.Dispatch(eEventType.Game_Login_Fail);
			    GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions((packet.Result == -10) ? PopupMessages.DuplicateLogin : PopupMessages.GameLoginFailed, null, null, null));
		    }
	    }

	    /// <summary>
	    /// Handles the room-creation reply. The connecting flag is cleared whatever the result. On
	    /// success the room number, blind and options are stored; on failure a dialog is shown or
	    /// the room is left.
	    /// </summary>
	    protected override void RecvRoomMake(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8007(), checkUpdate: false);
		    RoomMakeResponse packet = new RoomMakeResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    int result = packet.Result;
		    Global_Data.IsConnecting = false;
		    if (result == 0)
		    {
			    // The created room number is saved as the last paid or last free room.
			    // SendRoomInto later sends it as PrevRoomNo during a room move.
			    if (MasterHoldem.Data.TableRules.IsPaid)
			    {
				    Global_Data.LastPaidRoomNo = packet.Room.RoomNo;
			    }
			    else
			    {
				    Global_Data.LastFreeRoomNo = packet.Room.RoomNo;
			    }

			    MasterHoldem.Data.RoomSettings.RoomNo = packet.Room.RoomNo;
			    MasterHoldem.Data.RoomSettings.IsPaid = MasterHoldem.Data.TableRules.IsPaid;
			    MasterHoldem.Data.RoomSettings.BigBlind = packet.Room.BigBlind;
			    MasterHoldem.Data.RoomOption = packet.RoomOption;
			    // Announces that the room is ready and ends any room move in progress, completing
			    // the move chain started in RecvRoomMove.
			    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvRoomIntoRoomMake);
			    MasterHoldem.Data.IsRoomMoving = false;
		    }
		    else
		    {
			    // A result of -3 shows a balance-shortage dialog. Its callback decides the exit:
			    // paid rooms also check the shop, free rooms just leave.
			    if (result == -3)
			    {
				    if (MasterHoldem.Data.TableRules.IsPaid)
				    {
					    GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.NotEnoughMoney, ExitRoomAndCheckShop, null, null));
				    }
				    else
				    {
					    GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.NotEnoughGold, ExitRoomNoGold, null, null));
				    }
			    }
			    else
			    {
				    // Any other failure code leaves the room immediately without a dialog.
				    GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_OutT1, MasterHoldem.Data.RoomNumber);
			    }

			    GlobalEventSystem.Instance.Dispatch(eEventType.DestroyBlockT1, BlockEnum.HoldemTCPLogin);
			    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8008() + result, checkUpdate: false);
		    }
	    }

	    /// <summary>
	    /// Handles the join reply. Room number, blind, options and the result are written before
	    /// the result is checked, so they reflect the packet even when joining fails.
	    /// </summary>
	    protected override void RecvRoomInto(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8009(), checkUpdate: false);
		    RoomIntoResponse packet = new RoomIntoResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    int result = packet.Result;
		    Global_Data.IsConnecting = false;
		    // The room number is saved per paid/free kind whatever the result, so a later move
		    // sends this room as PrevRoomNo.
		    if (MasterHoldem.Data.TableRules.IsPaid)
		    {
			    Global_Data.LastPaidRoomNo = packet.Room.RoomNo;
		    }
		    else
		    {
			    Global_Data.LastFreeRoomNo = packet.Room.RoomNo;
		    }

		    MasterHoldem.Data.RoomSettings.RoomNo = packet.Room.RoomNo;
		    MasterHoldem.Data.RoomSettings.BigBlind = packet.Room.BigBlind;
		    MasterHoldem.Data.RoomSettings.IsPaid = MasterHoldem.Data.TableRules.IsPaid;
		    MasterHoldem.Data.RoomOption = packet.RoomOption;
		    // The raw result is kept in Global_Data so other code can see why the last room
		    // attempt failed; RecvGameInit resets it to 0.
		    Global_Data.LastRoomResult = result;
		    if (result == 0)
		    {
			    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvRoomIntoRoomMake);
			    MasterHoldem.Data.IsRoomMoving = false;
			    return;
		    }

		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8010() + result, checkUpdate: false);
		    // Friend rooms get their own error texts and always exit through ExitRoomFriendError;
		    // the general error handling below is skipped for them.
		    if (packet.Room.FriendGame == 1)
		    {
			    string text = StringTable.GetString127();
			    switch (result)
			    {
				    case -5:
				    {
					    // For -5 the buy-in is compared with the balance of the room's currency.
					    // For example, a free room with BuyIn 5000 and Gold 3000 shows the
					    // not-enough-gold text; with Gold 8000 it shows the too-much-money text.
					    if (MasterHoldem.Data.TableRules.BuyIn > (MasterHoldem.Data.TableRules.IsPaid ? Global_Data.ServerInfo.Money : Global_Data.ServerInfo.Gold))
					    {
						    text = MasterHoldem.Data.TableRules.IsPaid ? PopupMessages.NotEnoughMoney : PopupMessages.NotEnoughGold;
					    }
					    else
					    {
						    text = PopupMessages.TooMuchMoney;
					    }

					    break;
				    }
				    case -6:
				    {
					    text = PopupMessages.TooMuchMoney;
					    break;
				    }
				    default:
				    {
					    text = PopupMessages.RoomUnavailable;
					    break;
				    }
			    }

			    GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(text, ExitRoomFriendError, null, null));
			    GlobalEventSystem.Instance.Dispatch(eEventType.DestroyBlockT1, BlockEnum.HoldemTCPLogin);
			    return;
		    }

		    // In ordinary rooms, -6 and -5 end with their own dialogs, and -1 does too in free
		    // rooms only. A paid room with -1, and any other code, falls through to the fallback
		    // below.
		    switch (result)
		    {
			    case -6:
			    {
				    GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.TooMuchMoney, ExitRoomTooMuchMoney, null, null));
				    GlobalEventSystem.Instance.Dispatch(eEventType.DestroyBlockT1, BlockEnum.HoldemTCPLogin);
				    return;
			    }
			    case -5:
			    {
				    if (MasterHoldem.Data.TableRules.IsPaid)
				    {
					    GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.NotEnoughMoney, OpenShopAndExitRoom, null, null));
				    }
				    else
				    {
					    GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.NotEnoughGold, ExitRoomNoGoldOnEnter, null, null));
				    }

				    GlobalEventSystem.Instance.Dispatch(eEventType.DestroyBlockT1, BlockEnum.HoldemTCPLogin);
				    return;
			    }
			    case -1:
			    {
				    if (!MasterHoldem.Data.TableRules.IsPaid)
				    {
					    GlobalEventSystem.Instance.Dispatch(eEventType.NoButtonT1, new DialogOptions(PopupMessages.InvalidGame, null, null, ExitRoomInvalidGame));
					    GlobalEventSystem.Instance.Dispatch(eEventType.DestroyBlockT1, BlockEnum.HoldemTCPLogin);
					    return;
				    }

				    // Paid rooms leave this switch on -1 and use the generic fallback after it.
				    break;
			    }
		    }

		    GlobalEventSystem.Instance.Dispatch(eEventType.DestroyBlockT1, BlockEnum.HoldemTCPLogin);
		    // A positive requested RoomNo means a specific room was asked for, so the list is
		    // refreshed and the room is reported unavailable. Otherwise the client falls back to
		    // creating a new room.
		    if (MasterHoldem.Data.TableRules.RoomNo > 0)
		    {
			    GlobalEventSystem.Instance.Dispatch(eEventType.UpdateHoldemRoomList);
			    GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.RoomUnavailable, ExitRoomUnavailable, null, null));
		    }
		    else
		    {
			    SendRoomMake();
		    }
	    }

	    /// <summary>
	    /// Handles the leave-room reply. On success it either continues a room move by joining the
	    /// next room, or fully leaves the table.
	    /// </summary>
	    protected override void RecvRoomOut(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8011(), checkUpdate: false);
		    RoomOutResponse packet = new RoomOutResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    if (packet.Result == 0)
		    {
			    // IsRoomMoving is set by RecvRoomMove before it sends the leave request; here it
			    // makes a successful leave continue with SendRoomInto instead of closing the
			    // table.
			    if (MasterHoldem.Data.IsRoomMoving)
			    {
				    SendRoomInto();
				    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvRoomMove);
			    }
			    else
			    {
				    GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_OutT1, MasterHoldem.Data.RoomNumber);
				    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvRoomOut);
			    }

			    return;
		    }

		    // Known failure codes get specific handling: -11 only shows a disconnect dialog, -4
		    // leaves, and -3 shows a balance dialog and then leaves. Other codes are only logged.
		    switch (packet.Result)
		    {
			    case -11:
			    {
				    GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.ServerDisconnected, null, null, null));
				    break;
			    }
			    case -4:
			    {
				    GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_OutT1, MasterHoldem.Data.RoomNumber);
				    break;
			    }
			    case -3:
			    {
				    if (MasterHoldem.Data.RoomSettings.IsPaid)
				    {
					    GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.NotEnoughMoney, () => GlobalEventSystem.Instance.Dispatch(eEventType.OnClickShop), null, null));
				    }
				    else
				    {
					    GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.NotEnoughGold, null, null, null));
				    }

				    GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_OutT1, MasterHoldem.Data.RoomNumber);
				    break;
			    }
		    }

		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8012() + packet.Result, checkUpdate: false);
	    }

	    /// <summary>
	    /// BigBlindStandBy becomes true only when the server returns result 0; any other result
	    /// clears it.
	    /// </summary>
	    protected virtual void RecvGameBlindStandBy(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8013(), checkUpdate: false);
		    BlindStandByResponse packet = new BlindStandByResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Data.BigBlindStandBy = packet.Result == 0;
	    }

	    /// <summary>
	    /// Handles the seat-reservation reply. It removes the BookingReady block raised in
	    /// SendGameBookingReady, then either rejects the reservation or records the reserved player
	    /// and status.
	    /// </summary>
	    protected virtual void RecvGameBookingReady(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8014(), checkUpdate: false);
		    GlobalEventSystem.Instance.Dispatch(eEventType.DestroyBlockT1, BlockEnum.BookingReady);
		    BookingReadyResponse packet = new BookingReadyResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    // A reservation is treated as failed when the seat is -1 or the reported balance is
		    // below the table's buy-in. For example, Money 900 against BuyIn 1000 is rejected even
		    // if a seat number came back.
		    if (packet.SeatNo == -1 || packet.Money < MasterHoldem.Data.TableRules.BuyIn)
		    {
			    MasterHoldem.Events.Dispatch(eHoldemEventType.UpdateActiveJoinButton);
			    // Every client refreshes its join button, but only the user the packet is about
			    // sees the shortage dialog.
			    if (packet.UserIdx == Global_Data.ServerInfo.UserIdx)
			    {
				    if (MasterHoldem.Data.RoomSettings.IsPaid)
				    {
					    MasterHoldem.Events.Dispatch(eHoldemEventType.OneButtonT1, new DialogOptions(PopupMessages.NotEnoughMoney, () => GlobalEventSystem.Instance.Dispatch(eEventType.OnClickHoldemShop), null, null));
				    }
				    else
				    {
					    MasterHoldem.Events.Dispatch(eHoldemEventType.OneButtonT1, new DialogOptions(PopupMessages.NotEnoughGold, null, null, null));
				    }
			    }

			    return;
		    }

		    // packet.SeatNo is used as an index into Seats, so on this path it must be a valid
		    // seat index, not -1.
		    MasterHoldem.Data.ReservedSeat = packet.ReservedSeat;
		    MasterHoldem.Data.SetPlayer(packet.SeatNo, packet.Player);
		    MasterHoldem.Data.Seats[packet.SeatNo].Status = (PlayerStatus)packet.Status;
		    // The reported balance goes into Money for paid rooms and into Gold for free rooms,
		    // and only for the local user.
		    if (packet.UserIdx == Global_Data.ServerInfo.UserIdx)
		    {
			    if (MasterHoldem.Data.RoomSettings.IsPaid)
			    {
				    Global_Data.ServerInfo.Money = packet.Money;
			    }
			    else
			    {
				    Global_Data.ServerInfo.Gold = packet.Money;
			    }
		    }

		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvBookingReadyT2, packet.SeatNo, packet.UserIdx);
	    }

	    /// <summary>
	    /// Handles the sit-down reply. The player record is stored first, under the index found for
	    /// the packet's user, before the result decides between the error path and the seated path.
	    /// RecvSeatOnT1 is dispatched once on every path.
	    /// </summary>
	    protected virtual void RecvGameSeatOn(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8015(), checkUpdate: false);
		    SeatOnResponse packet = new SeatOnResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    int result = packet.Result;
		    MasterHoldem.Data.SetPlayer(MasterHoldem.Data.IndexOfUser(packet.UserIdx), packet.Player);
		    // Either a negative result or a -1 seat counts as failure.
		    if (result < 0 || packet.SeatNo == -1)
		    {
			    if (packet.UserIdx == Global_Data.ServerInfo.UserIdx)
			    {
				    HoldemUtility.DispatchOneButtonEvent(MasterHoldem, result);
			    }

			    // Only the local user's -5 result goes on to the extra shortage dialog. Every
			    // other failure notifies listeners and returns here.
			    if (result != -5 || packet.UserIdx != Global_Data.ServerInfo.UserIdx)
			    {
				    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvSeatOnT1, packet.SeatNo);
				    return;
			    }

			    if (MasterHoldem.Data.RoomSettings.IsPaid)
			    {
				    MasterHoldem.Events.Dispatch(eHoldemEventType.OneButtonT1, new DialogOptions(PopupMessages.NotEnoughMoney, () => GlobalEventSystem.Instance.Dispatch(eEventType.OnClickHoldemShop), null, null));
			    }
			    else
			    {
				    MasterHoldem.Events.Dispatch(eHoldemEventType.OneButtonT1, new DialogOptions(PopupMessages.NotEnoughGold, null, null, null));
			    }
		    }
		    else
		    {
			    // A player who sits before the hand starts waits for it; one who sits mid-hand
			    // waits for the big blind.
			    MasterHoldem.Data.Seats[packet.SeatNo].Status = (MasterHoldem.Data.IsBeforeStart ? PlayerStatus.Waiting : PlayerStatus.WaitBigBlind);
			    // For the local user a sit-down also refreshes the daily money figures in paid
			    // rooms, switches the room status to Wait, copies both balances from the packet
			    // and updates the lobby display.
			    if (packet.UserIdx == Global_Data.ServerInfo.UserIdx)
			    {
				    if (MasterHoldem.Data.RoomSettings.IsPaid)
				    {
					    MasterHoldem.Events.Dispatch(eHoldemEventType.SendTodayMoney);
				    }

				    MasterHoldem.Data.UpdateRoomStatus(RoomStatusType.Wait);
				    Global_Data.ServerInfo.Gold = packet.Player.Gold;
				    Global_Data.ServerInfo.Money = packet.Player.Money;
				    GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_UpdateUserInfo);
				    GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_RecvGameSeatOnT1, MasterHoldem.Data.RoomStatus);
				    // firstRoomIntoCheck is cleared the first time the local user sits down.
				    if (MasterHoldem.firstRoomIntoCheck)
				    {
					    MasterHoldem.firstRoomIntoCheck = false;
				    }
			    }
		    }

		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvSeatOnT1, packet.SeatNo);
	    }

	    /// <summary>
	    /// Only failures for the local user are surfaced, as a two-button dialog showing the
	    /// failure code; successful seat-offs change nothing here.
	    /// </summary>
	    protected virtual void RecvGameSeatOff(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8016(), checkUpdate: false);
		    SeatOffResponse packet = new SeatOffResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    if (packet.Result < 0 && packet.UserIdx == Global_Data.ServerInfo.UserIdx)
		    {
			    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8017() + packet.Result, checkUpdate: false);
			    MasterHoldem.Events.Dispatch(eHoldemEventType.TwoButtonT1, new DialogOptions(StringTable.GetString8017() + packet.Result, null, null, null));
		    }
	    }

	    /// <summary>
	    /// Watching-state changes are applied only when they concern the local user; a nonzero
	    /// IsWatching other than 1 counts as false.
	    /// </summary>
	    protected virtual void RecvGameWatch(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8018(), checkUpdate: false);
		    WatchResponse packet = new WatchResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    if (packet.UserIdx == Global_Data.ServerInfo.UserIdx)
		    {
			    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvGameWatchT1, packet.IsWatching == 1);
		    }
	    }

	    /// <summary>
	    /// Handles away and return notices. Unknown users are ignored. Away state 0 marks the seat
	    /// as back and connected and records who returned; any other state sets HasActed on the
	    /// seat.
	    /// </summary>
	    protected virtual void RecvGameAway(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8019(), checkUpdate: false);
		    AwayResponse packet = new AwayResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    int awayState = packet.AwayState;
		    if (MasterHoldem.Data.FindSeat(packet.UserIdx, isSilent: false) == null)
		    {
			    return;
		    }

		    if (awayState == 0)
		    {
			    MasterHoldem.Data.FindSeat(packet.UserIdx, isSilent: false).HasActed = false;
			    MasterHoldem.Data.FindSeat(packet.UserIdx, isSilent: false).IsDisconnected = false;
			    MasterHoldem.Data.ReturnedUserIdx = packet.UserIdx;
		    }
		    else
		    {
			    MasterHoldem.Data.FindSeat(packet.UserIdx, isSilent: false).HasActed = true;
		    }

		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvGameAwayT1, MasterHoldem.Data.IndexOfUser(packet.UserIdx));
	    }

	    /// <summary>
	    /// Flags the user's seat as disconnected and announces its index so the seat view can
	    /// update.
	    /// </summary>
	    protected virtual void RecvGameDisconn(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8020(), checkUpdate: false);
		    DisconnectResponse packet = new DisconnectResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Data.FindSeat(packet.UserIdx, isSilent: false).IsDisconnected = true;
		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvGameDisconnT1, MasterHoldem.Data.IndexOfUser(packet.UserIdx));
	    }

	    /// <summary>
	    /// Handles a server maintenance notice. RemainSeconds arrives as a string and is parsed
	    /// with long.Parse, so non-numeric text throws and is logged by the dispatcher. Mode above
	    /// 0 shows a toast; otherwise a force-close toast is requested.
	    /// </summary>
	    protected virtual void RecvCheckServer(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8021(), checkUpdate: false);
		    CheckServerResponse packet = new CheckServerResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    // With no time left a mode above 0 shows the disconnect toast. Zero or negative mode
		    // requests the force-close toast instead.
		    if (long.Parse(packet.RemainSeconds) <= 0L)
		    {
			    if (packet.Mode > 0)
			    {
				    GlobalEventSystem.Instance.Dispatch(eEventType.ToastT1, PopupMessages.ServerDisconnected);
			    }
			    else
			    {
				    GlobalEventSystem.Instance.Dispatch(eEventType.ToastForceClose);
			    }

			    return;
		    }

		    long num = long.Parse(packet.RemainSeconds);
		    long num2 = 0L;
		    long num3 = 0L;
		    // Splits seconds into hours, minutes and seconds. For example, 3725 gives 62 minutes
		    // and 5 seconds, then 1 hour and 2 minutes. Values under 60 stay as seconds only, and
		    // minutes are split into hours only when there are at least 60.
		    if (num >= 60L)
		    {
			    num2 = num / 60L;
			    num %= 60L;
			    if (num2 >= 60L)
			    {
				    num3 = num2 / 60L;
				    num2 %= 60L;
			    }
		    }

		    // Each unit is added with its suffix only when it is above zero; a zero unit is
		    // replaced by StringTable.GetString127(). So 3600 seconds shows only the hour part.
		    string text = StringTable.GetString8022() + ((num3 > 0L) ? (num3 + StringTable.GetString8023()) : StringTable.GetString127()) + ((num2 > 0L) ? (num2 + StringTable.GetString8024()) : StringTable.GetString127()) + ((num > 0L) ? (num + StringTable.GetString8025()) : StringTable.GetString127()) + StringTable.CachedString7623();
		    if (packet.Mode > 0)
		    {
			    GlobalEventSystem.Instance.Dispatch(eEventType.ToastT1, text);
		    }
		    else
		    {
			    GlobalEventSystem.Instance.Dispatch(eEventType.ToastForceClose);
		    }
	    }

	    /// <summary>
	    /// Handles a rebuy notice for any player. It updates chips and table money, marks the seat
	    /// as sitting out until RecvGameRebuyResult clears it, and asks the connection manager to
	    /// refresh money.
	    /// </summary>
	    protected virtual void RecvGameRebuy(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8026(), checkUpdate: false);
		    Debug.LogError(StringTable.GetString8027());
		    RebuyResponse packet = new RebuyResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    // Only the local user's global Money is overwritten; other players change only through
		    // the seat setters.
		    if (packet.UserIdx == Global_Data.ServerInfo.UserIdx)
		    {
			    Global_Data.ServerInfo.Money = packet.Money;
		    }

		    MasterHoldem.Data.SetChipsByUser(packet.UserIdx, packet.Money);
		    MasterHoldem.Data.SetTableMoneyByUser(packet.UserIdx, packet.TableMoney);
		    // IsSitOut set here makes SendGameFinish hold back and set IsPaused while the local
		    // seat is sitting out.
		    MasterHoldem.Data.FindSeat(packet.UserIdx, isSilent: false).IsSitOut = true;
		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvGameRebuyT1, packet.UserIdx == Global_Data.ServerInfo.UserIdx);
		    ConnectionManager.HandleMessage(new ServerMessages.UpdateMoneyMessage());
	    }

	    /// <summary>
	    /// Handles the add-on reply for the local user. Success stores the new balance, table money
	    /// and add-on count. Failure shows dialogs. Both paths then refresh the daily money, the
	    /// add-on view and the account money.
	    /// </summary>
	    protected virtual void RecvGameAddOn(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8028(), checkUpdate: false);
		    AddOnResponse packet = new AddOnResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    // The success path always applies to Global_Data.ServerInfo.UserIdx; the packet
		    // carries no user index here.
		    if (packet.Result == 0)
		    {
			    if (MasterHoldem.Data.RoomSettings.IsPaid)
			    {
				    Global_Data.ServerInfo.Money = packet.Money;
			    }
			    else
			    {
				    Global_Data.ServerInfo.Gold = packet.Money;
			    }

			    MasterHoldem.Data.SetChipsByUser(Global_Data.ServerInfo.UserIdx, packet.Money);
			    MasterHoldem.Data.SetTableMoneyByUser(Global_Data.ServerInfo.UserIdx, packet.TableMoney);
			    MasterHoldem.Data.SetAddOnCount(Global_Data.ServerInfo.UserIdx, packet.AddOnCount);
		    }
		    else
		    {
			    // The generic dialog for the code is shown first; results 100 and 200 add a
			    // second, specific dialog.
			    HoldemUtility.DispatchOneButtonEvent(MasterHoldem, packet.Result);
			    if (packet.Result == 100)
			    {
				    MasterHoldem.Events.Dispatch(eHoldemEventType.OneButtonT1, new DialogOptions(PopupMessages.AddOnError100, null, null, null));
			    }
			    else if (packet.Result == 200)
			    {
				    MasterHoldem.Events.Dispatch(eHoldemEventType.OneButtonT1, new DialogOptions(PopupMessages.AddOnError200, null, null, null));
			    }
		    }

		    // These three notifications run after both success and failure, so the UI and money
		    // figures are refreshed either way.
		    MasterHoldem.Events.Dispatch(eHoldemEventType.SendTodayMoney);
		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvGameAddOn);
		    ConnectionManager.HandleMessage(new ServerMessages.UpdateMoneyMessage());
	    }

	    /// <summary>
	    /// A UserIdx of -1 means the packet carries no player, so nothing is updated; otherwise the
	    /// chips and table money are stored and RecvUserInfo is dispatched.
	    /// </summary>
	    protected virtual void RecvGameUserInfo(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8029(), checkUpdate: false);
		    UserInfoResponse packet = new UserInfoResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    if (packet.UserIdx != -1)
		    {
			    MasterHoldem.Data.SetChipsByUser(packet.UserIdx, packet.Info.Money);
			    MasterHoldem.Data.SetTableMoneyByUser(packet.UserIdx, packet.Info.TableMoney);
			    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvUserInfo);
		    }
	    }

	    /// <summary>
	    /// Handles a player leaving the table. The player is removed from the seats and the seat
	    /// index is announced with a flag telling whether it was the local user.
	    /// </summary>
	    protected virtual void RecvGameRoomOut(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8030(), checkUpdate: false);
		    GameRoomOutResponse packet = new GameRoomOutResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    // The seat index is read before RemovePlayer so that the event still carries the seat
		    // the user held.
		    int num = MasterHoldem.Data.IndexOfUser(packet.UserIdx);
		    MasterHoldem.Data.RemovePlayer(MasterHoldem.Data.IndexOfUser(packet.UserIdx), packet.UserIdx);
		    // When the local user is the one removed, the room switches to observer status, the
		    // daily money is refreshed and the init-status event fires again.
		    if (packet.UserIdx == Global_Data.ServerInfo.UserIdx)
		    {
			    MasterHoldem.Data.UpdateRoomStatus(RoomStatusType.Oberseve);
			    MasterHoldem.Events.Dispatch(eHoldemEventType.SendTodayMoney);
			    GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_RecvGameInitT1, MasterHoldem.Data.RoomStatus);
			    // In GameType.Holdem rooms, an OutReason of 1 for the local user also shows the
			    // balance-shortage dialog.
			    if (MasterHoldem.Data.TableRules.Kind == GameType.Holdem && packet.OutReason == 1)
			    {
				    if (MasterHoldem.Data.RoomSettings.IsPaid)
				    {
					    GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.NotEnoughMoney, () => GlobalEventSystem.Instance.Dispatch(eEventType.OnClickHoldemShop), null, null));
				    }
				    else
				    {
					    GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.NotEnoughGold, null, null, null));
				    }
			    }
		    }

		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvGameRoomOutT2, num, packet.UserIdx == Global_Data.ServerInfo.UserIdx);
	    }

	    /// <summary>
	    /// Stores the auto-rebuy setting; turning it off resets the amount to 0 so a stale amount
	    /// is not shown.
	    /// </summary>
	    private void RecvGameAutoRebuy(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8031(), checkUpdate: false);
		    AutoRebuyResponse packet = new AutoRebuyResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Data.RoomSettings.AutoRebuy = packet.IsOn == 1;
		    if (MasterHoldem.Data.RoomSettings.AutoRebuy)
		    {
			    MasterHoldem.Data.RoomSettings.AutoRebuyAmount = packet.Amount;
		    }
		    else
		    {
			    MasterHoldem.Data.RoomSettings.AutoRebuyAmount = 0;
		    }

		    MasterHoldem.Events.Dispatch(eHoldemEventType.SendTodayMoney);
		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvGameAutoRebuy);
	    }

	    /// <summary>
	    /// The room was closed by the server: the table is left and a dialog without buttons is
	    /// shown.
	    /// </summary>
	    protected virtual void RecvGameDestroy(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8032(), checkUpdate: false);
		    DestroyResponse packet = new DestroyResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_OutT1, MasterHoldem.Data.RoomNumber);
		    GlobalEventSystem.Instance.Dispatch(eEventType.NoButtonT1, new DialogOptions(PopupMessages.RoomDestroyed, null, null, null));
	    }

	    /// <summary>
	    /// Handles the move-room reply. When the move is granted and no hand is in progress,
	    /// IsRoomMoving is set and the room is left; RecvRoomOut then continues with SendRoomInto.
	    /// Otherwise only whether a move is possible is reported.
	    /// </summary>
	    private void RecvRoomMove(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8033(), checkUpdate: false);
		    RoomMoveResponse packet = new RoomMoveResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    // IsInGame is cleared by SendRoomMove and set by RecvGameInit, so a move granted after
		    // a new hand has started is reported, not carried out.
		    if (packet.Moving == 1 && !MasterHoldem.Data.IsInGame)
		    {
			    MasterHoldem.Data.IsRoomMoving = true;
			    SendRoomOut();
		    }
		    else
		    {
			    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvRoomMoveT1, packet.CanMove == 1);
		    }
	    }

	    /// <summary>
	    /// Marks the local player's current turn as passive, creating a TurnRequest if none exists.
	    /// RecvGameAntePlay and RecvGameBettingPlay carry this flag into the next TurnRequest.
	    /// </summary>
	    protected virtual void RecvGameBagUpdate(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8034(), checkUpdate: false);
		    GameBagResponse packet = new GameBagResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    if (packet.UserIdx == Global_Data.ServerInfo.UserIdx)
		    {
			    if (MasterHoldem.Data.CurrentTurn == null)
			    {
				    MasterHoldem.Data.CurrentTurn = new TurnRequest(true);
			    }
			    else
			    {
				    MasterHoldem.Data.CurrentTurn.IsPassive = true;
			    }
		    }
	    }

	    /// <summary>
	    /// Shows a player's opened hole cards. Cards are stored on the seat, a sound plays and the
	    /// seat is announced; for the local player the card views on the first user graphic are
	    /// also redrawn.
	    /// </summary>
	    protected virtual void RecvGameOpencard(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8035(), checkUpdate: false);
		    OpenCardResponse packet = new OpenCardResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    // IndexOfUser must find the packet's user here, because its result indexes Seats
		    // directly.
		    MasterHoldem.Data.Seats[MasterHoldem.Data.IndexOfUser(packet.UserIdx)].SetHandCards(packet.Cards);
		    MasterHoldem.LocalSound.PlaySound(Sound.LOBBY_Sound.CardOpen, false);
		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvCardOpenT1, MasterHoldem.Data.IndexOfUser(packet.UserIdx));
		    // Other players' opened cards stop here; only the local player's own card views are
		    // redrawn below.
		    if (MasterHoldem.Data.MySeat == null)
		    {
			    return;
		    }

		    if (MasterHoldem.Data.MySeat.UserIdx != packet.UserIdx)
		    {
			    return;
		    }

		    // Picks which views to redraw from the two card values, treating 0 as no card. A
		    // nonzero first card alone gives 0, a nonzero second card alone gives 1, and both give
		    // 2. With both zero the value stays -1 and no case matches.
		    int num = -1;
		    if (packet.Cards[0] != 0)
		    {
			    num = 0;
		    }

		    if (packet.Cards[1] != 0)
		    {
			    num = 1;
		    }

		    if (packet.Cards[0] != 0 && packet.Cards[1] != 0)
		    {
			    num = 2;
		    }

		    switch (num)
		    {
			    case 0:
			    {
				    MasterHoldem.GetUserPanel().GetUserGraphics()[0].GetCardViews()[0].SetCard(Sprite_Holdem.GetCardSpriteByIndex(packet.Cards[0]), isJoker: true, PlayerCardEffect: false, SoundPlay: true, 0);
				    break;
			    }
			    case 1:
			    {
				    MasterHoldem.GetUserPanel().GetUserGraphics()[0].GetCardViews()[1].SetCard(Sprite_Holdem.GetCardSpriteByIndex(packet.Cards[1]), isJoker: false, PlayerCardEffect: false, SoundPlay: true, 1);
				    break;
			    }
			    case 2:
			    {
				    MasterHoldem.GetUserPanel().GetUserGraphics()[0].GetCardViews()[0].SetCard(Sprite_Holdem.GetCardSpriteByIndex(packet.Cards[0]), isJoker: true, PlayerCardEffect: false, SoundPlay: true, 0);
				    MasterHoldem.GetUserPanel().GetUserGraphics()[0].GetCardViews()[1].SetCard(Sprite_Holdem.GetCardSpriteByIndex(packet.Cards[1]), isJoker: false, PlayerCardEffect: false, SoundPlay: true, 1);
				    break;
			    }
		    }
	    }

	    /// <summary>
	    /// Clears the sit-out flag that RecvGameRebuy set, whatever the result, and dispatches the
	    /// rebuy-result event.
	    /// </summary>
	    private void RecvGameRebuyResult(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8036(), checkUpdate: false);
		    RebuyResultResponse packet = new RebuyResultResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Data.FindSeat(packet.UserIdx, isSilent: false).IsSitOut = false;
		    if (packet.Result == 0)
		    {
			    Debug.Log(StringTable.GetString8037());
		    }

		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvGameRebuyResult);
	    }

	    /// <summary>
	    /// The emoticon is stored on the sender's seat and announced only while
	    /// Global_Data.VibrationOn is set; otherwise the packet is read and dropped.
	    /// </summary>
	    protected virtual void RecvGameEmoticon(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8038(), checkUpdate: false);
		    EmoticonResponse packet = new EmoticonResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    if (Global_Data.VibrationOn)
		    {
			    MasterHoldem.Data.SetEmoticonByUser(packet.UserIdx, new EmoticonData
			    {
				    EmoticonType = packet.Type,
				    EmoticonIndex = packet.Index,
				    EmoticonTargetIndex = packet.TargetIndex
			    });
			    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvEmoticon);
		    }
	    }

	    /// <summary>
	    /// Starts a new hand. IsInGame is set, the table is reset and room info is requested, and
	    /// the blinds, ante and options come from the packet. The pot is cleared and seats are
	    /// loaded, then the room status is chosen.
	    /// </summary>
	    protected virtual void RecvGameInit(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8039(), checkUpdate: false);
		    GameInitResponse packet = new GameInitResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Data.IsInGame = true;
		    Global_Data.LastRoomResult = 0;
		    MasterHoldem.Data.ResetTable();
		    // A room request is sent at each hand start; RecvGameFinish sends one at hand end as
		    // well.
		    MasterHoldem.SendRoomRequest();
		    // A pending room move continues here, because a new hand starting means the move was
		    // not finished before it.
		    if (MasterHoldem.Data.IsRoomMoving)
		    {
			    MasterHoldem.Events.Dispatch(eHoldemEventType.SendRoomOut);
		    }

		    MasterHoldem.Data.RoomSettings.IsPaid = packet.IsPaid != 0;
		    MasterHoldem.Data.RoomSettings.BigBlind = packet.BigBlind;
		    MasterHoldem.Data.RoomSettings.SmallBlind = packet.SmallBlind;
		    MasterHoldem.Data.RoomSettings.OptionEnabled = packet.OptionEnabled == 1;
		    MasterHoldem.Data.RoomSettings.Ante = packet.Ante;
		    MasterHoldem.Data.RoomSettings.GameOption = packet.GameOption;
		    MasterHoldem.Data.ActiveSeatPos = packet.DealerSeat;
		    MasterHoldem.Data.PotAmount = 0L;
		    // PotShares is set to null, not to an empty collection, so readers must handle null
		    // until the next pot packet arrives.
		    MasterHoldem.Data.PotShares = null;
		    // CurrentTurn can be null before any turn packet has arrived, so it is only re-enabled
		    // when present.
		    if (MasterHoldem.Data.CurrentTurn != null)
		    {
			    MasterHoldem.Data.CurrentTurn.CanAct = true;
		    }

		    // IsBeforeStart stays true until RecvGameStart; while it is set, RecvGameSeatOn seats
		    // new players as Waiting instead of WaitBigBlind.
		    MasterHoldem.Data.IsBeforeStart = true;
		    MasterHoldem.Data.SetPlayers(packet.Users);
		    MasterHoldem.Data.SetSeatChips(packet.Moneys);
		    MasterHoldem.Data.SetPlayerStatuses(packet.Statuses);
		    MasterHoldem.Data.SetSeatTableMoney(packet.TableMoneys);
		    // When no dealer seat results from the loaded data, the dealer icon is hidden.
		    if (!MasterHoldem.Data.HasDealer())
		    {
			    MasterHoldem.Events.Dispatch(eHoldemEventType.HideDealerIcon);
		    }

		    // The status is decided only after SetPlayers has loaded the seats: no local seat
		    // means observer, otherwise Wait.
		    if (MasterHoldem.Data.MySeat == null)
		    {
			    MasterHoldem.Data.UpdateRoomStatus(RoomStatusType.Oberseve);
		    }
		    else
		    {
			    MasterHoldem.Data.UpdateRoomStatus(RoomStatusType.Wait);
		    }

		    GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_RecvGameInitT1, MasterHoldem.Data.RoomStatus);
		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvGameInit);
		    ConnectionManager.HandleMessage(new ServerMessages.UpdateMoneyMessage());
	    }

	    /// <summary>
	    /// Rebuilds the whole table from one snapshot packet: blinds, seats, chips, pots, board
	    /// cards, acting seat, ranks and the local hand. It then picks the status the way a live
	    /// hand would.
	    /// </summary>
	    protected virtual void RecvGameSpectate(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8040(), checkUpdate: false);
		    SpectateResponse packet = new SpectateResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Data.ResetTable();
		    MasterHoldem.Data.RoomSettings.BigBlind = packet.BigBlind;
		    MasterHoldem.Data.RoomSettings.SmallBlind = packet.SmallBlind;
		    MasterHoldem.Data.RoomSettings.OptionEnabled = packet.OptionEnabled == 1;
		    MasterHoldem.Data.RoomSettings.GameOption = packet.GameOption;
		    MasterHoldem.Data.RoomSettings.Ante = packet.Ante;
		    MasterHoldem.Data.ActiveSeatPos = packet.DealerSeat;
		    MasterHoldem.Data.BigBlindSeat = packet.BigBlindSeat;
		    MasterHoldem.Data.SmallBlindSeat = packet.SmallBlindSeat;
		    // The snapshot is taken mid-hand, so IsBeforeStart is false, unlike in RecvGameInit.
		    MasterHoldem.Data.IsBeforeStart = false;
		    MasterHoldem.Data.IsActive = packet.CanCheck == 1;
		    MasterHoldem.Data.ShowdownCount = packet.Round;
		    MasterHoldem.Data.PotAmount = packet.PotMoney;
		    MasterHoldem.Data.PotShares = packet.SidePots;
		    MasterHoldem.Data.RoomSettings.IsPaid = packet.IsPaid != 0;
		    // The snapshot has no maximum time, so the timer is set up with the remaining time
		    // against a fixed maximum of 20.
		    MasterHoldem.Data.SetCurrentTurn(packet.TimeLeft, 20);
		    MasterHoldem.Data.SetPlayers(packet.Users);
		    MasterHoldem.Data.SetPlayerStatuses(packet.Statuses);
		    MasterHoldem.Data.SetSeatTableMoney(packet.TableMoneys);
		    MasterHoldem.Data.SetSeatTableMoney(packet.TableMoneys);
		    MasterHoldem.Data.SetLastAction(packet.LastActionUser, packet.LastAction);
		    MasterHoldem.Data.SetSeatChips(packet.Moneys);
		    MasterHoldem.Data.SetPots(packet.Pots);
		    MasterHoldem.Data.MergeCommunityCards(packet.BoardCards);
		    MasterHoldem.Data.SelectActingSeat(packet.TurnUser);
		    MasterHoldem.Data.Street = packet.MaxRank;
		    MasterHoldem.Data.SetSeatScores(packet.HandRanks);
		    if (MasterHoldem.Data.MySeat != null)
		    {
			    MasterHoldem.Data.MySeat.SetHandCards(packet.HandCards);
		    }

		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvGameSpectate);
		    MasterHoldem.Events.Dispatch(eHoldemEventType.UpdateTimer);
		    // The status is chosen after seats and turn are loaded: no local seat gives observer,
		    // the local user as TurnUser gives MyTurn, and anyone else's turn gives Wait.
		    if (MasterHoldem.Data.MySeat == null)
		    {
			    MasterHoldem.Data.UpdateRoomStatus(RoomStatusType.Oberseve);
		    }
		    else if (packet.TurnUser == Global_Data.ServerInfo.UserIdx)
		    {
			    MasterHoldem.Data.UpdateRoomStatus(RoomStatusType.MyTurn);
		    }
		    else
		    {
			    MasterHoldem.Data.UpdateRoomStatus(RoomStatusType.Wait);
		    }

		    GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_RecvGameInitT1, MasterHoldem.Data.RoomStatus);
		    ConnectionManager.HandleMessage(new ServerMessages.UpdateMoneyMessage());
	    }

	    /// <summary>
	    /// Records the game number and statuses and clears IsBeforeStart, so later sit-downs wait
	    /// for the big blind.
	    /// </summary>
	    protected virtual void RecvGameStart(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8041(), checkUpdate: false);
		    GameStartResponse packet = new GameStartResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Data.GameNo = packet.GameNo;
		    MasterHoldem.Data.SetPlayerStatuses(packet.Statuses);
		    MasterHoldem.Data.IsBeforeStart = false;
		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvGameStart);
	    }

	    /// <summary>
	    /// Stores the dealer seat in ActiveSeatPos and tells listeners to show it.
	    /// </summary>
	    protected virtual void RecvGameDealer(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8042(), checkUpdate: false);
		    DealerResponse packet = new DealerResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Data.ActiveSeatPos = packet.DealerSeat;
		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvGameDealerT1, true);
	    }

	    /// <summary>
	    /// Handles the ante bets. No seat is acting during antes, so ActingSeat is cleared before
	    /// the pot, bets and table money are updated.
	    /// </summary>
	    protected virtual void RecvGameAnteBeting(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8043(), checkUpdate: false);
		    AnteBetResponse packet = new AnteBetResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Data.ActingSeat = null;
		    MasterHoldem.Data.PotAmount = packet.PotMoney;
		    MasterHoldem.Data.SetSeatBets(packet.Bets);
		    MasterHoldem.Data.SetSeatTableMoney(packet.TableMoneys);
		    // The ante sound plays only when the local player has a seat with Playing status.
		    if (MasterHoldem.Data.MySeat != null && MasterHoldem.Data.MySeat.Status == PlayerStatus.Playing)
		    {
			    MasterHoldem.LocalSound.PlaySound(Sound.LOBBY_Sound.Ante, false);
		    }

		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvAnteBet);
	    }

	    /// <summary>
	    /// Closes the ante round. Bets are moved into the pots, seat bets are zeroed, actions
	    /// cleared, and a new TurnRequest starts the next round.
	    /// </summary>
	    protected virtual void RecvGameAntePlay(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8044(), checkUpdate: false);
		    AntePlayResponse packet = new AntePlayResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Data.PotShares = packet.SidePots;
		    MasterHoldem.Data.PotAmount = packet.PotMoney;
		    MasterHoldem.Data.CollectBets(packet.CollectedBets, packet.Pots);
		    MasterHoldem.Data.SetPots(packet.Pots);
		    MasterHoldem.Data.SetSeatBetsWithValue(packet.Bets, 0L);
		    MasterHoldem.Data.ClearSeatActions();
		    // The pot object's current position is stored as DealerOffset for later use.
		    MasterHoldem.Data.DealerOffset = MasterHoldem.Data.PotObject.transform.position;
		    // The passive flag set by RecvGameBagUpdate survives the new TurnRequest; with no
		    // previous turn it starts as false.
		    bool isMyAction = MasterHoldem.Data.CurrentTurn != null && MasterHoldem.Data.CurrentTurn.IsPassive;
		    MasterHoldem.Data.CurrentTurn = new TurnRequest(isMyAction);
		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvAntePlay);
	    }

	    /// <summary>
	    /// Applies one blind post. IsSmallBlind 1 goes through SetButtonByUser and any other value
	    /// through SetBigBlindByUser, and then table money, bet and turn flag are updated for the
	    /// same user.
	    /// </summary>
	    protected virtual void RecvGameBlindBeting(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8045(), checkUpdate: false);
		    BlindBetResponse packet = new BlindBetResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Data.PotAmount = packet.PotMoney;
		    MasterHoldem.LocalSound.PlaySound(Sound.LOBBY_Sound.Chip, false);
		    if (packet.IsSmallBlind == 1)
		    {
			    MasterHoldem.Data.SetButtonByUser(packet.UserIdx, packet.Amount);
		    }
		    else
		    {
			    MasterHoldem.Data.SetBigBlindByUser(packet.UserIdx, packet.Amount);
		    }

		    MasterHoldem.Data.SetTableMoneyByUser(packet.UserIdx, packet.TableMoney);
		    MasterHoldem.Data.SetBetByUser(packet.UserIdx, packet.Amount, packet.Amount);
		    // The turn-request flag is set to true for other players and false for the local user.
		    MasterHoldem.Data.SetTurnRequestFlag(packet.UserIdx, packet.UserIdx != Global_Data.ServerInfo.UserIdx);
		    if (packet.IsSmallBlind == 1)
		    {
			    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvSmallBlindT1, 8);
		    }
		    else
		    {
			    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvBigBlindT1, 7);
		    }
	    }

	    /// <summary>
	    /// Applies posted blinds for several seats at once: pot, dealer flags per user, bets and
	    /// table money.
	    /// </summary>
	    protected virtual void RecvGamePostBlindBeting(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8046(), checkUpdate: false);
		    PostBlindResponse packet = new PostBlindResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Data.PotAmount = packet.PotMoney;
		    MasterHoldem.LocalSound.PlaySound(Sound.LOBBY_Sound.Chip, false);
		    MasterHoldem.Data.SetSeatDealerFlags(packet.Users);
		    MasterHoldem.Data.SetSeatBets(packet.Bets);
		    MasterHoldem.Data.SetSeatTableMoney(packet.TableMoneys);
		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvPostBlindT1, 6);
	    }

	    /// <summary>
	    /// Deals the hole cards. Pot, hand number, statuses, bets, table money and pots are
	    /// updated, then the local player's cards, and finally the room status.
	    /// </summary>
	    protected virtual void RecvGamePreFlop(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8047(), checkUpdate: false);
		    PreflopResponse packet = new PreflopResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Data.PotAmount = packet.PotMoney;
		    MasterHoldem.Data.HandNo = packet.HandNo;
		    MasterHoldem.Data.ShowdownCount = 2;
		    MasterHoldem.Data.SetPlayerStatuses(packet.Statuses);
		    MasterHoldem.Data.SetSeatBets(packet.Bets);
		    MasterHoldem.Data.SetSeatTableMoney(packet.TableMoneys);
		    MasterHoldem.Data.SetPots(packet.Pots);
		    // Only a seated local player has hole cards to store.
		    if (MasterHoldem.Data.MySeat != null)
		    {
			    MasterHoldem.Data.MySeat.SetHandCards(packet.HandCards);
		    }

		    if (MasterHoldem.Data.CurrentTurn != null)
		    {
			    MasterHoldem.Data.CurrentTurn.CanAct = true;
		    }

		    // A first card of -1 or 0 is treated as holding no cards, so a seated player who was
		    // not dealt in gets Wait instead of Preflop.
		    if (MasterHoldem.Data.MySeat == null)
		    {
			    MasterHoldem.Data.UpdateRoomStatus(RoomStatusType.Oberseve);
		    }
		    else if (MasterHoldem.Data.MySeat.Cards[0] == -1 || MasterHoldem.Data.MySeat.Cards[0] == 0)
		    {
			    MasterHoldem.Data.UpdateRoomStatus(RoomStatusType.Wait);
		    }
		    else
		    {
			    MasterHoldem.Data.UpdateRoomStatus(RoomStatusType.Preflop);
		    }

		    GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_RecvPreflopT1, MasterHoldem.Data.RoomStatus);
		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvPreflop);
	    }

	    /// <summary>
	    /// The flop merges a set of board cards, while turn and river below each add a single card.
	    /// All three refresh the hand ranks, set Street from MaxRank and re-enable acting.
	    /// </summary>
	    protected virtual void RecvGameFlop(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8048(), checkUpdate: false);
		    FlopResponse packet = new FlopResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Data.MergeCommunityCards(packet.Cards);
		    MasterHoldem.Data.SetSeatScores(packet.HandRanks);
		    MasterHoldem.Data.Street = packet.MaxRank;
		    if (MasterHoldem.Data.CurrentTurn != null)
		    {
			    MasterHoldem.Data.CurrentTurn.CanAct = true;
		    }

		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvFlop);
	    }

	    protected virtual void RecvGameTurn(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8049(), checkUpdate: false);
		    TurnResponse packet = new TurnResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Data.AddCommunityCard(packet.Card);
		    MasterHoldem.Data.SetSeatScores(packet.HandRanks);
		    MasterHoldem.Data.Street = packet.MaxRank;
		    if (MasterHoldem.Data.CurrentTurn != null)
		    {
			    MasterHoldem.Data.CurrentTurn.CanAct = true;
		    }

		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvTurn);
	    }

	    protected virtual void RecvGameRiver(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8050(), checkUpdate: false);
		    RiverResponse packet = new RiverResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Data.AddCommunityCard(packet.Card);
		    MasterHoldem.Data.SetSeatScores(packet.HandRanks);
		    MasterHoldem.Data.Street = packet.MaxRank;
		    if (MasterHoldem.Data.CurrentTurn != null)
		    {
			    MasterHoldem.Data.CurrentTurn.CanAct = true;
		    }

		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvRiver);
	    }

	    /// <summary>
	    /// Showdown stores the final pots, board, ranks, round and winners, and disables acting so
	    /// no bet input is accepted.
	    /// </summary>
	    protected virtual void RecvGameShowDown(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8051(), checkUpdate: false);
		    ShowdownResponse packet = new ShowdownResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Data.SetPots(packet.Pots);
		    MasterHoldem.Data.MergeCommunityCards(packet.Cards);
		    MasterHoldem.Data.SetSeatScores(packet.HandRanks);
		    MasterHoldem.Data.Street = packet.MaxRank;
		    if (MasterHoldem.Data.CurrentTurn != null)
		    {
			    MasterHoldem.Data.CurrentTurn.CanAct = false;
		    }

		    MasterHoldem.Data.ShowdownCount = packet.Round;
		    MasterHoldem.Data.ShowdownWinners = packet.Winners;
		    MasterHoldem.Data.ShowdownResults = packet.Results;
		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvShowdown);
	    }

	    /// <summary>
	    /// The insurance, jackpot and payout packets are not stored in the table data; each packet
	    /// object is passed as the payload of its event.
	    /// </summary>
	    protected virtual void RecvGameInsurance(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8052(), checkUpdate: false);
		    InsuranceNotice packet = new InsuranceNotice();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvInsurance, packet);
	    }

	    protected virtual void RecvGameInsuranceResult(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8053(), checkUpdate: false);
		    InsuranceResult packet = new InsuranceResult();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvInsuranceResult, packet);
	    }

	    protected virtual void RecvGameInsurancePayout(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8054(), checkUpdate: false);
		    InsurancePayoutNotice packet = new InsurancePayoutNotice();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvInsurancePayout, packet);
	    }

	    protected virtual void RecvGameJackpot(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8055(), checkUpdate: false);
		    JackpotNotice packet = new JackpotNotice();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvJackpot, packet);
	    }

	    protected virtual void RecvGameBadbeatJackpotUser(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8056(), checkUpdate: false);
		    BadBeatJackpotNotice packet = new BadBeatJackpotNotice();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvBBJackpotuser, packet);
	    }

	    protected virtual void RecvGameRoyalFlushJackpotUser(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8057(), checkUpdate: false);
		    RoyalFlushJackpotNotice packet = new RoyalFlushJackpotNotice();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvRFJackpotuser, packet);
	    }

	    /// <summary>
	    /// Marks a known user's seat as LeftSeat with HasActed set, and reuses the away event to
	    /// refresh that seat.
	    /// </summary>
	    protected virtual void RecvGameLeftSeat(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8058(), checkUpdate: false);
		    LeftSeatResponse packet = new LeftSeatResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    if (MasterHoldem.Data.FindSeat(packet.UserIdx, isSilent: false) == null)
		    {
			    return;
		    }

		    MasterHoldem.Data.FindSeat(packet.UserIdx, isSilent: false).HasActed = true;
		    MasterHoldem.Data.FindSeat(packet.UserIdx, isSilent: false).Status = PlayerStatus.LeftSeat;
		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvGameAwayT1, MasterHoldem.Data.IndexOfUser(packet.UserIdx));
	    }

	    /// <summary>
	    /// Undoes a left-seat mark: the seat is back and connected, returns to Playing status and
	    /// is recorded as the returned user. The away event is reused for the redraw.
	    /// </summary>
	    protected virtual void RecvGameLeftSeatCancel(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8059(), checkUpdate: false);
		    LeftSeatCancelResponse packet = new LeftSeatCancelResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    if (MasterHoldem.Data.FindSeat(packet.UserIdx, isSilent: false) == null)
		    {
			    return;
		    }

		    MasterHoldem.Data.FindSeat(packet.UserIdx, isSilent: false).HasActed = false;
		    MasterHoldem.Data.FindSeat(packet.UserIdx, isSilent: false).IsDisconnected = false;
		    MasterHoldem.Data.ReturnedUserIdx = packet.UserIdx;
		    MasterHoldem.Data.FindSeat(packet.UserIdx, isSilent: false).Status = PlayerStatus.Playing;
		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvGameAwayT1, MasterHoldem.Data.IndexOfUser(packet.UserIdx));
	    }

	    /// <summary>
	    /// Ends a hand. It stores finish data, computes winners and sets Finish status. It
	    /// announces the round, posts a chat line and requests room and user info, then runs
	    /// consistency checks that only log notices.
	    /// </summary>
	    protected virtual void RecvGameFinish(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8060(), checkUpdate: false);
		    FinishResponse packet = new FinishResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Data.FinishInfo = packet.Info;
		    // Street becomes the highest rank in Ranks, starting from 0. For example {3, 7, 0}
		    // gives 7, and an empty or all-negative array gives 0.
		    int num = 0;
		    foreach (int num2 in packet.Ranks)
		    {
			    if (num2 > num)
			    {
				    num = num2;
			    }
		    }

		    MasterHoldem.Data.Street = num;
		    MasterHoldem.Data.ResultData = packet.ResultData;
		    // PrepareFinish runs before bets and pots are applied and before ComputeWinners, which
		    // fills PlayersByRank and CurrentRound used below.
		    MasterHoldem.Data.PrepareFinish();
		    MasterHoldem.Data.SetSeatBets(packet.Bets);
		    MasterHoldem.Data.SetPots(packet.Pots);
		    MasterHoldem.Data.ComputeWinners(packet.WinMoneys, packet.HandCards, packet.BestCards, packet.WinFlags, packet.Ranks);
		    MasterHoldem.Data.UpdateRoomStatus(RoomStatusType.Finish);
		    MasterHoldem.Data.MinRound = MasterHoldem.Data.CurrentRound;
		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvFinishT1, MasterHoldem.Data.CurrentRound);
		    // Builds the chat text from every nick in PlayersByRank, each followed by
		    // StringTable.GetString317(). TrimEnd(',') removes only trailing comma characters.
		    string text = StringTable.GetString127();
		    foreach (KeyValuePair<int, List<PlayerSeat>> item in MasterHoldem.Data.PlayersByRank)
		    {
			    List<PlayerSeat> value = item.Value;
			    foreach (PlayerSeat item2 in value)
			    {
				    text = text + item2.GetNick() + StringTable.GetString317();
			    }
		    }

		    text = text.TrimEnd(',');
		    ChatMessage chatMessage = new ChatMessage();
		    chatMessage.Name = StringTable.GetString8061();
		    chatMessage.Text = text + StringTable.GetString8062();
		    MasterHoldem.chatManager.AddMessage(chatMessage);
		    MasterHoldem.SendRoomRequest();
		    // Open popups are closed only for GameType.Holdem and GameType.HoldemGold tables.
		    if (MasterHoldem.Data.TableRules.Kind == GameType.Holdem || MasterHoldem.Data.TableRules.Kind == GameType.HoldemGold)
		    {
			    MasterHoldem.Events.Dispatch(eHoldemEventType.RoomInCloseAllPopup);
		    }

		    NetworkClient.Send(RequestFactory.CreateUserInfoRequest());
		    // Logs a notice for any seat whose nonzero bet equals its win amount while the seat is
		    // not AllIn. Bets and WinMoneys are indexed alike, so WinMoneys must be at least as
		    // long as Bets.
		    for (int j = 0; j < packet.Bets.Length; j++)
		    {
			    if (packet.Bets[j] != 0L && packet.Bets[j] == packet.WinMoneys[j] && MasterHoldem.Data.Seats[j].Status != PlayerStatus.AllIn)
			    {
				    HoldemUtility.LogTaggedNotice(StringTable.GetString8063(), StringTable.GetString8064());
			    }
		    }

		    // With a single player at MinRound, a seat flagged as winner with a negative win
		    // amount is logged.
		    if (MasterHoldem.Data.PlayersByRank[MasterHoldem.Data.MinRound].Count == 1)
		    {
			    for (int i = 0; i < packet.WinFlags.Length; i++)
			    {
				    if (packet.WinFlags[i] == 1 && packet.WinMoneys[i] < 0)
				    {
					    HoldemUtility.LogTaggedNotice(StringTable.GetString8063(), StringTable.GetString8065());
				    }
			    }
		    }

		    // The balance check below only concerns the local player, so observers return here.
		    if (MasterHoldem.Data.MySeat == null)
		    {
			    return;
		    }

		    // For the local seat, the TableMoney from CloneForSeat plus the win amount must equal
		    // the seat's current TableMoney. For example, 1000 plus 200 against 1200 logs nothing,
		    // while against 1150 it logs all three values.
		    for (int k = 0; k < packet.WinMoneys.Length; k++)
		    {
			    if (MasterHoldem.Data.Seats[k].UserIdx == MasterHoldem.Data.MySeat.UserIdx)
			    {
				    long tableMoney = MasterHoldem.Data.MySeat.CloneForSeat().TableMoney;
				    long num3 = packet.WinMoneys[k];
				    long tableMoney2 = MasterHoldem.Data.MySeat.TableMoney;
				    if (tableMoney + num3 != tableMoney2)
				    {
					    string message = StringTable.GetString8066() + tableMoney + StringTable.GetString8067() + num3 + StringTable.GetString8068() + tableMoney2;
					    HoldemUtility.LogTaggedNotice(StringTable.GetString8005(), message);
				    }

				    break;
			    }
		    }
	    }

	    /// <summary>
	    /// Moves the acting marker to the user whose turn it now is.
	    /// </summary>
	    protected virtual void RecvTurnUser(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8069(), checkUpdate: false);
		    TurnUserResponse packet = new TurnUserResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Data.SelectActingSeat(packet.UserIdx);
		    MasterHoldem.Events.Dispatch(eHoldemEventType.TurnPlayer);
	    }

	    /// <summary>
	    /// Updates the turn timer on each tick. The warning sound fires once the remaining time
	    /// reaches exactly 5; for example, MaxTime 20 and Time 15 triggers it.
	    /// </summary>
	    protected virtual void RecvTimerUpdate(GCHandle pinnedPacket)
	    {
		    TimerResponse packet = new TimerResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Data.SetCurrentTurn(packet.Time, packet.MaxTime);
		    MasterHoldem.Events.Dispatch(eHoldemEventType.UpdateTimer);
		    if (packet.MaxTime - packet.Time == 5)
		    {
			    MasterHoldem.Events.Dispatch(eHoldemEventType.TimerSoundPlayer);
		    }
	    }

	    /// <summary>
	    /// Stores the call and raise limits for the acting user and whether checking is allowed.
	    /// When the acting seat is the local player, the status becomes MyTurn.
	    /// </summary>
	    protected virtual void RecvGameBetting(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8070(), checkUpdate: false);
		    BettingResponse packet = new BettingResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Data.SetBettingInfo(packet.UserIdx, packet.CallAmount, packet.MinRaise, packet.MaxRaise);
		    MasterHoldem.Data.IsActive = packet.CanCheck == 1;
		    // ActingSeat is read right after SetBettingInfo and is dereferenced, so it must be set
		    // by the time this packet arrives.
		    if (MasterHoldem.Data.ActingSeat.UserIdx == Global_Data.ServerInfo.UserIdx)
		    {
			    // The turn sound is skipped while the local seat has HasActed set, which
			    // RecvGameAway and RecvGameLeftSeat also set.
			    if (!MasterHoldem.Data.MySeat.HasActed)
			    {
				    Global_Sound.instance.PlaySfx(Sound.LOBBY_Sound.MyTurn, false);
			    }

			    MasterHoldem.Data.UpdateRoomStatus(RoomStatusType.MyTurn);
			    GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_RecvBettingT1, MasterHoldem.Data.RoomStatus);
		    }

		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvBetting);
	    }

	    /// <summary>
	    /// Applies one player's betting action: pot, acting seat, table money, action, bet totals
	    /// and sound. It then adjusts turn state and, when the action was the local player's, the
	    /// local status.
	    /// </summary>
	    protected virtual void RecvGameBettingResult(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8071(), checkUpdate: false);
		    BettingResultResponse packet = new BettingResultResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    // A local action of 0 during a pending room move sends the leave request.
		    if (packet.UserIdx == Global_Data.ServerInfo.UserIdx && packet.Action == 0 && MasterHoldem.Data.IsRoomMoving)
		    {
			    MasterHoldem.Events.Dispatch(eHoldemEventType.SendRoomOut);
		    }

		    MasterHoldem.Data.PotAmount = packet.PotMoney;
		    MasterHoldem.Data.SelectActingSeat(packet.UserIdx);
		    MasterHoldem.Data.SetTableMoneyByUser(packet.UserIdx, packet.TableMoney);
		    MasterHoldem.Data.SetAction(packet.UserIdx, packet.Action, packet.ActionMoney);
		    MasterHoldem.Data.SetBetByUser(packet.UserIdx, packet.BetAmount, packet.TotalBet);
		    MasterHoldem.LocalSound.PlayBetSound(packet);
		    bool flag = packet.Action == 4;
		    // Another player's action 3 or 4 lets the local player act again, creating a
		    // TurnRequest if none exists.
		    if (packet.UserIdx != Global_Data.ServerInfo.UserIdx)
		    {
			    if (packet.Action == 3 || packet.Action == 4)
			    {
				    if (MasterHoldem.Data.CurrentTurn == null)
				    {
					    MasterHoldem.Data.CurrentTurn = new TurnRequest(false);
				    }

				    MasterHoldem.Data.CurrentTurn.CanAct = true;
			    }
		    }

		    // Action 4 marks the user as AllIn; RecvGameFinish skips AllIn seats in its bet check.
		    if (flag)
		    {
			    MasterHoldem.Data.SetStatusByUser(packet.UserIdx, PlayerStatus.AllIn);
		    }

		    // After the local player's action 0 the show-card button is hidden.
		    if (packet.UserIdx == Global_Data.ServerInfo.UserIdx && packet.Action == 0)
		    {
			    MasterHoldem.Events.Dispatch(eHoldemEventType.ActiveShowCardBtnT1, false);
		    }

		    // When the acting seat is the local player, their turn ends: action 0 gives Wait and
		    // any other action gives MyTurnEnd, and HeroFlag is cleared. CurrentTurn must not be
		    // null here.
		    if (MasterHoldem.Data.ActingSeat.UserIdx == Global_Data.ServerInfo.UserIdx)
		    {
			    RoomStatusType status = RoomStatusType.Wait;
			    if (packet.Action != 0)
			    {
				    status = RoomStatusType.MyTurnEnd;
			    }

			    MasterHoldem.Data.CurrentTurn.HeroFlag = 0;
			    MasterHoldem.Data.UpdateRoomStatus(status);
			    GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_RecvBettingT1, MasterHoldem.Data.RoomStatus);
		    }

		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvBettingResult);
	    }

	    /// <summary>
	    /// Closes a betting round. The acting seat is cleared, side pots and pot set, bets
	    /// collected into the pots and seat bets zeroed. Actions are cleared and a fresh
	    /// TurnRequest keeps the passive flag.
	    /// </summary>
	    protected virtual void RecvGameBettingPlay(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8072(), checkUpdate: false);
		    BettingPlayResponse packet = new BettingPlayResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    MasterHoldem.Data.ActingSeat = null;
		    MasterHoldem.Data.PotShares = packet.SidePots;
		    MasterHoldem.Data.PotAmount = packet.PotMoney;
		    MasterHoldem.Data.SetSeatBets(packet.CollectedBets);
		    MasterHoldem.Data.SetSeatBetsWithValue(packet.Bets, 0L);
		    MasterHoldem.Data.ClearSeatActions();
		    bool isMyAction = MasterHoldem.Data.CurrentTurn != null && MasterHoldem.Data.CurrentTurn.IsPassive;
		    MasterHoldem.Data.CurrentTurn = new TurnRequest(isMyAction);
		    // ShowCardButton 1 shows the button and 2 hides it; any other value leaves it
		    // unchanged.
		    if (packet.ShowCardButton == 1 || packet.ShowCardButton == 2)
		    {
			    MasterHoldem.Events.Dispatch(eHoldemEventType.ActiveShowCardBtnT1, packet.ShowCardButton == 1);
		    }

		    MasterHoldem.Data.CollectBets(packet.CollectedBets, packet.Pots);
		    MasterHoldem.Data.SetPots(packet.Pots);
		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvBettingPlay);
	    }

	    /// <summary>
	    /// Stores the balance and the daily amount and limit in Global_Data; the packet's
	    /// TodayMoney goes to Amount2 and TodayLimit to Amount1.
	    /// </summary>
	    protected virtual void RecvGameTodayMoney(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8073(), checkUpdate: false);
		    TodayMoneyResponse packet = new TodayMoneyResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
		    Global_Data.ServerInfo.Money = packet.Money;
		    Global_Data.Amount2 = packet.TodayMoney;
		    Global_Data.Amount1 = packet.TodayLimit;
		    MasterHoldem.Events.Dispatch(eHoldemEventType.RecvTodayMoney);
	    }

	    private void RecvFreeCharge(GCHandle pinnedPacket)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8074(), checkUpdate: false);
		    FreeChargeResponse packet = new FreeChargeResponse();
		    Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
	    }

	    /// <summary>
	    /// The Send methods in this class share one pattern: the header size is Marshal.SizeOf of
	    /// the request struct, so the length sent with SendBytes matches the bytes that
	    /// StructToBytes produces.
	    /// </summary>
	    protected override void SendLogin()
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString134(), checkUpdate: false);
		    LoginRequest request = new LoginRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(LoginRequest));
		    request.Header.nType = 5001;
		    // The login carries the tag kept in ServerInfo, the last login token and the channel
		    // from the table rules.
		    request.UserTag = Global_Data.ServerInfo.Tag;
		    request.Token = Global_Data.LastLoginToken;
		    request.Version = 20230925;
		    request.ChannelNo = MasterHoldem.Data.TableRules.Channel;
		    request.DeviceType = Global_Data.DeviceType;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    /// <summary>
	    /// Asks to join a room using the table rules. Room number, stake, paid flag, friend room,
	    /// previous room, ante, seat count and channel are all taken from the rules and global
	    /// data.
	    /// </summary>
	    protected override void SendRoomInto()
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8075(), checkUpdate: false);
		    RoomInfo request = new RoomInfo();
		    request.Header.nSize = Marshal.SizeOf(typeof(RoomInfo));
		    request.Header.nType = 5102;
		    request.RoomNo = MasterHoldem.Data.TableRules.RoomNo;
		    request.StakeLevel = (int)MasterHoldem.Data.TableRules.BigBlind;
		    request.IsPaid = (MasterHoldem.Data.TableRules.IsPaid ? 1 : 0);
		    // The friend room number is sent only for friend tables; others send -1.
		    request.FriendRoomNo = ((!MasterHoldem.Data.TableRules.IsFriend) ? (-1) : MasterHoldem.Data.TableRules.FriendRoomNo);
		    // During a room move the last room of the same paid/free kind is sent as PrevRoomNo;
		    // otherwise -1.
		    request.PrevRoomNo = ((!MasterHoldem.Data.IsRoomMoving) ? (-1) : (MasterHoldem.Data.TableRules.IsPaid ? Global_Data.LastPaidRoomNo : Global_Data.LastFreeRoomNo));
		    request.Ante = (int)MasterHoldem.Data.TableRules.Ante;
		    // Closed tables ask for 6 seats and others for 9, the same rule as in SendRoomMake.
		    request.MaxSeats = (MasterHoldem.Data.TableRules.IsClosed ? 6 : 9);
		    request.ChannelNo = MasterHoldem.Data.TableRules.Channel;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    /// <summary>
	    /// Asks the server to create a room; RoomNo -1 means none is chosen yet. Its other fields
	    /// follow SendRoomInto.
	    /// </summary>
	    protected override void SendRoomMake()
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8076(), checkUpdate: false);
		    RoomMakeInfo request = new RoomMakeInfo();
		    request.Header.nSize = Marshal.SizeOf(typeof(RoomMakeInfo));
		    request.Header.nType = 5101;
		    request.RoomNo = -1;
		    request.IsPaid = (MasterHoldem.Data.TableRules.IsPaid ? 1 : 0);
		    request.IsFriend = (byte)(MasterHoldem.Data.TableRules.IsFriend ? 1 : 0);
		    request.StakeLevel = (int)MasterHoldem.Data.TableRules.BigBlind;
		    request.Ante = (int)MasterHoldem.Data.TableRules.Ante;
		    request.MaxSeats = (MasterHoldem.Data.TableRules.IsClosed ? 6 : 9);
		    request.ChannelNo = MasterHoldem.Data.TableRules.Channel;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    /// <summary>
	    /// The leave request has no fields besides the header; RecvRoomOut decides whether a move
	    /// continues.
	    /// </summary>
	    protected override void SendRoomOut()
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8077(), checkUpdate: false);
		    RoomOutRequest request = new RoomOutRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(RoomOutRequest));
		    request.Header.nType = 5103;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    /// <summary>
	    /// Sends a ping once at least 4 seconds of frame time have built up. The timer resets to 0,
	    /// so any overshoot past 4 seconds is dropped and the interval is a bit longer than 4
	    /// seconds.
	    /// </summary>
	    protected override void SendPingIfDue()
	    {
		    pingTimer += Time.deltaTime;
		    if (pingTimer >= 4f)
		    {
			    pingTimer = 0f;
			    PingRequest request = new PingRequest();
			    request.Header.nSize = Marshal.SizeOf(typeof(PingRequest));
			    request.Header.nType = 5004;
			    byte[] array = StructToBytes(request);
			    SendBytes(array, request.Header.nSize);
		    }
	    }

	    /// <summary>
	    /// Requests a seat reservation and raises the BookingReady block, which
	    /// RecvGameBookingReady removes.
	    /// </summary>
	    protected void SendGameBookingReady(int pos)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8078(), checkUpdate: false);
		    GlobalEventSystem.Instance.Dispatch(eEventType.MakeBlockT1, BlockEnum.BookingReady);
		    BookingReadyRequest request = new BookingReadyRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(BookingReadyRequest));
		    request.Header.nType = 5223;
		    request.SeatNo = pos;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    /// <summary>
	    /// Copies seat, amount, kind and count from the BetRecord into the sit-down request.
	    /// </summary>
	    private void SendGameSeatOn(BetRecord data)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8079(), checkUpdate: false);
		    SeatOnRequest request = new SeatOnRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(SeatOnRequest));
		    request.Header.nType = 5218;
		    request.SeatNo = data.SeatNo;
		    request.Amount = data.Amount;
		    request.Kind = data.Kind;
		    request.Count = data.Count;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    private void SendGameSeatOff()
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8080(), checkUpdate: false);
		    SeatOffRequest request = new SeatOffRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(SeatOffRequest));
		    request.Header.nType = 5219;
		    // The seat to leave is looked up from the local user's index; nothing is checked
		    // before sending.
		    request.SeatNo = MasterHoldem.Data.IndexOfUser(Global_Data.ServerInfo.UserIdx);
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    /// <summary>
	    /// Clears IsInGame before asking to move, so RecvRoomMove can carry out the move if no new
	    /// hand starts in between.
	    /// </summary>
	    private void SendRoomMove()
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8081(), checkUpdate: false);
		    MasterHoldem.Data.IsInGame = false;
		    RoomMoveRequest request = new RoomMoveRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(RoomMoveRequest));
		    request.Header.nType = 5230;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    private void SendEmoticon(EmoticonData emoticon)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8082(), checkUpdate: false);
		    EmoticonRequest request = new EmoticonRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(EmoticonRequest));
		    request.Header.nType = 5222;
		    request.Type = emoticon.EmoticonType;
		    request.Index = emoticon.EmoticonIndex;
		    request.TargetIndex = emoticon.EmoticonTargetIndex;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    /// <summary>
	    /// The int argument is narrowed to a byte for the request; values outside 0 to 255 wrap.
	    /// </summary>
	    private void SendBigBlindStandBy(int standBy)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8083(), checkUpdate: false);
		    BigBlindStandByRequest request = new BigBlindStandByRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(BigBlindStandByRequest));
		    request.Header.nType = 5213;
		    request.StandBy = (byte)standBy;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    private void OnClickCardOpen()
	    {
	    }

	    /// <summary>
	    /// The rebuy request copies amount, count and kind from the BetRecord; the reply arrives in
	    /// RecvGameRebuy and RecvGameRebuyResult.
	    /// </summary>
	    private void SendGameRebuy(BetRecord data)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8084(), checkUpdate: false);
		    RebuyRequest request = new RebuyRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(RebuyRequest));
		    request.Header.nType = 5216;
		    request.Amount = data.Amount;
		    request.Count = data.Count;
		    request.Kind = data.Kind;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    /// <summary>
	    /// Passes the StatusCode's Value and Code through; RecvGameAutoRebuy reads the reply's on
	    /// flag and amount.
	    /// </summary>
	    private void SendGameAutoRebuy(StatusCode data)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8085(), checkUpdate: false);
		    AutoRebuyRequest request = new AutoRebuyRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(AutoRebuyRequest));
		    request.Header.nType = 5229;
		    request.Value = data.Value;
		    request.Code = data.Code;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    private void SendGameAddon(long tableMoney)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8086(), checkUpdate: false);
		    AddOnRequest request = new AddOnRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(AddOnRequest));
		    request.Header.nType = 5217;
		    request.TableMoney = tableMoney;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    private void SendCardOpen(int openType)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8087(), checkUpdate: false);
		    CardOpenRequest request = new CardOpenRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(CardOpenRequest));
		    request.Header.nType = 5227;
		    request.OpenType = openType;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    private void SendGameAway()
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8088(), checkUpdate: false);
		    AwayRequest request = new AwayRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(AwayRequest));
		    request.Header.nType = 5221;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    private void SendRoomReady()
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8089(), checkUpdate: false);
		    RoomReadyRequest request = new RoomReadyRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(RoomReadyRequest));
		    request.Header.nType = 5105;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    private void SendGameInit()
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8090(), checkUpdate: false);
		    GameInitRequest request = new GameInitRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(GameInitRequest));
		    request.Header.nType = 5201;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    private void SendGameDealer()
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8091(), checkUpdate: false);
		    DealerRequest request = new DealerRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(DealerRequest));
		    request.Header.nType = 5203;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    /// <summary>
	    /// Shared by the small- and big-blind events; the int is narrowed to a byte.
	    /// </summary>
	    private void SendGameBlind(int blind)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8092(), checkUpdate: false);
		    BlindRequest request = new BlindRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(BlindRequest));
		    request.Header.nType = 5204;
		    request.Blind = (byte)blind;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    private void SendGamePostBlind()
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8093(), checkUpdate: false);
		    PostBlindRequest request = new PostBlindRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(PostBlindRequest));
		    request.Header.nType = 5224;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    private void SendGamePreflop()
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8094(), checkUpdate: false);
		    PreflopRequest request = new PreflopRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(PreflopRequest));
		    request.Header.nType = 5205;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    private void SendGameFlop()
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8095(), checkUpdate: false);
		    FlopRequest request = new FlopRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(FlopRequest));
		    request.Header.nType = 5209;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    private void SendGameTurn()
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8096(), checkUpdate: false);
		    TurnCardRequest request = new TurnCardRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(TurnCardRequest));
		    request.Header.nType = 5210;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    private void SendGameRiver()
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8097(), checkUpdate: false);
		    RiverRequest request = new RiverRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(RiverRequest));
		    request.Header.nType = 5211;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    private void SendGameShowDown()
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8098(), checkUpdate: false);
		    ShowdownRequest request = new ShowdownRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(ShowdownRequest));
		    request.Header.nType = 5212;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    /// <summary>
	    /// Copies the hand result into the insurance request, turning the winner flag into 1 or 0.
	    /// </summary>
	    private void SendGameInsurance(HandResult data)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8099(), checkUpdate: false);
		    InsuranceRequest request = new InsuranceRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(InsuranceRequest));
		    request.Header.nType = 5920;
		    request.IsWinner = (byte)(data.IsWinner ? 1 : 0);
		    request.Ranks = data.Ranks;
		    request.Place = data.Place;
		    request.Payout = data.Payout;
		    request.Refund = data.Refund;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    /// <summary>
	    /// While the local seat is sitting out after a rebuy, the finish request is not sent and
	    /// IsPaused is set instead.
	    /// </summary>
	    private void SendGameFinish()
	    {
		    if (MasterHoldem.Data.MySeat != null && MasterHoldem.Data.MySeat.IsSitOut)
		    {
			    MasterHoldem.Data.IsPaused = true;
			    return;
		    }

		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8100(), checkUpdate: false);
		    FinishRequest request = new FinishRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(FinishRequest));
		    request.Header.nType = 5299;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    private void SendJackpot(int paid)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8101(), checkUpdate: false);
		    JackpotRequest request = new JackpotRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(JackpotRequest));
		    request.Header.nType = 5923;
		    request.Paid = paid;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    private void SendLeftSeat()
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8102(), checkUpdate: false);
		    LeftSeatRequest request = new LeftSeatRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(LeftSeatRequest));
		    request.Header.nType = 5925;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    private void SendLeftSeatCancel()
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8103(), checkUpdate: false);
		    LeftSeatCancelRequest request = new LeftSeatCancelRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(LeftSeatCancelRequest));
		    request.Header.nType = 5926;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    /// <summary>
	    /// Sends the Tally's Total and Count as the betting request; the outcome comes back in
	    /// RecvGameBettingResult.
	    /// </summary>
	    private void SendGameBetting(Tally betData)
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8104(), checkUpdate: false);
		    BettingRequest request = new BettingRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(BettingRequest));
		    request.Header.nType = 5207;
		    request.Total = betData.Total;
		    request.Count = betData.Count;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    private void SendGameBettingResult()
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8105(), checkUpdate: false);
		    BettingResultRequest request = new BettingResultRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(BettingResultRequest));
		    request.Header.nType = 5208;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    private void SendGameBettingPlay()
	    {
		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8106(), checkUpdate: false);
		    BettingPlayRequest request = new BettingPlayRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(BettingPlayRequest));
		    request.Header.nType = 5225;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    /// <summary>
	    /// Daily money figures exist only for paid rooms, so in free rooms the many SendTodayMoney
	    /// dispatches above send nothing.
	    /// </summary>
	    private void SendTodayMoney()
	    {
		    if (!MasterHoldem.Data.RoomSettings.IsPaid)
		    {
			    return;
		    }

		    HoldemUtility.NoOpTaggedLogD(StringTable.GetString8005(), StringTable.GetString8107(), checkUpdate: false);
		    TodayMoneyRequest request = new TodayMoneyRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(TodayMoneyRequest));
		    request.Header.nType = 5296;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }

	    /// <summary>
	    /// When chat is blocked, the message is only logged and a local notice is added to the chat
	    /// log; nothing is sent.
	    /// </summary>
	    private void SendChatMessage(string message)
	    {
		    if (Global_Data.IsChatBlocked)
		    {
			    Debug.Log(StringTable.GetString8108() + message);
			    ChatMessage chatMessage = new ChatMessage();
			    chatMessage.Name = StringTable.GetString8061();
			    chatMessage.Text = StringTable.GetString8109();
			    MasterHoldem.chatManager.AddMessage(chatMessage);
			    return;
		    }

		    ChatRequest request = new ChatRequest();
		    request.Header.nSize = Marshal.SizeOf(typeof(ChatRequest));
		    request.Header.nType = 5003;
		    request.Message = message;
		    SendBytes(StructToBytes(request), request.Header.nSize);
	    }
        /// <summary>
        /// Event-bus entry point for SendChat; it passes the message on unchanged.
        /// </summary>
        private void OnSendChat(string message)
        {
            SendChatMessage(message);
        }

        /// <summary>
        /// Leaves the room first and then asks whether the shop should open; OpenShopAndExitRoom
        /// below does the opposite order.
        /// </summary>
        private void ExitRoomAndCheckShop()
        {
            GlobalEventSystem.Instance.Dispatch<int>(eEventType.Holdem_OutT1, MasterHoldem.Data.RoomNumber);
            GlobalEventSystem.Instance.Dispatch(eEventType.CheckShopOpen);
        }

        /// <summary>
        /// Dialog callbacks like this one only leave the room. They are kept separate so each error
        /// dialog has its own handler.
        /// </summary>
        private void ExitRoomNoGold()
        {
            GlobalEventSystem.Instance.Dispatch<int>(eEventType.Holdem_OutT1, MasterHoldem.Data.RoomNumber);
        }

        private void ExitRoomFriendError()
        {
            GlobalEventSystem.Instance.Dispatch<int>(eEventType.Holdem_OutT1, MasterHoldem.Data.RoomNumber);
        }

        private void ExitRoomInvalidGame()
        {
            GlobalEventSystem.Instance.Dispatch<int>(eEventType.Holdem_OutT1, MasterHoldem.Data.RoomNumber);
        }

        private void OpenShopAndExitRoom()
        {
            GlobalEventSystem.Instance.Dispatch(eEventType.OnClickShop);
            GlobalEventSystem.Instance.Dispatch<int>(eEventType.Holdem_OutT1, MasterHoldem.Data.RoomNumber);
        }

        private void ExitRoomNoGoldOnEnter()
        {
            GlobalEventSystem.Instance.Dispatch<int>(eEventType.Holdem_OutT1, MasterHoldem.Data.RoomNumber);
        }

        private void ExitRoomTooMuchMoney()
        {
            GlobalEventSystem.Instance.Dispatch<int>(eEventType.Holdem_OutT1, MasterHoldem.Data.RoomNumber);
        }

        private void ExitRoomUnavailable()
        {
            GlobalEventSystem.Instance.Dispatch<int>(eEventType.Holdem_OutT1, MasterHoldem.Data.RoomNumber);
        }
    }
}
