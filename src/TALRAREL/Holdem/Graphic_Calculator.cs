using App.Resources;
using TALRAREL.Event;
using UnityEngine;
using UnityEngine.UI;

namespace TALRAREL.Holdem
{
    /// <summary>
    /// Raise keypad of the action panel. Digits build the amount; every change reports it as the
    /// bet (OnUpdateBetMoneyT1) and enables confirm only when it reaches the minimum raise
    /// (OnUpdateConfirmBtnT1).
    /// </summary>
    public class Graphic_Calculator : MonoBehaviour
    {
        [SerializeField] private Text t_value;

        private Master_Holdem master;
        private long minValue;
        private long value;

        public void Initialize(Master_Holdem _master)
        {
            master = _master;
        }

        /// <summary>
        /// Minimum raise of the turn now shown.
        /// </summary>
        public void SetMinValue(long min)
        {
            minValue = min;
        }

        /// <summary>
        /// Opens the keypad, starting at the minimum raise.
        /// </summary>
        public void Active(long min)
        {
            minValue = min;
            gameObject.SetActive(true);
            SetValue(min);
        }

        public void OnClickNum(string digit)
        {
            long n;
            if (!long.TryParse(value.ToString() + digit, out n))
            {
                return;
            }
            SetValue(n);
        }

        public void OnClickDelete()
        {
            SetValue(value / 10);
        }

        public void OnClickReset()
        {
            SetValue(0);
        }

        private void SetValue(long n)
        {
            value = n;
            t_value.text = value == 0 ? StringTable.GetString316() : HoldemUtility.FormatChipAmount(value, false);
            master.Events.Dispatch<long>(eHoldemEventType.OnUpdateBetMoneyT1, value);
            master.Events.Dispatch<bool>(eHoldemEventType.OnUpdateConfirmBtnT1, value >= minValue);
        }
    }
}
