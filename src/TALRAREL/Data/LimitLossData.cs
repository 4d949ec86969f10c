namespace TALRAREL.Data
{
    /// <summary>
    /// Per-user loss-limit counters used to gate purchases and cash-game play.
    /// </summary>
    public class LimitLossData
    {
        // 상점에서 구매시 해당되는 금액
        public long LimitPurchase;
        // 상점에서 구매 횟수
        public long LimitPurchaseCount;

        // 오늘 누적된 잃은 금액
        public long TodayLimitLoseMoney;
        // 캐시게임 시작한 시간을 저장(시로 저장함.)
        public int TodayLimitHourInit;
        // 오늘 누적된 게임 횟수
        public int TodayLimitCount;
        // 최초 무료 게임 횟수
        public int FreeLimitGameCount;
        public string FreeLimitGameDate;
    }
}
