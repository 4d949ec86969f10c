namespace TALRAREL.Data
{
    /// <summary>
    /// Room entry from the connection list; RoomConfig(ConnListData) copies its game kind, paid
    /// flag, room number, blinds, money limits, buy-in, ante and port.
    /// </summary>
    public class ConnListData
    {
        public int gamekind;

        /// <summary>
        /// Read as a flag: RoomConfig treats any non-zero value as paid.
        /// </summary>
        public int Paid;
        public int room;
        public int disconn;
        public int maxPlayer;

        public long smallblind;
        public long bigblind;
        public long minMoney;
        public long maxMoney;
        public long buyin;
        public long ante;

        /// <summary>
        /// Becomes RoomConfig.Port when a RoomConfig is built from this entry.
        /// </summary>
        public int gameport;
        public int isgame;

        public string Title;
        public int roomNum;
    }

    // 게임 입장후 받는 방정보
    public class GameRoomListData
    {
        public long BigBlind;
        public long SmallBlind;
        public long MinMoney;
        public long MaxMoney;
        public long BuyIn;
        public int UserCount;
        public int UserMaxCount;
        public string Title;
        public long TotalPrice;
        public int roomidx;
        public int Paid;
        public int gamekind;
        public int Friend;
        public long Ante;
        public int Port;
        public int roomNo;

        public string ChannelString;
        /// <summary>
        /// Defaults to channel 1 when the payload does not set it.
        /// </summary>
        public int ChannelNum = 1;
    }

    /// <summary>
    /// Tournament lobby row; the buy-in and prize amounts arrive as strings, not numbers.
    /// </summary>
    public class TourRoomListData
    {
        // 현재 방정보의 Idx
        public string Idx;
        // 해당 방정보의 포트
        public int Port;
        // 방 이름
        public string Title;
        // 바이인 타입
        public int BuyinType;
        // 총 상금 타입
        public int TotalPrizeType;
        // 바이인 금액 / 0일 경우 바이인 X
        public string BuyIn;
        // 바이인 티켓 종류
        public string BuyInTicketName;
        // 토탈 상금
        public string TotalPrize;
        // 복권 티켓 종류
        public string PrizeTicketName;
        // 현재 인원
        public int usercnt;
        // 최소 인원
        public int minuser;
        // 최대 인원
        public int maxuser;
        // 참여여부
        public int isjoin;
        /// <summary>
        /// Stored as received; nothing in these files reads it.
        /// </summary>
        public int fail;
        // 방 시작 시간
        public string RegStartTime;
        public string StartTime;
        // 해당방 첫 블라인드 금액(A)
        public long addsign;
        public long ticket;
        public int statusview;
        public int gamespeedicon; // 0: Normal, 1: Turbo, 2: SuperTurbo
        public int AddonIcon;
        public int RebuyIcon;
        public int paid;
        public int DoubleBuyin;
        public int ReEntryJoin;
    }
}
