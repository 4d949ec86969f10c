using TALRAREL.Event;

namespace TALRAREL.Holdem
{
    /// <summary>
    /// Table menu. Opens on OnClickMenu; its entries close it and pass the choice on as table
    /// events.
    /// </summary>
    public class Graphic_MenuPanel : Graphic_PopUp
    {
        private Master_Holdem master;

        public void PopUp_Construct(Master_Holdem _master)
        {
            master = _master;
            master.Events.AddListener(eHoldemEventType.OnClickMenu, OnClickMenu);
        }

        private void OnClickMenu()
        {
            Show();
        }

        public void OnClickSetting()
        {
            Hide();
            master.Events.Dispatch(eHoldemEventType.OnClickSetting);
        }

        public void OnClickHistory()
        {
            Hide();
            master.Events.Dispatch(eHoldemEventType.OnClickHistory);
        }

        public void OnClickOutTable()
        {
            Hide();
            master.Events.Dispatch(eHoldemEventType.OnClickOutTable);
        }

        public void OnClickRoomMove()
        {
            Hide();
            master.Events.Dispatch(eHoldemEventType.SendRoomMove);
        }

        /// <summary>
        /// Sit out from the next hand, or take that back.
        /// </summary>
        public void OnClickLeftSeat(bool isOn)
        {
            Hide();
            master.Events.Dispatch(isOn ? eHoldemEventType.SendLeftSeat : eHoldemEventType.SendLeftSeatCancel);
        }

        public void OnClickAddChip()
        {
            Hide();
            master.Events.Dispatch(eHoldemEventType.OnClickAddChip);
        }

        public void OnClickAutoRebuy()
        {
            Hide();
            master.Events.Dispatch(eHoldemEventType.OnClickAutoRebuySetting);
        }

        /// <summary>
        /// The sit-and-go and tournament tables' info popup (TCP_SitAndGo asks for info, rank and blinds).
        /// </summary>
        public void OnClickRoomInfo()
        {
            Hide();
            master.Events.Dispatch(eHoldemEventType.OnClickRoomInfo);
        }

        /// <summary>
        /// A tournament's rebuy popup.
        /// </summary>
        public void OnClickRebuy()
        {
            Hide();
            master.Events.Dispatch(eHoldemEventType.OnClickRebuy);
        }

        public void OnClickEmoticon()
        {
            Hide();
            master.Events.Dispatch(eHoldemEventType.OnClickEmoticonMenu);
        }
    }
}
