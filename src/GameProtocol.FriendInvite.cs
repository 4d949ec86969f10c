/*
 * Defines the fixed byte layouts for friend invitations and their answers. They are nested in the
 * shared partial class, so MAX_NICK and packet_header from the header part apply. Each struct
 * opens with the header. With Pack = 1 and one byte per string character, either invite takes 152
 * bytes, the sent answer 17 and the received answer 117.
 */
using System;
using System.Net.Sockets;
using System.Timers;
using System.Runtime.InteropServices;
using UnityEngine;

public partial class GameProtocol : MonoBehaviour
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct cs_friend_invite
    {
        public packet_header Header;
        public int MyIdx;
        public int YourIdx;
        /// <summary>
        /// The nickname sits inline in a 100-byte buffer, so a name longer than 99 characters is
        /// cut to leave room for the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_NICK)]
        public string YourNick;
        public int RoomNo;
        public int BigBlind;
        public int Paid;
        public int Friend_RoomNo;
        public int MaxPlayerCnt;
        public Int64 BuyIn;
        public Int64 MinMoney;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct cs_friend_invite_answer
    {
        public packet_header Header;
        public int MyIdx;
        public int YourIdx;
        /// <summary>
        /// A byte rather than a bool keeps this field at a single byte, because a bool field would
        /// marshal as four.
        /// </summary>
        public byte Answer;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct sc_friend_invite
    {
        public packet_header Header;
        public int MyIdx;
        /// <summary>
        /// The sender's nickname follows MyIdx here, while the request puts YourNick after YourIdx,
        /// so the two invite layouts are not interchangeable.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_NICK)]
        public string MyNick;
        public int YourIdx;
        public int RoomNo;
        public int BigBlind;
        public int Paid;
        public int Friend_RoomNo;
        public int MaxPlayerCnt;
        public Int64 BuyIn;
        public Int64 MinMoney;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct sc_friend_invite_answer
    {
        public packet_header Header;
        public int MyIdx;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_NICK)]
        public string MyNick;
        public int YourIdx;
        public byte Answer;
    };

}
