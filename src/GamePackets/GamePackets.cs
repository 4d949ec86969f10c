// The game protocol's tournament table layouts (namespace GamePackets), reconstructed from their
// caller TCP_Tournament. Codes: requests 53xx, replies 63xx (and 6101/6102, 6201/6214, 6287-6289).
using System;
using System.Runtime.InteropServices;

namespace GamePackets
{
    /// <summary>
    /// Tournament login reply (6001): nResult 0 = logged in, -9 = log in again, -6 = notice.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class LoginResponse
    {
        /// <summary>
        /// Every layout here starts with the shared header, so everything after it is read by field
        /// order alone. With Pack = 1 there is no padding between fields, so adding, removing,
        /// reordering or retyping a field shifts every later offset.
        /// </summary>
        public GameProtocol.packet_header Header;
        public int nResult;
        /// <summary>
        /// With Pack = 1 the player record starts right after the 4-byte result, with no alignment
        /// gap.
        /// </summary>
        public gd.playerinfo Info;
    };

    /// <summary>
    /// Header-only requests: tour info 5310, prize 5311, table 5312, final table 5314, re-entry
    /// popup 5308, rebuy choice 5287.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class GameTourInfoRequest { public GameProtocol.packet_header Header; };
    /// <summary>
    /// Each of these classes has the same single-field layout, so its marshaled size is exactly the
    /// header's size and the byte images are identical.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class GameTourPrizeRequest { public GameProtocol.packet_header Header; };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class GameTourTableRequest { public GameProtocol.packet_header Header; };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class FinalTableRequest { public GameProtocol.packet_header Header; };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class ReEntryPopupRequest { public GameProtocol.packet_header Header; };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class RebuyChoiceRequest { public GameProtocol.packet_header Header; };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class AddOnRequest                 // 5305
    {
        public GameProtocol.packet_header Header;
        /// <summary>
        /// A single byte directly after the header, so this request is the header size plus 1 byte.
        /// </summary>
        public byte AddOn;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class RebuyRequest                 // 5307
    {
        public GameProtocol.packet_header Header;
        public byte Rebuy;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class ReEntryRequest               // 5309
    {
        public GameProtocol.packet_header Header;
        /// <summary>
        /// Two one-byte fields in this order; DozenType is the first byte after the header, so
        /// swapping the declarations would swap the values on the wire.
        /// </summary>
        public byte DozenType;
        public byte ReEntry;
    };

    /// <summary>
    /// Room make (6101) and room into (6102) replies of the tournament table.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class PT_T_ROOM_MAKE
    {
        public GameProtocol.packet_header Header;
        /// <summary>
        /// This layout and PT_T_ROOM_INTO declare the same field types in the same order, so one
        /// byte image reads into either class; only the result field's name differs.
        /// </summary>
        public int nRoomMakeResult;
        public Packets.RoomRecord cRoomInfo;
        /// <summary>
        /// Both long amounts come after the room record, so their offsets depend on the full
        /// marshaled size of Packets.RoomRecord.
        /// </summary>
        public long nBuyMoney;
        public long nMinBuyChip;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class PT_T_ROOM_INTO
    {
        public GameProtocol.packet_header Header;
        public int _nResult;
        public Packets.RoomRecord cRoomInfo;
        public long nBuyMoney;
        public long nMinBuyChip;
    };

    /// <summary>
    /// Game init (6201): blinds as SmallBlind/BigBlind/Ante, per-seat add-on money and side pots.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class PT_GAME_INIT
    {
        public GameProtocol.packet_header Header;
        /// <summary>
        /// nIsPaid is one byte, so with Pack = 1 the blind longs that follow start right after it,
        /// unaligned.
        /// </summary>
        public byte nIsPaid;
        public long n64BigBlind;
        public long n64SmallBlind;
        public long n64GetMoneyInfo;
        /// <summary>
        /// BlindInfo is 3 longs stored inline (24 bytes), and reading fills a new array of exactly
        /// that length.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public long[] BlindInfo;
        /// <summary>
        /// The per-seat arrays are sized by Packets.MAX_SEAT, so changing that constant changes the
        /// size and every later offset of this layout and of the spectate layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Packets.MAX_SEAT)]
        public long[] AddOnMoneyList;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Packets.MAX_SEAT)]
        public int[] GameInfo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Packets.MAX_SEAT)]
        public long[] SidePotInfo;
        /// <summary>
        /// n64Running_Hand comes last here but right after n64AddOnCommunityBet in
        /// PT_GAME_SPECTATE, so the two layouts share only their prefix up to n64GetMoneyInfo.
        /// </summary>
        public long n64Running_Hand;
    };

    /// <summary>
    /// Spectate (6214): the table state for a user joining a running hand. Cards holds 20 card
    /// slots.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class PT_GAME_SPECTATE
    {
        public GameProtocol.packet_header Header;
        public byte nIsPaid;
        public long n64BigBlind;
        public long n64SmallBlind;
        public long n64GetMoneyInfo;
        public long n64RoundMaxBet;
        public long n64AddOnCommunityBet;
        public long n64Running_Hand;
        public int nRoundActive;
        public int nRound;
        public long n64AddOnMoney;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Packets.MAX_SEAT)]
        public long[] AddOnInfo;
        /// <summary>
        /// Inline byte arrays are copied as raw bytes, so Cards takes exactly 20 bytes between
        /// AddOnInfo and BlindInfo.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[] Cards;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public long[] BlindInfo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Packets.MAX_SEAT)]
        public long[] AddOnMoneyList;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Packets.MAX_SEAT)]
        public long[] SidePotInfo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Packets.MAX_SEAT)]
        public int[] BetSeatList;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Packets.MAX_SEAT)]
        public long[] BetMoneyList;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Packets.MAX_SEAT)]
        public int[] GameInfo;
        public long PotMoney;
        /// <summary>
        /// HandInfo's length comes from Packets.MAX_HAND_CARD, so it also moves every field after
        /// it when that constant changes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Packets.MAX_HAND_CARD)]
        public byte[] HandInfo;
        public int Timeout;
        public long n64TurnUserIdx;
        public long n64WinLoseMoney;
        /// <summary>
        /// The last field, so its end is the end of the packet.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Packets.MAX_SEAT)]
        public int[] ExitWaitingHands;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class PT_GAME_BREAK_TIME_START     // 6302
    {
        public GameProtocol.packet_header Header;
        public long n64BreakTime;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class PT_GAME_BREAK_TIME_END       // 6303, header only
    {
        /// <summary>
        /// Only the header, so the packet is exactly the header's size.
        /// </summary>
        public GameProtocol.packet_header Header;
    };

    /// <summary>
    /// Add-on result (6305); CResult 0 = success, nSeatNo is the user index.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class PT_T_ADD_ON
    {
        public GameProtocol.packet_header Header;
        public int CResult;
        public int nSeatNo;
        public long n64AdMoney;
        public long n64UserMoney;
    };

    /// <summary>
    /// Rebuy offer (6306); nRebuyPop 1 = offer open.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class PT_T_REBUY_POPUP
    {
        public GameProtocol.packet_header Header;
        /// <summary>
        /// nRebuyPop is a single byte. n64Fee and n64RebuyChip are declared int, so each takes 4
        /// bytes on the wire, and the marshaler goes by the declared type.
        /// </summary>
        public byte nRebuyPop;
        public long n64UserMoney;
        public long n64RebuyMoney;
        public int n64Fee;
        public int n64RebuyChip;
        public int nRebuyRemainCnt;
        public int nRebuyTotalCnt;
    };

    /// <summary>
    /// Rebuy (6307) and re-entry (6309) results; nSeatNo is the user index.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class PT_T_REBUY
    {
        public GameProtocol.packet_header Header;
        /// <summary>
        /// PT_T_REBUY and PT_T_REENTRY have the same fields in the same order, so either class
        /// reads the other's bytes.
        /// </summary>
        public int nResult;
        public int nSeatNo;
        public long n64UserMoney;
        public long n64TotalBetMoney;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class PT_T_REENTRY_POPUP           // 6308
    {
        public GameProtocol.packet_header Header;
        public long n64UserMoney;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class PT_T_REENTRY
    {
        public GameProtocol.packet_header Header;
        public int nResult;
        public int nSeatNo;
        public long n64UserMoney;
        public long n64TotalBetMoney;
    };

    /// <summary>
    /// Rebuy choice (6232): the seats that may choose; a client not in the list asks again.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class PT_T_REBUYC
    {
        public GameProtocol.packet_header Header;
        /// <summary>
        /// One int per seat, Packets.MAX_SEAT entries stored inline and read as a fixed-length
        /// array.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Packets.MAX_SEAT)]
        public int[] SetList;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class PT_ROOM_MOVE                 // 6289
    {
        public GameProtocol.packet_header Header;
        public int nRoomNo;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class PT_GAME_TABLE_BALANCING      // 6313
    {
        public GameProtocol.packet_header Header;
        /// <summary>
        /// cTableNo is a fixed 20-character inline buffer that includes the terminating null, so at
        /// most 19 characters come through and longer text is cut.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string cTableNo;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class PT_GAME_REBUY_CANCEL         // 6316
    {
        public GameProtocol.packet_header Header;
        public int nSeat;
    };

    /// <summary>
    /// Tournament result (6288); nSeat is the user index it is meant for.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class PT_GAME_PRIZE
    {
        public GameProtocol.packet_header Header;
        public int nSeat;
        public int nRank;
        /// <summary>
        /// cTitle is a fixed 100-character buffer including its terminator; n64Prize begins right
        /// after the full buffer, whatever the title's length.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string cTitle;
        public long n64Prize;
        public int nLoseCnt;
        /// <summary>
        /// nFinish is one byte between two ints, so nCoin starts unaligned under Pack = 1.
        /// </summary>
        public byte nFinish;
        public int nCoin;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string cCoinName;
        /// <summary>
        /// Eight ServerData2.loseinfo records stored inline, so the packet grows by eight times
        /// that record's marshaled size, and reading always yields an array of exactly 8.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public ServerData2.loseinfo[] tourloseuser;
    };

    /// <summary>
    /// Rank notice of the tournament table (6282), passed on as a whole.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class PT_GAME_RANK
    {
        /// <summary>
        /// Only the header, so the packet is exactly the header's size.
        /// </summary>
        public GameProtocol.packet_header Header;
    };

    /// <summary>
    /// Game failure (6287): nErrorType 0 shows cMessage with nCode.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class PT_GAME_FAIL
    {
        public GameProtocol.packet_header Header;
        /// <summary>
        /// n64Seat is a long, 8 bytes, unlike the int seat fields of the other replies.
        /// </summary>
        public long n64Seat;
        public int nErrorType;
        /// <summary>
        /// Under the default Ansi character set the buffer is 200 bytes including the terminator,
        /// and nCode follows it directly.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 200)]
        public string cMessage;
        public int nCode;
    };
}
