using System.Collections.Generic;
using UnityEngine;

public class CardShopList : MonoBehaviour
{
    public Transform product;
    public UnityEngine.UI.ScrollRect rect;
     List<CardShopItem> cards = new List<CardShopItem>();
    /// <summary>
    /// Rows are pooled: existing rows are rebound and new ones are made only when the list grows.
    /// Extra rows from a longer earlier list are hidden.
    /// </summary>
    public void RefreshCardList(TALRAREL.Data.CardShopData[] datas)
    {
        for (int i = 0; i < datas.Length; i++)
        {
            CardShopItem item;
            if (cards.Count > i)
            {
                item = cards[i];
            }
            else
            {
                // The product prefab must carry a CardShopItem component, or the rebind below
                // throws.
                item = UnityEngine.Object.Instantiate(product, rect.content).GetComponent<CardShopItem>();
                cards.Add(item);
            }
            item.BindCardData(datas[i]);
            item.gameObject.SetActive(true);

        }
        TALRAREL.Data.Global_Data.Function.DeactivateComponents(cards, datas.Length);

    }
}
