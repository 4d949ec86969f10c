/*
 * Rebuilds a scrolling list of tournament tables. It either clears the old rows and creates one
 * row prefab per table, or clears the rows and shows a no-tables text instead.
 */
using TALRAREL.Data;
using UnityEngine;
using UnityEngine.UI;

public class TourTableListView : MonoBehaviour
{
    public GameObject tablePrefab;
    public ScrollRect rect;

    public GameObject winPrizeScrollView, notExistTableText;

    public void ClearTableList()
    {
        winPrizeScrollView.SetActive(false);
        notExistTableText.SetActive(true);

        // Unity destroys these objects at the end of the frame, so the old rows are still children
        // while the new ones are added.
        foreach (Transform child in rect.content.transform)
        {
            Destroy(child.gameObject);
        }
    }

    public void ShowTableList(TourTableInfo[] tableInfo)
    {
        winPrizeScrollView.SetActive(true);
        notExistTableText.SetActive(false);

        foreach (Transform child in rect.content.transform)
        {
            Destroy(child.gameObject);
        }

        for (int i = 0; i < tableInfo.Length; i++)
        {
            GameObject item = Instantiate(tablePrefab, rect.content) as GameObject;
            var tableItem = item.GetComponent<TourTableItem>();

            tableItem.SetTourTableInfo(tableInfo[i], i);
        }
    }
}
