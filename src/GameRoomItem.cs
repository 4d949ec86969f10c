using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the lobby room lists (cash tables; the sit-and-go and tournament rows derive from
/// it). It keeps the last bound entry, which the join click uses.
/// </summary>
public class GameRoomItem : MonoBehaviour
{
    public Text t_title;
    public Text t_person;
    public Text t_buyin;
    /// <summary>
    /// Marks a friend room.
    /// </summary>
    public GameObject g_icon;
    [SerializeField] protected Toggle tg_room;

    protected GameRoomListData roomData2;
    protected GameType gameType2;

    public virtual void BindRoom(GameRoomListData info)
    {
        roomData2 = info;
        gameType2 = (GameType)info.gamekind;
        gameObject.SetActive(true);
        if (g_icon != null)
            g_icon.SetActive(info.Friend == 1);

        if (t_title != null)
            t_title.text = info.Title;
        if (t_buyin != null)
            t_buyin.text = HoldemUtility.FormatChipAmount(info.BuyIn, false);
        ShowUserCount(info);
    }

    public virtual void ShowUserCount(GameRoomListData info)
    {
        if (t_person != null)
            t_person.text = info.UserCount.ToString() + StringTable.GetString278() + info.UserMaxCount.ToString();
    }

    /// <summary>
    /// A friend room opens the friend room popup; any other room is joined directly.
    /// </summary>
    public virtual void OnClickJoin(bool isRoomMake = false)
    {
        if (roomData2 == null)
            return;

        if (IsFriendRoomAlt())
        {
            GlobalEventSystem.Instance.Dispatch(eEventType.ShowFriendRoomPopupT1, roomData2);
            return;
        }

        RoomConfig config = new RoomConfig
        {
            Kind = gameType2,
            Name = roomData2.Title,
            BigBlind = roomData2.BigBlind,
            SmallBlind = roomData2.SmallBlind,
            MinMoney = roomData2.MinMoney,
            MaxMoney = roomData2.MaxMoney,
            BuyIn = roomData2.BuyIn,
            Ante = roomData2.Ante,
            Port = roomData2.Port,
            IsPaid = roomData2.Paid != 0,
            Channel = roomData2.ChannelNum,
            Position = roomData2.roomNo
        };
        GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_JoinT1, config);
    }

    public long GetBuyIn()
    {
        return roomData2 == null ? 0 : roomData2.BuyIn;
    }

    public bool IsFriendRoomAlt()
    {
        return roomData2 != null && roomData2.Friend == 1;
    }

    /// <summary>
    /// Makes this row the selected one (the room list picks one row per response).
    /// </summary>
    public void ResetRoom()
    {
        if (tg_room != null)
            tg_room.isOn = true;
    }

    public void SetToggleGroupAlt(ToggleGroup group)
    {
        if (tg_room != null)
            tg_room.group = group;
    }
}
