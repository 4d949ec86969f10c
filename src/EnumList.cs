public enum eCoinGametype
{
    holdem,
    tournament,
    sitandgo,
}

public enum eGoldGametype
{
    holdem,
    tournanemt,
    baccarat,
    blackjack,
    sitandgo
}

public enum B_ACTION
{
    FOLD,
    CHECK,
    CALL,
    RAISE,
    ALLIN
}

/// <summary>
/// Codes are explicit and contiguous from 0 to 13, so new codes can be appended without disturbing
/// existing ones.
/// </summary>
public enum B_ERROR_C
{
    NONE = 0,
    E_TGOROOM_1 = 1, // 자동시작 실패 - 대기해주세요.
    E_TGOROOM_2 = 2, // 다른 사람을 기다리는 중, 잠시만 기달려주세요.
    E_TGOROOM_3 = 3,

    E_TSEAT_1 = 4,	// 사용자가 유료 좌석(Rebuy/Addon) 선택시 유료좌석 사용중임(더티플래그ON)으로 강제EXIT
    E_TSEAT_2 = 5, 	// 사용자가 유료 좌석(Rebuy/Addon) 선택시 유료좌석 사용중이 아님(더티플래그OFF) && 파산 체크
    E_TSEAT_3 = 6,

    E_RECV = 7,

    E_TACTION = 8,

    E_TCPBASE = 9, // tcp연결 에러

    E_SERVER_CONNECT = 10,

    E_TOUR_REGI = 11,
    E_TOUR_REGI_CANCLE = 12,

    E_HOLDEM_DISCONNECT = 13
}

public enum DW_TYPE
{
    IN_MONEY,
    OUT_MONEY
}

public enum FormatType
{
    None,
    Comma,
    Hangeul
}

public enum MISSION_GAMEKIND
{
    LOBBY,
    HOLDEM,
    TOURNA,
    SEATNGO
}

public enum MISSION_TYPE
{
    PLAY,
    WIN,
    MONEY_OVER
}

/// <summary>
/// This delegate is declared in the global namespace, so a file that also imports
/// UnityEngine.Events sees two UnityAction types and needs a qualified name.
/// </summary>
public delegate void UnityAction();
