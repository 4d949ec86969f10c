/*
 * Rebuilds a scroll list of rank rows from server rank data. Both methods clear the list, then
 * create one row for each entry that has a positive rank or a non-empty nick. Each row's texts are
 * wrapped as prefix, value, then MARK_CLOSE. The two methods differ only in their prefixes:
 * ShowRanks uses MARK_NONE for others and MARK_YELLOW for the local user, while
 * ShowRanksHighlighted uses BLUE_STRING and GRAY_STRING.
 */
using UnityEngine;
using UnityEngine.UI;
using TALRAREL.Event;
using TALRAREL.Network;
using TALRAREL.Data;

public class TournamentRankList : MonoBehaviour
{
    public ScrollRect rect;
    public GameObject rankPrefab;

    public void ShowRanks(ServerData2.RankData2 info)
    {
        // Unity's Destroy takes effect at the end of the frame, so the old rows are still children
        // while the new ones are added.
        foreach (Transform child in rect.content) { Destroy(child.gameObject); }

        for (int i = 0; i < info.jsonRankInfo.Length; i++)
        {
            // An entry with rank 0 and an empty nick is skipped, but an entry with rank 0 and a
            // nick is still shown.
            if (info.jsonRankInfo[i].Rank > 0 || !string.IsNullOrEmpty(info.jsonRankInfo[i].Nick))
            {
                var unit = Instantiate(rankPrefab, rect.content).GetComponent<RankEntry>();
                // The new row and its children are moved onto this list's layer.
                HoldemUtility.SetLayerRecursively(unit.gameObject, gameObject.layer);

                string color = AdjustString.MARK_NONE;
                string marked = AdjustString.MARK_CLOSE;

                // Rows are matched to the local user by UserIdx, not by nick.
                if (info.jsonRankInfo[i].UserIdx == Global_Data.ServerInfo.UserIdx)
                {
                    color = AdjustString.MARK_YELLOW;
                    marked = AdjustString.MARK_CLOSE;
                }

                unit.t_nick.text = color + info.jsonRankInfo[i].Nick + marked;
                unit.t_rank.text = color + info.jsonRankInfo[i].Rank.ToString() + marked;
                unit.t_money.text = color + HoldemUtility.FormatChipAmount(info.jsonRankInfo[i].Money, false) + marked;
            }
        }
    }

    public void ShowRanksHighlighted(ServerData2.RankData2 info)
    {
        foreach (Transform child in rect.content) { Destroy(child.gameObject); }

        for (int i = 0; i < info.jsonRankInfo.Length; i++)
        {
            if (info.jsonRankInfo[i].Rank > 0 || !string.IsNullOrEmpty(info.jsonRankInfo[i].Nick))
            {
                var unit = Instantiate(rankPrefab, rect.content).GetComponent<RankEntry>();
                HoldemUtility.SetLayerRecursively(unit.gameObject, gameObject.layer);

                string color = AdjustString.BLUE_STRING;
                string marked = AdjustString.MARK_CLOSE;

                if (info.jsonRankInfo[i].UserIdx == Global_Data.ServerInfo.UserIdx)
                {
                    color = AdjustString.GRAY_STRING;
                    marked = AdjustString.MARK_CLOSE;
                }

                unit.t_nick.text = color + info.jsonRankInfo[i].Nick + marked;
                unit.t_rank.text = color + info.jsonRankInfo[i].Rank.ToString() + marked;
                unit.t_money.text = color + HoldemUtility.FormatChipAmount(info.jsonRankInfo[i].Money, false) + marked;
            }
        }
    }
}
