namespace TALRAREL.Holdem
{
    /// <summary>
    /// Hand level, weakest first, in the order of the hand names (GetStreetNameFor index 0 to 9).
    /// </summary>
    public enum eHandLV
    {
        HighCard,
        OnePair,
        TwoPair,
        Trip,
        Straight,
        Flush,
        FullHouse,
        Quad,
        StraightFlush,
        RoyalStraightFlush,
    }
}
