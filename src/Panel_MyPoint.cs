/*
 * Shows coin and gold rakeback balances and a shop point balance. Each is loaded by a request sent
 * when its global event fires. The claim methods reuse the fetch handlers as their response
 * callbacks, so the labels and cached rakeback values update from the reply. The profile panel
 * then redraws its header balances.
 */
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Network;
using Newtonsoft.Json.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class Panel_MyPoint : Panel_Animation
{
    [SerializeField]
    private Text t_CoinRakeback;

    [SerializeField]
    private Text t_GoldRakeback;


    [SerializeField]
    private GameObject myShopPoint;

    [SerializeField]
    private Text t_ShopPoint;

    [SerializeField]
    private Panel_Profile_BRALAVIK panelProfile;

    /// <summary>
    /// Cached from the last rakeback response, so GetMyPoint can refuse a claim locally.
    /// </summary>
    private long rakeback_coin;
    private long rakeback_gold;


    protected override void Awake()
    {
        base.Awake();
        GlobalEventSystem.Instance.AddPrimaryListener(eEventType.OnClickMyPoint, new EventSystem.EventFunc(this.RequestMyPoint));
        GlobalEventSystem.Instance.AddPrimaryListener(eEventType.OnClickMyShopPoint, new EventSystem.EventFunc(this.RequestMyShopPoint));
    }

    public void RequestMyPoint()
    {
        NetworkClient.Send(RequestFactory.MyPointRakebackGet(new OnResponseSuccess(this.OnResMyPointRakebackGet)));
        base.PlayPanelAnim();
    }
    private void OnResMyPointRakebackGet(JToken rjo)
    {
        var data = Global_Data.Function.ToObjectOrDefault<MyPoint>(rjo);

        rakeback_coin = data.coin;
        rakeback_gold = data.gold;


        t_CoinRakeback.text = HoldemUtility.FormatChipAmount(rakeback_coin, false);
        t_GoldRakeback.text = HoldemUtility.FormatChipAmount(rakeback_gold, false);
        panelProfile.RefreshProfileView();
    }

    public void GetMyPoint(bool isGold)
    {
        // With rakeback_gold at 0 and isGold true, only the dialog is shown and no request is
        // sent.
        if ((isGold ? rakeback_gold : rakeback_coin) < 1)
        {
            var text = StringTable.GetString359();
            GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(text, null, null, null));
            return;
        }
        // The request carries 1 for gold and 0 for coin. Its reply goes through the same handler
        // as a fetch.
        NetworkClient.Send(RequestFactory.MyPointRakebackSet(new OnResponseSuccess(this.OnResMyPointRakebackGet), (isGold) ? 1 : 0));
    }

    public void RequestMyShopPoint()
    {
        NetworkClient.Send(RequestFactory.ShopPointGet(new OnResponseSuccess(this.OnResMyPointShopValueGet)));
        base.PlayPanelAnim();
    }

    private void OnResMyPointShopValueGet(JToken rjo)
    {
        // A null response hides the shop point section. A null deserialized result instead returns
        // early and leaves the section as it was.
        if (rjo == null)
        {
            myShopPoint.SetActive(false);
            return;
        }
        var data = Global_Data.Function.ToObjectOrDefault<MyShopPoint>(rjo);
        if (data == null)
        {
            return;
        }
        myShopPoint.SetActive(true);
        t_ShopPoint.text = HoldemUtility.FormatChipAmount(data.gold_point, false);
        panelProfile.RefreshProfileView();
    }
    public void GetMyPointShop(bool isCoin)
    {
        // isCoin maps to 1 when true and 0 when false.
        NetworkClient.Send(RequestFactory.ShopPointPlus(new OnResponseSuccess(this.OnResMyPointShopValueGet), isCoin ? 1 : 0));
    }
}
