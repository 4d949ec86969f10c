/*
 * Opens the jackpot winner popup whenever the table's event bus reports a bad-beat or royal-flush
 * jackpot winner; Graphic_Construct must run first, since it stores the master and subscribes both
 * handlers.
 */
using TALRAREL.Event;
using static Packets;

namespace TALRAREL.Holdem
{
    /// <summary>
    /// Jackpot winner popup; opens when a bad-beat or royal-flush jackpot winner is announced.
    /// </summary>
    public class Graphic_JackpotWinning : Graphic_PopUp
    {
        private Master_Holdem master;

        public void Graphic_Construct(Master_Holdem _master)
        {
            master = _master;
            master.Events.AddListener<BadBeatJackpotNotice>(eHoldemEventType.RecvBBJackpotuser, RecvBadBeatJackpotUser);
            master.Events.AddListener<RoyalFlushJackpotNotice>(eHoldemEventType.RecvRFJackpotuser, RecvRoyalFlushJackpotUser);
        }

        /// <summary>
        /// The notice is not read, so both jackpot kinds open the same popup unchanged.
        /// </summary>
        private void RecvBadBeatJackpotUser(BadBeatJackpotNotice notice)
        {
            Show();
        }

        private void RecvRoyalFlushJackpotUser(RoyalFlushJackpotNotice notice)
        {
            Show();
        }
    }
}
