// The game protocol's packet layouts for the table connections (Hold'em, sit-and-go, tournament),
// reconstructed from their callers: TCP_Holdem/TCP_SitAndGo/TCP_Tournament and the root copy of
// TCP_SitAndGo, which keeps the numeric codes. Only the fields the callers read or write are here.
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Packet classes of the Hold'em table connection (TCP_Holdem reads them through
/// "using static Packets"). Every packet is a Pack = 1 sequential class, because the receivers fill
/// an existing object with Marshal.PtrToStructure(IntPtr, object); requests are sent with
/// Header.nSize = Marshal.SizeOf(type). Replies are the request code plus 1000 (5xxx to 6xxx).
/// </summary>
public static class Packets
{
    public const int MAX_SEAT = 9;          // 9-seat table; 6-seat tables leave the last 3 empty
    public const int MAX_HAND_CARD = 2;
    public const int MAX_BOARD_CARD = 5;
    public const int MAX_CHAT = 200;
    public const int MAX_REMAIN_TEXT = 200;

    /// <summary>
    /// Room part of the make/into replies; also the cRoomInfo of the tournament replies.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RoomRecord
    {
        public int RoomNo;
        public long BigBlind;
        public byte FriendGame;         // 1 = friend room
    };

    /// <summary>
    /// Header-only requests: the code in nType is the whole message.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class PingRequest { public GameProtocol.packet_header Header; };           // 5004
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class RoomOutRequest { public GameProtocol.packet_header Header; };        // 5103
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class RoomReadyRequest { public GameProtocol.packet_header Header; };      // 5105
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class GameInitRequest { public GameProtocol.packet_header Header; };       // 5201
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class DealerRequest { public GameProtocol.packet_header Header; };         // 5203
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class PreflopRequest { public GameProtocol.packet_header Header; };        // 5205
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class BettingResultRequest { public GameProtocol.packet_header Header; };  // 5208
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class FlopRequest { public GameProtocol.packet_header Header; };           // 5209
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class TurnCardRequest { public GameProtocol.packet_header Header; };       // 5210
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class RiverRequest { public GameProtocol.packet_header Header; };          // 5211
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class ShowdownRequest { public GameProtocol.packet_header Header; };       // 5212
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class AwayRequest { public GameProtocol.packet_header Header; };           // 5221
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class PostBlindRequest { public GameProtocol.packet_header Header; };      // 5224
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class BettingPlayRequest { public GameProtocol.packet_header Header; };    // 5225
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class RoomMoveRequest { public GameProtocol.packet_header Header; };       // 5230
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class TodayMoneyRequest { public GameProtocol.packet_header Header; };     // 5296
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class FinishRequest { public GameProtocol.packet_header Header; };         // 5299
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class LeftSeatRequest { public GameProtocol.packet_header Header; };       // 5925
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class LeftSeatCancelRequest { public GameProtocol.packet_header Header; }; // 5926

