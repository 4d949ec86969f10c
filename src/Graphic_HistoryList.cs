/*
 * Fills one hand-history row from a HandHistoryListData entry, and when the row is clicked it asks
 * for the detail view of that row.
 */
using System;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Holdem;
using UnityEngine;
using UnityEngine.UI;

public class Graphic_HistoryList : MonoBehaviour
{
    [SerializeField] private Image[] cards;
    [SerializeField] private Text playername;
    [SerializeField] private Text totalmoney;

    private string historyid;

    public GameObject currentSelect;

    public void ShowHandHistory(HandHistoryListData data)
    {
        historyid = data.Idx;
        // HandCard is read as comma-separated card indexes, and only the first two are shown.
        cards[0].sprite = Sprite_Holdem.GetCardSpriteByIndex(int.Parse(data.HandCard.Split(',')[0]));
        cards[1].sprite = Sprite_Holdem.GetCardSpriteByIndex(int.Parse(data.HandCard.Split(',')[1]));

        playername.text = data.winnick;
        totalmoney.text = HoldemUtility.FormatChipAmount(data.Total, false);
    }

    public void OnShowHistory()
    {
        // Sends the row's one-based position among its siblings, so the first row sends 1.
        GlobalEventSystem.Instance.Dispatch<int>(eEventType.ShowHistoryDetail, transform.GetSiblingIndex() + 1);
        currentSelect.SetActive(true);
    }
}
