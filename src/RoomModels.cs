/*
 * Plain data holders for game rooms: per-table options, a room's live state, a slot toggle, a
 * room's connection settings, and a response that wraps one of those settings with a message and
 * codes. Only RoomConfig has behavior. It can be filled from a connection-list record, and it maps
 * its closed flag to fixed result codes. RoomResponse holds a RoomConfig reference; the other
 * types share no state.
 */
using TALRAREL.Data;

public class RoomOptions
{
    public bool IsPrivate;
    public int Capacity;
    public long Ante;
    public long MinBuyIn;
    public long MaxBuyIn;
    public long Stake;
    public bool IsTournament;
    public long Bonus;
    public long Reserve;
    public long Pot;
    public int Speed;
    public int Level;
    public int Timeout;
    public bool IsLocked;
    public int Seat;
    /// <summary>
    /// -1 means no seat is assigned; the same holds for WaitSeat.
    /// </summary>
    public int SeatIndex = -1;
    public int WaitSeat = -1;
    public bool IsPaid;
    public long BigBlind;
    public long SmallBlind;
    public long BigBlind2;
    public long AnteReentryFee;
    public long AnteReentryCnt;
    public long BuyIn;
    public long ReBuyIn_Fee;
    public int _Ante_Reentry_Check;
    public bool OptionEnabled;
    public int GameOption;
    public bool AutoRebuy;
    public long AutoRebuyAmount;
    public int RoomNo;
    public long BBAlert;
}

public class RoomState
{
    public int RoomId;
    public RoomStatusType Status;
    /// <summary>
    /// Seats stays null until something assigns an array.
    /// </summary>
    public int[] Seats;
    public int PlayerCount;
    public int MaxPlayers;
    public bool IsReady;
}

public class SlotInfo
{
    public int Index;
    public bool Enabled;
    /// <summary>
    /// Step starts at 1 rather than 0.
    /// </summary>
    public int Step = 1;
}

public class RoomConfig
{
    public GameType Kind;
    public int Port;
    public long BigBlind;
    public long SmallBlind;
    public long MinMoney;
    public long MaxMoney;
    public long BuyIn;
    public bool IsPaid;
    public bool IsFriend;
    public long Ante;
    public string Name;
    public bool IsClosed;
    public bool IsReserved;
    public ServerEndpoint Endpoint;
    /// <summary>
    /// These field initializers run before either constructor body. So with the ConnListData
    /// constructor, RoomNo is overwritten, while SeatNo and Position stay -1, Channel stays 1 and
    /// IsVisible stays true.
    /// </summary>
    public int RoomNo = -1;
    public int Channel = 1;
    public int SeatNo = -1;
    public bool IsVisible = true;
    public int Position = -1;
    public int Sub_Idx;
    public int FriendRoomNo;
    public bool IsMake;
    public int EnterType;
    public string Nick;

    public RoomConfig()
    {
    }

    /// <summary>
    /// Copies only connection-list fields; Endpoint, Name and the closed and reserved flags keep
    /// their defaults.
    /// </summary>
    public RoomConfig(ConnListData data)
    {
        // The enum cast does no range check, so a gamekind with no matching GameType member is
        // still stored as that number.
        Kind = (GameType)data.gamekind;
        // Any nonzero Paid counts as paid; for example, 2 gives true and 0 gives false.
        IsPaid = data.Paid != 0;
        RoomNo = data.room;
        SmallBlind = data.smallblind;
        BigBlind = data.bigblind;
        MinMoney = data.minMoney;
        MaxMoney = data.maxMoney;
        BuyIn = data.buyin;
        Ante = data.ante;
        Port = data.gameport;
    }

    /// <summary>
    /// Each code getter returns 6 when the room is closed and its own code otherwise, for example
    /// GetFailCode gives -77 for an open room.
    /// </summary>
    public int GetStatusCode()
    {
        return IsClosed ? 6 : 0;
    }

    public int GetFailCode()
    {
        return IsClosed ? 6 : -77;
    }

    public int GetRetryCode()
    {
        return IsClosed ? 6 : 70;
    }

    public int GetWaitCode()
    {
        return IsClosed ? 6 : 9;
    }
}

public class RoomResponse
{
    public RoomConfig Room;
    public string Message;
    public int Code;
    public int Result;
}
