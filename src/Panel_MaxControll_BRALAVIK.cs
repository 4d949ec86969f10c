/*
 * A panel for three player-set limits: a purchase limit, a coin-loss limit with a reset period in
 * hours, and a game date limit. The OnClickMaxChange event sends a LimitLossGet request.
 * OnLimitLossRes then fills every view and enables each section only while its count from the
 * server is nonzero. Each confirm handler sends a set request and refetches the state on success.
 * After a game date is set, the refetch also dispatches logout.
 */
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Lobby;
using TALRAREL.Network;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class Panel_MaxControll_BRALAVIK : Panel_MaxControl
{
    [SerializeField]
    private Text t_ViewLimitPurchase;
    [SerializeField]
    private InputField IF_SetLimitPurchase;
    [SerializeField]
    private Text t_SetLimitPurchase;
    [SerializeField]
    private Text t_LimitPurchaseTimeDate;
    [SerializeField]
    private GameObject g_waringMsg;
    [SerializeField]
    private Button b_LimitPurchaseBtn;
    [SerializeField]
    private Text t_currentLimitPurchase;
    [SerializeField]
    private Dropdown d_LimitCoin;
    [SerializeField]
    private Dropdown d_LimitCoinTime;
    /// <summary>
    /// Hour choices for the coin-limit reset dropdown. The option texts are these numbers, and both
    /// OnLimitLossRes and OnClickConfirmLimitLossCoin depend on that text matching.
    /// </summary>
    private int[] hourArry = { 6, 9, 12, 18, 24 };
    [SerializeField]
    private Text t_LimitCoinTimeDate;
    [SerializeField]
    private Button b_LimitCoinBtn;
    [SerializeField]
    private Text t_currentLimitCoin;

    [SerializeField]
    private InputField IF_LimitGameDate;
    [SerializeField]
    private Button b_LimitGameDate;

    [SerializeField]
    private Text t_LimitGameDate;
    [SerializeField]
    private Text t_currentLimitGameDate;


    protected override void Awake()
    {
        base.Awake();
        GlobalEventSystem.Instance.AddPrimaryListener(eEventType.OnClickMaxChange, new EventSystem.EventFunc(this.OnMaxChangeEvent));
        
        // Clearing first makes the option lists exactly what the loops below build, whatever was
        // set in the editor.
        d_LimitCoin.options.Clear();
        d_LimitCoinTime.options.Clear();
        for (int i = 0; i < 7; i++)
        {
            // Builds the options "10" through "70" (index i gets i + 1 followed by a zero). The
            // confirm handler ignores this text and derives the amount from the index and
            // limitUnit.
            d_LimitCoin.options.Add(new Dropdown.OptionData(string.Format("{0}0", i + 1)));
        }

        for (int i = 0; i < hourArry.Length; ++i)
        {
            d_LimitCoinTime.options.Add(new Dropdown.OptionData(hourArry[i].ToString()));
        }
    }

    private void OnMaxChangeEvent()
    {
        // Event callbacks take no argument, so this adapter supplies the default index.
        OnClickMaxChange(0);
    }

    /// <summary>
    /// limitIndex is not used. The panel animation starts right away, without waiting for the
    /// response.
    /// </summary>
    protected override void OnClickMaxChange(int limitIndex = 0)
    {
        NetworkClient.Send(RequestFactory.LimitLossGet(new OnResponseSuccess(this.OnLimitLossRes)));
        PlayPanelAnim();
    }

    private void OnLimitLossRes(JToken rjo)
    {
        var limitData = Global_Data.Function.ToObjectOrDefault<LimitLossData>(rjo);
        t_ViewLimitPurchase.text = HoldemUtility.FormatChipAmount(limitData.LimitPurchase, false);

        {
            // Inverse of the confirm mapping: a stored limit of 3 * limitUnit selects index 2. The
            // integer division keeps whole units only. SetValueWithoutNotify keeps dropdown change
            // handlers from firing during the refresh.
            d_LimitCoin.SetValueWithoutNotify((int)(limitData.TodayLimitLoseMoney / limitUnit) - 1);
        }

        {
            // Selects the option whose text equals the stored hour. FindIndex yields -1 when no
            // option matches.
            d_LimitCoinTime.SetValueWithoutNotify(d_LimitCoinTime.options.ToList().FindIndex(a => a.text == limitData.TodayLimitHourInit.ToString()));
        }
        if (limitData.LimitPurchaseCount == 0)
        {
            // The date format is built from two table strings around the number of days in the
            // current month, for example 31 in a 31-day month.
            t_LimitPurchaseTimeDate.text = DateTime.Today.ToString(StringTable.GetString349() + DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month) + StringTable.GetString350());
            t_currentLimitPurchase.text = StringTable.GetString351();
        }
        else
        {
            t_LimitPurchaseTimeDate.text = StringTable.GetString127();
            t_currentLimitPurchase.text = StringTable.GetString352();
        }
        if (limitData.TodayLimitCount == 0)
        {
            // Shows the date one month after today.
            t_LimitCoinTimeDate.text = DateTime.Today.AddMonths(1).ToString(StringTable.GetString353());
            t_currentLimitCoin.text = StringTable.GetString354();
        }
        else
        {
            t_LimitCoinTimeDate.text = StringTable.GetString127();
            t_currentLimitCoin.text = StringTable.GetString355();
        }

        if (limitData.FreeLimitGameDate != null)
        {
            // The server value is parsed, converted to local time and then formatted.
            t_LimitGameDate.text = DateTime.Parse(limitData.FreeLimitGameDate).ToLocalTime().ToString(StringTable.GetString356());
            t_currentLimitGameDate.text = StringTable.GetString357();
        }
        else
        {
            t_LimitGameDate.text = StringTable.GetString127();
            t_currentLimitGameDate.text = StringTable.GetString358();
        }

        // Each section's button, button label colour and input change together. A nonzero count
        // enables them with a white label; zero disables them and greys the label.
        b_LimitPurchaseBtn.interactable = limitData.LimitPurchaseCount != 0;
        b_LimitPurchaseBtn.transform.GetChild(0).GetComponent<Text>().color = limitData.LimitPurchaseCount != 0 ? Color.white : Color.gray;
        IF_SetLimitPurchase.interactable = limitData.LimitPurchaseCount != 0;
        

        b_LimitCoinBtn.interactable = limitData.TodayLimitCount != 0;
        b_LimitCoinBtn.transform.GetChild(0).GetComponent<Text>().color = limitData.TodayLimitCount != 0 ? Color.white : Color.gray;
        d_LimitCoin.interactable = limitData.TodayLimitCount != 0;
        d_LimitCoinTime.interactable = limitData.TodayLimitCount != 0;

        b_LimitGameDate.interactable = limitData.FreeLimitGameCount != 0;
        b_LimitGameDate.transform.GetChild(0).GetComponent<Text>().color = limitData.FreeLimitGameCount != 0 ? Color.white : Color.gray;
        IF_LimitGameDate.interactable = limitData.FreeLimitGameCount != 0;


        // Inputs are reset after every refresh, including the one that follows a successful set.
        IF_SetLimitPurchase.text = StringTable.GetString127();
        IF_LimitGameDate.text = StringTable.GetString127();
    }

    public void OnClickConfirmLimitPurchase()
    {
        NetworkClient.Send(RequestFactory.LimitLossSet(IF_SetLimitPurchase.text, null, new UnityAction(this.OnLimitLossSet)));
    }
    public void OnClickConfirmLimitLossCoin()
    {
        // The amount is (selected index + 1) * limitUnit, so index 2 sends 3 * limitUnit. The hour
        // is parsed back from the selected option's text, for example "12" gives 12.
        NetworkClient.Send(RequestFactory.LimitLossSet((((d_LimitCoin.value + 1) * limitUnit)).ToString(), int.Parse(d_LimitCoinTime.options[d_LimitCoinTime.value].text), null, new UnityAction(this.OnLimitLossSet)));
    }
    public void OnClickConfirmLimitGameDate()
    {
        // Only six-character input is sent. Anything else shows the invalid-date dialog and clears
        // the field, without a request.
        if(IF_LimitGameDate.text.Length != 6)
        {
            string s = PopupMessages.InvalidDateMessage;
            GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(s, null, null, null));
            IF_LimitGameDate.text = StringTable.GetString127();
            return;
        }
        NetworkClient.Send(RequestFactory.SetLimitGameDate(IF_LimitGameDate.text, new OnResponseSuccess(OnGameDateSet)));
        // The field is cleared as soon as the request is sent, before any response arrives.
        IF_LimitGameDate.text = StringTable.GetString127();
    }



    private void OnLimitLossSet()
    {
        // Refetches so the panel shows the limits as the server now holds them.
        NetworkClient.Send(RequestFactory.LimitLossGet(new OnResponseSuccess(this.OnLimitLossRes)));
    }

    private void OnGameDateSet(JToken rjo)
    {
        // Uses its own callback so that only a game date change leads to logout after the refresh.
        NetworkClient.Send(RequestFactory.LimitLossGet(new OnResponseSuccess(this.OnGameDateLimitLossRes)));
    }

    private void OnGameDateLimitLossRes(JToken rjo)
    {
        OnLimitLossRes(rjo);
        GlobalEventSystem.Instance.Dispatch(eEventType.OnClickLogOut);
    }


    public void OnUpdateLimitPurchaseTextView()
    {
        // Any text other than this table string is parsed as a long and shown as a formatted chip
        // amount, so the field must hold digits only.
        if (IF_SetLimitPurchase.text == StringTable.GetString127())
        {
            t_SetLimitPurchase.text = StringTable.GetString316();
        }
        else
        {
            t_SetLimitPurchase.text = HoldemUtility.FormatChipAmount(long.Parse(IF_SetLimitPurchase.text), false);
        }
    }
}
