using UnityEngine.UI;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Holdem;

namespace TALRAREL.Tournament
{
    /// <summary>
    /// Add-on offer of a tournament table: opens with the user's money when the offer arrives,
    /// sends the add-on on confirm, and closes once the local add-on went through.
    /// </summary>
    public class Graphic_TournamentAddOn : Graphic_PopUp
    {
        protected Master_Holdem MasterHoldem;
        public Text t_myMoney;

        public virtual void Initialize(Master_Holdem o_Holdem)
        {
            MasterHoldem = o_Holdem;

            o_Holdem.Events.AddListener<ProtocolMessages.AddOnInfo>(eHoldemEventType.RecvAddOnPopT1, RecvAddOnPopT1);
            o_Holdem.Events.AddListener<bool>(eHoldemEventType.RecvAddOnSuccessT1, RecvAddOnSuccessT1);
        }

        private void RecvAddOnPopT1(ProtocolMessages.AddOnInfo info)
        {
            t_myMoney.text = HoldemUtility.FormatChipAmount(info.n64UserMoney, false);
            Show();
        }

        private void RecvAddOnSuccessT1(bool isMe)
        {
            if (isMe)
            {
                Hide(null);
            }
        }

        public void B_Ok()
        {
            MasterHoldem.Events.Dispatch(eHoldemEventType.SendAddOnT1, (byte)1);
            Hide(null);
        }
    }
}
