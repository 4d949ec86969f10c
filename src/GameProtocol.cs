/*
 * Lays out the server-check request, which takes 33 bytes including its 20-byte time text. Its
 * reply carries only the header and one check byte, making 9 bytes.
 */
using System.Net.Sockets;
using System.Timers;
using System.Runtime.InteropServices;
using UnityEngine;

public partial class GameProtocol : MonoBehaviour
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct as_server_check
    {
        public packet_header Header;
        public int Key;
        public byte Check;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string CheckTime;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct sa_server_check
    {
        public packet_header Header;
        public byte Check;
    };
}
