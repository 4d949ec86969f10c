#pragma warning disable 1591

/// <summary>
/// Cards are ints 1..52: suit = (card-1)/13 (0..3), denomination = (card-1)%13+1 with 1 = Ace and
/// 13 = King. 0 and -1 mark empty slots and are stripped only by EvaluateValidated.
/// </summary>
public static class PokerEvaluator {
	/// <summary>
	/// Uses Count == 4, so with the quad found nothing extra (kicker) is added; BestCards holds
	/// four cards.
	/// </summary>
	private static bool IsFourOfAKind(global::System.Collections.Generic.List<int> cards, out global::System.Collections.Generic.List<int> quadCards) {
		quadCards = new global::System.Collections.Generic.List<int>();
		var groups = GetRankGroups(cards);

		int quadRank = 0;
		foreach (var pair in groups) {
			int rank = pair.Key;
			if (pair.Value.Count == 4 && GetEffectiveRank(rank) > GetEffectiveRank(quadRank))
				quadRank = rank;
		}

		if (quadRank == 0)
			return false;

		var group = groups[quadRank];
		for (int j = 0; j < group.Count; j++)
			quadCards.Add(group[j]);

		return true;
	}

	/// <summary>
	/// Triples are matched with &gt;= 3 and pairs with &gt;= 2, so two triples form a full house:
	/// e.g. 888 and 555 gives 888 + two 5s.
	/// </summary>
	private static bool IsFullHouse(global::System.Collections.Generic.List<int> cards, out global::System.Collections.Generic.List<int> result) {
		result = new global::System.Collections.Generic.List<int>();
		var groups = GetRankGroups(cards);

		int tripleRank = 0;
		int queryLeftRank = 0;

		// Step 1: Find best three-of-a-kind
		foreach (var pair in groups) {
			int rank = pair.Key;
			if (pair.Value.Count >= 3 && GetEffectiveRank(rank) > GetEffectiveRank(tripleRank)) {
				tripleRank = rank;
			}
		}

		if (tripleRank == 0)
			return false;

		// Step 2: Find best pair (different from triple rank)
		foreach (var pair in groups) {
			int rank = pair.Key;
			int count = pair.Value.Count;

			if (rank != tripleRank && count >= 2 && GetEffectiveRank(rank) > GetEffectiveRank(queryLeftRank)) {
				queryLeftRank = rank;
			}
		}

		if (queryLeftRank == 0)
			return false;

		var tripleCards = groups[tripleRank];
		var pairCards = groups[queryLeftRank];

		for (int j = 0; j < 3; j++)
			result.Add(tripleCards[j]); // Add 3 cards from the triple group
		for (int x = 0; x < 2; x++)
			result.Add(pairCards[x]); // Add 2 cards from the pair group

		return true;
	}

	/// <summary>
	/// Needs at least five cards of one suit; returns the top five by rank with Ace high. holeCards
	/// is unused in the decision.
	/// </summary>
	private static bool IsFlush(global::System.Collections.Generic.List<int> totalCards, global::System.Collections.Generic.List<int> holeCards, out global::System.Collections.Generic.List<int> result) {
		result = new global::System.Collections.Generic.List<int>(5); // Target 5 cards: top 5 flush cards

		int[] suitCount = new int[4];
		for (int i = 0; i < totalCards.Count; i++) {
			int suitIndex = GetSuitIndex(totalCards[i]);
			suitCount[suitIndex]++;
		}

		int flushSuit = -1;
		for (int suit = 0; suit < 4; suit++) {
			if (suitCount[suit] >= 5) {
				flushSuit = suit;
				break;
			}
		}

		if (flushSuit == -1)
			return false; // No flush suit with 5 or more cards

		var flushCards = new global::System.Collections.Generic.List<int>();
		for (int i = 0; i < totalCards.Count; i++) {
			if (GetSuitIndex(totalCards[i]) == flushSuit) {
				flushCards.Add(totalCards[i]);
			}
		}

		// Sort descending by effective rank
		flushCards.Sort((a, b) => GetEffectiveRank(GetDenomination(b)).CompareTo(GetEffectiveRank(GetDenomination(a))));

		// Take top 5 flush cards
		for (int i = 0; i < 5; i++) {
			result.Add(flushCards[i]);
		}

		return true;
	}

