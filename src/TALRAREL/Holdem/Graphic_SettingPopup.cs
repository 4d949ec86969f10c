/*
 * Opens the settings popup when the table dispatches OnClickSetting, as the menu panel does;
 * PopUp_Construct must run first to subscribe.
 */
using TALRAREL.Event;

namespace TALRAREL.Holdem
{
    /// <summary>
    /// Table settings popup; opens on OnClickSetting.
    /// </summary>
    public class Graphic_SettingPopup : Graphic_PopUp
    {
        private Master_Holdem master;

        public void PopUp_Construct(Master_Holdem _master)
        {
            master = _master;
            master.Events.AddListener(eHoldemEventType.OnClickSetting, OnClickSetting);
        }

        private void OnClickSetting()
        {
            Show();
        }
    }
}
