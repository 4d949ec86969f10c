// The game protocol's player layouts (namespace gd), reconstructed from their callers: the seat
// records that Data_Holdem builds PlayerSeat from, the playerinfo of the tournament login reply,
// and the action record Global_Sound plays sounds from.
using System;
using System.Runtime.InteropServices;

namespace gd
{
    /// <summary>
    /// One seat's player as the table server sends it (inline in seat/booking replies, and per
    /// seat in the game init and spectate arrays). UserIdx 0 is an empty seat.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct game_playerinfo
    {
        public int RoomNo;
        public int UserIdx;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = GameProtocol.MAX_NICK)]
        public string Nick;
        public int Avata;
        public int NickColor;
        public long Money;
        public long Gold;
        public long TableMoney;
        public long PanMoney;
        public int Win;
        public int Lose;
    };

    /// <summary>
    /// Player of the table login reply; unlike GameProtocol.playerinfo it has no Gem.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct playerinfo
    {
        public int UserIdx;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = GameProtocol.MAX_NICK)]
        public string Nick;
        public int Avata;
        public int NickColor;
        public long Money;
        public long Gold;
    };

    /// <summary>
    /// A seat's hole cards.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct struct_card
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] ArrayCard;
    };

    /// <summary>
    /// Odds record kept by the table data: one seat's win and tie share, shown at a showdown.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct struct_oddspart
    {
        public int wins;
        public int ties;
    };

    /// <summary>
    /// A player's action as the sound player reads it: betValue is the BetType code (0-4), mode 1
    /// a raise over an earlier bet, callValue the amount called.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class BetAction
    {
        public int betValue;
        public int mode;
        public long callValue;
    };
}
