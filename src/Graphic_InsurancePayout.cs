/*
 * Shows the insurance payout popup. Every payout notice updates the amount, but only a notice that
 * follows a showdown end-card-open event starts the popup, which waits one second, plays the Award
 * animation for three seconds, then hides.
 */
using TALRAREL.Event;
using TALRAREL.Holdem;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Graphic_InsurancePayout : Panel_Animation
{
    Master_Holdem _MM;

    [SerializeField]
    Text t_payoutMoney;

    [SerializeField]
    Animator animator;

    bool _bShowReceivePayoutPopup = false;

    public void BindPayoutHoldem(Master_Holdem mm)
    {
        _MM = mm;

        mm.Events.AddListener<InsurancePayoutNotice>(eHoldemEventType.RecvInsurancePayout, Handle_InsurancePayout);
        mm.Events.AddListener(eHoldemEventType.RecvShowdown_EndCardOpen, Handle_EndCardOpen);
    }

    protected override void ResetState()
    {
    }

    void Handle_InsurancePayout(InsurancePayoutNotice data)
    {
        t_payoutMoney.text = HoldemUtility.FormatChipAmount(data.payout, false);

        // The flag is cleared before the popup starts, so each end-card-open event yields at most
        // one popup.
        if (!_bShowReceivePayoutPopup)
        {
            return;
        }

        _bShowReceivePayoutPopup = false;

        StartCoroutine(ShowPopup());
    }
    
    void Handle_EndCardOpen()
    {
        _bShowReceivePayoutPopup = true;
    }

    IEnumerator ShowPopup()
    {
        yield return new WaitForSeconds(1f);

        Commonsetting();

        // Three seconds of frame time pass before the Hide bool is set and the panel hides.
        float fTimer = 3f;
        animator.SetBool("Hide", false);
        animator.SetTrigger("Award");

        while (fTimer > 0f)
        {
            yield return null;

            fTimer -= Time.deltaTime;
        }

        animator.SetBool("Hide", true);
        Hide();
    }
}
