/*
 * Defines the request and reply layouts for registering, cancelling and re-entering a tournament,
 * each identified by a string Idx. All three replies share one shape of header, ErrorCode, Paid
 * and Idx, and each takes 46 bytes. The requests order their fields differently: Idx comes before
 * Paid in register and re-entry but after it in cancel. So each struct must be filled and read by
 * its own layout.
 */
using System;
using System.Net.Sockets;
using System.Timers;
using System.Runtime.InteropServices;
using UnityEngine;

public partial class GameProtocol : MonoBehaviour
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct cs_tour_register
    {
        public packet_header Header;
        /// <summary>
        /// This buffer is dMAX_TOURIDX bytes wide, so at most 29 characters fit before the
        /// terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = dMAX_TOURIDX)]
        public string Idx;			// Tournament Index
        public int Paid;
        public Int64 BuyIn;
        /// <summary>
        /// The flags are single bytes, which keeps the register request at 52 bytes, because a bool
        /// would marshal as four.
        /// </summary>
        public byte DoubleBuyIn;
        public byte TicketBuyIn;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct sc_tour_register
    {
        public packet_header Header;
        public int ErrorCode;
        public int Paid;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = dMAX_TOURIDX)]
        public string Idx;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct cs_tour_cancel_register
    {
        public packet_header Header;
        public int Paid;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = dMAX_TOURIDX)]
        public string Idx;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct sc_tour_cancel_register
    {
        public packet_header Header;
        public int ErrorCode;
        public int Paid;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = dMAX_TOURIDX)]
        public string Idx;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct cs_tour_reentry_register
    {
        public packet_header Header;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = dMAX_TOURIDX)]
        public string Idx;
        public int Paid;
        public byte DoubleReEntry;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct sc_tour_reentry_register
    {
        public packet_header Header;
        public int ErrorCode;
        public int Paid;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = dMAX_TOURIDX)]
        public string Idx;
    };

}
