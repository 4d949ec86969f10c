/*
 * Shows other members' insurance decisions. A RecvInsurance notice for anyone but the local user
 * fills in that player's name and a waiting status and starts a gauge countdown. A
 * RecvInsuranceResult switches the status by isInsured. The panel hides when the countdown ends or
 * a showdown arrives.
 */
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Holdem;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Graphic_InsuranceWaiting : Panel_Animation
{
    Master_Holdem _MM;
    
    [SerializeField]
    Text t_playername;
    [SerializeField]
    Text t_currentStatus;    
    [SerializeField]
    Image i_TimerGauge;

    Coroutine _ieHideTimer = null;

    public void BindWaitingHoldem(Master_Holdem mm)
    {
        _MM = mm;

        mm.Events.AddListener<InsuranceNotice>(eHoldemEventType.RecvInsurance, Handle_RecvInsuranceMember);
        mm.Events.AddListener<InsuranceResult>(eHoldemEventType.RecvInsuranceResult, Handle_InsuranceResult);
        mm.Events.AddListener(eHoldemEventType.RecvShowdown, Handle_RecvShowdown);
    }

    protected override void ResetState()
    {
    }

    void Handle_RecvInsuranceMember(InsuranceNotice data)
    {
        if (data.memberIndex == Global_Data.ServerInfo.UserIdx)
        {
            return;
        }
        
        t_playername.text = _MM.Data.Seats.ToList().Find(x => x.UserIdx == data.memberIndex).GetDisplayName();

        t_currentStatus.text = StringTable.GetString281();

        // A new notice restarts the countdown from its own timeout instead of running two at once.
        if (_ieHideTimer != null)
        {
            StopCoroutine(_ieHideTimer);
            _ieHideTimer = null;
        }

        _ieHideTimer = StartCoroutine(proc_Timer(data.timeout));

        Commonsetting();
    }

    void Handle_InsuranceResult(InsuranceResult data)
    {
        // isInsured equal to 1 picks one status string; any other value picks the other.
        t_currentStatus.text = data.isInsured == 1 ? StringTable.GetString283() : StringTable.GetString282();
    }

    IEnumerator proc_Timer(int totalSeconds)
    {
        float fTimer = totalSeconds;

        while (fTimer > 0f)
        {
            // The fill falls from 1 toward 0 over the timeout; e.g. 8 s with 2 s elapsed gives
            // 0.75.
            i_TimerGauge.fillAmount = fTimer / (float)totalSeconds;
            fTimer -= Time.deltaTime;

            yield return null;
        }

        Hide();
    }

    void Handle_RecvShowdown()
    {
        if (_ieHideTimer != null)
        {
            StopCoroutine(_ieHideTimer);
            _ieHideTimer = null;
        }

        Hide();
    }
}
