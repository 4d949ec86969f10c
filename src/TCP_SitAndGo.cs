/*
 * Extends TCP_Holdem for the sit-and-go table, adding its own login, room-make and room-join
 * requests and extra packet handlers. Incoming bytes in recvBuffer are pinned and read as a
 * header. The type code picks a Recv method, which marshals its full struct from the same pinned
 * address, and the buffer then goes to base processing. Recv methods write into MasterHoldem.pox
 * state before raising events through MasterHoldem.poy, so listeners read updated values.
 * RegisterEventHandlers wires the Send methods to game and UI events.
 */
using App.Resources;
using TALRAREL;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Sound;
using TALRAREL.Tcp;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TCP_SitAndGo : TCP_Holdem
{
    /// <summary>
    /// Applies the ante round: clears the acting seat, stores the pot total, per-seat table money
    /// and bets, and closes the buy-in popup. It raises RecvAnteBet last, so listeners see the new
    /// values.
    /// </summary>
    private void RecvGameAnteBeting(GCHandle pinnedPacket)
    {
        HoldemUtility.NoOpTaggedLogD(StringTable.mcd(), StringTable.lxj(), false);
        gd.fi anteResult = new gd.fi();
        Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), anteResult);
        MasterHoldem.pox.ActingSeat = null;
        MasterHoldem.pox.PotAmount = anteResult.nuj;
        MasterHoldem.pox.SetSeatTableMoney(anteResult.nui);
        MasterHoldem.pox.SetSeatBets(anteResult.nuh);
        MasterHoldem.poy.hsp(eHoldemEventType.CloseSitAndGoBuyinPopup);
        // MySeat is null-checked before its status is read; a local seat not in Play status gets
        // no ante sound.
        if (MasterHoldem.pox.MySeat != null && MasterHoldem.pox.MySeat.rij == PlayerStatus.Play)
            MasterHoldem.tzg.fpi(LOBBY_Sound.Ante, false);
        MasterHoldem.poy.hsp(eHoldemEventType.RecvAnteBet);
    }

    /// <summary>
    /// Builds the room-join request from the current TableRules; the boolean rel is sent as 1 or 0,
    /// and njc is always -1 here.
    /// </summary>
    protected override void SendRoomInto()
    {
        HoldemUtility.NoOpTaggedLogD(StringTable.mcd(), StringTable.lyp(), false);
        ServerData2.RoomIntoRequest roomIntoPacket = new ServerData2.RoomIntoRequest();
        // nSize is the marshalled struct size, and the same value tells SendBytes how many bytes
        // to send, so the declared length and the payload always agree; every Send method here
        // follows this pattern.
        roomIntoPacket.niz.nSize = Marshal.SizeOf(typeof(ServerData2.RoomIntoRequest));
        roomIntoPacket.niz.nType = 5102;
        roomIntoPacket.nja = MasterHoldem.pox.TableRules.ree;
        roomIntoPacket.ogn = MasterHoldem.pox.TableRules.rek;
        roomIntoPacket.njd = MasterHoldem.pox.TableRules.rel ? 1 : 0;
        roomIntoPacket.njc = -1;
        SendBytes(StructToBytes(roomIntoPacket), roomIntoPacket.niz.nSize);
    }
    /// <summary>
    /// Sends the login packet, type 5001, carrying ServerInfo.rck, the last login token and
    /// Global_Data.rbc, with nii fixed at 0.
    /// </summary>
    protected override void SendLogin()
    {
        HoldemUtility.NoOpTaggedLogD(StringTable.mcd(), StringTable.fe(), false);
        gd.LoginRequest globalData = new gd.LoginRequest();
        globalData.nif.nSize = Marshal.SizeOf(typeof(gd.LoginRequest));
        globalData.nif.nType = 5001;
        globalData.nig = Global_Data.ServerInfo.rck;
        globalData.nih = Global_Data.LastLoginToken;
        globalData.nij = 20230925;
        globalData.nii = 0;
        globalData.nik = Global_Data.rbc;
        SendBytes(StructToBytes(globalData), globalData.nif.nSize);
    }
    protected override void ProcessRecvBuffer()
    {
        // The buffer stays pinned so each handler can marshal its own struct from the same address
        // the header was read from.
        GCHandle pinnedPacket = GCHandle.Alloc(recvBuffer, GCHandleType.Pinned);
        gd.PacketBase sendResult = new gd.PacketBase();
        Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), sendResult);
        // Only acts once recvLength covers the size the header declares; a shorter buffer skips
        // both dispatch and base processing and just frees the handle.
        if (recvLength >= sendResult.nmh.nSize)
        {
            // A zero-size header returns early with the handle freed, so base processing never
            // sees it.
            if (sendResult.nmh.nSize == 0)
            {
                pinnedPacket.Free();
                return;
            }
            try
            {
                // Type codes not listed fall through without action and still reach base
                // processing below.
                switch (sendResult.nmh.nType)
                {
                    case 6285:
                        RecvGameAnteBeting(pinnedPacket);
                        break;

                    case 6286:
                        RecvGameAntePlay(pinnedPacket);
                        break;

                    case 6281:
                        RecvGameInfo(pinnedPacket);
                        break;

                    case 6282:
                        RecvGameRank(pinnedPacket);
                        break;

                    case 6283:
                        RecvGameBlind(pinnedPacket);
                        break;

                    case 6284:
                        RecvGameNowBlind(pinnedPacket);
                        break;

                    case 6287:
                        RecvGameFail(pinnedPacket);
                        break;

                    case 6288:
                        RecvGamePrize(pinnedPacket);
                        break;

                    case 6300:
                        RecvGameClose(pinnedPacket);
                        break;
                }
            }
            catch (Exception e)
            {
                // A handler that throws is logged with its full exception text and does not stop
                // base processing of the same packet.
                HoldemUtility.NoOpTaggedLogD(StringTable.mcd(), e.ToString(), true);
            }//try
            // Runs for every complete packet of non-zero size, after this class's handler if one
            // matched.
            base.ProcessRecvBuffer();
        }
        // Freed only after the handlers and the base call finish, since they all read through the
        // pinned address.
        pinnedPacket.Free();
    }
    /// <summary>
    /// Requests game info; also sent after a blind change, a rank update and game init, so the info
    /// view is refreshed.
    /// </summary>
    protected virtual void SendGameInfo()
    {
        HoldemUtility.NoOpTaggedLogD(StringTable.mcd(), StringTable.mar(), false);
        ServerData2.gz information = new ServerData2.gz();
        information.ogo.nSize = Marshal.SizeOf(typeof(ServerData2.gz));
        information.ogo.nType = 5281;
        SendBytes(StructToBytes(information), information.ogo.nSize);
    }
    /// <summary>
    /// Requests rank data; sent on game init and from the room info and rank tab events.
    /// </summary>
    protected virtual void SendGameRank()
    {
        HoldemUtility.NoOpTaggedLogD(StringTable.mcd(), StringTable.mas(), false);
        ServerData2.ha rank = new ServerData2.ha();
        rank.ogp.nSize = Marshal.SizeOf(typeof(ServerData2.ha));
        rank.ogp.nType = 5282;
        SendBytes(StructToBytes(rank), rank.ogp.nSize);
    }
    /// <summary>
    /// Built like SendRoomInto but without ree, and with nis set to -1.
    /// </summary>
    protected override void SendRoomMake()
    {
        HoldemUtility.NoOpTaggedLogD(StringTable.mcd(), StringTable.lyq(), false);
        ServerData2.RoomMakeRequest roomMakePacket = new ServerData2.RoomMakeRequest();
        roomMakePacket.nir.nSize = Marshal.SizeOf(typeof(ServerData2.RoomMakeRequest));
        roomMakePacket.nir.nType = 5101;
        roomMakePacket.nis = -1;
        roomMakePacket.ogm = MasterHoldem.pox.TableRules.rek;
        roomMakePacket.niu = MasterHoldem.pox.TableRules.rel ? 1 : 0;
        SendBytes(StructToBytes(roomMakePacket), roomMakePacket.nir.nSize);
    }
    protected virtual void RecvGamePrize(GCHandle pinnedPacket)
    {
        HoldemUtility.NoOpTaggedLogD(StringTable.mcd(), StringTable.mba(), false);
        ServerData2.hi packet = new ServerData2.hi();
        Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
        // Only the client whose ServerInfo.rcj matches oig raises RecvPrize and then sends
        // UpdateMoneyMessage so the balance is refreshed.
        if (packet.oig == Global_Data.ServerInfo.rcj)
        {
            InGamePrizeData data = new InGamePrizeData()
            {
                loseuser = packet.oij,
                Rank = packet.oih,
                Title = packet.oif,
                Prize = packet.oii,
                LoseCnt = packet.oij.Length
            };
            MasterHoldem.poy.hsq<InGamePrizeData>(eHoldemEventType.RecvPrize, data);
            ConnectionManager.HandleMessage(new ServerMessages.UpdateMoneyMessage());
        }
    }
    private void RecvGameNowBlind(GCHandle pinnedPacket)
    {
        HoldemUtility.NoOpTaggedLogD(StringTable.mcd(), StringTable.may(), false);
        ServerData2.hg blindData = new ServerData2.hg();
        Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), blindData);
        // The eight blind fields are stored in RoomSettings before the game info request and the
        // money-unit and RecvNowBlind events, so those listeners read the new values.
        MasterHoldem.pox.RoomSettings.rcy = blindData.ohu;
        MasterHoldem.pox.RoomSettings.rcz = blindData.oht;
        MasterHoldem.pox.RoomSettings.rda = blindData.ohv;
        MasterHoldem.pox.RoomSettings.rdd = blindData.ohx;
        MasterHoldem.pox.RoomSettings.rde = blindData.ohw;
        MasterHoldem.pox.RoomSettings.rdf = blindData.ohy;
        MasterHoldem.pox.RoomSettings.rdg = blindData.ohz;
        MasterHoldem.pox.RoomSettings.rdh = blindData.oia;
        SendGameInfo();
        GlobalEventSystem.Instance.Dispatch(eEventType.OnUpdateMoneyUnitChange);
        MasterHoldem.poy.hsp(eHoldemEventType.RecvNowBlind);

    }
    protected virtual void RecvGameBlind(GCHandle pinnedPacket)
    {
        HoldemUtility.NoOpTaggedLogD(StringTable.mcd(), StringTable.max(), false);
        ServerData2.BlindData blindPacket = new ServerData2.BlindData();
        Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), blindPacket);
        // The blind packet goes to listeners as it is, without being stored in pox state.
        MasterHoldem.poy.hsq<ServerData2.BlindData>(eHoldemEventType.RecvBlindInfo, blindPacket);
    }
    private void SendAntePlay()
    {
        HoldemUtility.NoOpTaggedLogD(StringTable.mcd(), StringTable.mau(), false);
        // Sends the ante play request, type 5286, with only the header fields set, when the
        // SendAntePlay event is raised.
        gd.dk sendResult = new gd.dk();
        sendResult.nlh.nSize = Marshal.SizeOf(typeof(gd.dk));
        sendResult.nlh.nType = 5286;
        SendBytes(StructToBytes(sendResult), sendResult.nlh.nSize);
    }
    protected virtual void RecvGameInfo(GCHandle pinnedPacket)
    {
        HoldemUtility.NoOpTaggedLogD(StringTable.mcd(), StringTable.mav(), false);
        ServerData2.GameInfoData informationPacket = new ServerData2.GameInfoData();
        Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), informationPacket);
        // Only oha is kept, in RoomSettings.rdi; the whole packet goes to listeners through
        // RecvGameInfo.
        MasterHoldem.pox.RoomSettings.rdi = informationPacket.oha;
        MasterHoldem.poy.hsq<ServerData2.GameInfoData>(eHoldemEventType.RecvGameInfo, informationPacket);
    }
    protected virtual void RecvGameFail(GCHandle pinnedPacket)
    {
        HoldemUtility.NoOpTaggedLogD(StringTable.mcd(), StringTable.maz(), false);
        ServerData2.hh failPacket = new ServerData2.hh();
        Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), failPacket);
        // The failure text oic is raised only when oid matches ServerInfo.rcj; other clients read
        // the packet and drop it.
        if (failPacket.oid == Global_Data.ServerInfo.rcj)
        {
            MasterHoldem.poy.hsq<string>(eHoldemEventType.RecvFailT1, failPacket.oic);
        }
    }
    protected override void RecvGameSeatOn(GCHandle pinnedPacket)
    {
        HoldemUtility.NoOpTaggedLogD(StringTable.mcd(), StringTable.lwh(), false);
        gd.SeatOnResponse packet = new gd.SeatOnResponse();
        Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), packet);
        int failCode = packet.nrt;
        // Any negative nrt is a failure code; zero or above takes the success path.
        if (failCode < 0)
        {
            // For the local player a failure raises RecvSeatOnFail and then DispatchOneButtonEvent
            // with the code.
            if (packet.nru == Global_Data.ServerInfo.rcj)
            {
                MasterHoldem.poy.hsp(eHoldemEventType.RecvSeatOnFail);
                HoldemUtility.DispatchOneButtonEvent(MasterHoldem, failCode);
            }
            // Code -5 for the local player adds a second dialog after that one: with
            // RoomSettings.rcv set, its callback dispatches OnClickHoldemShop; otherwise it has no
            // callback.
            if (failCode == -5 && packet.nru == Global_Data.ServerInfo.rcj)
            {
                if (MasterHoldem.pox.RoomSettings.rcv)
                    MasterHoldem.poy.hsq<DialogOptions>(eHoldemEventType.OneButtonT1, new DialogOptions(PopupMessages.mzv, () => GlobalEventSystem.Instance.Dispatch(eEventType.OnClickHoldemShop), null, null));
                else
                    MasterHoldem.poy.hsq<DialogOptions>(eHoldemEventType.OneButtonT1, new DialogOptions(PopupMessages.mzx, null, null, null));
                return;
            }
        }
        else
        {
            // On success only the local player's client sets the room to Wait, broadcasts the room
            // state and raises RecvSeatOnT1 with nrv.
            if (packet.nru == Global_Data.ServerInfo.rcj)
            {
                MasterHoldem.pox.UpdateRoomStatus(RoomStatusType.Wait);
                GlobalEventSystem.Instance.Dispatch<RoomState>(eEventType.Holdem_RecvGameSeatOnT1, MasterHoldem.pox.RoomStatus);
                MasterHoldem.poy.hsq<int>(eHoldemEventType.RecvSeatOnT1, packet.nrv);
            }
        }
    }
    protected override void RecvGameBookingReady(GCHandle pinnedPacket)
    {
        HoldemUtility.NoOpTaggedLogD(StringTable.mcd(), StringTable.lwg(), false);
        ServerData2.hc readyPacket = new ServerData2.hc();
        Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), readyPacket);
        // The BookingReady block is removed first, so it goes away on both the failure and success
        // paths.
        GlobalEventSystem.Instance.Dispatch<BlockEnum>(eEventType.DestroyBlockT1, BlockEnum.BookingReady);
        // An nsu of -1 marks failure, and only the matching local player gets a dialog, chosen by
        // RoomSettings.rcv as in RecvGameSeatOn.
        if (readyPacket.nsu == -1)
        {
            if (readyPacket.nst == Global_Data.ServerInfo.rcj)
            {
                if (MasterHoldem.pox.RoomSettings.rcv)
                    MasterHoldem.poy.hsq<DialogOptions>(eHoldemEventType.OneButtonT1, new DialogOptions(PopupMessages.mzv, () => GlobalEventSystem.Instance.Dispatch(eEventType.OnClickHoldemShop), null, null));
                else
                    MasterHoldem.poy.hsq<DialogOptions>(eHoldemEventType.OneButtonT1, new DialogOptions(PopupMessages.mzx, null, null, null));
            }
        }
        else
        {
            // Otherwise nsu is a seat index: SetPlayer places the player there, and then Seats is
            // indexed with it to set the status, so it must be a valid seat.
            MasterHoldem.pox.SeatLimit = readyPacket.nsv;
            MasterHoldem.pox.SetPlayer(readyPacket.nsu, readyPacket.nsy);
            MasterHoldem.pox.Seats[readyPacket.nsu].rij = (PlayerStatus)readyPacket.nsw;
            // Only the local player's client stores nsx in ServerInfo.rcn and receives the won,
            // lost and bet totals.
            if (readyPacket.nst == Global_Data.ServerInfo.rcj)
            {
                Global_Data.ServerInfo.rcn = readyPacket.nsx;
                MasterHoldem.poy.hsq<ChipStats>(eHoldemEventType.RecvBookingReadySitAndGoT1,
                    new ChipStats { TotalWon = readyPacket.ogr, TotalLost = readyPacket.ogs, TotalBet = readyPacket.ogt });
            }
        }
    }
    private void RecvGameClose(GCHandle pinnedPacket)
    {
        HoldemUtility.NoOpTaggedLogD(StringTable.mcd(), StringTable.mbb(), false);
        // Only raises RecvGameClose; the packet body is never read.
        MasterHoldem.poy.hsp(eHoldemEventType.RecvGameClose);
    }
    protected virtual void RecvGameRank(GCHandle pinnedPacket)
    {
        HoldemUtility.NoOpTaggedLogD(StringTable.mcd(), StringTable.maw(), false);
        ServerData2.RankData2 rankPacket = new ServerData2.RankData2();
        Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), rankPacket);
        // Game info is requested before the rank packet is handed to listeners.
        SendGameInfo();
        MasterHoldem.poy.hsq<ServerData2.RankData2>(eHoldemEventType.RecvGameRank, rankPacket);
    }
    protected override void RecvGameInit(GCHandle pinnedPacket)
    {
        // Base initialisation runs first, then the info and rank requests go out.
        base.RecvGameInit(pinnedPacket);
        SendGameInfo();
        SendGameRank();
    }

    public override void RegisterEventHandlers()
    {
        base.RegisterEventHandlers();
        MasterHoldem.poy.hss(eHoldemEventType.SendAnteBet, new EventSystem.EventFunc(SendAnteBet));
        MasterHoldem.poy.hss(eHoldemEventType.SendAntePlay, new EventSystem.EventFunc(SendAntePlay));

        // OnClickRoomInfo is registered with three handlers, for the info, rank and blind
        // requests, while each tab event is registered with only its own request.
        MasterHoldem.poy.hss(eHoldemEventType.OnClickRoomInfo, new EventSystem.EventFunc(SendGameInfo));
        MasterHoldem.poy.hss(eHoldemEventType.OnClickRoomInfo, new EventSystem.EventFunc(SendGameRank));
        MasterHoldem.poy.hss(eHoldemEventType.OnClickRoomInfo, new EventSystem.EventFunc(SendGameBlind));
        MasterHoldem.poy.hss(eHoldemEventType.OnClickGameInfoTab, new EventSystem.EventFunc(SendGameInfo));
        MasterHoldem.poy.hss(eHoldemEventType.OnClickGameRankTab, new EventSystem.EventFunc(SendGameRank));
        MasterHoldem.poy.hss(eHoldemEventType.OnClickGameBlindTab, new EventSystem.EventFunc(SendGameBlind));
    }

    #region AntePlay
    //서버에서 앤티플레이 보냄
    private void RecvGameAntePlay(GCHandle pinnedPacket)
    {
        HoldemUtility.NoOpTaggedLogD(StringTable.mcd(), StringTable.lxk(), false);
        gd.fj rebuyData = new gd.fj();
        Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), rebuyData);
        // Resets the table for the ante play step: pot shares and total, table money, bets set
        // through SetSeatBetsWithValue with 0, and cleared seat actions.
        MasterHoldem.pox.PotShares = rebuyData.nup;
        MasterHoldem.pox.PotAmount = rebuyData.nul;

        MasterHoldem.pox.SetSeatTableMoney(rebuyData.nuo);
        MasterHoldem.pox.SetSeatBetsWithValue(rebuyData.num, 0L);
        MasterHoldem.pox.ClearSeatActions();
        // DealerOffset takes the pot object's current world position.
        MasterHoldem.pox.DealerOffset = MasterHoldem.pox.PotObject.transform.position;
        // The new TurnRequest keeps the passive flag of the previous turn, or false when there was
        // none.
        bool isPassive = MasterHoldem.pox.CurrentTurn != null && MasterHoldem.pox.CurrentTurn.IsPassive;
        MasterHoldem.pox.CurrentTurn = new TurnRequest(isPassive);
        MasterHoldem.poy.hsp(eHoldemEventType.RecvAntePlay);
    }
    protected virtual void SendGameBlind()
    {
        HoldemUtility.NoOpTaggedLogD(StringTable.mcd(), StringTable.lzg(), false);
        // Sends the blind request, type 5283, with only the header fields set.
        ServerData2.hb blind = new ServerData2.hb();
        blind.ogq.nSize = Marshal.SizeOf(typeof(ServerData2.hb));
        blind.ogq.nType = 5283;
        SendBytes(StructToBytes(blind), blind.ogq.nSize);
    }
    #endregion

    #region Ante
    private void SendAnteBet()
    {
        HoldemUtility.NoOpTaggedLogD(StringTable.mcd(), StringTable.mat(), false);
        // Sends the ante bet request, type 5285, with only the header fields set, when the
        // SendAnteBet event is raised.
        gd.dj sendResult = new gd.dj();
        sendResult.nlg.nSize = Marshal.SizeOf(typeof(gd.dj));
        sendResult.nlg.nType = 5285;
        SendBytes(StructToBytes(sendResult), sendResult.nlg.nSize);
    }
    #endregion

}
