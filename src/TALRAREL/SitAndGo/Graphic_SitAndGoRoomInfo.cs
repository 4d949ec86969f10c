/*
 * Tournament room info popup with three tabs: info, rank and blind. RegisterEvents wires the open
 * click and the three data packets to handlers, and each handler passes its packet on to the
 * matching view. The tab buttons keep exactly one tab active and dispatch an event naming the tab
 * that was chosen.
 */
using UnityEngine;
using UnityEngine.UI;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Holdem;

namespace TALRAREL.SitAndGo
{
    public class Graphic_SitAndGoRoomInfo : Graphic_PopUp
    {
        protected Master_Holdem holdem;
        public GameInfoPanel graphic_info;
        public TournamentRankList graphic_rank;
        public BlindListView graphic_blind;

        [SerializeField] protected PanelTab info;
        [SerializeField] protected PanelTab rank;
        [SerializeField] protected PanelTab blind;

        public virtual void RegisterEvents(Master_Holdem m)
        {
            holdem = m;

            holdem.Events.AddListener(eHoldemEventType.OnClickRoomInfo, HandleClickRoomInfo);
            holdem.Events.AddListener<ServerData2.GameInfoData>(eHoldemEventType.RecvGameInfo, HandleRecvGameInfo);
            holdem.Events.AddListener<ServerData2.RankData2>(eHoldemEventType.RecvGameRank, HandleRecvGameRank);
            holdem.Events.AddListener<ServerData2.BlindData>(eHoldemEventType.RecvBlindInfo, HandleRecvBlindInfo);
        }

        protected void HandleClickRoomInfo()
        {
            // Opening always starts on the info tab, whatever tab was open before.
            ResetTabs();

            OnAfterShow();

            OnClickInfo();
        }

        protected virtual void HandleRecvGameInfo(ServerData2.GameInfoData info)
        {
            // Chips are shown for rooms that are not paid, and the popup itself hosts the info
            // clock coroutine.
            graphic_info.ShowGameInfo(info, this, !holdem.Data.RoomSettings.IsPaid);
        }

        protected virtual void HandleRecvGameRank(ServerData2.RankData2 rank)
        {
            graphic_rank.ShowRanks(rank);
        }

        protected virtual void HandleRecvBlindInfo(ServerData2.BlindData blind)
        {
            graphic_blind.SetBlindsWithAlternateTime(blind);
        }

        /// <summary>
        /// Each tab click calls this first, so only the clicked tab ends up active.
        /// </summary>
        protected virtual void ResetTabs()
        {
            info.Deactivate();
            rank.Deactivate();
            blind.Deactivate();
        }

        public virtual void OnClickInfo()
        {
            ResetTabs();
            info.Activate();

            holdem.Events.Dispatch(eHoldemEventType.OnClickGameInfoTab);
        }

        public virtual void OnClickRank()
        {
            ResetTabs();
            rank.Activate();

            holdem.Events.Dispatch(eHoldemEventType.OnClickGameRankTab);
            // In a Unity ScrollRect a value of 1 is the top, so the rank list opens scrolled to
            // its first entry.
            graphic_rank.rect.verticalNormalizedPosition = 1;
        }

        public void OnClickBlind()
        {
            ResetTabs();
            blind.Activate();

            holdem.Events.Dispatch(eHoldemEventType.OnClickGameBlindTab);
            // The blind list is reset to its top in the same way.
            graphic_blind.rect.verticalNormalizedPosition = 1;
        }

        public void OnClickClose()
        {
            Hide();
        }
    }
}
