/*
 * Fills one row of the safe log with the direction text, the signed amount and the date of a
 * single move.
 */
using App.Resources;
using TALRAREL.Data;
using UnityEngine;
using UnityEngine.UI;

public class Graphic_SafeLogObj : MonoBehaviour
{
    [SerializeField] private Text IO; //입,출금 여부
    [SerializeField] private Text moeny; //금액
    [SerializeField] private Text date; //날짜

    public void ShowLog(long value, string myDate)
    {
        // Zero counts with the positive values.
        IO.text = (value >= 0? StringTable.GetString312() : StringTable.GetString311()) + StringTable.GetString124();
        moeny.text = (value >= 0? StringTable.GetString314() : StringTable.GetString313()) + HoldemUtility.FormatChipAmount(value, false) + StringTable.GetString124();
        
        // Convert.ToDateTime parses myDate with the current culture and throws if it cannot be
        // read.
        date.text = System.Convert.ToDateTime(myDate).ToString(StringTable.GetString315());
    }
}
