/*
 * Estimates the chance that our two-card hand beats every disturber's two-card hand, given three
 * to five shared north cards. Each card is first converted to a 0–51 index, and seven-card
 * combinations are then ranked with ChecksumCalculator.BestHandRank, where a lower rank is
 * stronger. EstimateWinChance normalizes its inputs through GetRankName, GetSuitOfCard and
 * ToCardIndex. When all five north cards are known it compares hands directly in IsAheadOfAll;
 * otherwise it enumerates the missing north cards from GetUnknownCards and tallies wins in
 * CountWinningOutcome. Ties count as losses because every comparison is strict.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using App.Resources;

public static class CardSolver
{
    /// <summary>
    /// Starting value for the minimum search over disturber ranks; with no disturbers, a hand wins
    /// only if its rank is below this.
    /// </summary>
    private const int MaxHandRank = 7462;

    /// <summary>
    /// 内部快速计算部分，代入参数的牌可能不够符合规范需要加工
    /// </summary>
    /// <param name="myCards">我方牌</param>
    /// <param name="disturbCards">干扰者的牌</param>
    /// <param name="northCards">北牌</param>
    /// <returns>获胜率</returns>
    public static double EstimateWinChance(
        List<int> myCards,
        List<List<int>> disturbCards,
        List<int> northCards
    )
    {

        #region 打日志
        Debug.Log(StringTable.GetString384() + string.Join(StringTable.GetString317(), myCards) +
            StringTable.GetString385() + string.Join(StringTable.GetString386(), disturbCards.Select(k => string.Join(StringTable.GetString317(), k))) +
            StringTable.GetString387() + string.Join(StringTable.GetString317(), northCards));
        #endregion
        List<int> 
            normalizedNorth = new List<int>();
        List<List<int>> 
            normalizedDisturb = new List<List<int>>();
        #region 合理化处理参数，首先处理我的牌
        // Each incoming card c is re-encoded in place, so the caller's list changes: the suit
        // comes from (c-1)/13, the rank name from c%13, and the result is rank index*4+suit index.
        // For c=14, suit index is 1 and GetString149 gives rank index 12, so the result is 49.
        // Only the first two entries are touched.
        myCards[0] = ToCardIndex(GetRankName(myCards[0]), GetSuitOfCard(myCards[0]));
        myCards[1] = ToCardIndex(GetRankName(myCards[1]), GetSuitOfCard(myCards[1]));
        Debug.Log(StringTable.GetString388() + string.Join(StringTable.GetString317(), myCards));
        #endregion
        #region 合理化处理参数，然后处理干扰项
        for (
            int interceptIndex = 0,
                l = disturbCards.Count;
            interceptIndex < l;
            interceptIndex++
        )
        {
            // A disturber whose first card is 0 is treated as absent and skipped; any other entry
            // must hold at least two cards.
            if (disturbCards[interceptIndex][0] != 0)
            {
                int
                    waitingPutIn0 = ToCardIndex(GetRankName(disturbCards[interceptIndex][0]), GetSuitOfCard(disturbCards[interceptIndex][0])),
                    waitingPutIn1 = ToCardIndex(GetRankName(disturbCards[interceptIndex][1]), GetSuitOfCard(disturbCards[interceptIndex][1]));
                // A disturber pair equal to our normalized pair, in either order, is dropped so
                // our hand is never compared against itself.
                if (
                    (waitingPutIn0 == myCards[0] && waitingPutIn1 == myCards[1]) ||
                    (waitingPutIn0 == myCards[1] && waitingPutIn1 == myCards[0])
                )
                {
                    //我方已经整合过了不需要再次计算
                    Debug.Log(string.Format(StringTable.GetString389(), disturbCards[interceptIndex][0], disturbCards[interceptIndex][1], waitingPutIn0, waitingPutIn1));
                }
                else
                {
                    normalizedDisturb.Add(new List<int> { waitingPutIn0, waitingPutIn1 });
                    Debug.Log(string.Format(StringTable.GetString390(), disturbCards[interceptIndex][0], disturbCards[interceptIndex][1], normalizedDisturb[normalizedDisturb.Count - 1][0], normalizedDisturb[normalizedDisturb.Count - 1][1]));
                }
            }
        }
        #endregion
        #region 合理化处理参数，然后处理北牌项
        for (
            int northIndex = 0,
                k = northCards.Count;
            northIndex < k;
            northIndex++
        )
        {
            // Negative north entries mark unknown cards and are left out, so the count of
            // normalizedNorth decides which branch runs below.
            if (northCards[northIndex] >= 0)
            {
                normalizedNorth.Add(ToCardIndex(GetRankName(northCards[northIndex]), GetSuitOfCard(northCards[northIndex])));
                Debug.Log(string.Format(StringTable.GetString391(), northCards[northIndex], normalizedNorth[normalizedNorth.Count - 1]));
            }
        }
        #endregion
        // With all five north cards known there is nothing to enumerate, and the result is exactly
        // 0 or 1.
        if (normalizedNorth.Count == 5)
        {
            if (!IsAheadOfAll(myCards, normalizedDisturb, normalizedNorth))
            {
                return 0;
            }
            // Win directly
            return 1;
        }
        // Remaining cards are the 0–51 indices not held by us, the kept disturbers or the north.
        List<int> 
            notInId = GetUnknownCards(myCards, normalizedDisturb, normalizedNorth);
        #region 计算的中间变量声明
        var 
            totalGame = (long)0;
        var 
            almostWinGame = (long)0;
        var 
            oddsGame = (long)0;
        #endregion
        #region 关键的计算部分
        // Three known north cards: every unordered pair of unknown cards completes the board. With
        // us, one disturber and three north cards known, 45 cards remain and 45*44/2 = 990 boards
        // are tried.
        if (normalizedNorth.Count == 3)
        {
            for (
                int firstC = 0;
                firstC < notInId.Count;
                firstC++
            )
            {
                for (
                    int secondC = firstC + 1;
                    secondC < notInId.Count;
                    secondC++
                )
                {
                    List<int> 
                        cancidate = new List<int>();
                    cancidate.Add(notInId[firstC]);
                    cancidate.Add(notInId[secondC]);
                    CountWinningOutcome(myCards, normalizedDisturb, normalizedNorth, cancidate, ref almostWinGame, ref oddsGame);
                    totalGame++;
                }
            }
        }
        else if (normalizedNorth.Count == 4)
        {
            // Four known north cards: each unknown card alone completes the board, for example 44
            // boards when one disturber is kept.
            foreach (int cid in notInId)
            {
                List<int> 
                    cancidate = new List<int>();
                cancidate.Add(cid);
                CountWinningOutcome(myCards, normalizedDisturb, normalizedNorth, cancidate, ref almostWinGame, ref oddsGame);
                totalGame++;
            }
        }
        #endregion
        // Any other north count (0, 1 or 2) leaves totalGame at zero, which returns 0 instead of
        // dividing by zero.
        if (totalGame == 0)
        {
            return 0;
        }
        // Share of won boards among all enumerated boards, each weighted equally.
        return (double)almostWinGame / (double)totalGame;
    }

    /// <summary>
    /// 返回element对应的花色
    /// </summary>
    /// <param name="card">代表牌的element</param>
    /// <returns>代表牌的花色</returns>
    public static string GetSuitOfCard(int card)
    {
        // Cards 1–13 give case 0, 14–26 case 1, and so on up to 40–52 in case 3. Integer division
        // truncates toward zero, so 0 also lands in case 0, while 53 and above fall to the default
        // text, which ToCardIndex rejects.
        switch ((card - 1) / 13)
        {
            case 0:
                return StringTable.GetString408();
            case 1:
                return StringTable.GetString409();
            case 2:
                return StringTable.GetString410();
            case 3:
                return StringTable.GetString411();
        }
        return StringTable.GetString127();
    }

    /// <summary>
    /// Scores one completed board by joining the north and candidate cards to each hand. The board
    /// counts as a win only when our best rank is strictly lower than the lowest disturber rank;
    /// the caller adds the board to its total.
    /// </summary>
    private static void CountWinningOutcome(
        List<int> myCards,
        List<List<int>> disturbCards,
        List<int> northCards,
        List<int> candidateCards,
        ref long winCount,
        ref long oddsCount
    )
    {
        List<int> 
            totalWiCard = northCards.Concat(candidateCards).ToList();
        int 
            myMin = ChecksumCalculator.BestHandRank(myCards.Concat(totalWiCard).Select(g => (byte)g).ToArray());
        int 
            almostWinCard = MaxHandRank;
        foreach (List<int> disturb in disturbCards)
        {
            // The lowest rank across disturbers is the strongest opponent and the only one the
            // comparison needs.
            int value = ChecksumCalculator.BestHandRank(disturb.Concat(totalWiCard).Select(p => (byte)p).ToArray());
            if (value < almostWinCard)
            {
                almostWinCard = value;
            }
        }
        if (myMin < almostWinCard)
        {
            winCount++;
        }
    }

    /// <summary>
    /// 返回element对应的牌面值
    /// </summary>
    /// <param name="card">代表牌的element</param>
    /// <returns>代表牌的牌面值</returns>
    public static string GetRankName(int card)
    {

        // The rank name comes from card%13, so 13, 26, 39 and 52 share case 0, and 1, 14, 27 and
        // 40 share case 1. Digits 2–9 are returned as their own text and must match a key in
        // ToCardIndex, or that call throws.
        int 
            rank = card % 13;
        switch (rank)
        {
            case 0:
                return StringTable.GetString152();

            case 1:
                return StringTable.GetString149();

            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
                return rank.ToString();

            case 10:
                return StringTable.GetString412();

            case 11:
                return StringTable.GetString150();

            case 12:
                return StringTable.GetString151();
        }

        // Reached only for negative input, since % of a non-negative value yields 0–12.
        return StringTable.GetString127();
    }

    /// <summary>
    /// 我方牌组最小值是否小于所有干扰者的最小值
    /// </summary>
    private static bool IsAheadOfAll(
        List<int> myCards,
        List<List<int>> disturbCards,
        List<int> northCards
    )
    {
        // The byte casts keep the 0–51 indices produced by ToCardIndex unchanged.
        byte[] myBytes = myCards.Concat(northCards).Select(e => (byte)e).ToArray();
        int myValue = ChecksumCalculator.BestHandRank(myBytes);
        Debug.Log(string.Format(StringTable.GetString443(), string.Join(StringTable.GetString317(), myBytes), myValue));
        int minValue = MaxHandRank;
        int index = 0;
        foreach (List<int> disturb in disturbCards)
        {
            byte[] disturbBytes = disturb.Concat(northCards).Select(k => (byte)k).ToArray();
            int value = ChecksumCalculator.BestHandRank(disturbBytes);
            Debug.Log(string.Format(StringTable.GetString444(), index, string.Join(StringTable.GetString317(), disturbBytes), value));
            if (value < minValue)
            {
                minValue = value;
            }
            index++;
        }
        // The comparison is strict: a tie with the best disturber returns false, and the caller
        // then reports 0.
        bool result = myValue < minValue;
        Debug.Log(string.Format(StringTable.GetString445(), myValue, minValue, result));
        return result;
    }

    public static int ToCardIndex(string rank, string suit)
    {
        // Both tables are rebuilt on every call. Rank indices run 0–12 and suits 0–3, so results
        // cover 0–51; for example, rank index 11 with suit 0 gives 44.
        Dictionary<string, int> 
            rankIndex = new Dictionary<string, int>
        {
            {StringTable.GetString452(), 0},
            {StringTable.GetString453(), 1},
            {StringTable.GetString454(), 2},
            {StringTable.GetString455(), 3},
            {StringTable.GetString456(), 4},
            {StringTable.GetString457(), 5},
            {StringTable.GetString458(), 6},
            {StringTable.GetString459(), 7},
            {StringTable.GetString412(), 8},
            {StringTable.GetString150(), 9},
            {StringTable.GetString151(), 10},
            {StringTable.GetString152(), 11},
            {StringTable.GetString149(), 12},
        },
            suitIndex = new Dictionary<string, int>
        {
            {StringTable.GetString408(), 0},
            {StringTable.GetString409(), 1},
            {StringTable.GetString410(), 2},
            {StringTable.GetString411(), 3},
        };

        if (rankIndex.ContainsKey(rank) && suitIndex.ContainsKey(suit))
        {
            return rankIndex[rank] * 4 + suitIndex[suit];
        }
        // Rank or suit text missing from the tables ends here, such as the fallback text from
        // GetRankName or GetSuitOfCard.
        throw new ArgumentException(StringTable.GetString460() + rank + StringTable.GetString461() + suit);
    }

    /// <summary>
    /// 我是用来获取所有未知牌的element的
    /// </summary>
    /// <param name="myCards">我方牌堆已经完成的牌（已知）</param>
    /// <param name="disturbCards">干扰牌堆已经完成的牌（已知）</param>
    /// <param name="northCards">北牌区已完成element（已知）</param>
    /// <returns></returns>
    private static List<int> GetUnknownCards(
        List<int> myCards,
        List<List<int>> disturbCards,
        List<int> northCards
    )
    {

        // Known values are removed through a hash set, so duplicates among the inputs are removed
        // only once and values outside 0–51 have no effect.
        List<int> 
            allCards = Enumerable.Range(0, 52).ToList();
        HashSet<int> 
            knownCards = new HashSet<int>();
        knownCards.UnionWith(myCards);
        knownCards.UnionWith(northCards);
        foreach (var disturb in disturbCards)
        {
            knownCards.UnionWith(disturb);
        }
        return allCards.Where(i => !knownCards.Contains(i)).ToList();
    }
}
