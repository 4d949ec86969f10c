/*
 * Binds one emoticon shop product onto the inherited GemShopItem fields, toggles its i_select
 * frame, and turns clicks into preview events or purchase requests. Clicking the row dispatches
 * the product idx on OnClickEmoticonPreviewT1, which the preview list maps to a slot. Buying first
 * checks the gem balance, then opens a confirmation dialog whose callback sends either a slot
 * purchase or an emoticon purchase, chosen by idx. A bind method must run before any click
 * handler, since they all read _data.
 */
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Network;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// 캐릭터 구매 아이템
/// </summary>
public class EmoticonShopItem : GemShopItem
{
    /// <summary>
    /// 아이템 든 테두리
    /// </summary>
    public GameObject i_select;
    TALRAREL.Data.CardShopData _data;

    /// <summary>
    /// HideSelectFrame, HideSelectFrameNow and HideSelectFrameLater only hide i_select;
    /// ShowSelectFrame, ShowSelectFrameNow, HighlightSelect, MarkSelected and ShowSelectBadge only
    /// show it.
    /// </summary>
    public void HideSelectFrame()
    {
        i_select.gameObject.SetActive(false);
    }
    public void OnClickEmoticon()
    {
        // EmoticonPreviewList listens for this event and turns the idx into the preview and row to
        // highlight.
        GlobalEventSystem.Instance.Dispatch<int>(TALRAREL.Event.eEventType.OnClickEmoticonPreviewT1, _data.idx);
    }

    public void BindEmoticonProduct(TALRAREL.Data.CardShopData data)
    {
        _data = data;
        if (rawImage != null)
        {
            TALRAREL.Network.NetworkClient.Run(ImageCache.LoadRawImageAsync(data.Img, rawImage, false));
        }

        t_title.text = data.NAME;
        // BindEmoticonProduct, BindEmoticonPreviewProduct, BindEmoticonOffer and
        // BindEmoticonBundle fill the same fields and differ only in the table strings for the
        // price format and the reward suffix.
        t_price.text = string.Format(StringTable.GetString158(), data.Gem);

        // t_rewardMoney and useDay may be unassigned on a prefab, so each is written only when
        // set.
        if (t_rewardMoney != null)
            t_rewardMoney.text = HoldemUtility.FormatChipAmount(data.rewardMoney, false) + StringTable.CachedString7745();

        if (useDay != null)
            useDay.text = data.useDay.ToString();

    }
    public void BindEmoticonPreviewProduct(TALRAREL.Data.CardShopData data)
    {
        _data = data;
        if (rawImage != null)
        {
            TALRAREL.Network.NetworkClient.Run(ImageCache.LoadRawImageAsync(data.Img, rawImage, false));
        }

        t_title.text = data.NAME;
        t_price.text = string.Format(StringTable.GetString8463(), data.Gem);

        if (t_rewardMoney != null)
            t_rewardMoney.text = HoldemUtility.FormatChipAmount(data.rewardMoney, false) + StringTable.GetString8464();

        if (useDay != null)
            useDay.text = data.useDay.ToString();

    }
    public override void OnClickBuy()
    {
        // A price equal to the balance passes; only a strictly larger price shows the
        // not-enough-gems popup, and then nothing is bought.
        if (_data.Gem > Global_Data.ServerInfo.Gem)
        {
            GlobalEventSystem.Instance.Dispatch<DialogOptions>(TALRAREL.Event.eEventType.OneButtonT1, new DialogOptions(PopupMessages.NotEnoughGems, null, null, null));
        }
        else
        {
            // The bounds are exclusive: idx 3001 to 3999 buys an emoticon slot, while 3000, 4000
            // and everything else go through Call_BYE.
            if (_data.idx > 3000 && _data.idx < 4000)
            {
                GlobalEventSystem.Instance.Dispatch<DialogOptions>(TALRAREL.Event.eEventType.TwoButtonT1
                       , new DialogOptions(PopupMessages.ConfirmPurchase, Call_buyEmoticonSlot, null, null));
            }
            else
            {
                GlobalEventSystem.Instance.Dispatch<DialogOptions>(TALRAREL.Event.eEventType.TwoButtonT1
                       , new DialogOptions(PopupMessages.ConfirmPurchase, Call_BYE, null, null));
            }
        }
    }

    public void ShowSelectFrame()
    {
        i_select.gameObject.SetActive(true);
    }

    void Call_BYE()
    {
        TALRAREL.Network.NetworkClient.Run(RequestFactory.DoReqBuyEmoticon(_data.idx));
    }

    public void ShowSelectFrameNow()
    {
        i_select.gameObject.SetActive(true);
    }

    public void BindEmoticonOffer(TALRAREL.Data.CardShopData data)
    {
        _data = data;
        if (rawImage != null)
        {
            TALRAREL.Network.NetworkClient.Run(ImageCache.LoadRawImageAsync(data.Img, rawImage, false));
        }

        t_title.text = data.NAME;
        t_price.text = string.Format(StringTable.GetString8465(), data.Gem);

        if (t_rewardMoney != null)
            t_rewardMoney.text = HoldemUtility.FormatChipAmount(data.rewardMoney, false) + StringTable.GetString8466();

        if (useDay != null)
            useDay.text = data.useDay.ToString();

    }

    void Call_buyEmoticonSlot()
    {
        TALRAREL.Network.NetworkClient.Run(RequestFactory.DoReqBuyEmoticonSlot(_data.idx));
    }

    public void HighlightSelect()
    {
        i_select.gameObject.SetActive(true);
    }
    public void MarkSelected()
    {
        i_select.gameObject.SetActive(true);
    }

    public void HideSelectFrameNow()
    {
        i_select.gameObject.SetActive(false);
    }

    public void ShowSelectBadge()
    {
        i_select.gameObject.SetActive(true);
    }

    public void BindEmoticonBundle(TALRAREL.Data.CardShopData data)
    {
        _data = data;
        if (rawImage != null)
        {
            TALRAREL.Network.NetworkClient.Run(ImageCache.LoadRawImageAsync(data.Img, rawImage, false));
        }

        t_title.text = data.NAME;
        t_price.text = string.Format(StringTable.GetString8467(), data.Gem);

        if (t_rewardMoney != null)
            t_rewardMoney.text = HoldemUtility.FormatChipAmount(data.rewardMoney, false) + StringTable.GetString8468();

        if (useDay != null)
            useDay.text = data.useDay.ToString();
    }

    public void PreviewEmoticon()
    {
        // Dispatches the same int payload on the same event type as OnClickEmoticon.
        GlobalEventSystem.Instance.Dispatch<int>(TALRAREL.Event.eEventType.OnClickEmoticonPreviewT1, _data.idx);
    }

    public void HideSelectFrameLater()
    {
        i_select.gameObject.SetActive(false);
    }
}
