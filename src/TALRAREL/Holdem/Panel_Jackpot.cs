using TALRAREL.Event;
using static Packets;
using UnityEngine;

namespace TALRAREL.Holdem
{
    /// <summary>
    /// Bad-beat jackpot display of the table; plays its animation when a jackpot notice arrives.
    /// </summary>
    public class Panel_Jackpot : MonoBehaviour
    {
        [SerializeField] private Animator ani_jackpot;

        private Master_Holdem master;

        public void Construct(Master_Holdem _master)
        {
            master = _master;
            master.Events.AddListener<JackpotNotice>(eHoldemEventType.RecvJackpot, RecvJackpot);
        }

        private void RecvJackpot(JackpotNotice notice)
        {
            gameObject.SetActive(true);
            ani_jackpot.SetTrigger("Show");
        }
    }
}
