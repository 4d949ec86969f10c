/*
 * Checks poker hand ranking and comparison on integer card codes. Each test builds hole and board
 * lists with C and L, then either ranks them through PokerEvaluator.EvaluateHand or
 * EvaluateValidated, or compares two hole hands on one board with HandComparer.CompareHands.
 * CompareHands is handed the category both hands share. These tests need no engine and no reset
 * statics, so the class derives from nothing.
 */
using System.Collections.Generic;
using Xunit;
using Comparer = TALRAREL.Data.Global_Data.Function.HandComparer;
using Hand = PokerEvaluator.PHandJokbo;

namespace Game.Tests
{
    /// <summary>Job E1: hands ranked by PokerEvaluator and compared by Global_Data.Function.HandComparer.</summary>
    public class HandEvaluationTests
    {
        // Cards are 1..52: thirteen a suit, ace = 1, king = 13.
        private static int C(int rank, int suit) { return suit * 13 + rank; }

        private static List<int> L(params int[] cards) { return new List<int>(cards); }

        /// <summary>
        /// Only the category of the evaluation is kept; nothing else in the result is checked here.
        /// </summary>
        private static Hand Rank(List<int> hole, List<int> board) { return PokerEvaluator.EvaluateHand(hole, board).Hand; }

        [Fact]
        public void RanksEveryCategoryFromHoleCardsAndBoard()
        {
            // Board 10, J and Q of suit 0 plus a 4 and a 9 of other suits: C(10,0)=10, C(11,0)=11,
            // C(12,0)=12, C(4,2)=30, C(9,3)=48. Each hole pair below completes a different
            // category on it; K and A of suit 0 give 10-J-Q-K-A in one suit.
            List<int> board = L(C(10, 0), C(11, 0), C(12, 0), C(4, 2), C(9, 3));
            Assert.Equal(Hand.RoyalFlush, Rank(L(C(13, 0), C(1, 0)), board));
            // The 9 and K of suit 0 give 9 to K in one suit, a straight flush without the ace.
            Assert.Equal(Hand.StraightFlush, Rank(L(C(9, 0), C(13, 0)), board));
            Assert.Equal(Hand.Straight, Rank(L(C(13, 1), C(8, 2)), board));
            Assert.Equal(Hand.TwoPair, Rank(L(C(10, 1), C(4, 1)), board));
            Assert.Equal(Hand.ThreeOfAKind, Rank(L(C(4, 0), C(4, 1)), board));
            Assert.Equal(Hand.OnePair, Rank(L(C(12, 3), C(2, 1)), board));
            // The 2 and 6 leave 2, 4, 6, 9, 10, J, Q: no five in a row, no pair, no five of a
            // suit.
            Assert.Equal(Hand.HighCard, Rank(L(C(2, 1), C(6, 3)), board));

            List<int> pairs = L(C(7, 0), C(7, 1), C(3, 2), C(3, 3), C(13, 0));
            Assert.Equal(Hand.FourOfAKind, Rank(L(C(7, 2), C(7, 3)), pairs));
            // The hole 3 makes three threes with the board's pair, and the board's sevens fill the
            // house.
            Assert.Equal(Hand.FullHouse, Rank(L(C(3, 0), C(2, 1)), pairs));
            // The 2 and 5 join 9, J and 4 of suit 0 for five cards of one suit.
            Assert.Equal(Hand.Flush, Rank(L(C(2, 0), C(5, 0)), L(C(9, 0), C(11, 0), C(4, 0), C(8, 2), C(12, 3))));
            // The ace also counts low: A-2-3-4-5.
            Assert.Equal(Hand.Straight, Rank(L(C(1, 1), C(2, 2)), L(C(3, 0), C(4, 3), C(5, 1), C(9, 0), C(13, 2))));
        }

        [Fact]
        public void ComparesHandsOfOneCategoryAndTies()
        {
            List<int> board = L(C(2, 0), C(7, 1), C(9, 2), C(11, 3), C(4, 0));
            List<int> aces = L(C(1, 1), C(1, 2));
            List<int> kings = L(C(13, 1), C(13, 2));
            // The board 2, 7, 9, J, 4 pairs nothing, so the higher hole pair wins.
            Assert.Equal(Comparer.Winner.Win, Comparer.CompareHands(aces, kings, board, Hand.OnePair));
            Assert.Equal(Comparer.Winner.Lose, Comparer.CompareHands(kings, aces, board, Hand.OnePair));

            // The same ranks in other suits split the pot.
            Assert.Equal(Comparer.Winner.Tie, Comparer.CompareHands(aces, L(C(1, 0), C(1, 3)), board, Hand.OnePair));

            // A better kicker decides between two equal pairs.
            List<int> pairBoard = L(C(9, 0), C(9, 1), C(2, 2), C(5, 3), C(6, 0));
            // Both hands pair the board's nines, so the first kicker decides: K over Q.
            Assert.Equal(Comparer.Winner.Win, Comparer.CompareHands(L(C(13, 2), C(3, 1)), L(C(12, 2), C(3, 2)), pairBoard, Hand.OnePair));
        }

        [Fact]
        public void ValidatedEvaluationRefusesMissingHoleCardsAndDropsEmptyBoardSlots()
        {
            Assert.Null(PokerEvaluator.EvaluateValidated(L(C(1, 0)), L(C(2, 0), C(3, 0), C(4, 0))));
            // A 0 in the hole counts as no card, so two entries are still not enough.
            Assert.Null(PokerEvaluator.EvaluateValidated(L(C(1, 0), 0), L(C(2, 0), C(3, 0), C(4, 0))));

            List<int> board = L(C(5, 1), C(9, 2), 0, -1, C(5, 3));
            PokerEvaluator.HandResult result = PokerEvaluator.EvaluateValidated(L(C(5, 0), C(12, 1)), board);
            Assert.Equal(Hand.ThreeOfAKind, result.Hand);
            // The 0 and -1 slots are removed from the caller's own list, leaving 3 of its 5
            // entries. The three fives come from hole C(5,0)=5 and board C(5,1)=18 and C(5,3)=44.
            Assert.Equal(3, board.Count);
        }
    }
}
