using TALRAREL.Event;

namespace TALRAREL.Holdem
{
    /// <summary>
    /// Shown while the local player has left the seat (SendLeftSeat); its button returns to the
    /// seat (SendLeftSeatCancel) and closes it.
    /// </summary>
    public class Graphic_SeatLeftPopup : Graphic_PopUp
    {
        private Master_Holdem master;

        public void Graphic_Construct(Master_Holdem _master)
        {
            master = _master;
            master.Events.AddListener(eHoldemEventType.SendLeftSeat, OnSendLeftSeat);
            master.Events.AddListener(eHoldemEventType.SendLeftSeatCancel, OnSendLeftSeatCancel);
        }

        private void OnSendLeftSeat()
        {
            Show();
        }

        private void OnSendLeftSeatCancel()
        {
            Hide();
        }

        public void OnClickReturn()
        {
            master.Events.Dispatch(eHoldemEventType.SendLeftSeatCancel);
        }
    }
}
