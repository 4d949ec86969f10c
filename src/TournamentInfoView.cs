/*
 * Fills the Text fields of an information view from a GameInfoMessage and drives its countdown
 * texts with timer coroutines started through Global_UtilManager.Instance. Each of the five public
 * Apply methods runs the same sequence: write the fixed figures into the Text fields, then restart
 * the elapsed, registration, level and break timers, first stopping any handle left by an earlier
 * call. The methods differ in their string table entries and in the event they dispatch when
 * registration closes. All five share the four Coroutine fields and isRegisterOpen, so any method
 * may follow any other, and the registration-closed event depends on what the previous call left
 * behind. Timer completions report back through masterHoldem.Events.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using static Global_UtilManager;
using TALRAREL.Event;
using App.Resources;

/// <summary>
/// Every Text field is overwritten on each Apply call. The bool and Coroutine fields persist
/// between calls and carry state from one Apply call to the next, whichever of the five methods
/// made it.
/// </summary>
public class TournamentInfoView : MonoBehaviour{
    /// <summary>
    /// The Text fields are public serialized references set on the component. The top block of each
    /// Apply method writes to them without a null check, so each one must be assigned before the
    /// first call or that write throws a NullReferenceException.
    /// </summary>
    public Text t_flowTime; 
    public Text t_addRegisterTime;
    public Text t_currentLevel;
    /// <summary>
    /// Shows the nextLevelTimer countdown in both level branches. It counts omg seconds when omj is
    /// zero and omh seconds otherwise.
    /// </summary>
    public Text t_remainNextBlindTime;
    /// <summary>
    /// When omj is zero it shows the break countdown wrapped in a prefix and suffix. Otherwise, on
    /// every tick of nextLevelTimer, it is set to a fixed table string.
    /// </summary>
    public Text t_remainNextBreakTime;
    public Text t_myRank;
    public Text t_remainCounter;
    public Text t_currentBlind;
    public Text t_nextBlind;
    public Text t_currentAnte;
    public Text t_nextAnte;
    public Text t_minChip;
    public Text t_averageChip;
    public Text t_maxChip;
    public Text t_totalBuyins;
    public Text t_totalRebuy;
    public Text t_totalAddOn;
    /// <summary>
    /// Becomes true when an Apply call starts a registration timer because omi is non-zero. A later
    /// call with omi zero clears it and dispatches that method's closing event once. Example: calls
    /// with omi 300, then 0, then 0 dispatch on the second call only. The flag starts false, so a
    /// first call with omi zero dispatches nothing. The registration timer's own completion does
    /// not clear it.
    /// </summary>
    bool isRegisterOpen;

    /// <summary>
    /// Handles of the running timers, kept so the next Apply call can stop them before starting
    /// replacements. Without the stop, the old and new timers would both keep writing to the same
    /// Text.
    /// </summary>
    Coroutine flowTimer;
    Coroutine registerTimer;
    /// <summary>
    /// Holds either the omg level countdown or, when omj is non-zero, the omh countdown.
    /// </summary>
    Coroutine nextLevelTimer;
    /// <summary>
    /// Runs only when omj is zero. In the other branch it is stopped and left null.
    /// </summary>
    Coroutine breakTimer;

    /// <summary>
    /// Refreshes every field from tournamentInfo and restarts all timers. Closing registration from
    /// this method dispatches RecvGameStart. The other four methods repeat these steps with
    /// different strings and events.
    /// </summary>
    public void ApplyGameStartState(ProtocolMessages.GameInfoMessage tournamentInfo, TALRAREL.Holdem.Master_Holdem masterHoldem)
    {
        // An oml of zero selects one fixed table string. Any other value is appended to a prefix,
        // so an oml of 7 shows the prefix followed by 7.
        t_myRank.text = (tournamentInfo.oml == 0) ?       StringTable.CachedString7653() : StringTable.CachedString7652() + tournamentInfo.oml.ToString();
        // Joins omm and RoomSettings.AnteReentryCnt between three table strings. For example, omm
        // 1 with a count of 3 gives prefix, 1, separator, 3, suffix.
        t_remainCounter.text = StringTable.CachedString7654() + tournamentInfo.omm.ToString() + StringTable.CachedString7655() + masterHoldem.Data.RoomSettings.AnteReentryCnt.ToString() + StringTable.CachedString7656();
        // Both blind pairs put the two amounts through FormatChipAmount and join them with a table
        // separator. The ante fields below use a single formatted amount.
        t_currentBlind.text = HoldemUtility.FormatChipAmount( tournamentInfo.omo, false ) + StringTable.CachedString7657() + HoldemUtility.FormatChipAmount(tournamentInfo.omp, false);
        t_nextBlind.text = HoldemUtility.FormatChipAmount(tournamentInfo.omr, false) + StringTable.CachedString7658() + HoldemUtility.FormatChipAmount(tournamentInfo.oms, false);
        t_currentAnte.text = HoldemUtility.FormatChipAmount(tournamentInfo.omq, false);
        t_nextAnte.text = HoldemUtility.FormatChipAmount(tournamentInfo.omt, false);
        // Each chip figure is followed by its ratio to omp, formatted by a table format string.
        // Both operands are cast to float so the fraction survives: omu 250 with omp 200 gives
        // 1.25, where integer division would give 1. If omp is zero, float division yields
        // infinity, or NaN when the numerator is also zero, instead of throwing.
        t_minChip.text = HoldemUtility.FormatChipAmount(tournamentInfo.omu, false) + StringTable.CachedString7659() + ((float)tournamentInfo.omu / (float)tournamentInfo.omp).ToString(StringTable.CachedString7660()) + StringTable.CachedString7661();
        t_averageChip.text = HoldemUtility.FormatChipAmount(tournamentInfo.omw, false) + StringTable.CachedString7662() + ((float)tournamentInfo.omw / (float)tournamentInfo.omp).ToString(StringTable.CachedString7663()) + StringTable.CachedString7664();
        t_maxChip.text = HoldemUtility.FormatChipAmount(tournamentInfo.omv, false) + StringTable.CachedString7665() + ((float)tournamentInfo.omv / (float)tournamentInfo.omp).ToString(StringTable.CachedString7666()) + StringTable.CachedString7667();
        // The three totals are shown as plain integer strings, without chip formatting.
        t_totalBuyins.text = tournamentInfo.omx.ToString();
        t_totalRebuy.text = tournamentInfo.omy.ToString();
        t_totalAddOn.text = tournamentInfo.omz.ToString();

        // 경과 타이머
        if (this.flowTimer != null)
        {
            // The null check skips the stop on the first call, when no timer exists yet. The stop
            // goes through Instance, the same object StartTimerCoroutine is called on, and the
            // handle is cleared before the replacement is stored.
            Global_UtilManager.Instance.StopCoroutine(this.flowTimer);
            this.flowTimer = null;
        }
        // new TimeSpan(0, 0, omf) treats the whole count as seconds and normalizes it, so 3725
        // becomes 1 hour 2 minutes 5 seconds. This timer is the only one started with true, and it
        // passes null as the completion delegate, so nothing is dispatched when it ends.
        flowTimer = Instance.StartTimerCoroutine(true, new TimeSpan(0, 0, tournamentInfo.omf),
            delegate (ref TimeSpan timeSpan) {
                if (t_flowTime != null)
                {
                    this.t_flowTime.text = timeSpan.ToString(StringTable.CachedString7618());
                }
            },
            delegate (ref TimeSpan timeSpan) {
                if (t_flowTime != null)
                {
                    this.t_flowTime.text = timeSpan.ToString(StringTable.CachedString7618());
                }
            },
            null
        );

        // 추가등록 타이머
        if (registerTimer != null)
        {
            Instance.StopCoroutine(this.registerTimer);
            this.registerTimer = null;
        }
        // An omi of zero means no registration timer is started and a fixed string is shown
        // instead. The closing event fires only if the previous call left registration open.
        if (tournamentInfo.omi == 0)
        {
            this.t_addRegisterTime.text = StringTable.CachedString7668();
            if (this.isRegisterOpen)
            {
                this.isRegisterOpen = false;
                // Clearing the flag before dispatching means a repeated call with omi zero does
                // not send RecvGameStart again.
                masterHoldem.Events.Dispatch(TALRAREL.Event.eHoldemEventType.RecvGameStart);
            }
        } else
        {
            // The flag is set before the timer starts, so a later call with omi zero sees
            // registration as open and dispatches the closing event.
            this.isRegisterOpen = true;
            // omi is a count of seconds. For example, 90 becomes a TimeSpan of 1 minute 30 seconds
            // before the table format string is applied.
            registerTimer = Instance.StartTimerCoroutine(false, new TimeSpan(0, 0, tournamentInfo.omi),
                delegate (ref TimeSpan timeSpan) {
                    if (t_addRegisterTime != null)
                    {
                        this.t_addRegisterTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                },
                delegate (ref TimeSpan timeSpan) {
                    if (t_addRegisterTime != null)
                    {
                        this.t_addRegisterTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                },
                delegate(){
                    // When the registration countdown finishes, this shows the closing string and
                    // dispatches CloseReEntryPopup, whichever Apply method started the timer.
                    // isRegisterOpen stays true, so a later call with omi zero still sends that
                    // method's own closing event.
                    if (t_addRegisterTime != null) {
                        this.t_addRegisterTime.text = StringTable.CachedString7636();
                    }
                    masterHoldem.Events.Dispatch(TALRAREL.Event.eHoldemEventType.CloseReEntryPopup);
                    // The field is read when the delegate runs, not when it was created, so this
                    // stops whichever handle registerTimer holds at that moment. The field is not
                    // cleared here.
                    Instance.StopCoroutine(this.registerTimer);
                }
            );
        }

        // 다음 레벨 타이머
        if(nextLevelTimer != null)
        {
            // Both level timers are stopped before either branch runs. The omj non-zero branch
            // starts only nextLevelTimer and would otherwise leave an earlier breakTimer running.
            Instance.StopCoroutine(this.nextLevelTimer);
            this.nextLevelTimer = null;
        }
        if (breakTimer != null)
        {
            Instance.StopCoroutine(this.breakTimer);
            this.breakTimer = null;
        }

        // An omj of zero shows level omk and runs separate level and break countdowns. Any other
        // value shows a fixed level string and runs a single countdown.
        if (tournamentInfo.omj == 0)
        {
            this.t_currentLevel.text = StringTable.CachedString7669() + tournamentInfo.omk.ToString();
            // 블라인드 타이머
            this.nextLevelTimer = Instance.StartTimerCoroutine(false, new TimeSpan(0, 0, tournamentInfo.omg),
                delegate (ref TimeSpan timeSpan) {
                    // The level countdown writes only the remaining time. Its Text is checked on
                    // each tick for the same destroyed-object reason as the elapsed timer.
                    if (t_remainNextBlindTime != null)
                    {
                        this.t_remainNextBlindTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                },
                delegate (ref TimeSpan timeSpan) {
                    if (t_remainNextBlindTime != null)
                    {
                        this.t_remainNextBlindTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                },
                delegate()
                {
				    // When the omg countdown ends, this dispatches SendGameTourInfo on
				    // masterHoldem.Events. It then stops the handle read from the field at that
				    // moment.
				    masterHoldem.Events.Dispatch(TALRAREL.Event.eHoldemEventType.SendGameTourInfo);
                    Instance.StopCoroutine(this.nextLevelTimer);
                }
            );
            // 휴식 타이머
            this.breakTimer = Instance.StartTimerCoroutine(false, new TimeSpan(0, 0, tournamentInfo.omh),
                delegate (ref TimeSpan timeSpan) {
                    // The break countdown is placed between two table strings, as prefix,
                    // formatted time, suffix. The time format is the same one every other
                    // countdown uses.
                    if (t_remainNextBreakTime != null)
                    {
                        this.t_remainNextBreakTime.text = StringTable.CachedString7622() + timeSpan.ToString(StringTable.CachedString7618()) + StringTable.CachedString7623();
                    }
                },
                delegate (ref TimeSpan timeSpan) {
                    if (t_remainNextBreakTime != null)
                    {
                        this.t_remainNextBreakTime.text = StringTable.CachedString7622() + timeSpan.ToString(StringTable.CachedString7618()) + StringTable.CachedString7623();
                    }
                },
                delegate()
                {
				    // The break timer ends with the same SendGameTourInfo dispatch. With omj zero
				    // the event is sent once for each of the two countdowns that finishes, so it
				    // may be sent twice.
				    masterHoldem.Events.Dispatch(TALRAREL.Event.eHoldemEventType.SendGameTourInfo);
                    Instance.StopCoroutine(this.breakTimer);
                }
            );
        }
        else
        {
            // In this branch breakTimer stays null. The omh countdown is shown in
            // t_remainNextBlindTime, while t_remainNextBreakTime gets a constant string.
            this.t_currentLevel.text = StringTable.CachedString7670();

            // 휴식 시간을 우선
            this.nextLevelTimer = Instance.StartTimerCoroutine(false, new TimeSpan(0, 0, tournamentInfo.omh),
                delegate (ref TimeSpan timeSpan) {
                    // The two Text fields are checked separately, so a destroyed break Text does
                    // not stop the blind Text from updating.
                    if (t_remainNextBlindTime != null)
                    {
                        this.t_remainNextBlindTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                    // The same constant is written again on every tick and in both per-tick
                    // delegates. The break Text therefore shows it for as long as this timer runs.
                    if (t_remainNextBreakTime != null)
                    {
                        this.t_remainNextBreakTime.text = StringTable.GetString127();
                    }
                },
                delegate (ref TimeSpan timeSpan) {
                    if (t_remainNextBlindTime != null)
                    {
                        this.t_remainNextBlindTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                    if (t_remainNextBreakTime != null)
                    {
                        this.t_remainNextBreakTime.text = StringTable.GetString127();
                    }
                },
                delegate()
                {
				    // When the omh countdown ends, this dispatches SendGameTourInfo, as in the
				    // other branch, and stops the handle currently stored in nextLevelTimer.
				    masterHoldem.Events.Dispatch(TALRAREL.Event.eHoldemEventType.SendGameTourInfo);
                    Instance.StopCoroutine(this.nextLevelTimer);
                }
            );
        }
    }
    
    /// <summary>
    /// Runs the same steps as ApplyGameStartState with its own table entries. Closing registration
    /// from this method dispatches RecvPostBlindT1.
    /// </summary>
    public void ApplyPostBlindState(ProtocolMessages.GameInfoMessage tournamentInfo, TALRAREL.Holdem.Master_Holdem masterHoldem)
    {
        // The rank and counter use the same layout as the first method, with a fixed string for an
        // oml of zero and prefix plus value otherwise.
        t_myRank.text = (tournamentInfo.oml == 0) ?        StringTable.CachedString7672() : StringTable.CachedString7671() + tournamentInfo.oml.ToString();
        t_remainCounter.text = StringTable.CachedString7673() + tournamentInfo.omm.ToString() + StringTable.CachedString7674() + masterHoldem.Data.RoomSettings.AnteReentryCnt.ToString() + StringTable.CachedString7675();
        t_currentBlind.text = HoldemUtility.FormatChipAmount( tournamentInfo.omo, false ) + StringTable.CachedString7676() + HoldemUtility.FormatChipAmount(tournamentInfo.omp, false);
        t_nextBlind.text = HoldemUtility.FormatChipAmount(tournamentInfo.omr, false) + StringTable.CachedString7677() + HoldemUtility.FormatChipAmount(tournamentInfo.oms, false);
        t_currentAnte.text = HoldemUtility.FormatChipAmount(tournamentInfo.omq, false);
        t_nextAnte.text = HoldemUtility.FormatChipAmount(tournamentInfo.omt, false);
        // The same float ratio against omp, so an omp of zero gives infinity or NaN here too.
        t_minChip.text = HoldemUtility.FormatChipAmount(tournamentInfo.omu, false) + StringTable.CachedString7678() + ((float)tournamentInfo.omu / (float)tournamentInfo.omp).ToString(StringTable.CachedString7679()) + StringTable.CachedString7680();
        t_averageChip.text = HoldemUtility.FormatChipAmount(tournamentInfo.omw, false) + StringTable.CachedString7681() + ((float)tournamentInfo.omw / (float)tournamentInfo.omp).ToString(StringTable.CachedString7682()) + StringTable.CachedString7683();
        t_maxChip.text = HoldemUtility.FormatChipAmount(tournamentInfo.omv, false) + StringTable.CachedString7684() + ((float)tournamentInfo.omv / (float)tournamentInfo.omp).ToString(StringTable.CachedString7685()) + StringTable.CachedString7686();
        t_totalBuyins.text = tournamentInfo.omx.ToString();
        t_totalRebuy.text = tournamentInfo.omy.ToString();
        t_totalAddOn.text = tournamentInfo.omz.ToString();

        // 경과 타이머
        if (this.flowTimer != null)
        {
            Global_UtilManager.Instance.StopCoroutine(this.flowTimer);
            this.flowTimer = null;
        }
        // The elapsed timer restarts from the omf in the message on every call, rather than
        // continuing from the previous handle.
        flowTimer = Instance.StartTimerCoroutine(true, new TimeSpan(0, 0, tournamentInfo.omf),
            delegate (ref TimeSpan timeSpan) {
                if (t_flowTime != null)
                {
                    this.t_flowTime.text = timeSpan.ToString(StringTable.CachedString7618());
                }
            },
            delegate (ref TimeSpan timeSpan) {
                if (t_flowTime != null)
                {
                    this.t_flowTime.text = timeSpan.ToString(StringTable.CachedString7618());
                }
            },
            null
        );

        // 추가등록 타이머
        if (registerTimer != null)
        {
            Instance.StopCoroutine(this.registerTimer);
            this.registerTimer = null;
        }
        // RecvPostBlindT1 is sent only on the open-to-closed transition tracked by isRegisterOpen,
        // and any of the five methods may have set that flag.
        if (tournamentInfo.omi == 0)
        {
            this.t_addRegisterTime.text = StringTable.CachedString7687();
            if (this.isRegisterOpen)
            {
                this.isRegisterOpen = false;
                // The flag is cleared first, so a second call with omi zero sends nothing.
                masterHoldem.Events.Dispatch(TALRAREL.Event.eHoldemEventType.RecvPostBlindT1);
            }
        }
        else
        {
            // The flag is set before the timer starts, as in the first method.
            this.isRegisterOpen = true;
            registerTimer = Instance.StartTimerCoroutine(false, new TimeSpan(0, 0, tournamentInfo.omi),
                delegate (ref TimeSpan timeSpan) {
                    if (t_addRegisterTime != null)
                    {
                        this.t_addRegisterTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                },
                delegate (ref TimeSpan timeSpan) {
                    if (t_addRegisterTime != null)
                    {
                        this.t_addRegisterTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                },
                delegate(){
                    // On completion the dispatched event is still CloseReEntryPopup, not
                    // RecvPostBlindT1. Which event fires therefore depends on whether registration
                    // closed by countdown or by a message.
                    if (t_addRegisterTime != null) {
                        this.t_addRegisterTime.text = StringTable.CachedString7636();
                    }
                    masterHoldem.Events.Dispatch(TALRAREL.Event.eHoldemEventType.CloseReEntryPopup);
                    // This stops whatever registerTimer holds when the countdown ends.
                    Instance.StopCoroutine(this.registerTimer);
                }
            );
        }

        // 다음 레벨 타이머
        if(nextLevelTimer != null)
        {
            // Stopping both level handles first lets either branch below start with no leftover
            // timer.
            Instance.StopCoroutine(this.nextLevelTimer);
            this.nextLevelTimer = null;
        }
        if (breakTimer != null)
        {
            Instance.StopCoroutine(this.breakTimer);
            this.breakTimer = null;
        }

        // The level branching follows ApplyGameStartState, keyed on omj, with omk shown after a
        // prefix.
        if (tournamentInfo.omj == 0)
        {
            this.t_currentLevel.text = StringTable.CachedString7688() + tournamentInfo.omk.ToString();
            // 블라인드 타이머
            this.nextLevelTimer = Instance.StartTimerCoroutine(false, new TimeSpan(0, 0, tournamentInfo.omg),
                delegate (ref TimeSpan timeSpan) {
                    if (t_remainNextBlindTime != null)
                    {
                        this.t_remainNextBlindTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                },
                delegate (ref TimeSpan timeSpan) {
                    if (t_remainNextBlindTime != null)
                    {
                        this.t_remainNextBlindTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                },
                delegate()
                {
				    // Ending the omg countdown dispatches SendGameTourInfo.
				    masterHoldem.Events.Dispatch(TALRAREL.Event.eHoldemEventType.SendGameTourInfo);
                    Instance.StopCoroutine(this.nextLevelTimer);
                }
            );
            // 휴식 타이머
            this.breakTimer = Instance.StartTimerCoroutine(false, new TimeSpan(0, 0, tournamentInfo.omh),
                delegate (ref TimeSpan timeSpan) {
                    // The break text uses the same prefix and suffix strings as the other four
                    // methods.
                    if (t_remainNextBreakTime != null)
                    {
                        this.t_remainNextBreakTime.text = StringTable.CachedString7622() + timeSpan.ToString(StringTable.CachedString7618()) + StringTable.CachedString7623();
                    }
                },
                delegate (ref TimeSpan timeSpan) {
                    if (t_remainNextBreakTime != null)
                    {
                        this.t_remainNextBreakTime.text = StringTable.CachedString7622() + timeSpan.ToString(StringTable.CachedString7618()) + StringTable.CachedString7623();
                    }
                },
                delegate()
                {
				    // Ending the omh countdown dispatches SendGameTourInfo as well.
				    masterHoldem.Events.Dispatch(TALRAREL.Event.eHoldemEventType.SendGameTourInfo);
                    Instance.StopCoroutine(this.breakTimer);
                }
            );
        }
        else
        {
            // With a non-zero omj, only nextLevelTimer runs, counting omh seconds. The break Text
            // holds a constant.
            this.t_currentLevel.text = StringTable.CachedString7689();

            // 휴식 시간을 우선
            this.nextLevelTimer = Instance.StartTimerCoroutine(false, new TimeSpan(0, 0, tournamentInfo.omh),
                delegate (ref TimeSpan timeSpan) {
                    // Each Text is written only if it still exists.
                    if (t_remainNextBlindTime != null)
                    {
                        this.t_remainNextBlindTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                    if (t_remainNextBreakTime != null)
                    {
                        this.t_remainNextBreakTime.text = StringTable.GetString127();
                    }
                },
                delegate (ref TimeSpan timeSpan) {
                    if (t_remainNextBlindTime != null)
                    {
                        this.t_remainNextBlindTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                    if (t_remainNextBreakTime != null)
                    {
                        this.t_remainNextBreakTime.text = StringTable.GetString127();
                    }
                },
                delegate()
                {
				    // When this single countdown ends, this dispatches SendGameTourInfo and stops
				    // the current nextLevelTimer handle.
				    masterHoldem.Events.Dispatch(TALRAREL.Event.eHoldemEventType.SendGameTourInfo);
                    Instance.StopCoroutine(this.nextLevelTimer);
                }
            );
        }
    }

    /// <summary>
    /// Repeats the same steps but reuses shared table entries for several pieces. Closing
    /// registration from this method dispatches CloseReEntryPopup, the same event the registration
    /// timer sends when it finishes.
    /// </summary>
    public void ApplyReEntryPopupState(ProtocolMessages.GameInfoMessage tournamentInfo, TALRAREL.Holdem.Master_Holdem masterHoldem)
    {
        // An oml of zero selects GetString345. Otherwise the value follows a cached prefix.
        t_myRank.text = (tournamentInfo.oml == 0) ?       StringTable.GetString345() : StringTable.CachedString7690() + tournamentInfo.oml.ToString();
        // GetString386 is the separator here and in both blind pairs below, so all three pairs
        // share one separator string.
        t_remainCounter.text = StringTable.CachedString7691() + tournamentInfo.omm.ToString() + StringTable.GetString386() + masterHoldem.Data.RoomSettings.AnteReentryCnt.ToString() + StringTable.GetString124();
        t_currentBlind.text = HoldemUtility.FormatChipAmount( tournamentInfo.omo, false ) + StringTable.GetString386() + HoldemUtility.FormatChipAmount(tournamentInfo.omp, false);
        t_nextBlind.text = HoldemUtility.FormatChipAmount(tournamentInfo.omr, false) + StringTable.GetString386() + HoldemUtility.FormatChipAmount(tournamentInfo.oms, false);
        t_currentAnte.text = HoldemUtility.FormatChipAmount(tournamentInfo.omq, false);
        t_nextAnte.text = HoldemUtility.FormatChipAmount(tournamentInfo.omt, false);
        // All three chip lines share GetString266, GetString269 as the ratio format, and
        // CachedString7623. The ratio is the same float division against omp.
        t_minChip.text = HoldemUtility.FormatChipAmount(tournamentInfo.omu, false) + StringTable.GetString266() + ((float)tournamentInfo.omu / (float)tournamentInfo.omp).ToString(StringTable.GetString269()) + StringTable.CachedString7623();
        t_averageChip.text = HoldemUtility.FormatChipAmount(tournamentInfo.omw, false) + StringTable.GetString266() + ((float)tournamentInfo.omw / (float)tournamentInfo.omp).ToString(StringTable.GetString269()) + StringTable.CachedString7623();
        t_maxChip.text = HoldemUtility.FormatChipAmount(tournamentInfo.omv, false) + StringTable.GetString266() + ((float)tournamentInfo.omv / (float)tournamentInfo.omp).ToString(StringTable.GetString269()) + StringTable.CachedString7623();
        t_totalBuyins.text = tournamentInfo.omx.ToString();
        t_totalRebuy.text = tournamentInfo.omy.ToString();
        t_totalAddOn.text = tournamentInfo.omz.ToString();

        // 경과 타이머
        if (this.flowTimer != null)
        {
            Global_UtilManager.Instance.StopCoroutine(this.flowTimer);
            this.flowTimer = null;
        }
        // The elapsed timer restarts from omf, after the stop above.
        flowTimer = Instance.StartTimerCoroutine(true, new TimeSpan(0, 0, tournamentInfo.omf),
            delegate (ref TimeSpan timeSpan) {
                if (t_flowTime != null)
                {
                    this.t_flowTime.text = timeSpan.ToString(StringTable.CachedString7618());
                }
            },
            delegate (ref TimeSpan timeSpan) {
                if (t_flowTime != null)
                {
                    this.t_flowTime.text = timeSpan.ToString(StringTable.CachedString7618());
                }
            },
            null
        );

        // 추가등록 타이머
        if (registerTimer != null)
        {
            Instance.StopCoroutine(this.registerTimer);
            this.registerTimer = null;
        }
        // An omi of zero shows the closing text directly and sends the close event only on the
        // transition from open.
        if (tournamentInfo.omi == 0)
        {
            // This is CachedString7636, the same string the registration timer shows on
            // completion. Both ways of closing registration therefore leave the same text.
            this.t_addRegisterTime.text = StringTable.CachedString7636();
            if (this.isRegisterOpen)
            {
                this.isRegisterOpen = false;
				// CloseReEntryPopup is sent whether registration ends by countdown or by a message
				// with omi zero. The message path sends it only when isRegisterOpen was true.
				masterHoldem.Events.Dispatch(TALRAREL.Event.eHoldemEventType.CloseReEntryPopup);
            }
        }
        else
        {
            // Marking registration open here lets a later call of any Apply method with omi zero
            // send its own closing event.
            this.isRegisterOpen = true;
            registerTimer = Instance.StartTimerCoroutine(false, new TimeSpan(0, 0, tournamentInfo.omi),
                delegate (ref TimeSpan timeSpan) {
                    if (t_addRegisterTime != null)
                    {
                        this.t_addRegisterTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                },
                delegate (ref TimeSpan timeSpan) {
                    if (t_addRegisterTime != null)
                    {
                        this.t_addRegisterTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                },
                delegate(){
                    // The completion writes the same closing string as the omi zero path above.
                    if (t_addRegisterTime != null) {
                        this.t_addRegisterTime.text = StringTable.CachedString7636();
                    }
                    masterHoldem.Events.Dispatch(TALRAREL.Event.eHoldemEventType.CloseReEntryPopup);
                    // This reads the field at completion time, as in the other methods.
                    Instance.StopCoroutine(this.registerTimer);
                }
            );
        }

        // 다음 레벨 타이머
        if(nextLevelTimer != null)
        {
            // Both level handles are cleared before branching on omj.
            Instance.StopCoroutine(this.nextLevelTimer);
            this.nextLevelTimer = null;
        }
        if (breakTimer != null)
        {
            Instance.StopCoroutine(this.breakTimer);
            this.breakTimer = null;
        }

        // When omj is zero, both the omg and the omh countdowns run.
        if (tournamentInfo.omj == 0)
        {
            this.t_currentLevel.text = StringTable.CachedString7692() + tournamentInfo.omk.ToString();
            // 블라인드 타이머
            this.nextLevelTimer = Instance.StartTimerCoroutine(false, new TimeSpan(0, 0, tournamentInfo.omg),
                delegate (ref TimeSpan timeSpan) {
                    if (t_remainNextBlindTime != null)
                    {
                        this.t_remainNextBlindTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                },
                delegate (ref TimeSpan timeSpan) {
                    if (t_remainNextBlindTime != null)
                    {
                        this.t_remainNextBlindTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                },
                delegate()
                {
				    // This dispatches SendGameTourInfo when the level countdown ends.
				    masterHoldem.Events.Dispatch(TALRAREL.Event.eHoldemEventType.SendGameTourInfo);
                    Instance.StopCoroutine(this.nextLevelTimer);
                }
            );
            // 휴식 타이머
            this.breakTimer = Instance.StartTimerCoroutine(false, new TimeSpan(0, 0, tournamentInfo.omh),
                delegate (ref TimeSpan timeSpan) {
                    // The break countdown is wrapped in CachedString7622 and CachedString7623.
                    if (t_remainNextBreakTime != null)
                    {
                        this.t_remainNextBreakTime.text = StringTable.CachedString7622() + timeSpan.ToString(StringTable.CachedString7618()) + StringTable.CachedString7623();
                    }
                },
                delegate (ref TimeSpan timeSpan) {
                    if (t_remainNextBreakTime != null)
                    {
                        this.t_remainNextBreakTime.text = StringTable.CachedString7622() + timeSpan.ToString(StringTable.CachedString7618()) + StringTable.CachedString7623();
                    }
                },
                delegate()
                {
				    masterHoldem.Events.Dispatch(TALRAREL.Event.eHoldemEventType.SendGameTourInfo);
                    Instance.StopCoroutine(this.breakTimer);
                }
            );
        }
        else
        {
            // When omj is non-zero, the fixed level string replaces the omk display.
            this.t_currentLevel.text = StringTable.CachedString7693();

            // 휴식 시간을 우선
            this.nextLevelTimer = Instance.StartTimerCoroutine(false, new TimeSpan(0, 0, tournamentInfo.omh),
                delegate (ref TimeSpan timeSpan) {
                    // The omh countdown goes into the blind Text, and the break Text gets
                    // GetString127 on each tick.
                    if (t_remainNextBlindTime != null)
                    {
                        this.t_remainNextBlindTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                    if (t_remainNextBreakTime != null)
                    {
                        this.t_remainNextBreakTime.text = StringTable.GetString127();
                    }
                },
                delegate (ref TimeSpan timeSpan) {
                    if (t_remainNextBlindTime != null)
                    {
                        this.t_remainNextBlindTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                    if (t_remainNextBreakTime != null)
                    {
                        this.t_remainNextBreakTime.text = StringTable.GetString127();
                    }
                },
                delegate()
                {
				    // This dispatches SendGameTourInfo when the single omh countdown ends.
				    masterHoldem.Events.Dispatch(TALRAREL.Event.eHoldemEventType.SendGameTourInfo);
                    Instance.StopCoroutine(this.nextLevelTimer);
                }
            );
        }
    }

    /// <summary>
    /// Repeats the same steps with its own table entries. Closing registration from this method
    /// dispatches OnClickJoinT1.
    /// </summary>
    public void ApplyJoinState(ProtocolMessages.GameInfoMessage tournamentInfo, TALRAREL.Holdem.Master_Holdem masterHoldem)
    {
        // The rank text comes from the oml value, or from a fixed string when oml is zero.
        t_myRank.text = (tournamentInfo.oml == 0) ?       StringTable.CachedString7695() : StringTable.CachedString7694() + tournamentInfo.oml.ToString();
        t_remainCounter.text = StringTable.CachedString7696() + tournamentInfo.omm.ToString() + StringTable.CachedString7697() + masterHoldem.Data.RoomSettings.AnteReentryCnt.ToString() + StringTable.CachedString7698();
        t_currentBlind.text = HoldemUtility.FormatChipAmount( tournamentInfo.omo, false ) + StringTable.CachedString7699() + HoldemUtility.FormatChipAmount(tournamentInfo.omp, false);
        t_nextBlind.text = HoldemUtility.FormatChipAmount(tournamentInfo.omr, false) + StringTable.CachedString7700() + HoldemUtility.FormatChipAmount(tournamentInfo.oms, false);
        t_currentAnte.text = HoldemUtility.FormatChipAmount(tournamentInfo.omq, false);
        t_nextAnte.text = HoldemUtility.FormatChipAmount(tournamentInfo.omt, false);
        // The chip ratios use float division by omp, so omw 3000 with omp 200 shows a ratio of 15
        // in the table format.
        t_minChip.text = HoldemUtility.FormatChipAmount(tournamentInfo.omu, false) + StringTable.CachedString7701() + ((float)tournamentInfo.omu / (float)tournamentInfo.omp).ToString(StringTable.CachedString7702()) + StringTable.CachedString7703();
        t_averageChip.text = HoldemUtility.FormatChipAmount(tournamentInfo.omw, false) + StringTable.CachedString7704() + ((float)tournamentInfo.omw / (float)tournamentInfo.omp).ToString(StringTable.CachedString7705()) + StringTable.CachedString7706();
        t_maxChip.text = HoldemUtility.FormatChipAmount(tournamentInfo.omv, false) + StringTable.CachedString7707() + ((float)tournamentInfo.omv / (float)tournamentInfo.omp).ToString(StringTable.CachedString7708()) + StringTable.CachedString7709();
        t_totalBuyins.text = tournamentInfo.omx.ToString();
        t_totalRebuy.text = tournamentInfo.omy.ToString();
        t_totalAddOn.text = tournamentInfo.omz.ToString();

        // 경과 타이머
        if (this.flowTimer != null)
        {
            Global_UtilManager.Instance.StopCoroutine(this.flowTimer);
            this.flowTimer = null;
        }
        // The elapsed timer is restarted from omf with no completion action.
        flowTimer = Instance.StartTimerCoroutine(true, new TimeSpan(0, 0, tournamentInfo.omf),
            delegate (ref TimeSpan timeSpan) {
                if (t_flowTime != null)
                {
                    this.t_flowTime.text = timeSpan.ToString(StringTable.CachedString7618());
                }
            },
            delegate (ref TimeSpan timeSpan) {
                if (t_flowTime != null)
                {
                    this.t_flowTime.text = timeSpan.ToString(StringTable.CachedString7618());
                }
            },
            null
        );

        // 추가등록 타이머
        if (registerTimer != null)
        {
            Instance.StopCoroutine(this.registerTimer);
            this.registerTimer = null;
        }
        // An omi of zero shows CachedString7710 and may send the closing event.
        if (tournamentInfo.omi == 0)
        {
            this.t_addRegisterTime.text = StringTable.CachedString7710();
            if (this.isRegisterOpen)
            {
                this.isRegisterOpen = false;
                // OnClickJoinT1 goes out only when the previous call left registration open. A
                // first call with omi zero leaves isRegisterOpen false and sends nothing.
                masterHoldem.Events.Dispatch(TALRAREL.Event.eHoldemEventType.OnClickJoinT1);
            }
        }
        else
        {
            // The flag is set before starting the omi countdown.
            this.isRegisterOpen = true;
            registerTimer = Instance.StartTimerCoroutine(false, new TimeSpan(0, 0, tournamentInfo.omi),
                delegate (ref TimeSpan timeSpan) {
                    if (t_addRegisterTime != null)
                    {
                        this.t_addRegisterTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                },
                delegate (ref TimeSpan timeSpan) {
                    if (t_addRegisterTime != null)
                    {
                        this.t_addRegisterTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                },
                delegate(){
                    // When the countdown finishes, this shows the common closing string and sends
                    // CloseReEntryPopup rather than OnClickJoinT1.
                    if (t_addRegisterTime != null) {
                        this.t_addRegisterTime.text = StringTable.CachedString7636();
                    }
                    masterHoldem.Events.Dispatch(TALRAREL.Event.eHoldemEventType.CloseReEntryPopup);
                    Instance.StopCoroutine(this.registerTimer);
                }
            );
        }

        // 다음 레벨 타이머
        if(nextLevelTimer != null)
        {
            Instance.StopCoroutine(this.nextLevelTimer);
            this.nextLevelTimer = null;
        }
        if (breakTimer != null)
        {
            Instance.StopCoroutine(this.breakTimer);
            this.breakTimer = null;
        }

        // Same omj split: zero runs two countdowns, any other value runs one.
        if (tournamentInfo.omj == 0)
        {
            this.t_currentLevel.text = StringTable.CachedString7711() + tournamentInfo.omk.ToString();
            // 블라인드 타이머
            this.nextLevelTimer = Instance.StartTimerCoroutine(false, new TimeSpan(0, 0, tournamentInfo.omg),
                delegate (ref TimeSpan timeSpan) {
                    if (t_remainNextBlindTime != null)
                    {
                        this.t_remainNextBlindTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                },
                delegate (ref TimeSpan timeSpan) {
                    if (t_remainNextBlindTime != null)
                    {
                        this.t_remainNextBlindTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                },
                delegate()
                {
				    // This dispatches SendGameTourInfo when the omg countdown ends.
				    masterHoldem.Events.Dispatch(TALRAREL.Event.eHoldemEventType.SendGameTourInfo);
                    Instance.StopCoroutine(this.nextLevelTimer);
                }
            );
            // 휴식 타이머
            this.breakTimer = Instance.StartTimerCoroutine(false, new TimeSpan(0, 0, tournamentInfo.omh),
                delegate (ref TimeSpan timeSpan) {
                    if (t_remainNextBreakTime != null)
                    {
                        this.t_remainNextBreakTime.text = StringTable.CachedString7622() + timeSpan.ToString(StringTable.CachedString7618()) + StringTable.CachedString7623();
                    }
                },
                delegate (ref TimeSpan timeSpan) {
                    if (t_remainNextBreakTime != null)
                    {
                        this.t_remainNextBreakTime.text = StringTable.CachedString7622() + timeSpan.ToString(StringTable.CachedString7618()) + StringTable.CachedString7623();
                    }
                },
                delegate()
                {
				    // This dispatches SendGameTourInfo when the omh break countdown ends.
				    masterHoldem.Events.Dispatch(TALRAREL.Event.eHoldemEventType.SendGameTourInfo);
                    Instance.StopCoroutine(this.breakTimer);
                }
            );
        }
        else
        {
            // With a non-zero omj, the level Text shows a fixed string and breakTimer stays null.
            this.t_currentLevel.text = StringTable.CachedString7712();

            // 휴식 시간을 우선
            this.nextLevelTimer = Instance.StartTimerCoroutine(false, new TimeSpan(0, 0, tournamentInfo.omh),
                delegate (ref TimeSpan timeSpan) {
                    if (t_remainNextBlindTime != null)
                    {
                        this.t_remainNextBlindTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                    if (t_remainNextBreakTime != null)
                    {
                        this.t_remainNextBreakTime.text = StringTable.GetString127();
                    }
                },
                delegate (ref TimeSpan timeSpan) {
                    if (t_remainNextBlindTime != null)
                    {
                        this.t_remainNextBlindTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                    if (t_remainNextBreakTime != null)
                    {
                        this.t_remainNextBreakTime.text = StringTable.GetString127();
                    }
                },
                delegate()
                {
				    // This dispatches SendGameTourInfo when the single countdown ends.
				    masterHoldem.Events.Dispatch(TALRAREL.Event.eHoldemEventType.SendGameTourInfo);
                    Instance.StopCoroutine(this.nextLevelTimer);
                }
            );
        }
    }

    /// <summary>
    /// Repeats the same steps with its own table entries. Like ApplyGameStartState, closing
    /// registration dispatches RecvGameStart.
    /// </summary>
    public void ApplyDefaultState(ProtocolMessages.GameInfoMessage tournamentInfo, TALRAREL.Holdem.Master_Holdem masterHoldem)
    {
        // The rank text follows the same rule as the other methods: a fixed string for an oml of
        // zero, prefix plus value otherwise.
        t_myRank.text = (tournamentInfo.oml == 0) ?       StringTable.CachedString7714() : StringTable.CachedString7713() + tournamentInfo.oml.ToString();
        t_remainCounter.text = StringTable.CachedString7715() + tournamentInfo.omm.ToString() + StringTable.CachedString7716() + masterHoldem.Data.RoomSettings.AnteReentryCnt.ToString() + StringTable.CachedString7717();
        t_currentBlind.text = HoldemUtility.FormatChipAmount( tournamentInfo.omo, false ) + StringTable.CachedString7718() + HoldemUtility.FormatChipAmount(tournamentInfo.omp, false);
        t_nextBlind.text = HoldemUtility.FormatChipAmount(tournamentInfo.omr, false) + StringTable.CachedString7719() + HoldemUtility.FormatChipAmount(tournamentInfo.oms, false);
        t_currentAnte.text = HoldemUtility.FormatChipAmount(tournamentInfo.omq, false);
        t_nextAnte.text = HoldemUtility.FormatChipAmount(tournamentInfo.omt, false);
        // The ratio is the same float division, so an omp of zero gives infinity or NaN rather
        // than an exception.
        t_minChip.text = HoldemUtility.FormatChipAmount(tournamentInfo.omu, false) + StringTable.CachedString7720() + ((float)tournamentInfo.omu / (float)tournamentInfo.omp).ToString(StringTable.CachedString7721()) + StringTable.CachedString7722();
        t_averageChip.text = HoldemUtility.FormatChipAmount(tournamentInfo.omw, false) + StringTable.CachedString7723() + ((float)tournamentInfo.omw / (float)tournamentInfo.omp).ToString(StringTable.CachedString7724()) + StringTable.CachedString7725();
        t_maxChip.text = HoldemUtility.FormatChipAmount(tournamentInfo.omv, false) + StringTable.CachedString7726() + ((float)tournamentInfo.omv / (float)tournamentInfo.omp).ToString(StringTable.CachedString7727()) + StringTable.CachedString7728();
        t_totalBuyins.text = tournamentInfo.omx.ToString();
        t_totalRebuy.text = tournamentInfo.omy.ToString();
        t_totalAddOn.text = tournamentInfo.omz.ToString();

        // 경과 타이머
        if (this.flowTimer != null)
        {
            Global_UtilManager.Instance.StopCoroutine(this.flowTimer);
            this.flowTimer = null;
        }
        // The elapsed timer restarts from omf. Its stop and restart follow the same order as the
        // other methods, so only one elapsed timer writes to t_flowTime.
        flowTimer = Instance.StartTimerCoroutine(true, new TimeSpan(0, 0, tournamentInfo.omf),
            delegate (ref TimeSpan timeSpan) {
                if (t_flowTime != null)
                {
                    this.t_flowTime.text = timeSpan.ToString(StringTable.CachedString7618());
                }
            },
            delegate (ref TimeSpan timeSpan) {
                if (t_flowTime != null)
                {
                    this.t_flowTime.text = timeSpan.ToString(StringTable.CachedString7618());
                }
            },
            null
        );

        // 추가등록 타이머
        if (registerTimer != null)
        {
            Instance.StopCoroutine(this.registerTimer);
            this.registerTimer = null;
        }
        // An omi of zero shows CachedString7729, and the event fires only on the transition from
        // open.
        if (tournamentInfo.omi == 0)
        {
            this.t_addRegisterTime.text = StringTable.CachedString7729();
            if (this.isRegisterOpen)
            {
                this.isRegisterOpen = false;
                // The flag is cleared before dispatching, so repeated calls with omi zero send
                // RecvGameStart once.
                masterHoldem.Events.Dispatch(TALRAREL.Event.eHoldemEventType.RecvGameStart);
            }
        }
        else
        {
            // The flag is set before the registration timer starts.
            this.isRegisterOpen = true;
            registerTimer = Instance.StartTimerCoroutine(false, new TimeSpan(0, 0, tournamentInfo.omi),
                delegate (ref TimeSpan timeSpan) {
                    if (t_addRegisterTime != null)
                    {
                        this.t_addRegisterTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                },
                delegate (ref TimeSpan timeSpan) {
                    if (t_addRegisterTime != null)
                    {
                        this.t_addRegisterTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                },
                delegate(){
                    // When the countdown finishes, this shows the common closing string and sends
                    // CloseReEntryPopup.
                    if (t_addRegisterTime != null) {
                        this.t_addRegisterTime.text = StringTable.CachedString7636();
                    }
                    masterHoldem.Events.Dispatch(TALRAREL.Event.eHoldemEventType.CloseReEntryPopup);
                    Instance.StopCoroutine(this.registerTimer);
                }
            );
        }

        // 다음 레벨 타이머
        if(nextLevelTimer != null)
        {
            Instance.StopCoroutine(this.nextLevelTimer);
            this.nextLevelTimer = null;
        }
        if (breakTimer != null)
        {
            Instance.StopCoroutine(this.breakTimer);
            this.breakTimer = null;
        }

        // Same omj split as the other four methods.
        if (tournamentInfo.omj == 0)
        {
            // Level omk is appended to a table prefix.
            this.t_currentLevel.text = StringTable.CachedString7730() + tournamentInfo.omk.ToString();

            // 블라인드 타이머
            this.nextLevelTimer = Instance.StartTimerCoroutine(false, new TimeSpan(0, 0, tournamentInfo.omg),
                delegate (ref TimeSpan timeSpan) {
                    if (t_remainNextBlindTime != null)
                    {
                        this.t_remainNextBlindTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                },
                delegate (ref TimeSpan timeSpan) {
                    if (t_remainNextBlindTime != null)
                    {
                        this.t_remainNextBlindTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                },
                delegate()
                {
				    // This dispatches SendGameTourInfo when the level countdown ends.
				    masterHoldem.Events.Dispatch(TALRAREL.Event.eHoldemEventType.SendGameTourInfo);
                    Instance.StopCoroutine(this.nextLevelTimer);
                }
            );
            // 휴식 타이머
            this.breakTimer = Instance.StartTimerCoroutine(false, new TimeSpan(0, 0, tournamentInfo.omh),
                delegate (ref TimeSpan timeSpan) {
                    if (t_remainNextBreakTime != null)
                    {
                        this.t_remainNextBreakTime.text = StringTable.CachedString7622() + timeSpan.ToString(StringTable.CachedString7618()) + StringTable.CachedString7623();
                    }
                },
                delegate (ref TimeSpan timeSpan) {
                    if (t_remainNextBreakTime != null)
                    {
                        this.t_remainNextBreakTime.text = StringTable.CachedString7622() + timeSpan.ToString(StringTable.CachedString7618()) + StringTable.CachedString7623();
                    }
                },
				delegate(){
					// This dispatches SendGameTourInfo when the break countdown ends.
					masterHoldem.Events.Dispatch(TALRAREL.Event.eHoldemEventType.SendGameTourInfo);
					Instance.StopCoroutine(this.breakTimer);
				}
            );
        }
        else
        {
            // The fixed level string is used when omj is non-zero.
            this.t_currentLevel.text = StringTable.CachedString7731();

            // 휴식 시간을 우선
            this.nextLevelTimer = Instance.StartTimerCoroutine(false, new TimeSpan(0, 0, tournamentInfo.omh),
                delegate (ref TimeSpan timeSpan) {
                    // The omh countdown goes into the blind Text while the break Text holds
                    // GetString127.
                    if (t_remainNextBlindTime != null)
                    {
                        this.t_remainNextBlindTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                    if (t_remainNextBreakTime != null)
                    {
                        this.t_remainNextBreakTime.text = StringTable.GetString127();
                    }
                },
                delegate (ref TimeSpan timeSpan) {
                    if (t_remainNextBlindTime != null)
                    {
                        this.t_remainNextBlindTime.text = timeSpan.ToString(StringTable.CachedString7618());
                    }
                    if (t_remainNextBreakTime != null)
                    {
                        this.t_remainNextBreakTime.text = StringTable.GetString127();
                    }
                },
				delegate(){
					// This dispatches SendGameTourInfo when the single omh countdown ends, then
					// stops the handle in nextLevelTimer.
					masterHoldem.Events.Dispatch(TALRAREL.Event.eHoldemEventType.SendGameTourInfo);
					Instance.StopCoroutine(this.nextLevelTimer);
				}
            );
        }
    }
}
