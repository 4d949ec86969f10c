/*
 * Shows card shop products in a ScrollRect and reuses the row objects across calls. Each Show
 * method binds product i to pooled row i, instantiating and pooling new rows when the pool is
 * short. It then hands the pool and the product count to DeactivateComponents and resets the
 * scroll position; the three methods differ only in that position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TALRAREL.Data;
using TALRAREL.Event;

public class ProductListView : MonoBehaviour
{
    public Transform product;
    public ScrollRect rect;
    /// <summary>
    /// Rows in content order. The pool grows when a call brings more products than it holds and is
    /// never shrunk here, so index i always reuses the same row.
    /// </summary>
    private List<EmoticonShopItem> _badbeat = new List<EmoticonShopItem>();
    /// <summary>
    /// 초이스카드용 유니티 이벤트
    /// </summary>
    public void ShowCardProducts(CardShopData[] cardShopDatas)
    {
        for (int i = 0; i < cardShopDatas.Length; i++)
        {
            EmoticonShopItem item;
            // With 5 pooled rows and 7 products, indexes 0 to 4 reuse rows and indexes 5 and 6 are
            // instantiated, which leaves 7 rows in the pool.
            if (_badbeat.Count > i)
            {
              item = _badbeat[i];
            }
            else {
              item = Instantiate(product, rect.content).GetComponent<EmoticonShopItem>();
              _badbeat.Add(item);
            }
            item.BindEmoticonProduct(cardShopDatas[i]);
            item.gameObject.SetActive(true);
        }
        Global_Data.Function.DeactivateComponents(_badbeat, cardShopDatas.Length);
        // Normalized (0, 0) places the view at its left, bottom edge.
        rect.normalizedPosition = new UnityEngine.Vector2(0, 0);
    }

    /// <summary>
    /// 캐릭터용 유니티 이벤트
    /// </summary>
    public void ShowCardProductsFromStart(CardShopData[] cardShopDatas)
    {
        for (int i = 0; i < cardShopDatas.Length; i++)
        {
            EmoticonShopItem item;
            if (_badbeat.Count > i)
            {
              item = _badbeat[i];
            }
            else {
              item = Instantiate(product, rect.content).GetComponent<EmoticonShopItem>();
              _badbeat.Add(item);
            }
            item.BindEmoticonProduct(cardShopDatas[i]);
            item.gameObject.SetActive(true);
        }
        Global_Data.Function.DeactivateComponents(_badbeat, cardShopDatas.Length);
        rect.normalizedPosition = new UnityEngine.Vector2(0, 0);
    }

    /// <summary>
    /// 배너스 카드용 유니티 이벤트
    /// </summary>
    public void ShowCardProductsAtEnd(CardShopData[] cardShopDatas)
    {
        for (int i = 0; i < cardShopDatas.Length; i++)
        {
            EmoticonShopItem item;
            if (_badbeat.Count > i)
            {
              item = _badbeat[i];
            }
            else {
              item = Instantiate(product, rect.content).GetComponent<EmoticonShopItem>();
              _badbeat.Add(item);
            }

            item.BindEmoticonProduct(cardShopDatas[i]);
            item.gameObject.SetActive(true);
        }
        Global_Data.Function.DeactivateComponents(_badbeat, cardShopDatas.Length);
        // Normalized (1, 0) places the view at the right, bottom edge instead of the left edge
        // used by the other two methods.
        rect.normalizedPosition = new UnityEngine.Vector2(1, 0);
    }
}
