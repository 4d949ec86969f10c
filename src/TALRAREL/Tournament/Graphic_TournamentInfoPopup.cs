/*
 * A tournament info popup built on the sit-and-go room info popup, adding prize and table tabs.
 * RegisterEvents stores the holdem master and subscribes the reply handlers, so it must run before
 * any tab click, since every handler reads holdem. Each tab click clears all tabs, activates one
 * and dispatches a request; the subscribed handler that receives the answer fills the matching
 * panel. The rank tab is different: its data comes from a web text request, and the tab is
 * activated only in that request's callback.
 */
using UnityEngine;
using UnityEngine.UI;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Network;
using TALRAREL.Holdem;
using TALRAREL.SitAndGo;
using Newtonsoft.Json.Linq;

namespace TALRAREL.Tournament
{
    public class Graphic_TournamentInfoPopup : Graphic_SitAndGoRoomInfo
    {
        [SerializeField] private PanelTab prize;
        [SerializeField] private PanelTab table;

        [SerializeField] public TournamentInfoView graphic_tournamentInfo;
        [SerializeField] private PrizeListPanel graphic_prize;
        [SerializeField] private TournamentTableList graphic_table;
        [SerializeField] private RegisterListPanel graphic_register;

        [SerializeField] private Text t_title;

        public override void RegisterEvents(Master_Holdem o_Holdem)
        {
            holdem = o_Holdem;

            o_Holdem.Events.AddListener(eHoldemEventType.OnClickRoomInfo, HandleClickRoomInfo);

            o_Holdem.Events.AddListener<ProtocolMessages.GameInfoMessage>(eHoldemEventType.RecvGameInfo, OnRecvGameInfo);
            o_Holdem.Events.AddListener<ProtocolMessages.RankPrizeInfo>(eHoldemEventType.RecvGameTourPrize, RecvGameTourPrize);
            o_Holdem.Events.AddListener<ProtocolMessages.TourTableMessage>(eHoldemEventType.RecvGameTourTableT1, RecvGameTourTableT1);
            o_Holdem.Events.AddListener<ServerData2.BlindData>(eHoldemEventType.RecvBlindInfo, OnRecvBlindInfo);
        }

        protected void OnRecvGameInfo(ProtocolMessages.GameInfoMessage info)
        {
            t_title.text = info.szRoomName;
            graphic_tournamentInfo.ApplyReEntryPopupState(info, holdem);
        }

        private void RecvGameTourPrize(ProtocolMessages.RankPrizeInfo info)
        {
            graphic_prize.RebuildPrizeListVariantC(holdem.Data.RoomSettings.IsPaid, info);
        }

        private void RecvGameTourTableT1(ProtocolMessages.TourTableMessage info)
        {
            graphic_table.ShowTables(info);
        }

        protected void OnRecvBlindInfo(ServerData2.BlindData info)
        {
            graphic_blind.SetBlindsFromInfo(info);
        }

        protected override void ResetTabs()
        {
            // All five tabs are deactivated, including the inherited info, rank and blind ones, so
            // each click handler can then activate exactly one.
            info.Deactivate();
            rank.Deactivate();
            prize.Deactivate();
            table.Deactivate();

            blind.Deactivate();
        }


        public override void OnClickInfo()
        {
            ResetTabs();
            info.Activate();
            // The dispatch only asks for data; this method fills no panel itself.
            holdem.Events.Dispatch(eHoldemEventType.SendGameTourInfo);
        }

        public override void OnClickRank()
        {
            ResetTabs();

            // RecvWebRankInfo is the callback for this request. No tab is activated here, so every
            // tab stays off until the reply arrives and parses.
            NetworkClient.setData(TextRequestRunner.FetchFlagText(holdem.Data.TableRules.Name, holdem.Data.RoomSettings.IsPaid, RecvWebRankInfo));

            if (graphic_rank != null)
            {
                // In a ScrollRect, a vertical normalized position of 1 is the top, so the list
                // reopens scrolled to its first row.
                graphic_rank.rect.verticalNormalizedPosition = 1f;
            }
        }

        private void RecvWebRankInfo(JToken jToken)
        {
            var info = Global_Data.Function.ToObjectOrDefault<RegisterInfo>(jToken);

            // If the reply cannot be read as RegisterInfo, the method returns before
            // rank.Activate(), and the popup is left with no tab active.
            if (info == null)
                return;

            graphic_register.RebuildRegisterListVariantD(info);

            // Every entry whose UserIdx matches the local user writes its rank into
            // _Ante_Reentry_Check, but only while the user has a seat. The loop does not stop at
            // the first match, so with two matches at ranks 5 and 7 the stored value is 7.
            for (int i = 0; i < info.ranklist.Length; i++)
            {
                if (info.ranklist[i].UserIdx == Global_Data.ServerInfo.UserIdx)
                {
                    if (holdem.Data.MySeat != null)
                        holdem.Data.RoomSettings._Ante_Reentry_Check = info.ranklist[i].rank;
                }
            }

            rank.Activate();
        }

        public void OnClickPrize()
        {
            ResetTabs();

            prize.Activate();

            holdem.Events.Dispatch(eHoldemEventType.SendGameTourPrize);

            // The list is reset to its top right after the request, before the prize reply refills
            // it.
            graphic_prize.rect.verticalNormalizedPosition = 1f;
        }

        public void OnClickTable()
        {
            ResetTabs();

            table.Activate();

            holdem.Events.Dispatch(eHoldemEventType.SendGameTourTable);

            graphic_table.rect.verticalNormalizedPosition = 1f;
        }
    }
}
