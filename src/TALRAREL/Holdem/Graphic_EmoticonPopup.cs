using TALRAREL.Data;
using TALRAREL.Event;

namespace TALRAREL.Holdem
{
    /// <summary>
    /// Emoticon picker of the table; opens on OnClickEmoticonMenu.
    /// </summary>
    public class Graphic_EmoticonPopup : Graphic_PopUp
    {
        private Master_Holdem master;

        public void PopUp_Construct(Master_Holdem _master)
        {
            master = _master;
            master.Events.AddListener(eHoldemEventType.OnClickEmoticonMenu, OnClickEmoticonMenu);
        }

        private void OnClickEmoticonMenu()
        {
            Show();
        }

        /// <summary>
        /// Sends the emoticon of that index to the table.
        /// </summary>
        public void OnClickEmoticon(int index)
        {
            Hide();
            master.Events.Dispatch<EmoticonData>(eHoldemEventType.OnClickEmoticonT1, new EmoticonData { EmoticonIndex = index, EmoticonTargetIndex = -1 });
        }
    }
}
