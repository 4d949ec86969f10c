/*
 * Declares the header, the ping and server-check messages, and the sizes and codes the other parts
 * of GameProtocol share. Each message struct embeds the header by value as its first field, so the
 * header always fills the first bytes of the message. The string-length constants feed SizeConst
 * in ByValTStr fields, so changing one shifts the byte layout of every struct that uses it.
 */
using System.Net.Sockets;
using System.Timers;
using System.Runtime.InteropServices;
using UnityEngine;

public partial class GameProtocol : MonoBehaviour
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct packet_header		// 8bytes
	{
		public int nSize;
		public int nType;
	};

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct cs_ping
	{
		public packet_header Header;
	};

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct sc_ping
	{
		public packet_header Header;
	};

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct cs_server_live_check
	{
		public packet_header Header;
	};

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct sc_server_live_check
	{
		public packet_header Header;
		public byte Live;
	};

	/// <summary>
	/// Header and flag take nine bytes, and a 200-byte text buffer follows, making 209 bytes in
	/// all.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct sc_check_sever
	{
		public packet_header Header;
		public byte Check;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 200)]
		public string CheckMsg;
	};

	public const int MAX_ROOM	= 100;
	public const int MAX_USER = 500;
	public const int MAX_USERID = 100;
	public const int MAX_PASSWD = 100;
	/// <summary>
	/// The friend-invite and login structs use this value, so each nickname buffer is this many
	/// bytes wide.
	/// </summary>
	public const int MAX_NICK	= 100;
	public const int MAX_ROOMUSER = 0;
	public const int MAX_GAMEUSER = 0;
	public const int MAX_IP		= 20;
	public const int MY_PORT	= 50603;
	public const int NO_SELECT	= -1;
	public const int MAX_LOG	= 640;
	public const int PACKET_VERSION = 202309072;

	public const int dAdminKey = 20210514;
	public const int PINGCOUNT = 10;
	public const int dLobbyGame	= 0;
	public const int dHoldemGame = 1;
	public const int dTournamentGame = 2;
	public const int dSitAndGoGame = 3;

	public const int MAX_AVATA = 100;
	public const int MAX_GAMEKEY = 50;
	public const int dMAX_TOURIDX = 30;

	/// <summary>
	/// Each server-to-client code below is its client-to-server counterpart plus 1000, as login
	/// 1001 pairs with 2001. Disconnect 2003 and check 2910 have no counterpart, and live check
	/// 7001 pairs with 8001.
	/// </summary>
	public const int NO_CS_LOGIN	= 1001;
	public const int NO_CS_LOGOUT	= 1002;
	public const int NO_CS_TOUR_REGISTER		= 1501;
	public const int NO_CS_TOUR_CANCEL_REGISTER	= 1502;
	public const int NO_CS_TOUR_REENTRY_REGISTER = 1503;

	public const int NO_CS_PING	= 1901;
	public const int NO_CS_FRIEND_INVITE = 1911;
	public const int NO_CS_FRIEND_INVITE_ANSWER = 1912;

	public const int NO_SC_LOGIN	= 2001;
	public const int NO_SC_LOGOUT	= 2002;
	public const int NO_SC_DISCONN	= 2003;
	public const int NO_SC_TOUR_REGISTER	= 2501;
	public const int NO_SC_TOUR_CANCEL_REGISTER	= 2502;
	public const int NO_SC_TOUR_REENTRY_REGISTER = 2503;
	public const int NO_SC_PING				= 2901;
	public const int NO_SC_CHECK_SEVER		= 2910;
	public const int NO_SC_FRIEND_INVITE	= 2911;
	public const int NO_SC_FRIEND_INVITE_ANSWER = 2912;

	public const int NO_CS_SERVER_LIVE_CHECK = 7001;
	public const int NO_SC_SERVER_LIVE_CHECK = 8001;

	public const int NO_AS_SERVER_CHECK = 8002;
	public const int NO_SA_SERVER_CHECK = 8003;
}
