using TALRAREL.Holdem;
using UnityEngine;

namespace TALRAREL.SitAndGo
{
    /// <summary>
    /// Upper layer of a sit-and-go table: the hold'em upper layer plus the sit-and-go popups (room
    /// info, win, knock-out). Registering the hold'em events also binds these popups.
    /// </summary>
    public class Panel_SitAndGoUp : Panel_HoldemUp
    {
        [SerializeField] protected Graphic_SitAndGoRoomInfo graphic_roomInfo;
        [SerializeField] protected Graphic_SitAndGoWin graphic_win;
        [SerializeField] protected Graphic_SitAndGoFail graphic_fail;

        /// <summary>
        /// The table this panel was given through SetMaster.
        /// </summary>
        protected Master_Holdem holdem { get { return masterHoldem; } }

        public override void RegisterEvents()
        {
            base.RegisterEvents();
            BindPanelEvents();
        }

        /// <summary>
        /// Hands the table to the sit-and-go popups so they register their own events.
        /// </summary>
        public virtual void BindPanelEvents()
        {
            graphic_roomInfo?.RegisterEvents(holdem);
            graphic_win?.RegisterEvents(holdem);
            graphic_fail?.RegisterEvents(holdem);
        }
    }
}
