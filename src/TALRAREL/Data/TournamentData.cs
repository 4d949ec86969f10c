/*
 * Tournament data holders: invite search results, one blind level, registration stack stats with a
 * rank list, a table's stack range and user count, and prize info. RegisterInfo and TourPrizeInfo
 * both carry a list of longs and a prize.
 */
namespace TALRAREL.Data
{
    public class InviteFindResult
    {
        public int UserIdx;
        public string Nick;
    }

    // 블라인드 정보
    public class BlindInfo
    {
        public int LEVEL;
        public long SmallBlind;
        public long BigBlind;
        public long Ante;
        public string UpTime;
    }

    public class RegisterInfo
    {
        public long MinStack;
        public long AvgStack;
        public long MaxStack;
        public RegisterRankData[] ranklist;
        public long[] list;
        public long prize;
    }

    public class TourTableInfo
    {
        public int roomno;
        public long minstack;
        public long maxstack;
        public int user;
    }

    public class TourPrizeInfo
    {
        public long[] list;
        public long prize;
        public int totalPrizeType;
        public string prizeTicketName;
    }

    public class RegisterRankData
    {
        public int UserIdx;
        public string NIck;
        public int room;
        public int score;
        public int rank;
    }
}