	/// <summary>
	/// Checks run from strongest to weakest and return on the first match, so each later check may
	/// assume every stronger hand is absent. Reordering them changes the reported hand.
	/// </summary>
	public static PokerEvaluator.HandResult EvaluateHand(global::System.Collections.Generic.List<int> handCards, global::System.Collections.Generic.List<int> communityCards) {
		var allCards = new global::System.Collections.Generic.List<int>(global::System.Linq.Enumerable.Concat<int>((global::System.Collections.Generic.IEnumerable<int>)handCards, (global::System.Collections.Generic.IEnumerable<int>)communityCards));
		PokerEvaluator.HandResult result = new PokerEvaluator.HandResult();
		// Reads handCards[0] and [1] directly; fewer than two hole cards throws here. PayoutRate
		// depends only on the starting pair, not on the final hand.
		var denomination = global::TALRAREL.Data.Global_Data.Function.GetHandLabel(handCards[0], handCards[1]);
		result.HoleCards = handCards;
		result.PayoutRate = global::TALRAREL.Data.Global_Data.Function.GetCardNameIndex(denomination);
		result.AllCards = allCards;

		global::System.Collections.Generic.List<int> royalFlushCards;
		if (IsRoyalFlush(allCards, handCards, out royalFlushCards)) {
			result.Hand = PHandJokbo.RoyalFlush;
			result.BestCards = royalFlushCards;
			return result;
		}

		global::System.Collections.Generic.List<int> straightFlushCards;
		if (IsStraightFlush(allCards, handCards, out straightFlushCards)) {
			result.Hand = PHandJokbo.StraightFlush;
			result.BestCards = straightFlushCards;
			return result;
		}

		global::System.Collections.Generic.List<int> fourOfAKindCards;
		if (IsFourOfAKind(allCards, out fourOfAKindCards)) {
			result.Hand = PHandJokbo.FourOfAKind;
			result.BestCards = fourOfAKindCards;
			return result;
		}

		global::System.Collections.Generic.List<int> fullHouseCards;
		if (IsFullHouse(allCards, out fullHouseCards)) {
			result.Hand = PHandJokbo.FullHouse;
			result.BestCards = fullHouseCards;
			return result;
		}

		global::System.Collections.Generic.List<int> flushCards;
		if (IsFlush(allCards, handCards, out flushCards)) {
			result.Hand = PHandJokbo.Flush;
			result.BestCards = flushCards;
			return result;
		}

		global::System.Collections.Generic.List<int> straightCards;
		if (TryGetStraight(allCards, out straightCards)) {
			result.Hand = PHandJokbo.Straight;
			result.BestCards = straightCards;
			return result;
		}

		global::System.Collections.Generic.List<int> threeOfAKindCards;
		if (IsThreeOfAKind(allCards, out threeOfAKindCards)) {
			result.Hand = PHandJokbo.ThreeOfAKind;
			result.BestCards = threeOfAKindCards;
			return result;
		}

		global::System.Collections.Generic.List<int> twoPairCards;
		if (IsTwoPair(allCards, out twoPairCards)) {
			result.Hand = PHandJokbo.TwoPair;
			result.BestCards = twoPairCards;
			return result;
		}

		global::System.Collections.Generic.List<int> onePairCards;
		if (IsOnePair(allCards, out onePairCards)) {
			result.Hand = PHandJokbo.OnePair;
			result.BestCards = onePairCards;
			return result;
		}

		// BestCards stays null for high card; callers must handle that.
		result.Hand = PHandJokbo.HighCard;
		return result;
	}

