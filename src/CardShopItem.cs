/*
 * Binds one card-back shop product onto the inherited GemShopItem fields and asks for confirmation
 * before buying. _data keeps the bound product so that Call_BYE, run as the dialog's callback, can
 * send its idx in the purchase request.
 */
using App.Resources;
using UnityEngine;
using UnityEngine.UI;

public class CardShopItem : GemShopItem
{
    public Text t_subTitle;
    public Text t_bonus;
    TALRAREL.Data.CardShopData _data;
    public void ApplyCardData(TALRAREL.Data.CardShopData data)
    {
        _data = data;
        if (rawImage != null)
        {
            TALRAREL.Network.NetworkClient.Run(ImageCache.LoadRawImageAsync(data.Img, rawImage, false));
        }

        t_title.text = data.NAME;
        t_subTitle.text = data.SubName;
        t_bonus.text = data.BonusName;
        // ApplyCardData and BindCardData fill the same fields and differ only in the format string
        // used for the gem price.
        t_price.text = string.Format(StringTable.GetString8455(), data.Gem);

     }
    public override void OnClickBuy()
    {
       
        GlobalEventSystem.Instance.Dispatch<DialogOptions>(TALRAREL.Event.eEventType.TwoButtonT1, new DialogOptions(PopupMessages.ConfirmPurchase, Call_BYE, null, null));

    }

    public void BindCardData(TALRAREL.Data.CardShopData data)
    {
        _data = data;
        if (rawImage != null)
        {
            TALRAREL.Network.NetworkClient.Run(ImageCache.LoadRawImageAsync(data.Img, rawImage, false));
        }

        t_title.text = data.NAME;
        t_subTitle.text = data.SubName;
        t_bonus.text = data.BonusName;
        t_price.text = string.Format(StringTable.GetString158(), data.Gem);
    }

    void Call_BYE()
    {
        TALRAREL.Network.NetworkClient.Run(RequestFactory.DoReqBuyCardShopData(_data.idx));
    }
}
