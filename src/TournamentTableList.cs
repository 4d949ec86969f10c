/*
 * Fills a tournament table list, using the inherited rect and tablePrefab. Both methods clear the
 * list, then create one item for each table whose PlayerNum is non-zero. Each method counts these
 * tables and writes the count followed by a suffix; the two differ only in that suffix string.
 */
using UnityEngine;
using UnityEngine.UI;
using TALRAREL.Event;
using TALRAREL.Network;

public class TournamentTableList : TourTableListView
{
    public Text t_totalTable;

    public void ShowTables(ProtocolMessages.TourTableMessage tableInfo)
    {
        foreach (Transform child in rect.content) Destroy(child.gameObject);

        int totalCount = 0;

        for (int i = 0; i < tableInfo.jsonVirutalInfo.Length; i++)
        {
            if (tableInfo.jsonVirutalInfo[i].PlayerNum != 0)
            {
                totalCount++;
                // The item gets the original array index i, not its position in the list. If entry
                // 1 is empty and skipped, the item built from entry 2 receives index 2 while
                // appearing second.
                Instantiate(tablePrefab, rect.content).GetComponent<TourTableItem>().SetTableSummary(tableInfo.jsonVirutalInfo[i], i);
            }
        }

        // Only tables with players are counted. For example, an array of 5 tables with 2 empty
        // ones shows 3.
        t_totalTable.text = totalCount.ToString() + AdjustString.TABLE_INFO_LAST_TABLE_REMAIN;
    }
    public void ShowTablesLabeled(ProtocolMessages.TourTableMessage tableInfo)
    {
        foreach (Transform child in rect.content) Destroy(child.gameObject);

        int totalCount = 0;

        for (int i = 0; i < tableInfo.jsonVirutalInfo.Length; i++)
        {
            if (tableInfo.jsonVirutalInfo[i].PlayerNum != 0)
            {
                totalCount++;
                Instantiate(tablePrefab, rect.content).GetComponent<TourTableItem>().SetTableSummary(tableInfo.jsonVirutalInfo[i], i);
            }
        }

        t_totalTable.text = totalCount.ToString() + AdjustString.TABLE_INFO_REMAIN;
    }
}