	/// <summary>
	/// Counts of exactly 2 only; by this point stronger groupings have already been ruled out by
	/// the earlier checks.
	/// </summary>
	private static bool IsOnePair(global::System.Collections.Generic.List<int> cards, out global::System.Collections.Generic.List<int> onePairCards) {
		onePairCards = new global::System.Collections.Generic.List<int>(2);
		var groups = GetRankGroups(cards);

		int bestRank = 0;
		foreach (var pair in groups) {
			int rank = pair.Key;
			if (pair.Value.Count == 2 && GetEffectiveRank(rank) > GetEffectiveRank(bestRank))
				bestRank = rank;
		}

		if (bestRank != 0) {
			onePairCards.AddRange(groups[bestRank]);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Keeps the two highest pairs; with three pairs, e.g. KK 99 44, the 4s are dropped. Four cards
	/// are returned with no kicker.
	/// </summary>
	private static bool IsTwoPair(global::System.Collections.Generic.List<int> cards, out global::System.Collections.Generic.List<int> twoPairCards) {
		twoPairCards = new global::System.Collections.Generic.List<int>(4);
		var groups = GetRankGroups(cards);

		int highPairRank = 0;
		int lowPairRank = 0;

		// Step 1: Find two highest pairs
		foreach (var pair in groups) {
			int rank = pair.Key;
			if (pair.Value.Count == 2) {
				if (GetEffectiveRank(rank) > GetEffectiveRank(highPairRank)) {
					lowPairRank = highPairRank;
					highPairRank = rank;
				} else if (GetEffectiveRank(rank) > GetEffectiveRank(lowPairRank)) {
					lowPairRank = rank;
				}
			}
		}

		if (highPairRank != 0 && lowPairRank != 0) {
			twoPairCards.AddRange(groups[highPairRank]);
			twoPairCards.AddRange(groups[lowPairRank]);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Groups cards by denomination (Ace as 1), keeping input order inside each group.
	/// </summary>
	private static global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.List<int>> GetRankGroups(global::System.Collections.Generic.List<int> cards) {
		var groups = new global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.List<int>>();
		foreach (int card in cards) {
			int rank = GetDenomination(card);
			if (!groups.TryGetValue(rank, out var list)) {
				list = new global::System.Collections.Generic.List<int>();
				groups[rank] = list;
			}

			list.Add(card);
		}

		return groups;
	}

	/// <summary>
	/// Assumes 1..52; any value above 39, even out of range, is reported as suit 3.
	/// </summary>
	private static int GetSuitIndex(int card) {
		if (card <= 13) {
			return 0;
		} else if (card <= 26) {
			return 1;
		} else if (card <= 39) {
			return 2;
		} else {
			return 3;
		}
	}

	/// <summary>
	/// Built on IsStraightFlush: a straight flush holding both an Ace and a King can only be
	/// T-J-Q-K-A, since a wheel has no King.
	/// </summary>
	private static bool IsRoyalFlush(global::System.Collections.Generic.List<int> cards, global::System.Collections.Generic.List<int> kickers, out global::System.Collections.Generic.List<int> result) {
		result = null;

		if (!IsStraightFlush(cards, kickers, out result))
			return false;

		bool hasAce = false;
		bool hasKing = false;
		for (int i = 0; i < result.Count; i++) {
			int denomination = GetDenomination(result[i]);
			if (denomination == 1)
				hasAce = true;
			if (denomination == 13)
				hasKing = true;
		}

		return hasAce && hasKing;
	}

	/// <summary>
	/// Returns the lowest rank of the best-positioned straight (10 for Broadway, 1 for the wheel)
	/// or 0 when there is none. Scans descending ranks, so the first run found is the highest.
	/// </summary>
	public static int GetStraightStart(global::System.Collections.Generic.List<int> cards) {
		var ranks = global::System.Linq.Enumerable.ToList<int>((global::System.Collections.Generic.IEnumerable<int>)global::System.Linq.Enumerable.OrderBy<int, int>(global::System.Linq.Enumerable.Distinct<int>(global::System.Linq.Enumerable.Select<int, int>((global::System.Collections.Generic.IEnumerable<int>)cards, c => (c - 1) % 13 + 1)), r => r));

		// Include Ace as high if not already present
		if (ranks.Contains(1) && !ranks.Contains(14)) {
			ranks.Add(14);
		}

		for (int i = ranks.Count - 5; i >= 0; i--) {
			// With distinct sorted ranks, a span of exactly 4 across five entries means five
			// consecutive values, e.g. [5,6,7,8,9] -> 9-5 = 4.
			if (ranks[i + 4] - ranks[i] == 4) {
				int high = ranks[i + 4];

				if (high == 14 && ranks.Contains(10)) {
					return 10; // Ace-high straight (T,J,Q,K,A)
				}

				if (high == 5 && ranks.Contains(1)) {
					return 1;
				}

				return high - 4; // Regular straight (e.g., 9,10,J,Q,K → 9)
			}
		}

		return 0;
	}

	/// <summary>
	/// Returns null when either hole card is missing or an empty-slot marker. Note this mutates the
	/// caller's communityCards list by removing 0 and -1 entries.
	/// </summary>
	public static PokerEvaluator.HandResult EvaluateValidated(global::System.Collections.Generic.List<int> handCards, global::System.Collections.Generic.List<int> communityCards) {
		if (handCards == null || handCards.Count < 2 || handCards[0] == 0 || handCards[0] == -1 || handCards[1] == 0 || handCards[1] == -1)
			return null;
		communityCards.RemoveAll(c => c == 0 || c == -1);

		return EvaluateHand(handCards, communityCards);
	}

	/// <summary>
	/// Returns the highest straight, cards ordered top rank down. Ace is marked at both 1 and 14 so
	/// both A-high and A-low runs are seen.
	/// </summary>
	public static bool TryGetStraight(global::System.Collections.Generic.List<int> cards, out global::System.Collections.Generic.List<int> outputCards) {
		outputCards = new global::System.Collections.Generic.List<int>(5); // Target 5 cards

		bool[] rankExists = new bool[15]; // Index 1 to 14 (A low to A high)

		for (int i = 0; i < cards.Count; i++) {
			int rank = GetDenomination(cards[i]);
			rankExists[rank] = true;

			if (rank == 1) {
				rankExists[14] = true; // Treat Ace as 14 too
			}
		}

		// Check from high to low: A=14 down to 5
		for (int top = 14; top >= 1; top--) {
			if (top < 5)
				break; // Not enough for a straight

			bool isStraight = true;

			// Check 5 consecutive ranks: top → top-1 → ... → top-4
			for (int j = 0; j < 5; j++) {
				if (!rankExists[top - j]) {
					isStraight = false;
					break;
				}
			}

			if (isStraight) {
				// Collect 5 cards in descending order: top → top-1 → ... → top-4
				int added = 0;

				for (int r = top; r > top - 5; r--) {
					for (int k = 0; k < cards.Count; k++) {
						int cardRank = GetDenomination(cards[k]);
						// At r = 14 an Ace (stored as denomination 1) is accepted as the top card.
						if (cardRank == r || (r == 14 && cardRank == 1)) { // Include Ace as high
							// Only one card per rank is taken; the break stops after the first
							// match, so with paired ranks the output is still exactly five cards.
							if (!outputCards.Contains(cards[k])) { // Prevent duplicate cards
								outputCards.Add(cards[k]);
								added++;

								break;
							}
						}
					}
				}

				return true;
			}
		}

		// Special case: A-2-3-4-5 (wheel straight)
		if (rankExists[14] && rankExists[2] && rankExists[3] && rankExists[4] && rankExists[5]) {
			int[] wheelStraight = { 1, 2, 3, 4, 5 }; // A (as 1), 2, 3, 4, 5

			for (int w = 0; w < wheelStraight.Length; w++) {
				for (int k = 0; k < cards.Count; k++) {
					if (GetDenomination(cards[k]) == wheelStraight[w] && !outputCards.Contains(cards[k])) {
						outputCards.Add(cards[k]);

						break;
					}
				}
			}

			return true;
		}

		return false;
	}

	/// <summary>
	/// A straight and a flush in the same seven cards are not enough; the straight must be found
	/// again using only cards of the flush suit.
	/// </summary>
	private static bool IsStraightFlush(global::System.Collections.Generic.List<int> cards, global::System.Collections.Generic.List<int> holeCards, out global::System.Collections.Generic.List<int> straightFlushCards) {
		straightFlushCards = new global::System.Collections.Generic.List<int>();

		// Step 1: Check if there's a straight
		global::System.Collections.Generic.List<int> straightCards;
		if (!TryGetStraight(cards, out straightCards))
			return false;

		// Step 2: Check if there's a flush
		global::System.Collections.Generic.List<int> flushCards;
		if (!IsFlush(cards, holeCards, out flushCards))
			return false;

		// Step 3: Look for a straight among the cards of the flush suit
		int flushSuit = GetSuitIndex(flushCards[0]);
		var suitedCards = cards.FindAll(c => GetSuitIndex(c) == flushSuit);
		var overlapping = new global::System.Collections.Generic.List<int>();
		if (TryGetStraight(suitedCards, out straightCards))
			overlapping.AddRange(straightCards);

		if (overlapping.Count < 5)
			return false;

		// Step 4: Sort descending by rank (high card first)
		for (int a = 0; a < overlapping.Count - 1; a++) {
			for (int b = a + 1; b < overlapping.Count; b++) {
				int rankA = GetEffectiveRank(GetDenomination(overlapping[a]));
				int rankB = GetEffectiveRank(GetDenomination(overlapping[b]));
				if (rankB > rankA) {
					int temp = overlapping[a];
					overlapping[a] = overlapping[b];
					overlapping[b] = temp;
				}
			}
		}

		// Step 5: Take top 5
		for (int j = 0; j < 5; j++) {
			straightFlushCards.Add(overlapping[j]);
		}

		return true;
	}

	/// <summary>
	/// Example: card 27 -&gt; (26 % 13) + 1 = 1, an Ace; card 52 -&gt; 13, a King. Card 0 would
	/// give 0, which collides with the "none found" sentinel used by the Is* methods.
	/// </summary>
	private static int GetDenomination(int card) { return (card - 1) % 13 + 1; }

	private static bool IsThreeOfAKind(global::System.Collections.Generic.List<int> cards, out global::System.Collections.Generic.List<int> threeOfAKindCards) {
		threeOfAKindCards = new global::System.Collections.Generic.List<int>(3);
		var groups = GetRankGroups(cards);
		int bestRank = 0;

		foreach (var pair in groups) {
			int rank = pair.Key;
			if (pair.Value.Count == 3 && GetEffectiveRank(rank) > GetEffectiveRank(bestRank))
				bestRank = rank;
		}

		if (bestRank != 0) {
			threeOfAKindCards.AddRange(groups[bestRank]);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Aces count as 14 for comparisons, so rank 0 (the "none yet" start value) is below every real
	/// rank and any Ace beats a King.
	/// </summary>
	private static int GetEffectiveRank(int rank) { return (rank == 1) ? 14 : rank; }

	public class HandResult {
		public int PayoutRate;

		public PokerEvaluator.PHandJokbo Hand;

		public global::System.Collections.Generic.List<int> HoleCards;

		public global::System.Collections.Generic.List<int> AllCards;

		public global::System.Collections.Generic.List<int> BestCards;

		public HandResult() {
		}
	}

	// Hand types enum (non-flags since highest match takes precedence)
	public enum PHandJokbo {
		HighCard = 0,
		OnePair = 1,
		TwoPair = 2,
		ThreeOfAKind = 3,
		Straight = 4,
		Flush = 5,
		FullHouse = 6,
		FourOfAKind = 7,
		StraightFlush = 8,
		RoyalFlush = 9
	}
}
