// The game protocol's tournament information layouts (namespace ProtocolMessages), reconstructed
// from their callers: TCP_Tournament and the tournament info, table and rebuy panels.
using System;
using System.Runtime.InteropServices;

namespace ProtocolMessages
{
    /// <summary>
    /// Tournament info (6310). omf/omg/omh/omi are seconds (flow, next level, break, registration
    /// left); omo..omw are chip amounts; n64BBAlert is the big blind warning level.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class GameInfoMessage
    {
        public GameProtocol.packet_header Header;
        public int omf;
        public int omg;
        public int omh;
        public int omi;
        public int omj;
        public int omk;
        public int oml;
        public int omm;
        public long omo;
        public long omp;
        public long omq;
        public long omr;
        public long oms;
        public long omt;
        public long omu;
        public long omv;
        public long omw;
        public int omx;
        public int omy;
        public int omz;
        public long n64BBAlert;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string szRoomName;
    };

    /// <summary>
    /// Tournament prize list (6311): the total prize and each paid place's prize, first place first (0 = not paid).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class RankPrizeInfo
    {
        public GameProtocol.packet_header Header;
        public long n64TotalPrize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public long[] n64Prize;
    };

    /// <summary>
    /// One table of the tournament.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct sttable
    {
        public int RoomNo;
        public int PlayerNum;           // 0 = table not in use
        public long MaxChip;
        public long MinChip;
    };

    /// <summary>
    /// Tournament table list (6312).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class TourTableMessage
    {
        public GameProtocol.packet_header Header;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public sttable[] jsonVirutalInfo;
    };

    /// <summary>
    /// Add-on offer (6304) with the user's money.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class AddOnInfo
    {
        public GameProtocol.packet_header Header;
        public long n64UserMoney;
    };
}
