using UnityEngine;
using UnityEngine.UI;
using TALRAREL.Data;

/// <summary>
/// Prize table of a tournament: the total prize and one row per paid place, first place on top.
/// </summary>
public class PrizeListPanel : MonoBehaviour
{
    public ScrollRect rect;
    public GameObject rankPrefab;
    public Text t_totalPrize;
    public Image i_icon;

    /// <summary>
    /// paid 1 shows the money icon, anything else the gold icon.
    /// </summary>
    public void RebuildTourPrizeList(int paid, TourPrizeInfo info)
    {
        i_icon.sprite = Global_Sprite.GetIconSprite(paid == 1 ? IconType.money : IconType.gold);
        t_totalPrize.text = HoldemUtility.FormatChipAmount(info.prize, false);
        ClearRows();
        for (int i = 0; i < info.list.Length; i++)
        {
            AddRow(i, info.list[i]);
        }
        rect.verticalNormalizedPosition = 1f;
    }

    /// <summary>
    /// Table version, from the prize packet. isMoney picks the money or gold icon; a row per paid
    /// place, up to the first place the packet leaves at 0.
    /// </summary>
    public void RebuildPrizeListVariantC(bool isMoney, ProtocolMessages.RankPrizeInfo info)
    {
        i_icon.sprite = Global_Sprite.GetIconSprite(isMoney ? IconType.money : IconType.gold);
        t_totalPrize.text = HoldemUtility.FormatChipAmount(info.n64TotalPrize, false);
        ClearRows();
        for (int i = 0; i < info.n64Prize.Length && info.n64Prize[i] > 0; i++)
        {
            AddRow(i, info.n64Prize[i]);
        }
        rect.verticalNormalizedPosition = 1f;
    }

    private void AddRow(int place, long prize)
    {
        var unit = Instantiate(rankPrefab, rect.content).GetComponent<RankEntry>();
        unit.t_rank.text = (place + 1).ToString();
        unit.t_nick.text = App.Resources.StringTable.GetString127();
        unit.t_money.text = HoldemUtility.FormatChipAmount(prize, false);
    }

    private void ClearRows()
    {
        foreach (Transform item in rect.content.transform)
        {
            Destroy(item.gameObject);
        }
    }
}
