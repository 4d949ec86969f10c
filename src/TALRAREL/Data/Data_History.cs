using UnityEngine.SceneManagement;

namespace TALRAREL.Data
{
    /// <summary>
    /// 핸드 히스토리 목록 한 줄, 서버에서 받은 문자열 필드를 그대로 보관.
    /// </summary>
    public class HistoryInfo
    {
        /// <summary>
        /// 인덱스
        /// </summary>
        public string Idx;
        /// <summary>
        /// 빅블라인드
        /// </summary>
        public long BigBlind;
        /// <summary>
        /// 승률 베팅
        /// </summary>
        public string WinLoseInfo;
        /// <summary>
        /// 핸드 카드
        /// </summary>
        public string HandCard;
        /// <summary>
        /// 커뮤니티 카드
        /// </summary>
        public string CommunityCard;
        /// <summary>
        /// 족보
        /// </summary>
        public string Jokbo;
    }

    /// <summary>
    /// 한 핸드에서 한 플레이어의 상세 기록. 스트리트별 액션 문자열과 베팅금액을 같이 보관.
    /// </summary>
    public class HistoryInfoDetail
    {
        /// <summary>
        /// 닉네임
        /// </summary>
        public string Nick;
        /// <summary>
        /// 게임번호
        /// </summary>
        public int Room;
        /// <summary>
        /// 빅블라인드 위치
        /// </summary>
        public int BigPos;
        /// <summary>
        /// 스몰블라인드 위치
        /// </summary>
        public int SmallPos;
        /// <summary>
        /// 딜러 위치
        /// </summary>
        public int DealerPos;
        /// <summary>
        /// 빅블라인드
        /// </summary>
        public long BigBlind;
        /// <summary>
        /// 승률 베팅
        /// </summary>
        public string WinLoseInfo;
        /// <summary>
        /// 핸드 카드
        /// </summary>
        public string HandCard;
        /// <summary>
        /// 커뮤니티 카드
        /// </summary>
        public string CommunityCard;
        /// <summary>
        /// 족보
        /// </summary>
        public string Jokbo;
        /// <summary>
        /// 포지션
        /// </summary>
        public int Pos;
        /// <summary>
        /// 순위
        /// </summary>
        public int Rank;
        /// <summary>
        /// 시작금액
        /// </summary>
        public long StartMoney;
        /// <summary>
        /// 종료금액
        /// </summary>
        public long EndMoney;
        /// <summary>
        /// 승후 수익금
        /// </summary>
        public long WinLoseMoney;
        /// <summary>
        /// 블라인트 금액
        /// </summary>
        public string Blind;
        /// <summary>
        /// 프리플랍 액션
        /// </summary>
        public string PreFlop;
        /// <summary>
        /// 플랍 액션
        /// </summary>
        public string Flop;
        /// <summary>
        /// 턴 액션
        /// </summary>
        public string Turn;
        /// <summary>
        /// 리버 액션
        /// </summary>
        public string River;
        /// <summary>
        /// 족보 구성카드
        /// </summary>
        public string JokboCard;
        /// <summary>
        /// 쇼다운 플래그
        /// </summary>
        public int CardOpen;
        /// <summary>
        /// 프리플랍 베팅금액
        /// </summary>
        public long PreFlopBet;
        /// <summary>
        /// 플랍 베팅금액
        /// </summary>
        public long FlopBet;
        /// <summary>
        /// 턴 베팅금액
        /// </summary>
        public long TurnBet;
        /// <summary>
        /// 리버 베팅금액
        /// </summary>
        public long RiverBet;
        /// <summary>
        /// 총 베팅금액
        /// </summary>
        public long TotalBet;
        /// <summary>
        /// 앤티 베팅금액
        /// </summary>
        public long AnteBet;
        /// <summary>
        /// 쇼다운 여부
        /// </summary>
        public int ShowDown;
    }
}
