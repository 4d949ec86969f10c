/*
 * Data holders for lobby features: profile stats, the inbox and its boxes, attendance, avatar and
 * user updates, missions, nickname checks, coupons, server time and the shop. None carry
 * behaviour; they only group values under the field names shown. The System using is there for the
 * DateTime in TimeData.
 */
using System;

namespace TALRAREL.Data
{
    /// <summary>
    /// Betting counts are kept per action and per street, and PreFlopBeting and PreFlopTotal are
    /// stored as separate counts; no ratio is computed here.
    /// </summary>
    public class ProfileData
    {
        public int Avata;
        public string Nick;
        public int GameHand;
        public long MaxWinMoney;
        public int WinGame;
        public int LoseGame;
        public int BestJokbo;
        public int PreFlopBeting;
        public int PreFlopTotal;
        public int FoldCnt;
        public int CheckCnt;
        public int CallCnt;
        public int RaiseCnt;
        public int PreFlopFold;
        public int FlopFold;
        public int TurnFold;
        public int RiverFold;
    }

    #region 보관함
    /// <summary>
    /// InBoxData, CardBoxData and EmoticonBoxData carry the same four box counts and differ only in
    /// the element type of List, so a change to the counts has to be repeated in all three to keep
    /// them alike.
    /// </summary>
    public class InBoxData
    {
        public int InBox;
        public int CardBox;
        public int TicketBox;
        public int NoticeBox;
        public InboxInnerData[] List;
    }

    public class InboxInnerData
    {
        public int Idx;
        public string Img;
        public string Title;
        public string SubTitle;
        public string ThirdTitle;
        public long Ticket;
        public long Money;
        public long Gold;
        public long Gem;
        public long TicketEvent;
        public string UseTime;
        public int NEW;
        public string TicketName;
    }

    public class CardBoxData
    {
        public int InBox;
        public int CardBox;
        public int TicketBox;
        public int NoticeBox;
        public CardBoxInnerData[] List;
    }

    public class CardBoxInnerData
    {
        public int Idx;
        /// <summary>
        /// Typed as CardBackColorType, the same type that Global_Sprite.GetCardBackSprite takes as
        /// its index.
        /// </summary>
        public CardBackColorType Color;
        public string Name;
        public string RemainTime;
        public int usedeck;
    }

    public class EmoticonBoxData
    {
        public int InBox;
        public int CardBox;
        public int TicketBox;
        public int NoticeBox;
        public EmoticonBoxInnerData[] List;
    }

    public class EmoticonBoxInnerData
    {
        public int Idx;
        public string Img;
        public string Name;
        public string RemainTime;
        public int usedeck;
    }
    #endregion

    #region 출석
    public class AttendanceData
    {
        /// <summary>
        /// Ticket is an int here but a long in AttendanceUpdateData, so copying from the update
        /// into this class needs a narrowing cast.
        /// </summary>
        public int Day;
        public long Money;
        public int Ticket;
        public int Today;
        public int DayGet;
    }

    public class AttendanceUpdateData
    {
        public long Money;
        public long Ticket;
    }
    #endregion

    public class AvataUpdateData
    {
        public int Avata;
    }

    /// <summary>
    /// Gem is a long here but an int in UserMoneyUpdateData, so one cannot be assigned to the other
    /// without a cast.
    /// </summary>
    public class UserInfoData
    {
        public long Money;
        public long Gold;
        public long Gem;
        public int Avata;
    }

    #region 미션
    public class MissionData
    {
        public int Idx;
        public int GameKind;
        public string Title;
        public long RewardMoney;
        public long RewardGold;
        public int Ticket;
        public int EndCnt;
        public int Cnt;
        public int Finish;
    }

    public class MissionRewardData
    {
        public long rewardmoney;
        public long rewardticket;
        public long rewardgold;
    }
    #endregion

    #region 닉네임
    public class NickCheckData
    {
        public string Nick;
    }

    public class NickUpdateData
    {
        public string Nick;
        /// <summary>
        /// NickCount is a string, not a number, so any arithmetic on it needs parsing first.
        /// </summary>
        public string NickCount;
    }
    #endregion

    public class CouponData
    {
        public long AMOUNT;
        public int MONEYTYPE;
    }

    public class TimeData
    {
        public DateTime time;
    }

    #region 상점
    public class GemShopData
    {
        public int Idx;
        public string Img;
        public string NAME;
        public long RewardGem;
        public long Price;
        /// <summary>
        /// Each gem product carries separate keys for the Google and iOS stores.
        /// </summary>
        public string Google_Key;
        public string IOS_Key;
    }

    public class CardShopData
    {
        public int idx;
        public string Img;
        public string NAME;
        public string SubName;
        public string BonusName;
        public int useDay;
        public int Best;
        public int Gem;
        public long rewardMoney;
    }

    public class UserMoneyUpdateData
    {
        public long Money;
        public long Gold;
        public int Gem;
        public int Avata;
    }

    public class ShopRegisterData
    {
        public int Shop_Idx;
    }
    #endregion

    public class OptionData
    {
        public int Push;
        public int LatePush;
        public int Shop_Idx;
    }
}
