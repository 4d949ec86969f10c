/*
 * Shows one inbox entry with its title, a join-count label and a remaining-time text, and turns
 * button presses into global events that carry the entry's ticket. ShowInbox must run before any
 * dispatch method, because those methods read the stored entry. When the usage time contains a
 * given string-table marker, a shared timer coroutine keeps the remaining text current.
 */
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using UnityEngine;
using UnityEngine.UI;
using Global = Global_UtilManager;

public class InboxItem2 : MonoBehaviour
{
    public Text t_count;
    public Text t_title;
    public Text t_remain;

    InboxInnerData inData;
    Coroutine endTimer;

    void TimerEvent_txt(ref System.TimeSpan s)
    {
        if (t_remain == null)
            return;

        t_remain.text = s.ToString(StringTable.GetTimeFormat());
    }

    public void ShowInbox(InboxInnerData data)
    {
        inData = data;

        t_count.text = StringTable.GetJoinCountText();
        t_title.text = data.Title;

        // Stopping the previous timer lets a reused item show a new entry without an older
        // countdown still writing into t_remain.
        if (endTimer != null)
        {
            Global.Instance.StopCoroutine(endTimer);
            endTimer = null;
        }

        if (data.UseTime.Contains(StringTable.GetString343()))
        {
            // The span is the parsed UseTime minus the current UTC time, in ticks, so a time 90
            // minutes ahead starts the timer at 1:30:00.
            endTimer = Global.Instance.StartTimerCoroutine(false, new System.TimeSpan(System.Convert.ToDateTime(data.UseTime).Ticks - System.DateTime.UtcNow.Ticks), TimerEvent_txt, TimerEvent_textmeshPro, null);
        }
        else
        {
            t_remain.text = data.UseTime + StringTable.GetUseTimeSuffix();
        }
    }

    void TimerEvent_textmeshPro(ref System.TimeSpan s)
    {
        if (t_remain == null)
            return;

        t_remain.text = s.ToString(StringTable.GetTimeFormat());
    }

    public void JoinWaitList()
    {
        GlobalEventSystem.Instance.Dispatch(eEventType.AddTournamentWaitList);
        GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_RecvGameSeatOnT1, inData.Ticket);
    }

    public void SendHoldemOn()
    {
        GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_OnT1);
        GlobalEventSystem.Instance.Dispatch(eEventType.OnClickDeleteTicketT1, inData.Ticket);
    }

    public void B_Join()
    {
        GlobalEventSystem.Instance.Dispatch(eEventType.OnClickInbox);
        GlobalEventSystem.Instance.Dispatch(eEventType.OnClickTicketT1, inData.Ticket);
    }

    public void ShowMultiTableRecovery()
    {
        GlobalEventSystem.Instance.Dispatch(eEventType.TransTableText);
        GlobalEventSystem.Instance.Dispatch(eEventType.ShowMultiTableRecoveryT1, inData.Ticket);
    }
}
