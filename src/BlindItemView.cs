/*
 * Fills one blind-schedule row: SetBlindInfo writes the level, the small/big blind pair, the ante
 * and the level-up time into four Text fields, each wrapped in a string-table prefix and suffix,
 * and the Show/Hide methods toggle the row's line image.
 */
using UnityEngine;
using UnityEngine.UI;
using App.Resources;

public class BlindItemView : MonoBehaviour
{
    public Text t_level;
    public Text t_blind;
    public Text t_ante;
    public Text t_blindLevelUp;

    public Image i_line;

    public void ShowLine()
    {
        i_line.gameObject.SetActive(true);
    }
    public void HideLine()
    {
        i_line.gameObject.SetActive(false);
    }

    public void HideLineOnDisable()
    {
        i_line.gameObject.SetActive(false);
    }
    public void HideLineOnEnable()
    {
        i_line.gameObject.SetActive(false);
    }

    public void HideLineNow()
    {
        i_line.gameObject.SetActive(false);
    }

    public void SetBlindInfo(TALRAREL.Data.BlindInfo blinds, int level)
    {
        // Default prefix and suffix. When the row's LEVEL equals the level passed in (for example
        // both 3), only the prefix switches to a second string-table entry, so the current level's
        // row reads differently from the others.
        string text_Color = StringTable.CachedString7754();
        string rank_Color = StringTable.GetString124();
        // 레벨 값이 같을 시 색상 변경
        if (level == blinds.LEVEL)
        {
            text_Color = StringTable.CachedString7755();
            rank_Color = StringTable.GetString124();
        }

        t_level.text = text_Color + blinds.LEVEL.ToString() + rank_Color;
        t_blind.text = text_Color + HoldemUtility.FormatChipAmount(blinds.SmallBlind, false) + StringTable.GetString386() + HoldemUtility.FormatChipAmount(blinds.BigBlind, false) + rank_Color;
        t_ante.text = text_Color + HoldemUtility.FormatChipAmount(blinds.Ante, false) + rank_Color;
        t_blindLevelUp.text = text_Color + blinds.UpTime + rank_Color;
    }
}