    /// <summary>
    /// Chat line, sent with 5003 and relayed to the table as ChatResponse (6003).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class ChatRequest
    {
        public GameProtocol.packet_header Header;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_CHAT)]
        public string Message;
    };

    /// <summary>
    /// Ack after each blind animation (5204): 1 after the small blind, 0 after the big blind.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class BlindRequest
    {
        public GameProtocol.packet_header Header;
        public byte Blind;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class BigBlindStandByRequest       // 5213
    {
        public GameProtocol.packet_header Header;
        public byte StandBy;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class RebuyRequest                 // 5216
    {
        public GameProtocol.packet_header Header;
        public long Amount;
        public int Count;
        public byte Kind;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class AddOnRequest                 // 5217
    {
        public GameProtocol.packet_header Header;
        public long TableMoney;
    };

    /// <summary>
    /// Buy-in for a reserved seat (5218); the fields mirror BetRecord.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SeatOnRequest
    {
        public GameProtocol.packet_header Header;
        public int SeatNo;
        public long Amount;
        public byte Kind;
        public int Count;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SeatOffRequest               // 5219
    {
        public GameProtocol.packet_header Header;
        public int SeatNo;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class EmoticonRequest              // 5222
    {
        public GameProtocol.packet_header Header;
        public int Type;
        public int Index;
        public int TargetIndex;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class BookingReadyRequest          // 5223
    {
        public GameProtocol.packet_header Header;
        public int SeatNo;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class CardOpenRequest              // 5227
    {
        public GameProtocol.packet_header Header;
        public int OpenType;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class AutoRebuyRequest             // 5229
    {
        public GameProtocol.packet_header Header;
        public int Value;
        public byte Code;
    };

    /// <summary>
    /// Insurance choice (5920). Ranks carries the selected outs and must hold exactly
    /// MAX_OUTS entries when marshalled, like InsuranceNotice.InsuranceOutsCards it comes from.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class InsuranceRequest
    {
        public GameProtocol.packet_header Header;
        public byte IsWinner;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = InsuranceNotice.MAX_OUTS)]
        public int[] Ranks;
        public int Place;
        public long Payout;
        public long Refund;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class JackpotRequest               // 5923
    {
        public GameProtocol.packet_header Header;
        public int Paid;
    };

    /// <summary>
    /// 6001. Result 0 = logged in (then room make or room into), -10 = duplicate login.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class LoginResponse
    {
        public GameProtocol.packet_header Header;
        public int Result;
        public int UserIdx;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class ChatResponse                 // 6003
    {
        public GameProtocol.packet_header Header;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = GameProtocol.MAX_NICK)]
        public string Nick;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_CHAT)]
        public string Message;
    };

    /// <summary>
    /// 6101 (make) and 6102 (into) share this layout. RoomOption is kept as a whole in the table
    /// data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class RoomMakeResponse
    {
        public GameProtocol.packet_header Header;
        public int Result;
        public RoomRecord Room;
        public int RoomOption;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class RoomIntoResponse
    {
        public GameProtocol.packet_header Header;
        public int Result;
        public RoomRecord Room;
        public int RoomOption;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class RoomOutResponse              // 6103
    {
        public GameProtocol.packet_header Header;
        public int Result;
    };

    /// <summary>
    /// 6201, start of a game. The per-seat arrays are indexed by seat number.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class GameInitResponse
    {
        public GameProtocol.packet_header Header;
        public byte IsPaid;
        public long BigBlind;
        public long SmallBlind;
        public byte OptionEnabled;
        public long Ante;
        public int GameOption;
        public int DealerSeat;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public gd.game_playerinfo[] Users;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public long[] Moneys;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public int[] Statuses;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public long[] TableMoneys;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class GameStartResponse            // 6202
    {
        public GameProtocol.packet_header Header;
        public int GameNo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public int[] Statuses;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class DealerResponse               // 6203
    {
        public GameProtocol.packet_header Header;
        public int DealerSeat;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class BlindBetResponse             // 6204
    {
        public GameProtocol.packet_header Header;
        public int UserIdx;
        public byte IsSmallBlind;       // 1 small blind, 0 big blind
        public long Amount;
        public long TableMoney;
        public long PotMoney;
    };

    /// <summary>
    /// 6205, the deal. HandCards are the receiver's own hole cards (0 when not dealt in), as the
    /// spectate packet carries them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class PreflopResponse
    {
        public GameProtocol.packet_header Header;
        public long PotMoney;
        public int HandNo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public int[] Statuses;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public long[] Bets;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public long[] TableMoneys;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public long[] Pots;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_HAND_CARD)]
        public byte[] HandCards;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class TurnUserResponse             // 6206
    {
        public GameProtocol.packet_header Header;
        public int UserIdx;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class BettingResponse              // 6207
    {
        public GameProtocol.packet_header Header;
        public int UserIdx;
        public long CallAmount;
        public long MinRaise;
        public long MaxRaise;
        public byte CanCheck;
    };

    /// <summary>
    /// 6208. Action is a BetType code: 0 fold, 1 check, 2 call, 3 raise, 4 all-in.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class BettingResultResponse
    {
        public GameProtocol.packet_header Header;
        public int UserIdx;
        public int Action;
        public long ActionMoney;
        public long BetAmount;
        public long TotalBet;
        public long TableMoney;
        public long PotMoney;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class FlopResponse                 // 6209
    {
        public GameProtocol.packet_header Header;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public int[] Cards;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public int[] HandRanks;
        public int MaxRank;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class TurnResponse                 // 6210
    {
        public GameProtocol.packet_header Header;
        public int Card;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public int[] HandRanks;
        public int MaxRank;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class RiverResponse                // 6211
    {
        public GameProtocol.packet_header Header;
        public int Card;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public int[] HandRanks;
        public int MaxRank;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class ShowdownResponse             // 6212
    {
        public GameProtocol.packet_header Header;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public long[] Pots;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_BOARD_CARD)]
        public int[] Cards;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public int[] HandRanks;
        public int MaxRank;
        public int Round;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public int[] Winners;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public long[] Results;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class BlindStandByResponse         // 6213
    {
        public GameProtocol.packet_header Header;
        public int Result;
    };

    /// <summary>
    /// 6214, the whole table state for a user who joins a hand in progress.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SpectateResponse
    {
        public GameProtocol.packet_header Header;
        public long BigBlind;
        public long SmallBlind;
        public byte OptionEnabled;
        public int GameOption;
        public long Ante;
        public int DealerSeat;
        public int BigBlindSeat;
        public int SmallBlindSeat;
        public byte CanCheck;
        public int Round;
        public long PotMoney;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public long[] SidePots;
        public byte IsPaid;
        public int TimeLeft;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public gd.game_playerinfo[] Users;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public int[] Statuses;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public long[] TableMoneys;
        public int LastActionUser;
        public int LastAction;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public long[] Moneys;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public long[] Pots;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_BOARD_CARD)]
        public int[] BoardCards;
        public int TurnUser;
        public int MaxRank;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public int[] HandRanks;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_HAND_CARD)]
        public byte[] HandCards;
    };

    /// <summary>
    /// 6215. UserIdx -1 means no user; Info carries the money columns.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class UserInfoResponse
    {
        public GameProtocol.packet_header Header;
        public int UserIdx;
        public gd.game_playerinfo Info;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class RebuyResponse                // 6216
    {
        public GameProtocol.packet_header Header;
        public int UserIdx;
        public long Money;
        public long TableMoney;
    };

    /// <summary>
    /// 6217. Result 100 and 200 are add-on errors with their own popups.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class AddOnResponse
    {
        public GameProtocol.packet_header Header;
        public int Result;
        public long Money;
        public long TableMoney;
        public int AddOnCount;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SeatOffResponse              // 6219
    {
        public GameProtocol.packet_header Header;
        public int Result;
        public int UserIdx;
    };

    /// <summary>
    /// 6220. OutReason 1 = left for lack of money.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class GameRoomOutResponse
    {
        public GameProtocol.packet_header Header;
        public int UserIdx;
        public int OutReason;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class AwayResponse                 // 6221
    {
        public GameProtocol.packet_header Header;
        public int UserIdx;
        public int AwayState;           // 0 = back at the table
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class EmoticonResponse             // 6222
    {
        public GameProtocol.packet_header Header;
        public int UserIdx;
        public int Type;
        public int Index;
        public int TargetIndex;
    };

    /// <summary>
    /// 6223. SeatNo -1, or Money below the configured buy-in, is a failed booking.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class BookingReadyResponse
    {
        public GameProtocol.packet_header Header;
        public int UserIdx;
        public int SeatNo;
        public long Money;
        public gd.game_playerinfo Player;
        public int Status;              // PlayerStatus
        public int ReservedSeat;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class PostBlindResponse            // 6224
    {
        public GameProtocol.packet_header Header;
        public long PotMoney;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public int[] Users;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public long[] Bets;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public long[] TableMoneys;
    };

    /// <summary>
    /// 6225, end of a betting round. ShowCardButton 1 shows the show-card button, 2 hides it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class BettingPlayResponse
    {
        public GameProtocol.packet_header Header;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public long[] SidePots;
        public long PotMoney;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public long[] CollectedBets;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public long[] Bets;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public long[] Pots;
        public byte ShowCardButton;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class GameBagResponse              // 6226
    {
        public GameProtocol.packet_header Header;
        public int UserIdx;
    };

    /// <summary>
    /// 6227. A card value of 0 is a slot that is not opened.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class OpenCardResponse
    {
        public GameProtocol.packet_header Header;
        public int UserIdx;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_HAND_CARD)]
        public byte[] Cards;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class WatchResponse                // 6228
    {
        public GameProtocol.packet_header Header;
        public int UserIdx;
        public byte IsWatching;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class AutoRebuyResponse            // 6229
    {
        public GameProtocol.packet_header Header;
        public byte IsOn;
        public long Amount;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class RoomMoveResponse             // 6230
    {
        public GameProtocol.packet_header Header;
        public byte Moving;
        public byte CanMove;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class RebuyResultResponse          // 6231
    {
        public GameProtocol.packet_header Header;
        public int Result;
        public int UserIdx;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class TodayMoneyResponse           // 6296
    {
        public GameProtocol.packet_header Header;
        public long Money;
        public long TodayMoney;
        public long TodayLimit;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class DisconnectResponse           // 6297
    {
        public GameProtocol.packet_header Header;
        public int UserIdx;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class DestroyResponse              // 6298, header only
    {
        public GameProtocol.packet_header Header;
    };

    /// <summary>
    /// 6299, end of hand. Per-seat arrays; BestCards holds each seat's best five cards.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class FinishResponse
    {
        public GameProtocol.packet_header Header;
        public int Info;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public int[] Ranks;
        public int ResultData;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public long[] Bets;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public long[] Pots;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public long[] WinMoneys;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public long[] HandCards;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public TALRAREL.Data.struct_finish_result[] BestCards;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SEAT)]
        public int[] WinFlags;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class FreeChargeResponse           // 6315, header only
    {
        public GameProtocol.packet_header Header;
    };

    /// <summary>
    /// 6910, like the lobby's sc_check_sever: RemainSeconds is decimal text read with long.Parse.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class CheckServerResponse
    {
        public GameProtocol.packet_header Header;
        public byte Mode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_REMAIN_TEXT)]
        public string RemainSeconds;
    };

    /// <summary>
    /// Jackpot notices (6923 jackpot, 6924 bad beat, 6928 royal flush); the table passes the whole
    /// object on.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class JackpotNotice { public GameProtocol.packet_header Header; };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class BadBeatJackpotNotice { public GameProtocol.packet_header Header; };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class RoyalFlushJackpotNotice { public GameProtocol.packet_header Header; };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class LeftSeatResponse             // 6925
    {
        public GameProtocol.packet_header Header;
        public int UserIdx;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class LeftSeatCancelResponse       // 6926
    {
        public GameProtocol.packet_header Header;
        public int UserIdx;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class TimerResponse                // 3001
    {
        public GameProtocol.packet_header Header;
        public int Time;
        public int MaxTime;
    };
}

/// <summary>
/// Client-to-server codes of the sit-and-go table (values from the root TCP_SitAndGo copy).
/// </summary>
public enum Protocol_C2S : ushort
{
    HOLDEM_LOGIN_REQ = 5001,
    HOLDEM_GAME_BOOKING_REQ = 5101,
    HOLDEM_GAME_ENTER_REQ = 5102,
    HOLDEM_SITANDGO_INFO_REQ = 5281,
    HOLDEM_SITANDGORANK_REQ = 5282,
    HOLDEM_SITANDGO_BLIND_REQ = 5283,
    HOLDEM_SITANDGO_ANTE_BETING_REQ = 5285,
    HOLDEM_SITANDGO_ANTE_PLAY_REQ = 5286,
}

/// <summary>
/// Server-to-client codes of the sit-and-go table: the request code plus 1000, and 6284, 6287,
/// 6288, 6300 sent by the server on its own.
/// </summary>
public enum Protocol_S2C : ushort
{
    HOLDEM_SITANDGO_INFO_RES = 6281,
    HOLDEM_SITANDGORANK_RES = 6282,
    HOLDEM_SITANDGO_BLIND_RES = 6283,
    HOLDEM_SITANDGO_BLIND_NOW = 6284,
    HOLDEM_SITANDGO_ANTE_BETING_RES = 6285,
    HOLDEM_SITANDGO_ANTE_PLAY_RES = 6286,
    HOLDEM_SITANDGO_GAME_FAIL = 6287,
    HOLDEM_SITANDGO_GAME_PRIZE = 6288,
    HOLDEM_SITANDGO_GAME_CLOSE = 6300,
}

/// <summary>
/// The leading header alone; every receive loop reads it first to get nSize and nType.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class PacketBase
{
    public GameProtocol.packet_header Header;
};

/// <summary>
/// Table login (5001), answered with 6001. The three table kinds name the same fields
/// differently: the tag is UserTag (Hold'em), UserId (sit-and-go) or CharacterTag (tournament),
/// the token Token or LoginToken; those names are accessors over one field. Version is the
/// Hold'em/tournament app version and the sit-and-go client version; the sit-and-go table sends
/// its app version in App_Version.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class LoginRequest
{
    public GameProtocol.packet_header Header;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = GameProtocol.MAX_USERID)]
    public string UserTag;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = GameProtocol.MAX_PASSWD)]
    public string Token;
    public byte IsLocal;
    public int App_Version;
    public int Version;
    public int ChannelNo;
    public int DeviceType;
    public int Mode;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = GameProtocol.MAX_USERID)]
    public string Email;

    public string UserId { get { return UserTag; } set { UserTag = value; } }
    public string CharacterTag { get { return UserTag; } set { UserTag = value; } }
    public string LoginToken { get { return Token; } set { Token = value; } }
};

/// <summary>
/// Room join request of the Hold'em table (5102). 40 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class RoomInfo
{
    public GameProtocol.packet_header Header;
    public int RoomNo;
    public int StakeLevel;
    public int IsPaid;
    public int FriendRoomNo;        // -1 = not a friend room
    public int PrevRoomNo;          // -1 unless moving
    public int Ante;
    public int MaxSeats;            // 6 or 9
    public int ChannelNo;
};

/// <summary>
/// Room create request of the Hold'em table (5101), RoomNo -1. 33 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class RoomMakeInfo
{
    public GameProtocol.packet_header Header;
    public int RoomNo;
    public int IsPaid;
    public byte IsFriend;
    public int StakeLevel;
    public int Ante;
    public int MaxSeats;
    public int ChannelNo;
};

/// <summary>
/// Player action (5207): Count = BetType code, Total = amount.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class BettingRequest
{
    public GameProtocol.packet_header Header;
    public int Count;
    public long Total;
};

/// <summary>
/// Seat result (6218). Hold'em reads Result/UserIdx/SeatNo/Player; the sit-and-go and tournament
/// tables read the same fields as Fail/Name/GameUser and result/n64Seat/nSeat/GameInfo, which
/// are accessors here. UserIdx is the seated user's index, SeatNo -1 a failed seat.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SeatOnResponse
{
    public GameProtocol.packet_header Header;
    public int Result;
    public int UserIdx;
    public int SeatNo;
    public gd.game_playerinfo Player;

    public int Fail { get { return Result; } }
    public int Name { get { return UserIdx; } }
    public int GameUser { get { return SeatNo; } }
    public int result { get { return Result; } }
    public int n64Seat { get { return UserIdx; } }
    public int nSeat { get { return SeatNo; } }
    public gd.game_playerinfo GameInfo { get { return Player; } }
};

/// <summary>
/// Ante requests of the sit-and-go table (5285, 5286), header only.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AnteBetRequest
{
    public GameProtocol.packet_header Header;
};

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AntePlayRequest
{
    public GameProtocol.packet_header Header;
};

/// <summary>
/// Ante bet (6285). A sit-and-go table reads it twice, in TCP_SitAndGo (AnteBet, MyMoney) and in
/// TCP_Holdem (Bets, TableMoneys): the per-seat ante bets and table money under two names.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AnteBetResponse
{
    public GameProtocol.packet_header Header;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = Packets.MAX_SEAT)]
    public long[] AnteBet;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = Packets.MAX_SEAT)]
    public long[] MyMoney;
    public long PotMoney;

    public long[] Bets { get { return AnteBet; } }
    public long[] TableMoneys { get { return MyMoney; } }
};

/// <summary>
/// End of the ante round (6286), read by both handlers like AnteBetResponse: the per-seat bets
/// are AccumulateBettingCnt or Bets, the pots PlayIdx or Pots.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AntePlayResponse
{
    public GameProtocol.packet_header Header;
    public long PotMoney;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = Packets.MAX_SEAT)]
    public long[] AccumulateBettingCnt;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = Packets.MAX_SEAT)]
    public long[] MyMoney;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = Packets.MAX_SEAT)]
    public long[] PlayIdx;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = Packets.MAX_SEAT)]
    public long[] SidePots;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = Packets.MAX_SEAT)]
    public long[] CollectedBets;

    public long[] Bets { get { return AccumulateBettingCnt; } }
    public long[] Pots { get { return PlayIdx; } }
};

