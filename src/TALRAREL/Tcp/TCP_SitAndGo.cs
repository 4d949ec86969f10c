/*
 * Adds sit-and-go tournament traffic to the hold'em TCP client, in both directions. Inbound,
 * ProcessRecvBuffer pins the receive buffer, reads the header and sends each sit-and-go packet
 * type to a Recv handler before passing control to the base class. Outbound, UI events registered
 * in RegisterEventHandlers call Send methods; each builds a fixed-layout struct, stamps its
 * marshalled size and protocol type in the header, and sends exactly that many bytes. Handlers
 * write results into MasterHoldem.Data and then dispatch events, so listeners read values that are
 * already updated. Some handlers send further requests: game init asks for info and rank, and rank
 * and new-blind replies ask for info again.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.Events;
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using EventSystem = TALRAREL.Event.EventSystem;
using TALRAREL.Sound;

namespace TALRAREL.Tcp
{
	public class TCP_SitAndGo : TCP_Holdem
	{
		const string _ScriptName = "TCP_SitAndGo";

		public override void RegisterEventHandlers()
		{
			// The base listeners are registered first, and the sit-and-go listeners are added on
			// top of them.
			base.RegisterEventHandlers();

			/******************
			* 게임 이벤트 등록
			******************/
			MasterHoldem.Events.AddListener(eHoldemEventType.SendAnteBet, new EventSystem.EventFunc(SendAnteBet));
			MasterHoldem.Events.AddListener(eHoldemEventType.SendAntePlay, new EventSystem.EventFunc(SendAntePlay));
			MasterHoldem.Events.AddListener(eHoldemEventType.OnClickRoomInfo, new EventSystem.EventFunc(SendGameInfo));
			// OnClickRoomInfo has three listeners, so one click sends the info, rank and blind
			// requests in that order.
			MasterHoldem.Events.AddListener(eHoldemEventType.OnClickRoomInfo, new EventSystem.EventFunc(SendGameRank));
			MasterHoldem.Events.AddListener(eHoldemEventType.OnClickRoomInfo, new EventSystem.EventFunc(SendGameBlind));
			MasterHoldem.Events.AddListener(eHoldemEventType.OnClickGameInfoTab, new EventSystem.EventFunc(SendGameInfo));
			MasterHoldem.Events.AddListener(eHoldemEventType.OnClickGameRankTab, new EventSystem.EventFunc(SendGameRank));
			MasterHoldem.Events.AddListener(eHoldemEventType.OnClickGameBlindTab, new EventSystem.EventFunc(SendGameBlind));
		}

		protected override void ProcessRecvBuffer()
		{
			// The buffer is pinned so Marshal can read structs from its address; every handler
			// reads from this same handle. It is freed at the end whether or not a packet was
			// dispatched.
			GCHandle mPtrPacket = GCHandle.Alloc(recvBuffer, GCHandleType.Pinned);

			PacketBase hdr = new PacketBase();
			// Only the header is read here, to learn the packet's size and type before any full
			// struct is marshalled.
			Marshal.PtrToStructure(mPtrPacket.AddrOfPinnedObject(), hdr);

			// A packet is handled only once it has fully arrived and declares a nonzero size. For
			// example, recvLength 40 with nSize 64 skips both the switch and the base call until
			// more bytes come in.
			if (recvLength >= hdr.Header.nSize && hdr.Header.nSize != 0)
			{
				try
				{
					// Types not listed here fall through silently and are left for the base class,
					// which runs afterwards.
					switch (hdr.Header.nType)
					{
						case (ushort)Protocol_S2C.HOLDEM_SITANDGO_ANTE_BETING_RES:
							RecvGameAnteBeting(mPtrPacket);
							break;
						case (ushort)Protocol_S2C.HOLDEM_SITANDGO_ANTE_PLAY_RES:
							RecvGameAntePlay(mPtrPacket);
							break;
						case (ushort)Protocol_S2C.HOLDEM_SITANDGO_INFO_RES:
							RecvGameInfo(mPtrPacket);
							break;
						case (ushort)Protocol_S2C.HOLDEM_SITANDGORANK_RES:
							RecvGameRank(mPtrPacket);
							break;
						case (ushort)Protocol_S2C.HOLDEM_SITANDGO_BLIND_RES:
							RecvGameBlind(mPtrPacket);
							break;
						case (ushort)Protocol_S2C.HOLDEM_SITANDGO_BLIND_NOW:
							RecvGameNowBlind(mPtrPacket);
							break;
						case (ushort)Protocol_S2C.HOLDEM_SITANDGO_GAME_FAIL:
							RecvGameFail(mPtrPacket);
							break;
						case (ushort)Protocol_S2C.HOLDEM_SITANDGO_GAME_PRIZE:
							RecvGamePrize(mPtrPacket);
							break;
						case (ushort)Protocol_S2C.HOLDEM_SITANDGO_GAME_CLOSE:
							RecvGameClose(mPtrPacket);
							break;
					}
				}
				catch (Exception e)
				{
					// A failing handler is logged and not rethrown, so base processing below still
					// runs for this packet.
					HoldemUtility.NoOpTaggedLogD(StringTable.GetLogTag(), e.ToString(), true);
				}

				base.ProcessRecvBuffer();
			}
			mPtrPacket.Free();
		}
		protected override void SendLogin()
		{
			HoldemUtility.NoOpTaggedLogD(StringTable.GetLogTag(), StringTable.GetString134(), false);
			LoginRequest packet = new LoginRequest();
			// The header size comes from the marshalled struct size, and SendBytes sends exactly
			// that many bytes from StructToBytes.
			packet.Header.nSize = Marshal.SizeOf(typeof(LoginRequest));
			packet.Header.nType = (ushort)Protocol_C2S.HOLDEM_LOGIN_REQ;
			packet.UserId = Global_Data.ServerInfo.Tag;
			packet.LoginToken = Global_Data.LastLoginToken;
			packet.App_Version = 20230925;
			packet.IsLocal = 0;
			packet.Version = Global_Data.Version;
			SendBytes(StructToBytes(packet), packet.Header.nSize);
		}

		protected override void SendRoomInto()
		{
			HoldemUtility.NoOpTaggedLogD(StringTable.GetLogTag(), StringTable.GetSendRoomIntoText(), false);
			ServerData2.RoomIntoRequest packet = new ServerData2.RoomIntoRequest();
			packet.Header.nSize = Marshal.SizeOf(typeof(ServerData2.RoomIntoRequest));
			packet.Header.nType = (ushort)Protocol_C2S.HOLDEM_GAME_ENTER_REQ;
			packet.RoomIdx = MasterHoldem.Data.TableRules.RoomNo;
			packet.SubIdx = MasterHoldem.Data.TableRules.Sub_Idx;
			// IsAuto is sent as 1 for a paid table and as 0 otherwise. SendRoomMake applies the
			// same rule.
			packet.IsAuto = MasterHoldem.Data.TableRules.IsPaid ? 1 : 0;
			// TournamentIdx is always sent as -1 from this class, both here and in SendRoomMake.
			packet.TournamentIdx = -1;
			SendBytes(StructToBytes(packet), packet.Header.nSize);
		}
		protected override void SendRoomMake()
		{
			HoldemUtility.NoOpTaggedLogD(StringTable.GetLogTag(), StringTable.GetSendRoomMakeText(), false);
			ServerData2.RoomMakeRequest packet = new ServerData2.RoomMakeRequest();
			packet.Header.nSize = Marshal.SizeOf(typeof(ServerData2.RoomMakeRequest));
			packet.Header.nType = (ushort)Protocol_C2S.HOLDEM_GAME_BOOKING_REQ;
			packet.TournamentIdx = -1;
			packet.SubIdx = MasterHoldem.Data.TableRules.Sub_Idx;
			packet.IsAuto = MasterHoldem.Data.TableRules.IsPaid ? 1 : 0;

			SendBytes(StructToBytes(packet), packet.Header.nSize);
		}

		protected virtual void SendGameInfo()
		{
			HoldemUtility.NoOpTaggedLogD(StringTable.GetLogTag(), StringTable.GetSendGameInfoText(), false);
			// This request carries only its header, like the rank, blind, ante-bet and ante-play
			// requests; no body fields are set.
			ServerData2.GameInfoRequest packet = new ServerData2.GameInfoRequest();
			packet.Header.nSize = Marshal.SizeOf(typeof(ServerData2.GameInfoRequest));
			packet.Header.nType = (ushort)Protocol_C2S.HOLDEM_SITANDGO_INFO_REQ;
			SendBytes(StructToBytes(packet), packet.Header.nSize);
		}

		protected virtual void SendGameRank()
		{
			HoldemUtility.NoOpTaggedLogD(StringTable.GetLogTag(), StringTable.GetSendGameRankText(), false);
			ServerData2.RankRequest packet = new ServerData2.RankRequest();
			packet.Header.nSize = Marshal.SizeOf(typeof(ServerData2.RankRequest));
			packet.Header.nType = (ushort)Protocol_C2S.HOLDEM_SITANDGORANK_REQ;
			SendBytes(StructToBytes(packet), packet.Header.nSize);
		}

		protected virtual void SendGameBlind()
		{
			HoldemUtility.NoOpTaggedLogD(StringTable.GetLogTag(), StringTable.GetSendGameBlindText(), false);
			ServerData2.BlindRequest packet = new ServerData2.BlindRequest();
			packet.Header.nSize = Marshal.SizeOf(typeof(ServerData2.BlindRequest));
			packet.Header.nType = (ushort)Protocol_C2S.HOLDEM_SITANDGO_BLIND_REQ;
			SendBytes(StructToBytes(packet), packet.Header.nSize);
		}

		/// <summary>
		/// Invoked by the SendAnteBet event registered above, which is why it has no caller in this
		/// class.
		/// </summary>
		void SendAnteBet()
		{
			HoldemUtility.NoOpTaggedLogD(StringTable.GetLogTag(), StringTable.GetSendAnteBetText(), false);
			AnteBetRequest packet = new AnteBetRequest();
			packet.Header.nSize = Marshal.SizeOf(typeof(AnteBetRequest));
			packet.Header.nType = (ushort)Protocol_C2S.HOLDEM_SITANDGO_ANTE_BETING_REQ;
			SendBytes(StructToBytes(packet), packet.Header.nSize);
		}

		void SendAntePlay()
		{
			HoldemUtility.NoOpTaggedLogD(StringTable.GetLogTag(), StringTable.GetSendAntePlayText(), false);
			AntePlayRequest packet = new AntePlayRequest();
			packet.Header.nSize = Marshal.SizeOf(typeof(AntePlayRequest));
			packet.Header.nType = (ushort)Protocol_C2S.HOLDEM_SITANDGO_ANTE_PLAY_REQ;
			SendBytes(StructToBytes(packet), packet.Header.nSize);
		}

		protected override void RecvGameInit(GCHandle pinnedPacket)
		{
			// Base initialisation runs first. Then info and rank are requested, and the rank reply
			// triggers one more info request.
			base.RecvGameInit(pinnedPacket);
			SendGameInfo();
			SendGameRank();
		}

		void RecvGameAnteBeting(GCHandle pinnedPacket)
		{
			HoldemUtility.NoOpTaggedLogD(StringTable.GetLogTag(), StringTable.GetRecvAnteBetingText(), false);
			AnteBetResponse packet = new AnteBetResponse();
			Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);

			// The acting seat is cleared before pot, table money and ante bets are applied from
			// the response.
			MasterHoldem.Data.ActingSeat = null;
			MasterHoldem.Data.PotAmount = packet.PotMoney;
			MasterHoldem.Data.SetSeatTableMoney(packet.MyMoney);
			MasterHoldem.Data.SetSeatBets(packet.AnteBet);
			// The buy-in popup is closed on every ante response, before any sound or the
			// RecvAnteBet event.
			MasterHoldem.Events.Dispatch(eHoldemEventType.CloseSitAndGoBuyinPopup);
			// The ante sound plays only when the local user has a seat and that seat's status is
			// Playing; spectators get the event without sound.
			if (MasterHoldem.Data.MySeat != null && MasterHoldem.Data.MySeat.Status == PlayerStatus.Playing)
			{
				MasterHoldem.LocalSound.PlaySound(LOBBY_Sound.Ante, false);
			}
			MasterHoldem.Events.Dispatch(eHoldemEventType.RecvAnteBet);
		}
		void RecvGameAntePlay(GCHandle pinnedPacket)
		{
			HoldemUtility.NoOpTaggedLogD(StringTable.GetLogTag(), StringTable.GetRecvAntePlayText(), false);
			AntePlayResponse packet = new AntePlayResponse();
			Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);

			// PotShares is filled from PlayIdx, and PotAmount and table money are refreshed the
			// same way as in the ante-bet response.
			MasterHoldem.Data.PotShares = packet.PlayIdx;
			MasterHoldem.Data.PotAmount = packet.PotMoney;
			MasterHoldem.Data.SetSeatTableMoney(packet.MyMoney);

			// 누적 배팅 액만큼 오픈
			MasterHoldem.Data.SetSeatBetsWithValue(packet.AccumulateBettingCnt, 0L);

			// 첫 칩 위치 저장 처리
			MasterHoldem.Data.ClearSeatActions();
			MasterHoldem.Data.DealerOffset = MasterHoldem.Data.PotObject.transform.position;

			// The passive flag carries over from the previous turn into the new TurnRequest. A
			// null previous turn gives false.
			bool bIsPassive = MasterHoldem.Data.CurrentTurn != null && MasterHoldem.Data.CurrentTurn.IsPassive;
			MasterHoldem.Data.CurrentTurn = new TurnRequest(bIsPassive);
			MasterHoldem.Events.Dispatch(eHoldemEventType.RecvAntePlay);
		}

		protected virtual void RecvGameInfo(GCHandle pinnedPacket)
		{
			HoldemUtility.NoOpTaggedLogD(StringTable.GetLogTag(), StringTable.GetRecvGameInfoText(), false);
			ServerData2.GameInfoData packet = new ServerData2.GameInfoData();
			Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
			// The re-entry flag is stored before the dispatch, so RecvGameInfo listeners see the
			// new value.
			MasterHoldem.Data.RoomSettings._Ante_Reentry_Check = packet.Anre_Chk;
			MasterHoldem.Events.Dispatch<ServerData2.GameInfoData>(eHoldemEventType.RecvGameInfo, packet);
		}

		protected virtual void RecvGameRank(GCHandle pinnedPacket)
		{
			HoldemUtility.NoOpTaggedLogD(StringTable.GetLogTag(), StringTable.GetRecvGameRankText(), false);
			ServerData2.RankData2 packet = new ServerData2.RankData2();
			Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
			// Each rank reply sends a new info request, so one room-info click asks for info
			// twice: once directly and once here.
			SendGameInfo();
			MasterHoldem.Events.Dispatch<ServerData2.RankData2>(eHoldemEventType.RecvGameRank, packet);
		}

		protected virtual void RecvGameBlind(GCHandle pinnedPacket)
		{
			HoldemUtility.NoOpTaggedLogD(StringTable.GetLogTag(), StringTable.GetRecvGameBlindText(), false);
			ServerData2.BlindData packet = new ServerData2.BlindData();
			Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
			MasterHoldem.Events.Dispatch<ServerData2.BlindData>(eHoldemEventType.RecvBlindInfo, packet);
		}

		void RecvGameNowBlind(GCHandle pinnedPacket)
		{
			HoldemUtility.NoOpTaggedLogD(StringTable.GetLogTag(), StringTable.GetRecvNowBlindText(), false);
			ServerData2.NowBlindData packet = new ServerData2.NowBlindData();
			Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);

			// The new blind level is copied into RoomSettings before the money-unit and
			// RecvNowBlind events, so their listeners read the updated ante, blinds, re-entry and
			// buy-in values.
			MasterHoldem.Data.RoomSettings.Ante = packet.AnteCnt;
			MasterHoldem.Data.RoomSettings.SmallBlind = packet.SmallBlind;

			MasterHoldem.Data.RoomSettings.BigBlind = packet.BigBlind;
			MasterHoldem.Data.RoomSettings.BigBlind2 = packet.BigBlind2;
			
			MasterHoldem.Data.RoomSettings.AnteReentryFee = packet.AnteReentryFee;
			MasterHoldem.Data.RoomSettings.AnteReentryCnt = packet.AnteReentryCnt;

			MasterHoldem.Data.RoomSettings.BuyIn = packet.BuyIn;
			MasterHoldem.Data.RoomSettings.ReBuyIn_Fee = packet.ReBuyIn_Fee;

			SendGameInfo();
			GlobalEventSystem.Instance.Dispatch(eEventType.OnUpdateMoneyUnitChange);
			MasterHoldem.Events.Dispatch(eHoldemEventType.RecvNowBlind);
		}

		protected virtual void RecvGameFail(GCHandle pinnedPacket)
		{
			HoldemUtility.NoOpTaggedLogD(StringTable.GetLogTag(), StringTable.GetRecvGameFailText(), false);
			ServerData2.GameFailData packet = new ServerData2.GameFailData();
			Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
			// The event goes only to the user whose index matches IsPaySuccess. Other clients
			// ignore the packet.
			if (packet.IsPaySuccess == Global_Data.ServerInfo.UserIdx)
			{
				MasterHoldem.Events.Dispatch<string>(eHoldemEventType.RecvFailT1, packet.Title);
			}
		}

		protected virtual void RecvGamePrize(GCHandle pinnedPacket)
		{
			HoldemUtility.NoOpTaggedLogD(StringTable.GetLogTag(), StringTable.GetRecvGamePrizeText(), false);
			ServerData2.GamePrizeData packet = new ServerData2.GamePrizeData();
			Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
			if (packet.IsPaySuccess == Global_Data.ServerInfo.UserIdx)
			{
				// Prize data is built straight from the packet; LoseCnt is LoseNik's Length, so
				// three entries give 3.
				MasterHoldem.Events.Dispatch<InGamePrizeData>(eHoldemEventType.RecvPrize, new InGamePrizeData()
				{
					loseuser = packet.LoseNik,
					Rank = packet.Rank,
					Title = packet.ContestTitle,
					Prize = packet.ContestPrize,
					LoseCnt = packet.LoseNik.Length
				});
				// The money refresh happens only for the matching user, after the prize event.
				ConnectionManager.HandleMessage(new ServerMessages.UpdateMoneyMessage());
			}
		}

		void RecvGameClose(GCHandle pinnedPacket)
		{
			HoldemUtility.NoOpTaggedLogD(StringTable.GetLogTag(), StringTable.GetRecvGameCloseText(), false);
			MasterHoldem.Events.Dispatch(eHoldemEventType.RecvGameClose);
		}

		protected override void RecvGameBookingReady(GCHandle pinnedPacket)
		{
			HoldemUtility.NoOpTaggedLogD(StringTable.GetLogTag(), StringTable.GetRecvBookingReadyText(), false);
			ServerData2.BookingReadyData packet = new ServerData2.BookingReadyData();
			Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);

			// The booking-ready block is removed first, whatever the outcome.
			GlobalEventSystem.Instance.Dispatch<Data.BlockEnum>(eEventType.DestroyBlockT1, Data.BlockEnum.BookingReady);

			// A SeatIdx of -1 means no seat was given. Only the matching user sees a dialog; on a
			// paid table it has a shop button, otherwise it does not.
			if (packet.SeatIdx == -1)
			{
				if (packet.IsPaySuccess == Global_Data.ServerInfo.UserIdx)
				{
					if (MasterHoldem.Data.RoomSettings.IsPaid)
					{
						MasterHoldem.Events.Dispatch<DialogOptions>(eHoldemEventType.OneButtonT1, new DialogOptions(
							PopupMessages.LackOfMoneyWithShop,
							() => { GlobalEventSystem.Instance.Dispatch(eEventType.OnClickHoldemShop); },
							null,
							null));
					}
					else
					{
						MasterHoldem.Events.Dispatch<DialogOptions>(eHoldemEventType.OneButtonT1, new DialogOptions(
							PopupMessages.LackOfMoney,
							null, null, null));
					}
				}
			}
			else
			{
				// SeatIdx is used directly as an index into Seats, and the seat status is cast
				// from MoveType.
				MasterHoldem.Data.SeatLimit = packet.Minbuyin;
				MasterHoldem.Data.SetPlayer(packet.SeatIdx, packet.NewHost);
				MasterHoldem.Data.Seats[packet.SeatIdx].Status = (PlayerStatus)packet.MoveType;
				if (packet.IsPaySuccess == Global_Data.ServerInfo.UserIdx)
				{
					// For the matching user, the global money is overwritten with the packet's
					// IsHost value before the chip stats event.
					Global_Data.ServerInfo.Money = packet.IsHost;
					MasterHoldem.Events.Dispatch<ChipStats>(eHoldemEventType.RecvBookingReadySitAndGoT1, new ChipStats()
					{
						TotalWon = packet.TotalWon,
						TotalLost = packet.TotalLost,
						TotalBet = packet.TotalBet
					});
				}
			}
		}

		protected override void RecvGameSeatOn(GCHandle pinnedPacket)
		{
			HoldemUtility.NoOpTaggedLogD(StringTable.GetLogTag(), StringTable.GetRecvSeatOnText(), false);
			SeatOnResponse packet = new SeatOnResponse();
			Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
			int fail = packet.Fail;

			// A negative Fail marks a failed seat request; zero and positive values take the
			// success branch.
			if (fail < 0)
			{
				if (packet.Name == Global_Data.ServerInfo.UserIdx)
				{
					MasterHoldem.Events.Dispatch(eHoldemEventType.RecvSeatOnFail);
					// The generic dialog is chosen by the fail code. With -5 the block below adds
					// a lack-of-money dialog, so that user gets two one-button dialogs.
					HoldemUtility.DispatchOneButtonEvent(MasterHoldem, fail);
				}

				if (fail == -5 && packet.Name == Global_Data.ServerInfo.UserIdx)
				{
					if (MasterHoldem.Data.RoomSettings.IsPaid)
					{
						MasterHoldem.Events.Dispatch<DialogOptions>(eHoldemEventType.OneButtonT1, new DialogOptions(
							PopupMessages.LackOfMoneyWithShop,
							() => { GlobalEventSystem.Instance.Dispatch(eEventType.OnClickHoldemShop); },
							null,
							null));
					}
					else
					{
						MasterHoldem.Events.Dispatch<DialogOptions>(eHoldemEventType.OneButtonT1, new DialogOptions(
							PopupMessages.LackOfMoney,
							null, null, null));
					}
				}
			}
			else
			{
				if (packet.Name == Global_Data.ServerInfo.UserIdx)
				{
					// Room status is set to Wait before it is broadcast globally. Other players'
					// successful seatings change nothing in this handler.
					MasterHoldem.Data.UpdateRoomStatus(RoomStatusType.Wait);
					GlobalEventSystem.Instance.Dispatch<RoomState>(eEventType.Holdem_RecvGameSeatOnT1, MasterHoldem.Data.RoomStatus);
					MasterHoldem.Events.Dispatch<int>(eHoldemEventType.RecvSeatOnT1, packet.GameUser);
				}
			}
		}
	}
}
