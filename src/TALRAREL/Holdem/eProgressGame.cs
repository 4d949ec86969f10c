namespace TALRAREL.Holdem
{
    /// <summary>
    /// Street the hand had reached, in dealing order.
    /// </summary>
    public enum eProgressGame
    {
        Preflop,
        Flop,
        Turn,
        River,
    }
}
