/*
 * Popup for the tournament fail events. RegisterEvents binds it to a Master_Holdem, the two fail
 * handlers fill the title and choose what the second button does, and the click handlers either
 * run that choice or leave the room. Re-entry takes two events: ForceReentry asks for it, and the
 * RecvReentryPopT1 reply sends the re-entry request.
 */
using UnityEngine;
using UnityEngine.UI;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Holdem;
using App.Resources;
using DG.Tweening;

namespace TALRAREL.SitAndGo
{
    public class Graphic_SitAndGoFail : Graphic_PopUp
    {
        protected Master_Holdem holdem;

        public Text t_title;
        public Text t_observeOrEntry;

        public GameObject g_observe;

        UnityAction observeAction;

        /// <summary>
        /// Must run before any other member is used, since every handler reads holdem.
        /// </summary>
        public virtual void RegisterEvents(Master_Holdem m)
        {
            holdem = m;
            holdem.Events.AddListener<string>(eHoldemEventType.RecvFailT1, Fail);
            holdem.Events.AddListener<string, int>(eHoldemEventType.RecvFailT2, Fail2);
            holdem.Events.AddListener(eHoldemEventType.RecvGameClose, RecvGameClose);
            holdem.Events.AddListener(eHoldemEventType.CloseReEntryPopup, UnRegistReentryButton);
            holdem.Events.AddListener<GamePackets.PT_T_REENTRY_POPUP>(eHoldemEventType.RecvReentryPopT1, RecvReentryPop);

        }
        void Fail(string title)
        {
            t_title.text = title;

            g_observe.SetActive(false);

            OnAfterShow();
        }

        void Fail2(string title, int cnt)
        {
            t_title.text = title;

            // A positive count makes the button offer re-entry; a count of zero or less makes it
            // start observing instead.
            if(cnt > 0)
            {
                t_observeOrEntry.text = StringTable.CachedString7760();
                observeAction = new UnityAction(ForceReentry);
            }
            else
            {
                t_observeOrEntry.text = StringTable.GetString346();
                observeAction = new UnityAction(ObserveStart);
            }

            g_observe.SetActive(false);

            OnAfterShow();
        }

        void RecvGameClose()
        {
            g_observe.SetActive(false);
        }

        public void OnClickObserve()
        {
            // The stored action is set by Fail2 or by UnRegistReentryButton; if neither has run,
            // the click only hides the popup.
            observeAction?.Invoke();
            Hide();
        }

        public void OnClickOk()
        {
            holdem.Events.Dispatch(eHoldemEventType.SendRoomOut);
        }

        protected void UnRegistReentryButton()
        {
            // Only an open popup switches its button from re-entry to leaving the room.
            if (isOpen)
            {
                t_observeOrEntry.text = StringTable.GetString346();
                observeAction = new UnityAction(OutRoom);
            }
        }
        void ForceReentry()
        {
            holdem.Events.Dispatch(eHoldemEventType.SendReentryPop);
        }

        /// <summary>
        /// The server allows the re-entry asked for with ForceReentry: it is sent, one entry (no
        /// double buy-in).
        /// </summary>
        void RecvReentryPop(GamePackets.PT_T_REENTRY_POPUP info)
        {
            holdem.Events.Dispatch(eHoldemEventType.SendReentryT2, (byte)0, (byte)1);
        }

        void ObserveStart()
        {
            holdem.Events.Dispatch(eHoldemEventType.RoomInCloseAllPopup);
        }

        /// <summary>
        /// Dispatches the same event as ObserveStart; the two actions differ only in which label
        /// was set alongside them.
        /// </summary>
        void OutRoom()
        {
            holdem.Events.Dispatch(eHoldemEventType.RoomInCloseAllPopup);
        }
    }
}
