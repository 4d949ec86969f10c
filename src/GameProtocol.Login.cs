/*
 * Lays out the login, logout and disconnect messages, with playerinfo nested by value inside the
 * login reply. With Pack = 1 and one byte per string character, cs_login is 266 bytes and
 * playerinfo is 236. sc_login is 306 bytes, because the header, error code, player record, game
 * key and two ints follow one another with no padding.
 */
using System;
using System.Net.Sockets;
using System.Timers;
using System.Runtime.InteropServices;
using UnityEngine;

public partial class GameProtocol : MonoBehaviour
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct cs_login
    {
        public packet_header Header;
        /// <summary>
        /// Each credential buffer holds at most 99 characters plus the terminator, and longer
        /// values are cut when marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_USERID)]
        public string UserID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PASSWD)]
        public string UserPwd;
        public int Channel;
        public int nVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_GAMEKEY)]
        public string GameKey;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct playerinfo
    {
        public int RoomNo;
        public int UserIdx;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_USERID)]
        public string UserID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_NICK)]
        public string Nick;
        public int Avata;
        public int Gem;
        public int NickColor;
        public Int64 Money;
        public Int64 Gold;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct sc_login
    {
        public packet_header Header;
        public int ErrorCode;
        /// <summary>
        /// The player record is embedded inline, so it starts at byte 12, right after the header
        /// and the error code.
        /// </summary>
        public playerinfo Info;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_GAMEKEY)]
        public string GameKey;
        public int ConnInfo;
        public int HoldemWinCnt;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct cs_logout
    {
        public packet_header Header;
        public int UserIdx;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct sc_logout
    {
        public packet_header Header;
        public int UserIdx;
        public int ErrorCode;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct sc_disconn
    {
        public packet_header Header;
    };
}
