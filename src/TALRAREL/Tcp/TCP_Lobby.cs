/*
 * Lobby TCP connection: at Awake it subscribes to global events so that UI requests (login,
 * tournament register, cancel and re-entry, friend invites and answers) become fixed-layout
 * packets sent through the base class. Incoming bytes are read from the pinned receive buffer,
 * sent to a handler by header type, and turned back into global events, toasts and dialogs.
 * Connection trouble is handled differently depending on
 * Global_HoldemRoom.CountRunningProcesses(): with no rooms running, socket errors are not retried,
 * and with rooms running, retry stays allowed. The isFirst flag is shared by
 * NetworkReconnectSuccess and RecvLogin, so the first login reply after a reconnect also raises
 * ReconnectSuccess.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Lobby;
using TALRAREL.Network;
using static GameProtocol;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TALRAREL.Tcp
{
    /// <summary>
    /// 로비 TCP
    /// </summary>
    public class TCP_Lobby : TCPBase
    {
        private const string TAG = "TCP_Lobby";

        /// <summary>
        /// Set to true only by NetworkReconnectSuccess, just before it re-dispatches Lobby_Login.
        /// Read and cleared by RecvLogin, so ReconnectSuccess fires for one login reply per
        /// reconnect.
        /// </summary>
        private bool isFirst = false;
        protected override void Awake()
        {
            base.Awake();
            
            // Lobby_Login carries the server entry as object. NetworkReconnectSuccess dispatches
            // it with the lobby server entry, which loops back here into ConnectToServer.
            GlobalEventSystem.Instance.AddSecondaryListener2<object>(eEventType.Lobby_Login, ConnectToServer); //서버 접속
            // Any login reply that is neither success nor -22 dispatches Lobby_Login_Fail from
            // RecvLogin, so the connection is reset here.
            GlobalEventSystem.Instance.AddSecondaryListener(eEventType.Lobby_Login_Fail, ResetConnection); //서버 접속 실패
            GlobalEventSystem.Instance.AddSecondaryListener2<PacketHeader>(eEventType.SendTourRegisterT1, SendTourRegister); //토너먼트 참가 신청
            GlobalEventSystem.Instance.AddSecondaryListener3<string, int>(eEventType.SendTourCancleT2, SendTourCancle); //토너먼트 참가 취소
            // RetryConnectRoutine ends by dispatching this event, so each retry cycle finishes
            // with a reset and a fresh lobby login.
            GlobalEventSystem.Instance.AddSecondaryListener(eEventType.NetworkReconnectSuccess, NetworkReconnectSuccess); //네트워크 끊겼다 붙었을때 체크
            GlobalEventSystem.Instance.AddSecondaryListener3<TournamentRoomInfo, byte>(eEventType.SendTourLobbyReentryT2, SendTourReEntryRegister); //토너먼트 재진입 신청
            GlobalEventSystem.Instance.AddSecondaryListener3<int, int>(eEventType.SendFriendInviteAnswerT2,SendInviteAnswer); //초대받은 친구 거절/승락
            
            GlobalEventSystem.Instance.AddSecondaryListener2<RoomResponse>(eEventType.SendFriendInviteT1, SendInviteFriend); //친구 초대 요청
            
            // ServerError also routes to NetworkReconnectSuccess. RecvDisconn dispatches
            // ServerError, so a forced logout triggers a second reset and a new login attempt.
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.ServerError, NetworkReconnectSuccess);
        }

        protected override IEnumerator RetryConnectRoutine()
        {
            // Marks the lobby TCP as down and raises the TCPNetworkChk block. The block is removed
            // at the end of this routine after the wait.
            GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_Update_TCP_Status, false);
            GlobalEventSystem.Instance.Dispatch(eEventType.MakeBlockT1, BlockEnum.TCPNetworkChk);
            
            // The endless toast text depends on whether any Holdem room process is running.
            if (Global_HoldemRoom.CountRunningProcesses() == 0)
            {
                GlobalEventSystem.Instance.Dispatch(eEventType.ToastInifinity, PopupMessages.NETWORK_WARNING_LOMMING);
            }
            else
            {
                GlobalEventSystem.Instance.Dispatch(eEventType.ToastInifinity, PopupMessages.NETWORK_WARNING_PLAYING);
            }

            yield return new WaitForSeconds(0.3f);

            // Clears the stored handle to this routine before the reconnect is dispatched.
            retryCoroutine = null;
            // With rooms running, the toast is left open here. RecvLogin closes it with
            // ToastForceClose once a login succeeds.
            if (Global_HoldemRoom.CountRunningProcesses() == 0)
            {
                GlobalEventSystem.Instance.Dispatch(eEventType.ToastForceClose);
            }
            
            GlobalEventSystem.Instance.Dispatch(eEventType.DestroyBlockT1, BlockEnum.TCPNetworkChk);
            // Handled by this object's own NetworkReconnectSuccess through the listener registered
            // in Awake, which resets and logs in again.
            GlobalEventSystem.Instance.Dispatch(eEventType.NetworkReconnectSuccess);
        }

        protected override void OnConnectTimeout()
        {
            base.OnConnectTimeout();
            
            // Retry is only turned on when a room is running. Otherwise canRetry keeps whatever
            // the base timeout handling set.
            if (Global_HoldemRoom.CountRunningProcesses() != 0)
            {
                this.canRetry = true;
            }
        }

        protected override void OnSocketError(Exception e)
        {
            // Both branches mark the error as pending; they differ only in canRetry and in logging
            // the exception. Without running rooms there is no retry.
            if (Global_HoldemRoom.CountRunningProcesses() == 0)
            {
                this.errorPending = true;
                this.canRetry = false;
                
                HoldemUtility.NoOpTaggedLogD(StringTable.GetTxtNotice(), StringTable.GetErrorConnectSocket() + e, false);
            }
            else
            {
                this.errorPending = true;
                this.canRetry = true;
            }
        }

        protected override void ProcessRecvBuffer()
        {
            // The buffer is pinned so each handler can read its struct in place from the same
            // address. Every handler receives this same handle.
            GCHandle pin = GCHandle.Alloc(recvBuffer, GCHandleType.Pinned);
            // Reads the header from the start of the buffer through the sc_ping layout; only the
            // Header fields are used here.
            sc_ping packet = (sc_ping)Marshal.PtrToStructure(pin.AddrOfPinnedObject(), typeof(sc_ping));
            // Work is done only when a whole packet has arrived. For example, with nSize 40 and
            // recvLength 24 nothing is handled or consumed, and the bytes wait for a later call. A
            // size of 0 is never consumed.
            if (recvLength >= packet.Header.nSize && packet.Header.nSize != 0)
            {
                RecordTimestamp(true, packet.Header.nType, packet.Header.nSize);
                
                try
                {
                // Each handler reads its own struct from offset 0 of the pinned buffer.
                switch (packet.Header.nType)
                {
                    case 2001: //서버 접속 성공 체크
                        RecvLogin(pin);
                        break;
                    
                    case 2501: //토너먼트 등록
                        RecvTourRegister(pin);
                        break;
                    
                    case 2502: //토너먼트 취소
                        RecvTourCancle(pin);
                        break;
                    
                    case 2503: // 토너먼트 재진입 등록
                        RecvTourReEntryRegister(pin);
                        break;
                        
                    case 2003: // 서버에서 강제 종료
                        RecvDisconn(pin);
                        break;
                    
                    case 2910: //서버 점검시 던지는 패킷
                        RecvCheckServer(pin);
                        break;
                    case 2911: //친추요청 받기
                        RecvFriendInvite(pin);
                        break;
                    // Type 2901 is accepted with no action, so it is not logged as unknown by the
                    // default branch.
                    case 2901:
                        break;
                    default:
                        HoldemUtility.NoOpTaggedLogD(StringTable.GetTxtNotice(), $"{packet.Header.nType}{StringTable.GetRecvFailPacket()}", false);
                        break;
                }
                }
                catch (Exception ex)
                {
                    // As the table connections do: a throwing handler is logged and its packet consumed below.
                    Debug.LogError(packet.Header.nType.ToString() + StringTable.GetString8003() + ex);
                }

                // Removes exactly nSize bytes, leaving any bytes of a following packet for the
                // next call.
                ConsumeRecvBytes(packet.Header.nSize);
            }
            // The pin is released whether or not a complete packet was present.
            pin.Free();
        }

        /// <summary>
        /// Every packet is handled from the receive buffer; its copy in the pending buffer is only
        /// drained, so the pending buffer never reaches the size that drops the connection.
        /// </summary>
        protected override void ProcessPendingBuffer()
        {
            // The first four bytes are read as an Int32 size in the platform's byte order. For
            // example, with size 32: pendingLength 20 drains nothing, and pendingLength 40 drains
            // 32 bytes, leaving 8.
            int size = BitConverter.ToInt32(pendingBuffer, 0);
            if (size != 0 && pendingLength >= size)
                ConsumePendingBytes(size);
        }

        /// <summary>
        /// 서버 연결 끊김 처리
        /// </summary>
        protected override void OnConnectionLost()
        {
            // On confirm, processes are terminated and the aspect ratio refreshed only when no
            // room is running. With rooms running, the button just closes the dialog.
            GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.NOTICE_LOGOUT, () =>
            {
                if (Global_HoldemRoom.CountRunningProcesses() == 0)
                {
                    GlobalEventSystem.Instance.Dispatch(eEventType.OnTerminateAllProcess);
                    HoldemUtility.RefreshAspectRatio();
                }
            }, null, null));
        }

        /// <summary>
        /// 비정상 종료로인한 네트워크 재연결 성공시 체크
        /// </summary>
        private void NetworkReconnectSuccess()
        {
            // Resets first, so the Lobby_Login dispatched below starts from a fresh connection.
            // isFirst must be set before that dispatch so RecvLogin sees it.
            ResetConnection();
            
            isFirst = true;
            
            Debug.LogError("[LOBBY] Reconnect Success");

            GlobalEventSystem.Instance.Dispatch<object>(eEventType.Lobby_Login, Global_Data.FindServerByType(ServerType.Lobby));
        }

        #region recv
        /// <summary>
        /// 서버 접속 체크
        /// </summary>
        protected override void RecvLogin(GCHandle pinnedPacket)
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetTxtNotice(), StringTable.GetConnectLoginTcp(), false);
            // The login block is removed before parsing, so it goes away for every outcome,
            // including a parse failure.
            GlobalEventSystem.Instance.Dispatch(eEventType.DestroyBlockT1, BlockEnum.LobbyTCPLogin);
            
            // If parsing fails, the error is logged and the method carries on with this struct's
            // default field values.
            sc_login packet = new sc_login();
            
            try
            {
                packet = (sc_login)Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), typeof(sc_login));
            }
            catch (Exception e)
            {
                Debug.LogError(string.Format(StringTable.GetPacketParseFail(), e));
            }

            if (packet.ErrorCode == 0)
            {
                // A new snapshot is built from the server's player info, keeping the Tag that was
                // already stored.
                Global_Data.ServerInfo = new PlayerSnapshot(packet.Info, Global_Data.ServerInfo.Tag);
                Global_Data.Key = packet.GameKey;
                
                // Persists tag, token and social login type under StringTable keys and saves at
                // once, so they remain after the app restarts.
                PlayerPrefs.SetString(StringTable.mad(), Global_Data.ServerInfo.Tag);
                PlayerPrefs.SetString(StringTable.mae(), Global_Data.LastLoginToken);
                PlayerPrefs.SetInt(StringTable.maf(), (int)Global_Data.LoginSocialType);
                PlayerPrefs.Save();

                // The ping routine is sent after the delay passed to StartDelayCoroutine, not
                // immediately.
                Global_UtilManager.Instance.StartDelayCoroutine(10, () =>
                {
                    NetworkClient.Send(NetworkRoutines.PingRoutine());
                });
                
                if (isFirst)
                {
                    GlobalEventSystem.Instance.Dispatch(eEventType.ReconnectSuccess);
                }
                
                // The two lobby routines are sent in this order after every successful login,
                // reconnects included.
                NetworkClient.Send(NetworkRoutines.LobbyLoginSuccessRoutine());
                NetworkClient.Send(NetworkRoutines.LobbyLoginRoutine());
                
                // Closes any endless toast left open by RetryConnectRoutine.
                GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_Update_TCP_Status, true);
                GlobalEventSystem.Instance.Dispatch(eEventType.ToastForceClose);
            }
            else if (packet.ErrorCode == -22)
            {
                HoldemUtility.NoOpTaggedLogD(StringTable.GetTxtNotice(), PopupMessages.LOGIN_FAIL + packet.ErrorCode, true);
                // On confirm: terminate all processes, reset Holdem_Step to 0, then load the intro
                // scene with a fade.
                GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.NOTICE_LOGOUT, () =>
                {
                    GlobalEventSystem.Instance.Dispatch(eEventType.OnTerminateAllProcess);
                    
                    Global_Data.Holdem_Step = 0;
                    
                    SceneLoader.EnterSceneWithFade(SCENE.INTRO);
                }, null, null));
            }
            else
            {
                HoldemUtility.NoOpTaggedLogD(StringTable.GetTxtNotice(), PopupMessages.LOGIN_FAIL + packet.ErrorCode, true);
                // Auto-login is turned off, and the Lobby_Login_Fail dispatch makes this class
                // reset its connection.
                Global_Data.AutoLogin = false;
                
                GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_Login_Fail);
            }

            // Evaluated for every error code. CanHoldemJoin is true only when HoldemWinCnt is
            // exactly 1, and in that same case the ticket error dialog is also shown.
            Global_Data.CanHoldemJoin = packet.HoldemWinCnt == 1;
            
            if (packet.HoldemWinCnt == 1)
            {
                GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.NOTICE_TICKET_ERROR, null, null, null));
            }

            // Cleared after any reply, so a later ordinary login does not raise ReconnectSuccess.
            if (isFirst)
            {
                isFirst = false;
            }
        }

        /// <summary>
        /// 토너먼트 참가 신청결과 체크
        /// </summary>
        protected virtual void RecvTourRegister(GCHandle pinnedPacket)
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetTxtNotice(), StringTable.GetRecvTournamentRegister(), false);

            var packet = (sc_tour_register)Marshal.PtrToStructure(
                pinnedPacket.AddrOfPinnedObject(),
                typeof(sc_tour_register)
            );

            // Codes 0 and 1 both count as success and pass Idx and Paid on. Any other value,
            // positive or negative, reaches the switch.
            if (packet.ErrorCode == 0 || packet.ErrorCode == 1)
            {
                GlobalEventSystem.Instance.Dispatch(eEventType.TourRegisterSuccessT2, packet.Idx, packet.Paid);
            }
            else
            {
                switch (packet.ErrorCode)
                {
                    case -1:
                        GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.TOURNAMENT_REGISTER_ERR_1, () =>
                        {
                            GlobalEventSystem.Instance.Dispatch(eEventType.CloseTournamentInfo);
                        }, null, null));
                        break;

                    // Paid chooses the path. With Paid 0, the chips message is shown and
                    // confirming closes other popups. With any other Paid, the tickets message is
                    // shown and confirming opens the shop.
                    case -2:
                        GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1,
                            new DialogOptions(packet.Paid == 0 ? PopupMessages.NOTICE_NOT_ENOUGH_CHIPS : PopupMessages.NOTICE_NOT_ENOUGH_TICKETS, () =>
                            {
                                if (packet.Paid == 0)
                                {
                                    GlobalEventSystem.Instance.Dispatch(eEventType.OtherPopupClose);
                                }
                                else
                                {
                                    GlobalEventSystem.Instance.Dispatch(eEventType.OnClickShop);
                                }
                            }, null, null));
                        break;
                    
                    case -3:
                        GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.TOURNAMENT_REGISTER_ERR_3, null, null, null));
                        break;
                    
                    case -4:
                        GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.TOURNAMENT_REGISTER_ERR_4, null, null, null));
                        break;

                    case -5:
                        GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.TOURNAMENT_REGISTER_ERR_5, () =>
                        {
                            GlobalEventSystem.Instance.Dispatch(eEventType.CloseTournamentInfo);
                        }, null, null));
                        break;
                    
                    case -6:
                        GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.TOURNAMENT_REGISTER_ERR_6, null, null, null));
                        break;
                    case -7:
                        GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.TOURNAMENT_REGISTER_ERR_7, null, null, null));
                        break;
                    // Code -8 reuses the -6 message text.
                    case -8:
                        GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.TOURNAMENT_REGISTER_ERR_6, null, null, null));
                        break;
                    case -10:
                        GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.NOTICE_TICKET_ERROR, null, null, null));
                        break;
                    case -18:
                        GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.NOTICE_TICKET_ERROR_2, null, null, null));
                        break;
                    
                    // Unlisted codes show the raw code followed by generic text; for example, -9
                    // shows "-9" plus the StringTable message.
                    default:
                        GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(packet.ErrorCode + StringTable.GetTournamentRegisterErrN(), null, null, null));
                        break;
                }
            }
        }

        /// <summary>
        /// 토너먼트 재진입 신청결과 체크
        /// </summary>
        protected virtual void RecvTourReEntryRegister(GCHandle pinnedPacket)
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetTxtNotice(), StringTable.GetRecvTournamentReentry(), false);

            var packet = (sc_tour_reentry_register)Marshal.PtrToStructure(
                pinnedPacket.AddrOfPinnedObject(),
                typeof(sc_tour_reentry_register)
            );

            // Only 0 is success here. Positive nonzero codes fall through both branches and show
            // nothing.
            if (packet.ErrorCode == 0)
            {
                GlobalEventSystem.Instance.Dispatch(eEventType.TourRegisterSuccessT2, packet.Idx, packet.Paid);
            }
            else if (packet.ErrorCode < 0)
            {
                switch (packet.ErrorCode)
                {
                    case -1:
                        GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.TOURNAMENT_REENTRY_ERR_1, () =>
                        {
                            GlobalEventSystem.Instance.Dispatch(eEventType.CloseTournamentInfo);
                        }, null, null));
                        break;

                    case -2:
                        // Unlike the register handler, this -2 dialog has no confirm action for
                        // either Paid value.
                        GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(packet.Paid == 0 ? PopupMessages.NOTICE_NOT_ENOUGH_CHIPS : PopupMessages.NOTICE_NOT_ENOUGH_TICKETS, null, null, null));
                        break;

                    case -3:
                        GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.TOURNAMENT_REENTRY_ERR_3, null, null, null));
                        break;

                    // Code -7 reuses the register handler's -7 message.
                    case -7:
                        GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.TOURNAMENT_REGISTER_ERR_7, null, null, null));
                        break;

                    case -8:
                        GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.TOURNAMENT_REENTRY_ERR_8, () =>
                        {
                            GlobalEventSystem.Instance.Dispatch(eEventType.CloseTournamentInfo);
                        }, null, null));
                        break;
                    
                    case -10:
                        GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.NOTICE_TICKET_ERROR, null, null, null));
                        break;
                    
                    case -18:
                        GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.NOTICE_TICKET_ERROR_2, null, null, null));
                        break;
                    default:
                        GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(packet.ErrorCode + StringTable.GetTournamentRegisterErrN(), null, null, null));
                        break;
                }
            }
        }

        /// <summary>
        /// 토너먼트 취소결과 체크
        /// </summary>
        protected virtual void RecvTourCancle(GCHandle pinnedPacket)
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetTxtNotice(), StringTable.GetRecvTournamentCancel(), false);

            var packet = (sc_tour_cancel_register)Marshal.PtrToStructure(
                pinnedPacket.AddrOfPinnedObject(),
                typeof(sc_tour_cancel_register)
            );

            // Any nonzero code shows one generic cancel error dialog.
            if (packet.ErrorCode == 0)
            {
                GlobalEventSystem.Instance.Dispatch(eEventType.TourCancleT2, packet.Idx, packet.Paid);
            }
            else
            {
                GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.TOURNAMENT_CANCEL_ERR, null, null, null));
            }
        }

        /// <summary>
        /// 서버에서 강제 퇴장당했을시
        /// </summary>
        private void RecvDisconn(GCHandle pinnedPacket)
        {
            // The packet body is not read; receiving this type alone triggers the forced logout.
            Debug.LogError("[---] Force Logged Out");
            
            ResetConnection();
            
            // The ServerError listener registered in Awake runs NetworkReconnectSuccess, which
            // resets again and re-dispatches Lobby_Login. The room exit and termination events
            // follow after that.
            GlobalEventSystem.Instance.Dispatch(eEventType.ServerError);
            GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_OutAll);
            GlobalEventSystem.Instance.Dispatch(eEventType.OnTerminateAllProcess);

            GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.NETWORK_EXIT_FORCE, () =>
            {
                HoldemUtility.RefreshAspectRatio();
            }, null, null));
        }

        /// <summary>
        /// 서버 점검 결과 수신
        /// </summary>
        private void RecvCheckServer(GCHandle pinnedPacket)
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetTxtNotice(), StringTable.GetRecvServerChk(), false);

            var packet = (sc_check_sever)Marshal.PtrToStructure(
                pinnedPacket.AddrOfPinnedObject(),
                typeof(sc_check_sever)
            );

            // CheckMsg is a numeric string parsed as long. A value at or below 0 means no
            // countdown text is built; Check then decides between logging out and just closing the
            // toast.
            if (long.Parse(packet.CheckMsg) <= 0)
            {
                if (packet.Check > 0)
                {
                    GlobalEventSystem.Instance.Dispatch(eEventType.ToastT1, PopupMessages.NOTICE_LOGOUT);
                    GlobalEventSystem.Instance.Dispatch(eEventType.OnClickLogOut);
                }
                else
                {
                    GlobalEventSystem.Instance.Dispatch(eEventType.ToastForceClose);
                }
            }
            else
            {
                // t is split by 60 into h, m and t. For example, 3725 gives m 62 and t 5, then h 1
                // and m 2; 3600 gives h 1, m 0, t 0; 45 stays t 45.
                long t = long.Parse(packet.CheckMsg);
                long m = 0;
                long h = 0;

                if (t >= 60)
                {
                    m = t / 60;
                    t %= 60;
                    
                    if (m >= 60)
                    {
                        h = m / 60;
                        m %= 60;
                    }
                }
                
                // Each part with a zero value is replaced by GetString127, so for 3600 only the
                // hour part appears between GetServerCheck1 and GetServerCheck5.
                string str = StringTable.GetServerCheck1() + (h > 0 ? $"{h}" + StringTable.GetServerCheck2() : StringTable.GetString127()) + (m > 0 ? $"{m}" + StringTable.GetServerCheck3() : StringTable.GetString127()) + (t > 0 ? $"{t}" + StringTable.GetServerCheck4() : StringTable.GetString127()) + StringTable.GetServerCheck5();

                // The built text is shown only when Check is positive; otherwise any open toast is
                // closed.
                if (packet.Check > 0)
                {
                    GlobalEventSystem.Instance.Dispatch(eEventType.ToastT1, str);
                }
                else
                {
                    GlobalEventSystem.Instance.Dispatch(eEventType.ToastForceClose);
                }
            }
        }
        
        /// <summary>
        /// 친구 초대 요청 받기
        /// </summary>
        private void RecvFriendInvite(GCHandle pinnedPacket)
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetTxtNotice(), StringTable.GetRecvServerChk(), false);

            var packet = (sc_friend_invite)Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), typeof(sc_friend_invite));

            // IsClosed is true when MaxPlayerCnt is 6, matching SendInviteFriend, which sends 6
            // for a closed room and 9 otherwise. Port comes from the Holdem server entry's
            // GameKind.
            var roomInvite_data = new RoomConfig
            {
                FriendRoomNo = packet.Friend_RoomNo,
                RoomNo = packet.RoomNo,
                IsPaid = packet.Paid == 1,
                BigBlind = packet.BigBlind,
                BuyIn = packet.BuyIn,
                MinMoney = packet.MinMoney,
                Kind = GameType.Holdem,
                Port = Global_Data.FindServerByType(ServerType.Holdem).GameKind,
                IsFriend = true,
                IsClosed = packet.MaxPlayerCnt == 6,
            };
            
            var invite = new RoomResponse()
            {
                Room = roomInvite_data,
                Code = packet.MyIdx, //상대방과 대화창을 열때쓰므로 상대방 idx
                Message = packet.MyNick, //상대방 넥네임
            };
            
            //이미 저장된 방 인찾
            NetworkClient.Send(RequestFactory.ConnList(response =>
            {
                // ConnList's response is converted to a ConnListData array; the branch below needs
                // at least one entry.
                ConnListData[] temp = Global_Data.Function.ToObjectOrDefault<ConnListData[]>(response);
                
                if(temp.Length > 0)
                {
                    // An entry matches when its room equals RoomNo + 1; for example, RoomNo 4
                    // matches an entry with room 5. On a match the invite is answered with 0,
                    // which SendInviteAnswer documents as decline, and the popup is never shown.
                    if (temp.ToList().FindAll(j => j.room == packet.RoomNo + 1).Count > 0)
                    {
                        GlobalEventSystem.Instance.Dispatch(eEventType.SendFriendInviteAnswerT2, invite.Code, 0);
                        return;
                    }
                }
                // Reached when there are no entries or no entry matches, so the invite is passed
                // on for display.
                GlobalEventSystem.Instance.Dispatch(eEventType.RecvFriendInvite, invite);
            }));
        }

        #endregion

        #region send

        /// <summary>
        /// 서버 접속
        /// </summary>
        protected override void SendLogin()
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetTxtNotice(), StringTable.GetString134(), false);
            
            cs_login packet = new cs_login();

            // The header size is the marshalled struct size, and SendBytes sends exactly that many
            // bytes. The reply is handled by RecvLogin under type 2001.
            packet.Header.nSize = Marshal.SizeOf(packet);
            packet.Header.nType = 1001;
            // The credentials come from the stored tag and last login token, the same values
            // RecvLogin persists on success.
            packet.UserID = Global_Data.ServerInfo.Tag;
            packet.UserPwd = Global_Data.LastLoginToken;
            packet.nVersion = 202309072;

            SendBytes(StructToBytes(packet), packet.Header.nSize);
        }

        /// <summary>
        /// 토너참가 등록 신청
        /// </summary>
        private void SendTourRegister(PacketHeader data)
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetTxtNotice(), StringTable.GetSendTournamentRegister(), false);

            cs_tour_register packet = new cs_tour_register();

            // Like the other senders, the size is set before conversion, so the header bytes carry
            // the full struct length.
            packet.Header.nSize = Marshal.SizeOf(packet);
            packet.Header.nType = 1501;
            // The PacketHeader fields are reused as tournament values: Token as Idx, Timestamp as
            // BuyIn, Flag as DoubleBuyIn, Mode as TicketBuyIn and Version as Paid. Callers must
            // fill them in that sense.
            packet.Idx = data.Token;
            packet.BuyIn = data.Timestamp;
            packet.DoubleBuyIn = data.Flag;
            packet.TicketBuyIn = data.Mode;
            packet.Paid = data.Version;
            
            SendBytes(StructToBytes(packet), packet.Header.nSize);
        }

        /// <summary>
        /// 토너 재진입 신청
        /// </summary>
        private void SendTourReEntryRegister(TournamentRoomInfo info,byte doubleReentry)
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetTxtNotice(), StringTable.GetSendTournamentReentry(), false);

            cs_tour_reentry_register packet = new cs_tour_reentry_register();

            // The result is handled by RecvTourReEntryRegister under type 2503, and a success
            // raises the same TourRegisterSuccessT2 event as a normal registration.
            packet.Header.nSize = Marshal.SizeOf(packet);
            packet.Header.nType = 1503;
            packet.Idx = info.Idx;
            packet.Paid = info.paid;
            packet.DoubleReEntry = doubleReentry;
            
            SendBytes(StructToBytes(packet), packet.Header.nSize);
        }

        /// <summary>
        ///토너참가 취소 신청
        /// </summary>
        private void SendTourCancle(string idx, int paid)
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetTxtNotice(), StringTable.GetSendTournamentCancel(), false);

            cs_tour_cancel_register packet = new cs_tour_cancel_register();

            packet.Header.nSize = Marshal.SizeOf(packet);
            packet.Header.nType = 1502;
            // The tournament index is sent as the string given by the SendTourCancleT2 event;
            // RecvTourCancle handles the result under type 2502.
            packet.Idx = idx;
            packet.Paid = paid;

            SendBytes(StructToBytes(packet), packet.Header.nSize);
        }

        /// <summary>
        /// 친구 초대 발송
        /// </summary>
        private void SendInviteFriend(RoomResponse inviteData)
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetTxtNotice(), StringTable.GetSendInviteFriend(), false);

            cs_friend_invite packet = new cs_friend_invite();

            packet.Header.nSize = Marshal.SizeOf(packet);
            packet.Header.nType = 1911;           //TCP Packet type
            packet.MyIdx = Global_Data.ServerInfo.UserIdx;     //내가 보낸사람
            // The invitee's index is taken from inviteData.Result. The receiving side's
            // RecvFriendInvite reads the sender from MyIdx.
            packet.YourIdx = inviteData.Result;           //초대받는 사람
            packet.RoomNo = inviteData.Room.RoomNo;       //내 방번호 => 없으면 -1
            packet.BigBlind = (int)inviteData.Room.BigBlind;    //내 방 BB
            packet.BuyIn = (int)inviteData.Room.BuyIn;          //내 방 바이인
            packet.MinMoney = inviteData.Room.MinMoney;        //내 방 스택
            packet.Paid = inviteData.Room.IsPaid ? 1 : 0;       //내 방 유료방여부
            packet.Friend_RoomNo = inviteData.Room.FriendRoomNo;  //친구리스트에 있는 내 방번호
            // Only 6 and 9 are ever sent, and RecvFriendInvite maps 6 back to IsClosed.
            packet.MaxPlayerCnt = inviteData.Room.IsClosed ? 6 : 9;   //내 방 최대인원
            
            SendBytes(StructToBytes(packet), packet.Header.nSize);
        }
        /// <summary>
        /// 친구 초대 승락/거절
        /// </summary>
        /// <param name="hostidx">해당친구IDX</param>
        /// <param name="answer">0-> 거절 1-> 승락</param>
        void SendInviteAnswer(int hostidx, int answer)
        {
            HoldemUtility.NoOpTaggedLogD(StringTable.GetTxtNotice(), StringTable.GetSendInviteAnswer(), false);

            // Also dispatched by RecvFriendInvite with answer 0 when the invited room is already
            // in the connection list.
            cs_friend_invite_answer packet = new cs_friend_invite_answer();
            
            packet.Header.nSize = Marshal.SizeOf(packet);
            packet.Header.nType = 1912;             //TCP Packet type
            packet.MyIdx = Global_Data.ServerInfo.UserIdx;        //내 IDX
            packet.YourIdx = hostidx;                       //상대방 ID
            // The answer is narrowed to a byte; only 0 and 1 are documented.
            packet.Answer = (byte)answer;                   //응답결과 0-> 거절 1->승락
            SendBytes(StructToBytes(packet), packet.Header.nSize);
        }

        #endregion
    }
}
