/*
 * Fills a pooled scroll list of gem shop rows from GemShopData and then sets the scroll position.
 * Rows already in cards are rebound by index, and new rows are instantiated under rect.content
 * only when the data outgrows the pool. The four populate methods share this loop and differ only
 * in the normalizedPosition they write afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TALRAREL.Data;

public class GemShopList : MonoBehaviour
{
    public Transform product;

    public ScrollRect rect;

    List<GemShopItem> cards = new List<GemShopItem>();

    public void PopulateGemShop(GemShopData[] datas)
    {
        for (int i = 0; i < datas.Length; i++)
        {
            GemShopItem item;
            // Rows are neither removed nor hidden here, so rows past datas.Length keep their
            // earlier binding and active state.
            if (cards.Count > i)
            {
                item = cards[i];
            }
            else
            {
                item = UnityEngine.Object.Instantiate(product, rect.content).GetComponent<GemShopItem>();
                cards.Add(item);
            }
            item.BindSecondary(datas[i]);
        }
        // In ScrollRect normalized coordinates, (0, 0) is the bottom-left end of the scrollable
        // range.
        rect.normalizedPosition = new Vector2(0, 0);

    }
    public void PopulateGemShopTop(GemShopData[] datas)
    {
        for (int i = 0; i < datas.Length; i++)
        {
            GemShopItem item;
            if (cards.Count > i)
            {
                item = cards[i];
            }
            else
            {
                item = UnityEngine.Object.Instantiate(product, rect.content).GetComponent<GemShopItem>();
                cards.Add(item);
            }
            item.BindSecondary(datas[i]);
        }
        rect.normalizedPosition = new Vector2(7328, 3781);

    }

    public void PopulateGemShopBottom(GemShopData[] datas)
    {
        for (int i = 0; i < datas.Length; i++)
        {
            GemShopItem item;
            if (cards.Count > i)
            {
                item = cards[i];
            }
            else
            {
                item = UnityEngine.Object.Instantiate(product, rect.content).GetComponent<GemShopItem>();
                cards.Add(item);
            }
            item.BindSecondary(datas[i]);
        }
        rect.normalizedPosition = new Vector2(-4033, -2812);

    }

    public void PopulateGemShopMiddle(GemShopData[] datas)
    {
        for (int i = 0; i < datas.Length; i++)
        {
            GemShopItem item;
            if (cards.Count > i)
            {
                item = cards[i];
            }
            else
            {
                item = UnityEngine.Object.Instantiate(product, rect.content).GetComponent<GemShopItem>();
                cards.Add(item);
            }
            item.BindSecondary(datas[i]);
        }
        rect.normalizedPosition = new Vector2(2970, -1914);

    }

}
