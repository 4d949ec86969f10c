/*
 * A tournament version of the sit-and-go top panel. It adds animation triggers for room moves and
 * the final table, and binds the add-on and rebuy popups to the same holdem master.
 */
using System.Collections;
using UnityEngine;

namespace TALRAREL.Tournament
{
    public class Panel_TournamentUp : TALRAREL.SitAndGo.Panel_SitAndGoUp
    {
        [SerializeField] private Graphic_TournamentAddOn graphic_TournamentAddOn;
        [SerializeField] private Graphic_TournamentRebuy graphic_TournamentRebuy;
        [SerializeField] private Animator ani_final;
        [SerializeField] private Animator ani_move;

        public override void BindPanelEvents()
        {
            // The base bindings run first; the listeners and popups below use the same holdem.
            base.BindPanelEvents();

            holdem.Events.AddListener(Event.eHoldemEventType.RecvRoomMove, RecvRoomMove);

            holdem.Events.AddListener(Event.eHoldemEventType.RecvFinalTable, RecvFinalTable);

            graphic_TournamentAddOn.Initialize(holdem);
            graphic_TournamentRebuy.BindRebuyEvents(holdem);
        }

        private void RecvRoomMove() => ani_move.SetTrigger(AdjustString.TOURNAMENT_ROOM_MOVE);

        private void RecvFinalTable()
        {
            ani_final.SetTrigger(AdjustString.TOURNAMENT_FINALROOMIN);
            // The final-table animation starts now, and the coroutine dispatches SendFinalTable 2
            // seconds later. If this GameObject is deactivated before then, Unity stops the
            // coroutine and nothing is dispatched.
            StartCoroutine(WatingSendFinalTable());
        }

        IEnumerator WatingSendFinalTable()
        {
            yield return new WaitForSeconds(2.0f);
            holdem.Events.Dispatch(Event.eHoldemEventType.SendFinalTable);
        }
    }
}
