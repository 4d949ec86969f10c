/// <summary>
/// Plain data holders with no behaviour. They hold a player's profile (room, flags, level, rank,
/// money, avatar, and a greeting that defaults to a string-table entry), running chip totals, and
/// one hand's result with its payout and refund.
/// </summary>
public class PlayerProfile
{
    public string Name;
    public int RoomNo;
    public bool IsOwner;
    public bool IsReady;
    public bool IsMuted;
    public bool IsBanned;
    public int Level;
    public int Rank;
    public int Score;
    public string Title;
    public long Money;
    public string Country;
    public string AvatarName;
    public string Greeting = App.Resources.StringTable.GetString127();
}
public class ChipStats
{
    public long TotalWon;
    public long TotalLost;
    public long TotalBet;
}
public class HandResult
{
    public bool IsWinner = false;
    public int[] Ranks;
    public int Place;
    public long Payout;
    public long Refund;
}
