/*
 * Runs the insurance offer panel for the local player. A RecvInsurance notice addressed to this
 * user fills in both players' cards and win percentages, the community cards and one toggle per
 * out card, then starts a countdown. Toggling outs or moving the slider recomputes the odds and
 * the compensation from the odds table. Confirming, refusing or the countdown running out
 * dispatches a SendInsurance HandResult and hides the panel. A premium offer locks the slider and
 * uses the fixed premium payout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using App.Resources;
using TALRAREL.Holdem;
using TALRAREL.Event;
using TALRAREL.Data;

public class Graphic_Insurance : Panel_Animation
{
    Master_Holdem _MM;

    [SerializeField]
    Text t_me_userName;
    [SerializeField]
    Text t_me_winPer;
    [SerializeField]
    Image[] i_my_cards;

    [SerializeField]
    Text t_underdog_userName;
    [SerializeField]
    Text t_underdog_winPer;
    [SerializeField]
    Image[] i_underdog_cards;

    [SerializeField]
    Image[] i_communityCards;

    [SerializeField]
    Text t_potMoney;

    [SerializeField]
    Toggle[] tg_selectCards;
    [SerializeField]
    Text t_Outs;
    [SerializeField]
    Text t_Odds;
    [SerializeField]
    Text[] t_insurance;

    [SerializeField]
    Text t_compensation;
    [SerializeField]
    Text t_myBetMoney;

    [SerializeField]
    Slider slider;
    [SerializeField]
    Text t_sl_min;
    [SerializeField]
    Text t_sl_max;

    [SerializeField]
    GameObject g_Timer;
    [SerializeField]
    Text t_Timer;
    [SerializeField]
    Image i_Timergauge;

    [SerializeField]
    GameObject premiumButtonDim;

    [SerializeField]
    Button b_Cancel;
    [SerializeField]
    Button b_Close;

    /// <summary>
    /// Odds multiplier indexed by the number of selected out cards, from 0 to 20; e.g. 4 outs give
    /// 8 and 10 outs give 2.5.
    /// </summary>
    private double[] _cardOdds_TYPE = { 0, 31, 16, 10, 8, 6, 5, 4, 3.5, 3, 2.5, 2.3, 2, 1.8, 1.6, 1.4, 1.3, 1.2, 1.1, 1, 0.8};

    /// <summary>
    /// Out cards from the latest notice, matched to the selection toggles by position; 0 marks an
    /// empty slot whose toggle is hidden.
    /// </summary>
    private int[] _recvedMyCards;
    /// <summary>
    /// Holds the player's bet money from the notice, not the pot; onClickBet moves the slider to
    /// it.
    /// </summary>
    private long _recvPotMoney;
    /// <summary>
    /// Pot amount from the notice; it sets the slider maximum and, divided by 100, its minimum.
    /// </summary>
    private long _recvTotalMaxBetMoney;
    private bool _recvIsPremium;
    private long _recvPremiumPayout;

    /// <summary>
    /// Value that the next select-all click gives to every visible toggle after the first; it flips
    /// on each click.
    /// </summary>
    private bool _bSelectAllCards = true;
    /// <summary>
    /// Running countdown coroutine, or null when none is running.
    /// </summary>
    private Coroutine _ieHideTimer = null;
    /// <summary>
    /// Must run before any notice arrives, because the handler reads _MM for seat names.
    /// </summary>
    public void BindInsuranceHoldem(Master_Holdem mm)
    {
        _MM = mm;

        mm.Events.AddListener<InsuranceNotice>(eHoldemEventType.RecvInsurance, Handle_RecvInsurance);
    }

    protected override void ResetState()
    {
    }

    private void Handle_RecvInsurance(InsuranceNotice data)
    {
        // Only notices for the local user open this panel; Graphic_InsuranceWaiting handles the
        // same event for other members.
        if (data.memberIndex != Global_Data.ServerInfo.UserIdx)
        {
            return;
        }

        _recvIsPremium = data.InsuranceBetInfoIsPremium == 1;
        _recvPremiumPayout = data.InsuranceBetInfoPremiumPayout;

        // A premium offer hides the cancel and close buttons and shows the dim object; when its
        // countdown runs out, it confirms rather than refuses.
        b_Cancel.gameObject.SetActive(!_recvIsPremium);
        b_Close.gameObject.SetActive(!_recvIsPremium);
        premiumButtonDim.SetActive(_recvIsPremium);

        _recvTotalMaxBetMoney = data.InsurancePotMoney;
        _recvPotMoney = data.InsuranceBetInfoBettedMoney;

        _recvedMyCards = data.InsuranceOutsCards;

        t_me_userName.text = Global_Data.ServerInfo.Nick;
        t_me_winPer.text = string.Format("{0:F2}", data.InsuranceMyWinPer) + "%";
        // The opponent's name comes from the seat whose UserIdx matches the opponent number in the
        // notice.
        t_underdog_userName.text = _MM.Data.Seats.ToList().Find(x => x.UserIdx == data.InsuranceOpponentClientNum).GetDisplayName();
        t_underdog_winPer.text = string.Format("{0:F2}", data.InsuranceOpponentWinPer) + "%";

        for (int i = 0; i < i_my_cards.Length; i++)
        {
            i_my_cards[i].sprite = Sprite_Holdem.GetCardSpriteByIndex(data.InsuranceMyAllRemainCards[i]);
        }

        for (int i = 0; i < i_underdog_cards.Length; i++)
        {
            i_underdog_cards[i].sprite = Sprite_Holdem.GetCardSpriteByIndex(data.InsuranceOpponentAllRemainCards[i]);
        }

        for (int i = 0; i < i_communityCards.Length; i++)
        {
            // 0 marks a community card that isn't dealt yet, so its slot is hidden.
            if(data.InsuranceCommunityRemainCards[i] == 0)
            {
                i_communityCards[i].gameObject.SetActive(false);
                continue;
            }
            i_communityCards[i].gameObject.SetActive(true);
            i_communityCards[i].sprite = Sprite_Holdem.GetCardSpriteByIndex(data.InsuranceCommunityRemainCards[i]);
        }

        t_potMoney.text = StringTable.GetString277() + HoldemUtility.FormatChipAmount(_recvTotalMaxBetMoney, false) + StringTable.GetString124();

        // Every existing out starts selected, so the first odds use the full count; e.g. 6 outs
        // show 6 of 6 with odds 5.
        for (int i = 0; i < tg_selectCards.Length; i++)
        {
            if(_recvedMyCards[i] == 0)
            {
                tg_selectCards[i].gameObject.SetActive(false);
                tg_selectCards[i].isOn = false;
            }
            else
            {
                tg_selectCards[i].gameObject.SetActive(true);
                tg_selectCards[i].image.sprite = Sprite_Holdem.GetCardSpriteByIndex(_recvedMyCards[i]);
                tg_selectCards[i].isOn = true;
            }
        }

        // set odds
        int activeCardCount = tg_selectCards.ToList().FindAll(x => x.gameObject.activeSelf).Count;
        int selectedCardCount = tg_selectCards.ToList().FindAll(x => x.isOn && x.gameObject.activeSelf).Count;
        t_Outs.text = selectedCardCount.ToString() + StringTable.GetString278() + activeCardCount.ToString();

        var odds = _cardOdds_TYPE[selectedCardCount];
        t_Odds.text = odds.ToString();

        SetInteractableCards();

        t_myBetMoney.text = HoldemUtility.FormatChipAmount(data.InsuranceBetInfoBettedMoney, false);

        // SetSlider must run before the compensation texts, because GetCompensation reads the
        // slider value it sets.
        SetSlider();

        foreach (Text t in t_insurance)
        {
            t.text = HoldemUtility.FormatChipAmount((long)GetCompensation(), false);
        }

        // On arrival, the non-premium compensation shows the pot, which equals the slider value
        // that SetSlider just set to its maximum.
        t_compensation.text = _recvIsPremium ? HoldemUtility.FormatChipAmount(_recvPremiumPayout, false) : HoldemUtility.FormatChipAmount(data.InsurancePotMoney, false);
        
        Commonsetting();

        // A countdown that is already running is kept, so a repeated notice doesn't restart it.
        if(_ieHideTimer == null){
            _ieHideTimer = StartCoroutine(proc_Timer(data.timeout));
        }
    }

    private void SetSlider()
    {
        if (!_recvIsPremium)
        {
            slider.interactable = true;
            // The minimum is 1% of the pot by integer division; e.g. a pot of 12,345 gives 123.
            slider.minValue = (float)(_recvTotalMaxBetMoney / 100);
            slider.maxValue = _recvTotalMaxBetMoney;

            t_sl_min.text = HoldemUtility.FormatChipAmount((long)(_recvTotalMaxBetMoney / 100), false);
            t_sl_max.text = HoldemUtility.FormatChipAmount((long)_recvTotalMaxBetMoney, false);

            slider.normalizedValue = 1f;
        }
        else
        {
            slider.interactable = false;
            t_sl_min.text = HoldemUtility.FormatChipAmount(_recvPremiumPayout, false);
            t_sl_max.text = HoldemUtility.FormatChipAmount(_recvPremiumPayout, false);

            // Premium: the slider can't be moved and both labels show the fixed payout, which
            // GetCompensation uses instead of the slider.
            slider.normalizedValue = 0f;
        }
    }

    #region SELECTION METHODS
    /// <summary>
    /// Toggle callback: recounts the visible, selected outs for the label and the odds, then
    /// re-locks the last selection and refreshes compensation through OnChangedSliderValue.
    /// </summary>
    public void OnChangedSelectCardCount()
    {
        // set odds
        int selectedCardCount = tg_selectCards.ToList().FindAll(x => x.isOn && x.gameObject.activeSelf).Count;
        int activeCardCount = tg_selectCards.ToList().FindAll(x => x.gameObject.activeSelf).Count;
        
        t_Outs.text = selectedCardCount.ToString() + StringTable.GetString278() + activeCardCount.ToString();

        var odds = _cardOdds_TYPE[selectedCardCount];
        t_Odds.text = odds.ToString();

        SetInteractableCards();

        OnChangedSliderValue();
    }

    /// <summary>
    /// Keeps at least one out selected. When exactly one visible toggle is on, it becomes
    /// non-interactable; any other count makes every toggle interactable again.
    /// </summary>
    private void SetInteractableCards()
    {
        var selectedCount = tg_selectCards.ToList().FindAll(i => i.isOn && i.gameObject.activeSelf).Count;

        if (selectedCount == 1)
        {
            var toggle = tg_selectCards.ToList().Find(i => i.isOn && i.gameObject.activeSelf);
            toggle.interactable = false;
        }
        else
        {
            foreach (Toggle t in tg_selectCards)
            {
                t.interactable = true;
            }
        }
    }

    /// <summary>
    /// Alternates between selecting every visible out and selecting only the first. Index 0 is set
    /// on either way, so the selection stays non-empty when it is visible.
    /// </summary>
    public void OnClickSelectCardAll()
    {
        for (int i = 0; i < tg_selectCards.Length; i++)
        {
            if (tg_selectCards[i].gameObject.activeSelf)
            {
                if (i == 0)
                {
                    tg_selectCards[i].isOn = true;
                }
                else
                {
                    tg_selectCards[i].isOn = _bSelectAllCards;
                }
            }
        }

        // invert
        _bSelectAllCards = !_bSelectAllCards;

        OnChangedSelectCardCount();
    }

    /// <summary>
    /// Slider callback, also reached from card changes; shows the slider amount, or the premium
    /// payout for a premium offer.
    /// </summary>
    public void OnChangedSliderValue()
    {        
        foreach (Text t in t_insurance)
        {
            t.text = HoldemUtility.FormatChipAmount((long)GetCompensation(), false);
        }

        t_compensation.text = _recvIsPremium ? HoldemUtility.FormatChipAmount(_recvPremiumPayout, false) : HoldemUtility.FormatChipAmount((long)slider.value, false);
    }

    /// <summary>
    /// Divides the insured amount by the odds for the selected outs, then adds that share divided
    /// by the odds for the unselected outs. E.g. slider 1000 with 4 of 6 outs selected: 1000/8 =
    /// 125, 125/16 = 7.8125, total 132.8125, shown as 132 after the cast to long. With all outs
    /// selected, the second part is 0.
    /// </summary>
    double GetCompensation()
    {
        var activeCardCount = tg_selectCards.ToList().FindAll(i => i.isOn && i.gameObject.activeSelf).Count;
        var totalCardCount = tg_selectCards.ToList().FindAll(i => i.gameObject.activeSelf).Count;

        // odds percentage = insurance / cardOdds[active card count]
        // bet percentage = odds persentage / cardOdds[total card count - active card]
        if (!_recvIsPremium)
        {
            var oddsPer = slider.value / _cardOdds_TYPE[activeCardCount];
            var betPer = activeCardCount == totalCardCount ? 0 : oddsPer / _cardOdds_TYPE[totalCardCount - activeCardCount];
            return oddsPer + betPer;
        }
        else
        {
            // Premium uses the fixed payout instead of the slider and returns 0 when no out is
            // selected.
            var premiumPayOutOddPer = activeCardCount == 0? 0 : _recvPremiumPayout / _cardOdds_TYPE[activeCardCount];
            var betPer = activeCardCount == totalCardCount ? 0 : premiumPayOutOddPer / _cardOdds_TYPE[totalCardCount - activeCardCount];
            return premiumPayOutOddPer + betPer;
        }
    }

    public void OnClickMin()
    {
        slider.value = slider.minValue;
    }

    public void OnClickMax()
    {
        slider.value = slider.maxValue;
    }
    
    public void OnClickHalf()
    {
        slider.value = slider.maxValue / 2;
    }

    public void onClickBet()
    {
        // Unity's Slider clamps the assigned value to its min and max.
        slider.value = (float)_recvPotMoney;
    }
    #endregion

    #region TIMER
    /// <summary>
    /// Counts down from the notice's timeout, showing whole seconds left and a gauge fill of the
    /// remaining fraction; e.g. 10 s with 2.5 s elapsed shows 7 and fill 0.75. At zero it confirms
    /// a premium offer and refuses any other. A timeout of 0 acts at once.
    /// </summary>
    IEnumerator proc_Timer(int totalSeconds)
    {
        float fTimer = totalSeconds;

        while (fTimer > 0f)
        {
            t_Timer.text = Math.Floor(fTimer).ToString();
            i_Timergauge.fillAmount = fTimer / (float)totalSeconds;
            fTimer -= Time.deltaTime;

            yield return null;
        }

        if (_recvIsPremium)
        {
            OnClickConfirm();
        }
        else
        {
            OnClickRefuse();
        }
    }
    #endregion

    #region UI
    /// <summary>
    /// Builds one entry per toggle: the card for a visible selected toggle, 0 otherwise. It then
    /// sorts descending so chosen cards come first; e.g. [12, 0, 30] becomes [30, 12, 0].
    /// </summary>
    private int[] GetSendedSelectCards()
    {
        List<int> list = new List<int>();

        for (int i = 0; i < tg_selectCards.Length; i++)
        {
            if (tg_selectCards[i].gameObject.activeSelf && tg_selectCards[i].isOn)
            {
                list.Add(_recvedMyCards[i]);
            }
            else
            {
                list.Add(0);
            }
        }

        list.Sort();
        list.Reverse();

        return list.ToArray();
    }

    /// <summary>
    /// Accepts with IsWinner true, the selected cards as Ranks and their count as Place. The
    /// countdown is stopped before dispatch so it can't send a second response.
    /// </summary>
    public void OnClickConfirm()
    {
        var sendData = new HandResult();
        sendData.IsWinner = true;
        sendData.Ranks = GetSendedSelectCards();
        sendData.Place = tg_selectCards.ToList().FindAll(i => i.isOn && i.gameObject.activeSelf).Count;
        sendData.Payout = _recvIsPremium ? _recvPremiumPayout : (long)slider.value;
        sendData.Refund = (long)GetCompensation();
        
        if(_ieHideTimer != null)
        {
            StopCoroutine(_ieHideTimer);
            _ieHideTimer = null;
        }

        _MM.Events.Dispatch(eHoldemEventType.SendInsurance, sendData);

        Hide();
    }

    /// <summary>
    /// Declines with IsWinner false, sending every received out card unfiltered and the slider
    /// amount even for a premium offer.
    /// </summary>
    public void OnClickRefuse()
    {
        var sendData = new HandResult();

        sendData.IsWinner = false;
        sendData.Ranks = _recvedMyCards;
        sendData.Place = tg_selectCards.ToList().FindAll(i => i.isOn && i.gameObject.activeSelf).Count;
        sendData.Payout = (long)slider.value;
        sendData.Refund = (long)GetCompensation();
        
        if(_ieHideTimer != null)
        {
            StopCoroutine(_ieHideTimer);
            _ieHideTimer = null;
        }
        
        _MM.Events.Dispatch(eHoldemEventType.SendInsurance, sendData);

        Hide();
    }
    #endregion
}
