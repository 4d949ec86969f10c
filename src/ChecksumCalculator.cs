using System.Collections.Generic;

/// <summary>
/// Scores the best five-card hand among 5 to 7 cards on the 7462 scale of distinct hands: 1 is a
/// royal flush and 7462 the weakest high card (7-5-4-3-2), so a lower score is a better hand and
/// equal scores tie. A card is CardSolver's 0-51 index, rank * 4 + suit with rank 0 for a deuce up
/// to 12 for an ace.
/// </summary>
public static class ChecksumCalculator
{
    private const int StraightFlush = 8;
    private const int FourOfAKind = 7;
    private const int FullHouse = 6;
    private const int Flush = 5;
    private const int Straight = 4;
    private const int ThreeOfAKind = 3;
    private const int TwoPair = 2;
    private const int OnePair = 1;
    private const int HighCard = 0;

    /// <summary>
    /// Strength key of every distinct five-card hand mapped to its place on the scale.
    /// </summary>
    private static readonly Dictionary<long, int> rankByStrength = BuildScale();

    public static int BestHandRank(byte[] cards)
    {
        int n = cards.Length;
        long best = -1;
        int[] ranks = new int[5];
        int[] suits = new int[5];
        for (int a = 0; a < n - 4; a++)
            for (int b = a + 1; b < n - 3; b++)
                for (int c = b + 1; c < n - 2; c++)
                    for (int d = c + 1; d < n - 1; d++)
                        for (int e = d + 1; e < n; e++)
                        {
                            byte[] hand = { cards[a], cards[b], cards[c], cards[d], cards[e] };
                            for (int i = 0; i < 5; i++)
                            {
                                ranks[i] = hand[i] / 4;
                                suits[i] = hand[i] % 4;
                            }
                            bool flush = suits[0] == suits[1] && suits[0] == suits[2] && suits[0] == suits[3] && suits[0] == suits[4];
                            long strength = Strength(ranks, flush);
                            if (strength > best)
                                best = strength;
                        }
        return rankByStrength[best];
    }

    /// <summary>
    /// Orders hands by category, then by the ranks that decide ties, most significant first. A
    /// wheel (A-2-3-4-5) counts as a five-high straight.
    /// </summary>
    private static long Strength(int[] ranks, bool flush)
    {
        int[] count = new int[13];
        foreach (int r in ranks)
            count[r]++;

        // Ranks ordered by how many of them the hand holds, then by rank, high first.
        List<int> order = new List<int>();
        for (int times = 4; times >= 1; times--)
            for (int r = 12; r >= 0; r--)
                if (count[r] == times)
                    order.Add(r);

        int category;
        if (order.Count == 5)
        {
            int straightTop = -1;
            if (order[0] - order[4] == 4)
                straightTop = order[0];
            else if (order[0] == 12 && order[1] == 3)
                straightTop = 3;

            if (straightTop >= 0)
                return Key(flush ? StraightFlush : Straight, new List<int> { straightTop });
            category = flush ? Flush : HighCard;
        }
        else if (count[order[0]] == 4)
            category = FourOfAKind;
        else if (count[order[0]] == 3)
            category = order.Count == 2 ? FullHouse : ThreeOfAKind;
        else
            category = order.Count == 3 ? TwoPair : OnePair;

        return Key(category, order);
    }

    private static long Key(int category, List<int> order)
    {
        long key = category;
        for (int i = 0; i < 5; i++)
            key = key * 16 + (i < order.Count ? order[i] + 1 : 0);
        return key;
    }

    /// <summary>
    /// Every distinct hand once: each multiset of five ranks (no rank more than four times) as a
    /// plain hand, and each set of five different ranks also as a flush. Sorted strongest first,
    /// they take the places 1 to 7462.
    /// </summary>
    private static Dictionary<long, int> BuildScale()
    {
        List<long> strengths = new List<long>();
        int[] ranks = new int[5];
        for (int a = 0; a < 13; a++)
            for (int b = a; b < 13; b++)
                for (int c = b; c < 13; c++)
                    for (int d = c; d < 13; d++)
                        for (int e = d; e < 13; e++)
                        {
                            if (a == e)
                                continue;
                            ranks[0] = a; ranks[1] = b; ranks[2] = c; ranks[3] = d; ranks[4] = e;
                            strengths.Add(Strength(ranks, false));
                            if (a < b && b < c && c < d && d < e)
                                strengths.Add(Strength(ranks, true));
                        }
        strengths.Sort();
        strengths.Reverse();

        Dictionary<long, int> scale = new Dictionary<long, int>();
        for (int i = 0; i < strengths.Count; i++)
            scale[strengths[i]] = i + 1;
        return scale;
    }
}
