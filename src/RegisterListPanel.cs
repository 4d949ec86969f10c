/*
 * Shows a tournament's registered players: min, average and max stack texts, then one RankEntry
 * row per ranklist element, replacing the previous rows and scrolling back to the top.
 */
using UnityEngine;
using UnityEngine.UI;
using TALRAREL.Data;

/// <summary>
/// Registered players of a tournament: stack summary and one ranked row per player.
/// </summary>
public class RegisterListPanel : MonoBehaviour
{
    public ScrollRect rect;
    public GameObject rankPrefab;
    public Text t_minStack;
    public Text t_avgStack;
    public Text t_maxStack;

    public void RebuildRegisterListVariantD(RegisterInfo info)
    {
        t_minStack.text = HoldemUtility.FormatChipAmount(info.MinStack, false);
        t_avgStack.text = HoldemUtility.FormatChipAmount(info.AvgStack, false);
        t_maxStack.text = HoldemUtility.FormatChipAmount(info.MaxStack, false);

        foreach (Transform item in rect.content.transform)
        {
            // Destroy is deferred to the end of the frame, so the old rows still exist while the
            // new ones are added.
            Destroy(item.gameObject);
        }
        for (int i = 0; i < info.ranklist.Length; i++)
        {
            var unit = Instantiate(rankPrefab, rect.content).GetComponent<RankEntry>();
            // The rank comes from each entry, not the loop index, so rows keep the array order.
            unit.t_rank.text = info.ranklist[i].rank.ToString();
            unit.t_nick.text = info.ranklist[i].NIck;
            unit.t_money.text = HoldemUtility.FormatChipAmount(info.ranklist[i].score, false);
        }
        // 1 is the top of a vertical ScrollRect.
        rect.verticalNormalizedPosition = 1f;
    }
}
