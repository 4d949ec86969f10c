using System;
using UnityEngine;

namespace TALRAREL.Data
{
    /// <summary>
    /// Tournament room record; besides server fields it carries client-only state in isAlert and
    /// timerRoutine.
    /// </summary>
    public class TournamentRoomInfo
    {
        // 현재 방정보의 Idx
        public string Idx;
        // 해당 방정보의 포트
        public int Port;
        // 방 이름
        public string Title;
        // 바이인 타입
        public int BuyinType;
        // 총 상금 타입
        public int TotalPrizeType;
        // 바이인 금액 / 0일 경우 바이인 X
        public string BuyIn;
        // 바이인 티켓 종류
        public string BuyInTicketName;
        // 토탈 상금
        public string TotalPrize;
        // 복권 티켓 종류
        public string PrizeTicketName;
        // 현재 브레이크 타임
        public string breaktime;
        // 휴식 시간
        public string breaktimerest;
        // 블라인드 증가 시간(분단위)
        public int blindleveltime;
        // 스타팅 칩
        public long startchip;
        // 스피드 (Normal, Half, Turbo, Hyper)
        public int speed;
        // 리엔트리 횟수
        public int reentry;
        // 방 시작 시간
        public string StartTime;
        // 현재 인원
        public int usercount;
        // 패스권 (복권)
        public long ticket;
        // 참여여부
        public int isjoin;
        /// <summary>
        /// Stored as received; nothing in these files reads it.
        /// </summary>
        public int fail;
        // 최소 인원
        public int minuser;
        // 최대 인원
        public int maxuser;
        // 애드온 캐시 금액
        public long AddonBuyIn;
        // 애드온 칩
        public long AddonChip;
        // 애드온 횟수
        public int AddCnt;
        // 리바이 캐시 금액
        public long RebuyBuyIn;
        // 리바이 칩
        public long RebuyChip;
        // 리바이 횟수
        public int RebuyCnt;
        // 바이인 필드 값
        public long BuyIn_Fee;
        // 블라인드 정보
        public int blindlevel;
        public long SmallBlind;
        public long BigBlind;
        public long Ante;
        // 방 등록 시간
        public string RegStartTime;
        // 해당 블라인드 금액(A)
        public long addsign;
        // 0 - Ost, 1 - Half, 2 - Turbo, 3- SuperTurbo, 5 - 9Up
        public int statusview;
        // 0 티켓, 1 캐시
        public int paid;
        /// <summary>
        /// Client-side flag, not part of the room data the other fields describe.
        /// </summary>
        public bool isAlert;
        // 더블바이인 여부.
        public int DoubleBuyin;
        /// <summary>
        /// Handle to a running Unity coroutine for this room; whoever stops the timer needs this
        /// reference.
        /// </summary>
        public Coroutine timerRoutine;
        // 리엔트리 가능여부
        public int ReEntryJoin;
        // 리엔트리 횟수
        public int ReEntryCount;
    }
}
