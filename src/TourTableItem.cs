/*
 * Writes one tournament table row: room number, player count, and the largest and smallest chip
 * stacks, plus a divider line that can be shown or hidden. Several methods fill the same four
 * texts in the same way, from either TourTableInfo or the protocol's sttable message, so callers
 * may use any of them.
 */
using TALRAREL.Data;
using UnityEngine;
using UnityEngine.UI;

public class TourTableItem : MonoBehaviour
{
    public Text t_roomNo;
    public Text t_player;
    public Text t_maxchip;
    public Text t_minChip;
    public Image i_line;

    public void SetTourTableInfo(TourTableInfo item, int idx)
    {
        t_roomNo.text = item.roomno.ToString();
        t_player.text = item.user.ToString();
        // Stacks go through the shared chip formatter with false, as in the other row types, while
        // the room number and player count stay plain integers.
        t_maxchip.text = HoldemUtility.FormatChipAmount(item.maxstack, false);
        t_minChip.text = HoldemUtility.FormatChipAmount(item.minstack, false);
    }

    public void ApplyTourTableInfo(TourTableInfo item, int idx)
    {
        t_roomNo.text = item.roomno.ToString();
        t_player.text = item.user.ToString();
        t_maxchip.text = HoldemUtility.FormatChipAmount(item.maxstack, false);
        t_minChip.text = HoldemUtility.FormatChipAmount(item.minstack, false);
    }

    /// <summary>
    /// ShowDivider and EnableDivider both turn the divider on and HideDivider turns it off; none of
    /// the fill methods changes it.
    /// </summary>
    public void ShowDivider()
    {
        i_line.gameObject.SetActive(true);
    }

    public void HideDivider()
    {
        i_line.gameObject.SetActive(false);
    }

    public void FillTourTableInfo(TourTableInfo item, int idx)
    {
        t_roomNo.text = item.roomno.ToString();
        t_player.text = item.user.ToString();
        t_maxchip.text = HoldemUtility.FormatChipAmount(item.maxstack, false);
        t_minChip.text = HoldemUtility.FormatChipAmount(item.minstack, false);
    }

    /// <summary>
    /// The sttable variant maps RoomNo, PlayerNum, MaxChip and MinChip onto the same four texts.
    /// </summary>
    public void SetTableSummary(ProtocolMessages.sttable item, int idx)
    {
        t_roomNo.text = item.RoomNo.ToString();
        t_player.text = item.PlayerNum.ToString();
        t_maxchip.text = HoldemUtility.FormatChipAmount(item.MaxChip, false);
        t_minChip.text = HoldemUtility.FormatChipAmount(item.MinChip, false);
    }

    public void ShowTourTableInfo(TourTableInfo item, int idx)
    {
        t_roomNo.text = item.roomno.ToString();
        t_player.text = item.user.ToString();
        t_maxchip.text = HoldemUtility.FormatChipAmount(item.maxstack, false);
        t_minChip.text = HoldemUtility.FormatChipAmount(item.minstack, false);
    }

    public void ApplyTableSummary(ProtocolMessages.sttable item, int idx)
    {
        t_roomNo.text = item.RoomNo.ToString();
        t_player.text = item.PlayerNum.ToString();
        t_maxchip.text = HoldemUtility.FormatChipAmount(item.MaxChip, false);
        t_minChip.text = HoldemUtility.FormatChipAmount(item.MinChip, false);
    }

    public void EnableDivider()
    {
        i_line.gameObject.SetActive(true);
    }
}
