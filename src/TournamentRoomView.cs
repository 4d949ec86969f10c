/*
 * Fills a tournament detail panel from a TournamentRoomInfo: a status label and color, a start or
 * registration time, a live timer, and the buy-in, prize, blind, re-entry, add-on, rebuy and speed
 * details. The status value picks one of four layouts, each of which may start timer coroutines on
 * the shared global manager. The handles are kept so the next call can stop those timers before it
 * starts new ones. When a countdown reaches zero, events ask for fresh room info.
 */
using System;
using DG.Tweening;
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using UnityEngine;
using UnityEngine.UI;
using Global = Global_UtilManager;

public class TournamentRoomView : MonoBehaviour
{
    public Text t_targetTimeTitle;
    public Text t_targetTime;
    public Text t_buyin;
    public Text t_user;
    public Color[] colorStatus;
    public Text t_status;
    public Image i_statusBg;
    public Text t_statusTitle;
    public Text t_remainTime;

    public Text t_totalWinPrize;
    public Text t_startChip;
    public Text t_gameType;
    public Text t_minMaxUser;
    public Text t_currentBlind;
    public Text t_blindLevelUp;
    public Text t_breakTime;
    public Text t_retry;

    public GameObject[] icons;
    public Text t_addOn;
    public Text t_rebuy;
    public Text t_gameSpeed;
    public Text t_register;

    /// <summary>
    /// leftTimeCoroutine drives t_remainTime in each timed case, while leftTimeCoroutine2 drives
    /// the start countdown in t_targetTime during late registration.
    /// </summary>
    Coroutine leftTimeCoroutine;
    Coroutine leftTimeCoroutine2;

    public GameObject g_timeIco;

