/*
 * Enumerates callback type identifiers from 1001 upward, with explicit values re-anchoring the
 * sequence after each gap.
 */
using UnityEngine;

namespace TALRAREL.Event
{
    public enum eColyseusCallbackType
    {
        welcome = 1001,
        serverSendChat,
        playerInfo,
        phase,
        shutdown,
        errorMessage,
        reply,
        rollFinish,
        BetReply,
        ResetReply,
        /// <summary>
        /// Pinned to 1012, which leaves 1011 unused. roomCreateMove to PlayerMoneyUpdate follow as
        /// 1013 to 1018, and 1019 stays free.
        /// </summary>
        rebet = 1012,
        roomCreateMove,
        roomMove,
        betTypeChange,
        phaseEndTimeSec,
        ThrowJackpot,
        PlayerMoneyUpdate,
        PlayerRoomLeave = 1020,
		Jackpothit = 1064,
        NoUserMoney = 1065,

		/// <summary>
		/// PlayerLevelUp through MaxBetting continue from here as 1070 to 1073.
		/// </summary>
		PlayerReceiveExp = 1069,
        PlayerLevelUp,
        DashPassUpdate,
        TableBetResult,
        MaxBetting,
        MissionUpdate = 1080,

		roomForceLeave = 1099,
        syncTime = 2001,

        maintenanceShutdown = 9000,
        maintenanceShutdownRolling = 9001,
        PingReceived = 9999,

        OnRoomForceExit=10000,
    }
}