/// <summary>
/// Insurance offer (6920), passed whole to the insurance popups. Win percentages are floats.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class InsuranceNotice
{
    public const int MAX_OUTS = 20;

    public GameProtocol.packet_header Header;
    public int memberIndex;
    public long InsurancePotMoney;
    public long InsuranceBetInfoBettedMoney;
    public byte InsuranceBetInfoIsPremium;
    public long InsuranceBetInfoPremiumPayout;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_OUTS)]
    public int[] InsuranceOutsCards;
    public float InsuranceMyWinPer;
    public int InsuranceOpponentClientNum;
    public float InsuranceOpponentWinPer;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = Packets.MAX_HAND_CARD)]
    public int[] InsuranceMyAllRemainCards;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = Packets.MAX_HAND_CARD)]
    public int[] InsuranceOpponentAllRemainCards;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = Packets.MAX_BOARD_CARD)]
    public int[] InsuranceCommunityRemainCards;
    public int timeout;
};

/// <summary>
/// Insurance result (6921). nws is the insured user's index, nwt 1 when insured.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class InsuranceResult
{
    public GameProtocol.packet_header Header;
    public int nws;
    public byte nwt;
    public byte isInsured;
    public int InsuranceCount;
    public long Premium;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = InsuranceNotice.MAX_OUTS)]
    public int[] InsuranceCardInformation;
};

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class InsurancePayoutNotice          // 6922
{
    public GameProtocol.packet_header Header;
    public long payout;
};
