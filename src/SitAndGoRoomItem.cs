/*
 * Fills a sit-and-go room row from room-list data and, on a join click, builds a paid room
 * configuration and sends it as a join event. BindRoom has to run first, because the join and
 * detail handlers read the stored room data and game type.
 */
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Global = Global_UtilManager;

public class SitAndGoRoomItem : GameRoomItem
{
    public Text t_win;

    public override void BindRoom(GameRoomListData info)
    {
        roomData2 = info;
        gameType2 = (GameType)info.gamekind;
        gameObject.SetActive(true);
        g_icon.SetActive(false);

        t_title.text = info.Title;

        t_person.text = HoldemUtility.FormatChipAmount(info.UserCount, false);
        t_buyin.text = StringTable.GetBuyInPrefix() + HoldemUtility.FormatChipAmount(info.BuyIn, false) + StringTable.GetString124();
        t_win.text = StringTable.GetPrizePrefix() + HoldemUtility.FormatChipAmount(info.TotalPrice, false);
    }

    /// <summary>
    /// Unlike BindRoom, this shows the count as a plain number without chip formatting.
    /// </summary>
    public override void ShowUserCount(GameRoomListData info)
    {
        t_person.text = info.UserCount.ToString();
    }

    public void OnClickShowRoomInfo()
    {
        GlobalEventSystem.Instance.Dispatch(eEventType.OnClickSitAndGoRoomDetailT1, roomData2);
    }

    public override void OnClickJoin(bool isRoomMake = false)
    {
        // When the domain check flag is set, the join click does nothing.
        if (Global_Data.domain_check)
            return;

        RoomConfig parm = new RoomConfig();
        parm.Kind = gameType2;
        parm.Name = t_title.text;
        parm.BuyIn = roomData2.BuyIn;
        parm.IsPaid = true;

        GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_JoinT1, parm);
    }
}
