// The game protocol's sit-and-go packet layouts (namespace ServerData2), reconstructed from their
// callers: TCP_SitAndGo (both copies), TCP_Tournament and the room-info panels that show them.
using System;
using System.Runtime.InteropServices;

namespace ServerData2
{
    /// <summary>
    /// Room join request (5102) of the sit-and-go and tournament tables. Sit-and-go fills
    /// RoomIdx/SubIdx/IsAuto/TournamentIdx (-1), the tournament RoomNo/BuyIn/SeatNo (-1). 40 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class RoomIntoRequest
    {
        public GameProtocol.packet_header Header;
        public int RoomIdx;
        public int RoomNo;
        public int TournamentIdx;
        public int IsAuto;
        public int SubIdx;
        public long BuyIn;
        public int SeatNo;
    };

    /// <summary>
    /// Booking request (5101). Sit-and-go fills TournamentIdx (-1)/SubIdx/IsAuto, the tournament
    /// SeatNo (-1)/BuyIn. 33 bytes: SubIdx is 8 bytes and SeatNo 1.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class RoomMakeRequest
    {
        public GameProtocol.packet_header Header;
        public int TournamentIdx;
        public long SubIdx;
        public int IsAuto;
        public sbyte SeatNo;
        public long BuyIn;
    };

    /// <summary>
    /// Header-only requests: info (5281), rank (5282), blind table (5283).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class GameInfoRequest
    {
        public GameProtocol.packet_header Header;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class RankRequest
    {
        public GameProtocol.packet_header Header;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class BlindRequest
    {
        public GameProtocol.packet_header Header;
    };

    /// <summary>
    /// Game info (6281). flow and remaintime are seconds; rank -1 = not ranked.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class GameInfoData
    {
        public GameProtocol.packet_header Header;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string tourName;
        public int flow;
        public int remaintime;
        public int level;
        public int rank;
        public int remainUserCount;
        public int entry;
        public long curblind;
        public long curbb;
        public long curant;
        public long nextblind;
        public long nextbb;
        public long nextant;
        public long maxprize;
        public long prize1;
        public long prize2;
        public long prize3;
        public int Anre_Chk;
    };

    /// <summary>
    /// One line of the rank list; an empty line has rank 0 and no nick.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct rankinfo
    {
        public int Rank;
        public int UserIdx;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = GameProtocol.MAX_NICK)]
        public string Nick;
        public long Money;
    };

    /// <summary>
    /// Rank list (6282), one line per player of the table.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class RankData2
    {
        public GameProtocol.packet_header Header;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public rankinfo[] jsonRankInfo;
    };

    /// <summary>
    /// One blind level.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct blindlevel
    {
        public int nLevel;
        public long nSmallBlind;
        public long nBigBlind;
        public long nAnte;
    };

    /// <summary>
    /// Blind table (6283): every level, the current one and the seconds per level.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class BlindData
    {
        public GameProtocol.packet_header Header;
        public int CurrentLevel;
        public int LevelUpSeconds;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public blindlevel[] Levels;
    };

    /// <summary>
    /// Blind level change (6284). The order follows the root copy's field names (oht..oia) as the
    /// root copy stores them: oht small blind, ohu big blind, ohv ante, oia the entry count that
    /// the tournament view prints as a plain number.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class NowBlindData
    {
        public GameProtocol.packet_header Header;
        public long SmallBlind;
        public long BigBlind;
        public long AnteCnt;
        public long AnteReentryFee;
        public long BigBlind2;
        public long BuyIn;
        public long ReBuyIn_Fee;
        public long AnteReentryCnt;
    };

    /// <summary>
    /// Game failure (6287); IsPaySuccess is the user index it is meant for.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class GameFailData
    {
        public GameProtocol.packet_header Header;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string Title;
        public int IsPaySuccess;
    };

    /// <summary>
    /// A player knocked out before the winner, shown in the result popup.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct loseinfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = GameProtocol.MAX_NICK)]
        public string Nick;
        public int Avata;
    };

    /// <summary>
    /// Sit-and-go result (6288); IsPaySuccess is the user index it is meant for.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class GamePrizeData
    {
        public GameProtocol.packet_header Header;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string ContestTitle;
        public int IsPaySuccess;
        public int Rank;
        public long ContestPrize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public loseinfo[] LoseNik;
    };

    /// <summary>
    /// Booking reply of the sit-and-go table (6223). SeatIdx -1 = failed; MoveType is a
    /// PlayerStatus; IsPaySuccess is the user index it is meant for.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class BookingReadyData
    {
        public GameProtocol.packet_header Header;
        public int IsPaySuccess;
        public int SeatIdx;
        public int Minbuyin;
        public int MoveType;
        public int IsHost;
        public gd.game_playerinfo NewHost;
        public long TotalWon;
        public long TotalLost;
        public long TotalBet;
    };
}
