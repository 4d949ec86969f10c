using TALRAREL.Data;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop row for a gem pack, and the base of the card and emoticon rows, which reuse its image and
/// text fields and override the buy flow. Every text field is optional.
/// </summary>
public class GemShopItem : MonoBehaviour
{
    public TALRAREL.Graphic_RawImage rawImage;
    public Text t_title;
    public Text t_price;
    public Text t_rewardMoney;
    public Text useDay;

    protected GemShopData gemData;

    /// <summary>
    /// Shows a gem pack: image, name, price and the gems it gives.
    /// </summary>
    public void BindSecondary(GemShopData data)
    {
        gemData = data;
        if (data == null)
            return;

        if (rawImage != null)
        {
            TALRAREL.Network.NetworkClient.Run(ImageCache.LoadRawImageAsync(data.Img, rawImage, false));
        }

        if (t_title != null)
            t_title.text = data.NAME;
        if (t_price != null)
            t_price.text = HoldemUtility.FormatChipAmount(data.Price, false);
        if (t_rewardMoney != null)
            t_rewardMoney.text = HoldemUtility.FormatChipAmount(data.RewardGem, false);
    }

    /// <summary>
    /// Buys the bound gem pack through the store; does nothing before BindSecondary.
    /// </summary>
    public virtual void OnClickBuy()
    {
        if (gemData == null)
            return;

        IapManager.StartPurchase(gemData.Idx);
    }
}
