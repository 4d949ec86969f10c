/*
 * Builds lists of five-integer sets from the values 1 to 52, where adding 13, 26 or 39 to a value
 * from 1 to 13 gives its partner values. Start passes each set from one of these lists to
 * PokerEvaluator.EvaluateHand. Each builder is static, creates a fresh list of new inner lists and
 * shares no state with the others, so they can be called in any order. Only BuildDistinctFiveSets
 * is used by Start, which also logs the whole list as JSON and then its count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class CombinationGenerator : MonoBehaviour
{
    /// <summary>
    /// Each set holds i and i+13, then j and j+13, then k, where i, j and k are pairwise different
    /// values from 1 to 13; for example, i=2, j=5, k=7 gives {2, 15, 5, 18, 7}.
    /// </summary>
    public static List<List<int>> BuildDistinctFiveSets()
    {
        List<List<int>> o = new List<List<int>>();
        for (int i = 1; i <= 13; i++)
        {
            int a = i;
            int b = i + 13;
            for (int j = 1; j <= 13; j++)
            {
                if (j != i)
                {
                    for (int k = 1; k <= 13; k++)
                    {
                        if (k != i && k != j)
                        {
                            // m is not placed in the set, so the same set is added once for each m
                            // that differs from i, j and k.
                            for (int m = 1; m <= 13; m++)
                            {
                                if (m != i && m != j && m != k)
                                {
                                    var set = new List<int> { a, b, j, j + 13, k };
                                    o.Add(set);
                                }
                            }
                        }
                    }
                }
            }
        }

        return o;
    }
    /// <summary>
    /// Has the same shape as BuildDistinctFiveSets without the innermost loop, so each ordered
    /// triple (i, j, k) of distinct values gives exactly one set: 13 × 12 × 11 = 1716 sets.
    /// </summary>
    public static List<List<int>> BuildFiveTupleSets()
    {
        List<List<int>> o = new List<List<int>>();
        for (int i = 1; i <= 13; i++)
        {
            int a = i;
            int b = i + 13;
            for (int j = 1; j <= 13; j++)
            {
                if (j != i)
                {
                    int c = j;
                    int d = j + 13;
                    for (int k = 1; k <= 13; k++)
                    {
                        if (k != i && k != j)
                        {
                            int e = k;
                            var set = new List<int> { a, b, c, d, e };
                            o.Add(set);
                        }
                    }
                }
            }
        }

        return o;
    }
    /// <summary>
    /// For each i from 1 to 13, the four values i, i+13, i+26 and i+39 are extended by each of the
    /// other 48 values in 1..52, giving 13 × 48 = 624 sets; i=3 starts from {3, 16, 29, 42}.
    /// </summary>
    public static List<List<int>> BuildQuadsWithExtra()
    {
        List<List<int>> o = new List<List<int>>();
        for (int i = 1; i <= 13; i++)
        {
            var baseSet = new List<int> { i, i + 13, i + 26, i + 39 };
            for (int j = 1; j <= 52; j++)
            {
                if (!baseSet.Contains(j))
                {
                    var set = new List<int>(baseSet);
                    set.Add(j);
                    o.Add(set);
                }
            }
        }

        return o;
    }
    /// <summary>
    /// Each set holds three values sharing i's offset, plus two values whose bases j &lt; k both
    /// differ from i, each shifted by l or m times 13, with l and m from 0 to 3.
    /// </summary>
    public static List<List<int>> BuildTripleFourSets()
    {
        List<List<int>> o = new List<List<int>>();
        for (int i = 1; i <= 13; i++)
        {
            var baseSet = new List<int> { i, i + 13, i + 26 };
            for (int j = 1; j <= 13; j++)
            {
                if (j != i)
                {
                    // Starting k at j+1 takes each unordered pair once, so each i gets 66 pairs
                    // times 16 offset choices, 1056 sets, and 13728 in all; i=1, j=2, k=3, l=1,
                    // m=3 gives {1, 14, 27, 15, 42}.
                    for (int k = j + 1; k <= 13; k++)
                    {
                        if (k != i)
                        {
                            for (int l = 0; l < 4; l++)
                            {
                                for (int m = 0; m < 4; m++)
                                {
                                    var set = new List<int>(baseSet);
                                    set.Add(j + l * 13);
                                    set.Add(k + m * 13);
                                    o.Add(set);
                                }
                            }
                        }
                    }
                }
            }
        }

        return o;
    }
    private void Start()
    {
        var yielded = BuildDistinctFiveSets();
        int count = yielded.Count;

        // A single-element list passed as the second argument to every EvaluateHand call; the
        // return values are not kept.
        var ball = new List<int> { 0 };

        // The entire list is serialized into one log string before any evaluation runs.
        Debug.Log("5 number matches" + JsonConvert.SerializeObject(yielded));
        for (int i = 0; i < count; i++)
        {
            PokerEvaluator.EvaluateHand(yielded[i], ball);
        }
        Debug.Log("Total 5 number matches: " + count);
    }

    /// <summary>
    /// Each set is i, i+13, i+26 followed by j, j+13, for every j other than i: 13 × 12 = 156 sets.
    /// </summary>
    public static List<List<int>> BuildTripleWithPairs()
    {
        List<List<int>> o = new List<List<int>>();
        for (int i = 1; i <= 13; i++)
        {
            var baseSet = new List<int> { i, i + 13, i + 26 };
            for (int j = 1; j <= 13; j++)
            {
                if (j != i)
                {
                    var baseSet2 = new List<int> { j, j + 13 };
                    var set = new List<int>(baseSet.Concat(baseSet2));
                    o.Add(set);
                }
            }
        }

        return o;
    }
    /// <summary>
    /// Shifts {10, 11, 12, 13, 1} by 0, 13, 26 and 39, so the second set is {23, 24, 25, 26, 14}
    /// and the last is {49, 50, 51, 52, 40}.
    /// </summary>
    public static List<List<int>> BuildShiftedRowsHigh()
    {
        var o = new List<List<int>>();
        var baseSet = new List<int> { 10, 11, 12, 13, 1 };
        for (int i = 0; i < 4; i++)
        {
            // The lambda reads the loop variable i, but ToList evaluates it immediately, so each
            // set gets the shift of its own pass.
            var newSet = baseSet.Select(x => x + i * 13).ToList();
            o.Add(newSet);
        }
        return o;
    }
    private void Update()
    {
    }
}
