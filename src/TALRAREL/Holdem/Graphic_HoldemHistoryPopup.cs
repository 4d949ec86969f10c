using TALRAREL.Data;
using UnityEngine;
using UnityEngine.UI;

namespace TALRAREL.Holdem
{
    /// <summary>
    /// Last hand of the table: one row per player with nick, result and money, and the room
    /// number. SetResult keeps the details; ShowPopup opens them.
    /// </summary>
    public class Graphic_HoldemHistoryPopup : Graphic_PopUp
    {
        [SerializeField] private Text t_room;
        [SerializeField] private Transform content;
        [SerializeField] private RankEntry rowPrefab;

        private Master_Holdem master;
        private HistoryInfoDetail[] details;

        public void Graphic_Construct(Master_Holdem _master)
        {
            master = _master;
        }

        public void SetResult(HistoryInfoDetail[] _details)
        {
            details = _details;
        }

        /// <summary>
        /// Opens the stored hand. index picks one player's row to keep at the top; -1 shows the
        /// rows in the order received. Nothing opens before a result is stored.
        /// </summary>
        public void ShowPopup(int index)
        {
            if (details == null || details.Length == 0)
            {
                return;
            }
            foreach (Transform item in content)
            {
                Destroy(item.gameObject);
            }
            t_room.text = details[0].Room.ToString();
            if (index >= 0 && index < details.Length)
            {
                AddRow(details[index]);
            }
            for (int i = 0; i < details.Length; i++)
            {
                if (i != index)
                {
                    AddRow(details[i]);
                }
            }
            Show();
        }

        private void AddRow(HistoryInfoDetail detail)
        {
            RankEntry row = Instantiate(rowPrefab, content);
            row.t_rank.text = detail.Jokbo;
            row.t_nick.text = detail.Nick;
            row.t_money.text = HoldemUtility.FormatChipAmount(detail.WinLoseMoney, false);
        }
    }
}
