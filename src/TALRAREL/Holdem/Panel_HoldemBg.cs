using TALRAREL.Event;
using UnityEngine;
using UnityEngine.UI;

namespace TALRAREL.Holdem
{
    /// <summary>
    /// Background layer of the table: the felt, drawn in the table color the settings choose.
    /// SetMaster must run before RegisterEvents.
    /// </summary>
    public class Panel_HoldemBg : MonoBehaviour
    {
        [SerializeField] private Image i_table;

        private Master_Holdem master;

        public void SetMaster(Master_Holdem a)
        {
            master = a;
        }

        public void RegisterEvents()
        {
            master.Events.AddListener(eHoldemEventType.OnUpdateTableColor, OnUpdateTableColor);
            OnUpdateTableColor();
        }

        private void OnUpdateTableColor()
        {
            i_table.sprite = Sprite_Holdem.GetTableHorizontalSprite();
        }
    }
}
