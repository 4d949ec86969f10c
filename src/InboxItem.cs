/*
 * Shows one inbox entry with an icon and amount chosen from its reward fields, plus a countdown or
 * text for its use time. When the player receives the entry, it asks the server to activate it.
 * The bound entry is kept in _data, so SetInboxData must run before OnClickRecv, ConfirmReceive or
 * ReceiveInboxItem, which all send the same activation request by Idx.
 */
using System;
using App.Resources;
using UnityEngine;
using UnityEngine.UI;

public class InboxItem : MonoBehaviour
{
    public Image i_icon;
    public Text t_title;
    public Text t_title2;
    public Text t_title3;
    public Text t_remainTime;
    TALRAREL.Data.InboxInnerData _data;
    public Sprite[] sprites;


    Coroutine _timer;
    void Timetimer(ref System.TimeSpan ts)
    {
        if (t_remainTime == null)
            return;

        t_remainTime.text = ts.ToString(StringTable.CachedString7618());
    }

    public void OnClickRecv()
    {
        TALRAREL.Network.NetworkClient.Run(RequestFactory.DoReqActiveInbox(_data.Idx));
    }

    public void SetInboxData(TALRAREL.Data.InboxInnerData data)
    {
        _data = data;
        t_title.text = data.Title;
        t_title2.text = data.SubTitle;
       
        // The first positive field wins, in the order Money, Gold, Gem, then either ticket count.
        // For example, Money 0, Gold 500 and Gem 10 show sprites[2] with 500 formatted. If none is
        // positive, the icon and amount keep whatever an earlier binding set.
        if (data.Money > 0)
        {
            i_icon.sprite = sprites[1];
            t_title3.text = HoldemUtility.FormatChipAmount(data.Money, false);
        }
        else if (data.Gold > 0)
        {
            i_icon.sprite = sprites[2];
            t_title3.text = HoldemUtility.FormatChipAmount(data.Gold, false);
        }
        else if (data.Gem > 0)
        {
            i_icon.sprite = sprites[0];
            t_title3.text = HoldemUtility.FormatChipAmount(data.Gem, false);
            
        }
        else if (data.Ticket > 0 || data.TicketEvent > 0)
        {
            i_icon.sprite = sprites[3];
            t_title3.text = data.TicketName;
        }

        // The countdown is stopped on the manager that runs it, so a reused row does not keep an
        // earlier countdown writing into t_remainTime.
        if (_timer != null)
        {
            Global_UtilManager.Instance.StopCoroutine(_timer);
            _timer = null;
        }

        if (data.UseTime.Contains(StringTable.GetString343()))
        {
            // Like the card box row, the countdown runs from now to the parsed date.
            _timer = Global_UtilManager.Instance.StartTimerCoroutine(false,  new System.TimeSpan(System.Convert.ToDateTime(data.UseTime).Ticks - System.DateTime.UtcNow.Ticks), RemainTimer, Timetimer, null);
        }
        else
        {
            t_remainTime.text = data.UseTime + StringTable.GetString8458();
        }
    }

    void RemainTimer(ref System.TimeSpan ts)
    {
        if (t_remainTime == null)
            return;

        t_remainTime.text = ts.ToString(StringTable.CachedString7618());
    }
    public void ConfirmReceive()
    {
        TALRAREL.Network.NetworkClient.Run(RequestFactory.DoReqActiveInbox(_data.Idx));
        
    }

    public void ReceiveInboxItem()
    {
        TALRAREL.Network.NetworkClient.Run(RequestFactory.DoReqActiveInbox(_data.Idx));
    }
}