    public void ShowTournamentInfo(TournamentRoomInfo info)
    {
        if (leftTimeCoroutine != null)
            Global.Instance.StopCoroutine(leftTimeCoroutine);
        leftTimeCoroutine = null;

        if (leftTimeCoroutine2 != null)
            Global.Instance.StopCoroutine(leftTimeCoroutine2);
        leftTimeCoroutine2 = null;

        // Join is the status kept when statusview matches no case; then only the common details
        // below are refreshed, and the status texts keep their previous values.
        StatusType statusView = StatusType.Join;
        switch (info.statusview)
        {
        // 신청기간
        case 0:
            // A tick is 100 ns, so 36,000,000,000 ticks are one hour: a start less than an hour
            // away marks registration as urgent.
            if (DateTime.Parse(info.StartTime).Ticks - DateTime.UtcNow.Ticks < 36000000000)
                statusView = StatusType.RegisteringHurry;
            else
                statusView = StatusType.Registering;

            if (info.isjoin > 0)
                t_status.text = StringTable.GetRegisteredStatus();
            else
                t_status.text = StringTable.GetRegisterableStatus();

            t_statusTitle.text = StringTable.GetRegisterTimeTitle();
            // The date format from the string table is first filled with Global_Data.domain, then
            // applied to the start time converted to local time.
            t_targetTime.text = DateTime.Parse(info.StartTime).ToLocalTime().ToString(string.Format(StringTable.GetDateTimeFormat(), Global_Data.domain));

            g_timeIco.SetActive(true);

            // Counts down to StartTime, with both callbacks writing the same text; at zero the
            // panel requests updated room info and then closes.
            leftTimeCoroutine = Global.Instance.StartTimerCoroutine(false, new TimeSpan(DateTime.Parse(info.StartTime).Ticks - DateTime.UtcNow.Ticks), (ref System.TimeSpan ts) =>
            {
                if (t_remainTime != null)
                    t_remainTime.text = (ts.Days > 0 ? ts.Days.ToString() + StringTable.GetDaySuffix() : StringTable.GetString127()) + ts.ToString(StringTable.GetTimeFormat());
            },
            (ref System.TimeSpan ts) =>
            {
                if (t_remainTime != null)
                    t_remainTime.text = (ts.Days > 0 ? ts.Days.ToString() + StringTable.GetDaySuffix() : StringTable.GetString127()) + ts.ToString(StringTable.GetTimeFormat());
            },
            () =>
            {
                GlobalEventSystem.Instance.Dispatch(eEventType.TourRoomInfoUpdateT1, info);
                GlobalEventSystem.Instance.Dispatch(eEventType.CloseTournamentInfo);

            });
            break;

        // 추가등록
        case 1:
            statusView = StatusType.AddRegistering;

            if (info.isjoin > 0)
                t_status.text = StringTable.GetAddRegisteredStatus();
            else
                t_status.text = StringTable.GetAddRegisterableStatus();

            t_statusTitle.text = StringTable.GetAddRegisterTimeTitle();

            // 10,000,000 ticks make one second, so this countdown ends addsign seconds after
            // StartTime; with addsign 1800 it ends 30 minutes after the start.
            leftTimeCoroutine2 = Global.Instance.StartTimerCoroutine(false, new TimeSpan((DateTime.Parse(info.StartTime).Ticks) + (10000000L * info.addsign) - DateTime.UtcNow.Ticks), (ref System.TimeSpan ts) =>
            {
                if (t_targetTime != null)
                {
                    t_targetTimeTitle.text = StringTable.GetStartInTitle();
                    t_targetTime.text = ts.ToString(StringTable.GetTimeFormat());
                    g_timeIco.SetActive(false);
                }
            },
            (ref System.TimeSpan ts) =>
            {
                if (t_targetTime != null)
                {
                    t_targetTimeTitle.text = StringTable.GetStartInTitle();
                    t_targetTime.text = ts.ToString(StringTable.GetTimeFormat());
                    g_timeIco.SetActive(false);
                }
            },
            () =>
            {
                GlobalEventSystem.Instance.Dispatch(eEventType.TourRoomInfoUpdateT1, info);
            });

            // This timer starts from the time elapsed since StartTime and passes true, where the
            // countdowns pass false; it has no completion action.
            leftTimeCoroutine = Global.Instance.StartTimerCoroutine(true, new TimeSpan(DateTime.UtcNow.Ticks - DateTime.Parse(info.StartTime).Ticks), (ref System.TimeSpan ts) =>
            {
                if (t_remainTime != null)
                    t_remainTime.text = ts.ToString(StringTable.GetTimeFormat());
            },
            (ref System.TimeSpan ts) =>
            {
                if (t_remainTime != null)
                    t_remainTime.text = ts.ToString(StringTable.GetTimeFormat());
            },
            null);
            break;

        // 진행중
        case 2: //진행중
            statusView = StatusType.Proceeding;

            t_status.text = StringTable.GetProceedingStatus();
            t_statusTitle.text = StringTable.GetAddRegisterTimeTitle();
            // While the game runs, the target time shows the placeholder string and no countdown
            // runs for it.
            t_targetTime.text = StringTable.GetString127();

            leftTimeCoroutine = Global.Instance.StartTimerCoroutine(true, new TimeSpan(DateTime.UtcNow.Ticks - DateTime.Parse(info.StartTime).Ticks), (ref System.TimeSpan ts) =>
            {
                if (t_remainTime != null)
                    t_remainTime.text = (ts.Days > 0 ? ts.Days.ToString() + StringTable.GetDaySuffix() : StringTable.GetString127()) + ts.ToString(StringTable.GetTimeFormat());
            },
            (ref System.TimeSpan ts) =>
            {
                if (t_remainTime != null)
                    t_remainTime.text = (ts.Days > 0 ? ts.Days.ToString() + StringTable.GetDaySuffix() : StringTable.GetString127()) + ts.ToString(StringTable.GetTimeFormat());
            },
            null);

            break;

        // 시작하기 전
        case 5:
            // This case starts no timer and shows fixed local times: the registration start as the
            // target time and the game start in t_remainTime.
            statusView = StatusType.NotStartYet;

            t_status.text = StringTable.GetBeforeStartStatus();
            t_statusTitle.text = StringTable.GetProceedTimeTitle();
            t_targetTimeTitle.text = StringTable.GetStartTimeTitle();
            t_targetTime.text = DateTime.Parse(info.RegStartTime).ToLocalTime().ToString(string.Format(StringTable.GetDateTimeFormat(), Global_Data.domain));
            g_timeIco.SetActive(false);
            t_remainTime.text = DateTime.Parse(info.StartTime).ToLocalTime().ToString(string.Format(StringTable.GetStartDateFormat(), Global_Data.domain));
            break;
        }

        // A failure flag overrides whatever status the switch chose, for both the text and the
        // colors set below.
        if (info.fail > 0)
        {
            statusView = StatusType.Fail;
            t_status.text = StringTable.GetRegisterFailStatus();
        }

        // colorStatus is indexed by the StatusType value, so it needs an entry for each status
        // that can be reached here, including Fail.
        i_statusBg.color = colorStatus[(int)statusView];
        t_status.color = colorStatus[(int)statusView];
        // Late registration reuses the Proceeding color for the title and timer texts, while the
        // status badge keeps its own color.
        t_statusTitle.color = colorStatus[(int)statusView == (int)StatusType.AddRegistering ? (int)(StatusType.Proceeding) : (int)statusView];
        t_remainTime.color = colorStatus[(int)statusView == (int)StatusType.AddRegistering ? (int)(StatusType.Proceeding) : (int)statusView];

        // BuyIn arrives as a string; a parsed value of 0 shows the free text instead of an amount.
        t_buyin.text = StringTable.GetBuyInLabel() + (long.Parse(info.BuyIn) == 0 ? StringTable.GetFreeText() : HoldemUtility.FormatChipAmount(long.Parse(info.BuyIn), false));
        t_user.text = StringTable.GetUserCountLabel() + info.usercount.ToString() + StringTable.GetUserCountSuffix();
        // TotalPrize is parsed as a double and rounded down, so 1500.9 is formatted as 1500.
        t_totalWinPrize.text = StringTable.GetTotalPrizeLabel() + HoldemUtility.FormatChipAmount((long)Math.Floor(double.Parse(info.TotalPrize)), false) + StringTable.GetPrizeSuffix();

        // For BuyinType 2 the prize line is replaced with the prize ticket's name.
        if (info.BuyinType == 2)
        {
            t_totalWinPrize.text = StringTable.GetTicketPrizeLabel() + info.PrizeTicketName + StringTable.GetPrizeSuffix();
        }
        t_startChip.text = HoldemUtility.FormatChipAmount(info.startchip, false);

        t_gameType.text = StringTable.GetGameTypeText();
        t_minMaxUser.text = StringTable.GetMatchingPlayersLabel() + info.minuser.ToString() + StringTable.GetRangeSeparator() + info.maxuser.ToString();

        t_currentBlind.text = info.blindlevel.ToString() + StringTable.GetBlindLevelSuffix() + info.SmallBlind.ToString() + StringTable.GetString278() + info.BigBlind.ToString() + StringTable.GetString266() + info.Ante.ToString() + StringTable.GetAnteSuffix();
        // Integer division drops the remainder, e.g. a blindleveltime of 330 shows as 5.
        t_blindLevelUp.text = StringTable.GetBlindLevelUpLabel() + info.blindleveltime / 60 + StringTable.GetMinuteSuffix();
        t_breakTime.text = StringTable.GetBreakTimeLabel() + info.breaktime + StringTable.GetBreakTimeMiddle() + info.breaktimerest + StringTable.GetBreakTimeSuffix();
        if (info.reentry > 0)
        {
            t_retry.text = info.reentry.ToString() + StringTable.GetReentryTimesSuffix();
        }
        else
        {
            t_retry.text = StringTable.GetNoReentryText(); 
        }

        // icons[0] and icons[1] appear only when add-ons or rebuys are allowed, and a count of 0
        // makes the text fall back to the placeholder string; icons[2], for speed, is always
        // shown.
        icons[0].SetActive(info.AddCnt > 0);
        t_addOn.text = info.AddCnt > 0 ? HoldemUtility.FormatChipAmount(info.AddonBuyIn, false) + StringTable.GetString266() + HoldemUtility.FormatChipAmount(info.AddonChip, false) + StringTable.GetExtraCountLabel() + info.AddCnt.ToString() + StringTable.GetExtraCountSuffix() : StringTable.GetString127();
        icons[1].SetActive(info.RebuyCnt > 0);
        t_rebuy.text = info.RebuyCnt > 0 ? HoldemUtility.FormatChipAmount(info.RebuyBuyIn, false) + StringTable.GetString266() + HoldemUtility.FormatChipAmount(info.RebuyChip, false) + StringTable.GetExtraCountLabel() + info.RebuyCnt.ToString() + StringTable.GetExtraCountSuffix() : StringTable.GetString127();
        icons[2].SetActive(true);
        // Only speeds 30, 20 and 15 map to slow, normal and fast; any other value leaves the
        // previous speed text in place.
        if (info.speed == 30)
        {
            t_gameSpeed.text = StringTable.GetSpeedSlowText();
        }
        else if (info.speed == 20)
        {
            t_gameSpeed.text = StringTable.GetSpeedNormalText();
        }
        else if (info.speed == 15)
        {
            t_gameSpeed.text = StringTable.GetSpeedFastText();
        }
    }
}
