/*
 * Drives the table's shared upper UI layer for a hold'em game: it listens on masterHoldem's event
 * bus, animates the five community cards for each street, plays the showdown and hand-rank
 * animations, shows insurance outs, routes dialog and history data to popups, and hands off by
 * dispatching follow-up events once each animation's wait ends. SetMaster must run before
 * RegisterEvents, since every handler reads masterHoldem. Community cards on the table are tracked
 * in holdem_cards, which is filled only by CommunityUpdate and cleared by init_Jokbo_True. The
 * street, showdown and finish handlers share the coroutine fields, so that a new hand or a finish
 * can stop an animation still running.
 */
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Network;
using TALRAREL.Sound;
using Newtonsoft.Json.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace TALRAREL.Holdem
{
    public class Panel_HoldemUp : MonoBehaviour
    {
        /// <summary>
        /// Set once through SetMaster; every handler and coroutine reads game data, sound and the
        /// event bus through it.
        /// </summary>
        protected Master_Holdem masterHoldem;

        [SerializeField]
        private Graphic_ButtonPopup graphic_commonOneButtonPopup;
        [SerializeField]
        private Graphic_ButtonPopup graphic_commonTwoButtonPopup;
        [SerializeField]
        private Graphic_NoButtonPopup graphic_commonNoButtonPopup;

        [SerializeField]
        public Graphic_MenuPanel graphic_menuPanel;
        [SerializeField]
        private Graphic_BuyInPopup graphic_buyinPopup;
        [SerializeField]
        private Graphic_AutoRebuyPopup graphic_autoRebuyPopup;
        [SerializeField]
        private Graphic_HoldemHistoryPopup graphic_HoldemHistory;
        [SerializeField]
        private Graphic_HoldemHistoryPopup graphic_HoldemHistoryAnte;
        [SerializeField]
        private Graphic_ActionPanel graphic_actionPanel;
        [SerializeField]
        private Graphic_AddChipPopup graphic_addChipPopup;
        [SerializeField]
        private Graphic_SettingPopup graphic_settingPopup;
        [SerializeField]
        private Graphic_EmoticonPopup graphic_emoticonPopup;
        [SerializeField]
        private Panel_UserHUD panel_UserHUD;
        [SerializeField]
        private Graphic_GameChart graphic_GameChart;
        [SerializeField]
        private Graphic_Insurance graphic_insurancePopup;
        [SerializeField]
        private Graphic_InsuranceWaiting graphic_insuranceWaitingPopup;
        [SerializeField]
        private Graphic_InsurancePayout graphic_insurancePayoutPopup;
        [SerializeField]
        private Panel_Jackpot panel_BadbeatJackpot;
        [SerializeField]
        private Graphic_FriendInvitePopup graphic_FriendInvitePopup;
        [SerializeField]
        private Animator ani_tablecard;
        [SerializeField]
        private Graphic_HoldemCard[] graphic_tableCards;
        [SerializeField]
        private Animator ani_showdown;
        [SerializeField]
        private Animator ani_jokbo;
        [SerializeField]
        private Image i_jokbo;
        [SerializeField]
        private GameObject outsContent;
        [SerializeField]
        private Image[] i_outs;
        [SerializeField]
        private GameObject g_insurancePremium;
        [SerializeField]
        private Text t_premium;
        [SerializeField]
        private Graphic_JackpotBanner graphic_jackpotBanner;
        [SerializeField]
        private Graphic_JackpotWinning graphic_jackpotWinning;
        [SerializeField]
        private Graphic_SeatLeftPopup graphic_seatleft;
        [SerializeField]
        private Button btn_Forecheck;
        [SerializeField]
        private Button btn_AutoFold;
        /// <summary>
        /// Handles of coroutines still running, kept so that RecvGameInit, RecvGameSpectate and
        /// RecvFinish can stop them; each is set back to null once stopped.
        /// </summary>
        private Coroutine endcard_Coroutine;
        private Coroutine showdown_CoRoutine;
        /// <summary>
        /// Last history list received for this room; only its first entry's Idx is compared, to
        /// decide whether a detail request is needed. Reset on room entry.
        /// </summary>
        private HistoryInfo[] _cashedHistory = null;
        private Coroutine _listUpdate;

        /// <summary>
        /// Cached yield instructions, reused by the coroutines instead of allocating a new
        /// WaitForSeconds on each yield.
        /// </summary>
        private WaitForSeconds Wait1 = new WaitForSeconds(1f);
        private WaitForSeconds Wait0_5 = new WaitForSeconds(0.5f);
        private WaitForSeconds Wait1_2 = new WaitForSeconds(1.2f);
        private WaitForSeconds Wait0_6 = new WaitForSeconds(0.6f);
        private WaitForSeconds Wait0_1 = new WaitForSeconds(0.1f);
        private WaitForSeconds Wait1_1 = new WaitForSeconds(1.1f);
        private WaitForSeconds Wait1_2_2 = new WaitForSeconds(1.2f);
        private WaitForSeconds Wait2 = new WaitForSeconds(2f);
        private WaitForSeconds Wait0_4 = new WaitForSeconds(0.4f);
        private WaitForSeconds Wait0_1_2 = new WaitForSeconds(0.1f);
        private WaitForSeconds Wait2_5 = new WaitForSeconds(2.5f);

        /// <summary>
        /// Community card graphics currently shown, in the order CommunityUpdate added them; at
        /// most five. Later code treats list index j as table slot j, so cards must be added in
        /// slot order.
        /// </summary>
        private List<Graphic_HoldemCard> holdem_cards = new List<Graphic_HoldemCard>();

        /// <summary>
        /// The table's menu button.
        /// </summary>
        public void OnClickMenu()
        {
            masterHoldem.Events.Dispatch(eHoldemEventType.OnClickMenu);
        }

        /// <summary>
        /// Must be called before RegisterEvents, which dereferences masterHoldem on its first line.
        /// </summary>
        public void SetMaster(Master_Holdem _master)
        {
            masterHoldem = _master;
        }

        /// <summary>
        /// Subscribes the handlers to their bus events, then passes masterHoldem on to each child
        /// panel or popup. The null-conditional calls let any child left unassigned in the
        /// Inspector be skipped.
        /// </summary>
        public virtual void RegisterEvents()
        {
            masterHoldem.Events.AddListener(eHoldemEventType.OnUpdateCardType, CardTypeSystemEventFunc);
            masterHoldem.Events.AddListener(eHoldemEventType.OnUpdateCardBack, CardBackSystemEventFunc);
            masterHoldem.Events.AddListener(eHoldemEventType.RecvRoomIntoRoomMake, RecvRoomIntoRoomMake);
            masterHoldem.Events.AddListener(eHoldemEventType.RecvGameInit, RecvGameInit);
            masterHoldem.Events.AddListener(eHoldemEventType.RecvGameSpectate, RecvGameSpectate);
            masterHoldem.Events.AddListener(eHoldemEventType.RecvFlop, RecvFlop);
            masterHoldem.Events.AddListener(eHoldemEventType.RecvTurn, RecvTurn);
            masterHoldem.Events.AddListener(eHoldemEventType.RecvRiver, RecvRiver);
            masterHoldem.Events.AddListener(eHoldemEventType.RecvShowdown, RecvShowdown);
            masterHoldem.Events.AddListener(eHoldemEventType.RecvShowdown_EndCardOpen, RecvShowdown_EndCardOpen);
            masterHoldem.Events.AddListener<int>(eHoldemEventType.RecvFinishT1, RecvFinish);
            masterHoldem.Events.AddListener(eHoldemEventType.SendFinish, init_Jokbo_True);
            masterHoldem.Events.AddListener<DialogOptions>(eHoldemEventType.OneButtonT1, OneButtonT1);
            masterHoldem.Events.AddListener<DialogOptions>(eHoldemEventType.TwoButtonT1, TwoButtonT1);
            masterHoldem.Events.AddListener<DialogOptions>(eHoldemEventType.NoButtonT1, NoButtonT1);
            masterHoldem.Events.AddListener(eHoldemEventType.LoadHistory, LoadHistory);
            masterHoldem.Events.AddListener(eHoldemEventType.OnClickHistory, OnClickHistory);
            masterHoldem.Events.AddListener<InsuranceResult>(eHoldemEventType.RecvInsuranceResult, RecvInsuranceResult);

            graphic_buyinPopup?.Initialize(masterHoldem);
            graphic_actionPanel?.Initialize(masterHoldem);
            graphic_menuPanel?.PopUp_Construct(masterHoldem);
            graphic_addChipPopup?.Initialize(masterHoldem);
            graphic_settingPopup?.PopUp_Construct(masterHoldem);
            graphic_emoticonPopup?.PopUp_Construct(masterHoldem);
            graphic_autoRebuyPopup?.Initialize(masterHoldem);
            graphic_HoldemHistory?.Graphic_Construct(masterHoldem);
            graphic_HoldemHistoryAnte?.Graphic_Construct(masterHoldem);
            panel_UserHUD?.BindHoldem(masterHoldem);
            graphic_insurancePopup?.BindInsuranceHoldem(masterHoldem);
            graphic_insuranceWaitingPopup?.BindWaitingHoldem(masterHoldem);
            graphic_insurancePayoutPopup?.BindPayoutHoldem(masterHoldem);
            graphic_GameChart?.Initialize(masterHoldem);
            panel_BadbeatJackpot?.Construct(masterHoldem);
            graphic_FriendInvitePopup?.SetHoldem(masterHoldem);
            graphic_jackpotWinning?.Graphic_Construct(masterHoldem);
            graphic_seatleft?.Graphic_Construct(masterHoldem);
        }

        /// <summary>
        /// Redraws each shown card with the sprite for the CommunityCards value at the same list
        /// index, so a change of card style reaches cards already on the table.
        /// </summary>
        private void CardTypeSystemEventFunc()
        {
            int idx = 0;
            foreach (Graphic_HoldemCard tCard in holdem_cards)
            {
                tCard.UpdateImg(Sprite_Holdem.GetCardSpriteByIndex(masterHoldem.Data.CommunityCards[idx++]));
            }
        }

        /// <summary>
        /// Same redraw as for card type, run when the card back setting changes.
        /// </summary>
        private void CardBackSystemEventFunc()
        {
            int idx = 0;
            foreach (Graphic_HoldemCard tCard in holdem_cards)
            {
                tCard.UpdateImg(Sprite_Holdem.GetCardSpriteByIndex(masterHoldem.Data.CommunityCards[idx++]));
            }
        }

        /// <summary>
        /// On room entry, closes the child popups and resets the action panels; clearing the
        /// history cache forces the next history reply to fetch its details again.
        /// </summary>
        private void RecvRoomIntoRoomMake()
        {
            graphic_buyinPopup?.Hide(null);
            graphic_actionPanel?.ResetActionPanels();
            graphic_menuPanel?.Hide();
            graphic_addChipPopup?.Hide(null);
            graphic_settingPopup?.Hide(null);
            graphic_emoticonPopup?.Hide(null);
            _cashedHistory = null;
        }

        /// <summary>
        /// New hand: stops every tracked coroutine first, so a showdown or finish routine from the
        /// last hand cannot dispatch follow-up events into the new one.
        /// </summary>
        private void RecvGameInit()
        {
            if (_listUpdate != null)
            {
                StopCoroutine(_listUpdate);
                _listUpdate = null;
            }

            if (showdown_CoRoutine != null)
            {
                StopCoroutine(showdown_CoRoutine);
                showdown_CoRoutine = null;
            }
            if (endcard_Coroutine != null)
            {
                StopCoroutine(endcard_Coroutine);
                endcard_Coroutine = null;
            }

            // Puts the table-card animator back to its lowered state before the cards are
            // released.
            ani_tablecard.SetBool("Down", true);
            ani_tablecard.SetBool("Skip", false);
            foreach (Graphic_HoldemCard tCard in holdem_cards)
            {
                tCard.Released();
            }
            holdem_cards = new List<Graphic_HoldemCard>();
            // Repeats the animator and card reset above, and also hides the insurance outs and the
            // premium.
            init_Jokbo_True();
        }

        /// <summary>
        /// Same reset as RecvGameInit, for a client that joins to watch a hand already in progress.
        /// </summary>
        private void RecvGameSpectate()
        {
            if (_listUpdate != null)
            {
                StopCoroutine(_listUpdate);
                _listUpdate = null;
            }

            if (showdown_CoRoutine != null)
            {
                StopCoroutine(showdown_CoRoutine);
                showdown_CoRoutine = null;
            }
            if (endcard_Coroutine != null)
            {
                StopCoroutine(endcard_Coroutine);
                endcard_Coroutine = null;
            }

            ani_tablecard.SetBool("Down", true);
            ani_tablecard.SetBool("Skip", false);
            foreach (Graphic_HoldemCard tCard in holdem_cards)
            {
                tCard.Released();
            }
            holdem_cards = new List<Graphic_HoldemCard>();
            init_Jokbo_True();

            // Shows every community card already dealt; CommunityUpdate skips slots whose value is
            // 0 or less, so for example only slots 0 to 2 appear when the flop is out.
            for (int i = 0; i < 5; i++)
            {
                CommunityUpdate(i, false);
            }
        }



        /// <summary>
        /// The flop coroutine's handle is not stored, unlike the showdown and end-card routines.
        /// </summary>
        private void RecvFlop()
        {
            StartCoroutine(RecvFlop_AniRoutine());
        }

        /// <summary>
        /// Reveals slots 0 to 2 with Skip false, waits one second for the animation, then
        /// dispatches RecvFlop_EndCard so the next step waits for the cards.
        /// </summary>
        IEnumerator RecvFlop_AniRoutine()
        {
            for (int i = 0; i < 3; i++)
            {
                CommunityUpdate(i, false);
            }

            yield return Wait1;

            masterHoldem.Events.Dispatch(eHoldemEventType.RecvFlop_EndCard);
        }



        private void RecvTurn()
        {
            StartCoroutine(RecvTurn_AniRoutine());
        }

        /// <summary>
        /// Reveals slot 3 and dispatches RecvTurn_EndCard after 0.5 seconds.
        /// </summary>
        IEnumerator RecvTurn_AniRoutine()
        {
            CommunityUpdate(3, false);

            yield return Wait0_5;

            masterHoldem.Events.Dispatch(eHoldemEventType.RecvTurn_EndCard);
        }

        private void RecvRiver()
        {
            StartCoroutine(RecvRiver_AniRoutine());
        }

        /// <summary>
        /// Reveals slot 4 and dispatches RecvRiver_EndCard after one second.
        /// </summary>
        IEnumerator RecvRiver_AniRoutine()
        {
            CommunityUpdate(4, false);

            yield return Wait1;

            masterHoldem.Events.Dispatch(eHoldemEventType.RecvRiver_EndCard);
        }


        private void RecvShowdown()
        {
            showdown_CoRoutine = StartCoroutine(RecvShowdown_AniRoutine());
        }

        /// <summary>
        /// Plays the showdown trigger and sound and waits 0.6 seconds only when FinishInfo equals
        /// 1; in every other case RecvShowdown_EndUI is dispatched at once.
        /// </summary>
        IEnumerator RecvShowdown_AniRoutine()
        {
            if (masterHoldem.Data.FinishInfo == 1)
            {
                ani_showdown.SetTrigger("Aout");
                masterHoldem.LocalSound.PlaySound(LOBBY_Sound.ShowDown, false);
                yield return Wait0_6;
            }

            masterHoldem.Events.Dispatch(eHoldemEventType.RecvShowdown_EndUI);
        }

        private void RecvShowdown_EndCardOpen()
        {
            endcard_Coroutine = StartCoroutine(RecvShowdown_EndCardOpen_AniRoutine());
        }

        /// <summary>
        /// Deals, with Skip set true, the community cards still hidden at showdown, sending a
        /// percent event after each street so its values can be shown, and ends by dispatching
        /// SendRecvShowdown.
        /// </summary>
        IEnumerator RecvShowdown_EndCardOpen_AniRoutine()
        {
            int lastCommunityPos = 0;
            switch (masterHoldem.Data.progressGame)
            {
                // After the river all five cards are out, so there is nothing to deal.
                case eProgressGame.River:
                    masterHoldem.Events.Dispatch(eHoldemEventType.SendRecvShowdown);
                    yield break;
                // Preflop sets only the start slot here; the flop is dealt in the loop below.
                case eProgressGame.Preflop:
                    lastCommunityPos = 0;
                    break;
                case eProgressGame.Flop:
                    // Reveals slot 3, waits 1.2 seconds, then sends percent step 2.
                    lastCommunityPos = 3;
                    CommunityUpdate(lastCommunityPos, true);
                    yield return Wait1_2_2;
                    masterHoldem.Events.Dispatch<int>(eHoldemEventType.RecvShowdown_ShowPercentT1, 2);
                    break;
                case eProgressGame.Turn:
                    // Reveals slot 4, waits 2 seconds and sends step 3; slot 4 also triggers the
                    // extra 2.5-second wait further down.
                    lastCommunityPos = 4;
                    CommunityUpdate(lastCommunityPos, true);
                    yield return Wait2;
                    masterHoldem.Events.Dispatch<int>(eHoldemEventType.RecvShowdown_ShowPercentT1, 3);
                    break;
            }

            // Preflop trace: slots 0 and 1 each wait 0.1 seconds; slot 2 waits 1.1 seconds, sends
            // step 1, then waits 0.1 plus 0.1, so about 1.5 seconds in all. The loop leaves
            // lastCommunityPos at 3, so this routine opens only the flop from preflop.
            if (masterHoldem.Data.progressGame == eProgressGame.Preflop)
            {
                for (; lastCommunityPos < 3; lastCommunityPos++)
                {
                    CommunityUpdate(lastCommunityPos, true);
                    if (lastCommunityPos == 2)
                    {
                        yield return Wait1_1;
                        masterHoldem.Events.Dispatch<int>(eHoldemEventType.RecvShowdown_ShowPercentT1, 1);
                    }
                    yield return Wait0_1;
                    if (lastCommunityPos >= 2)
                    {
                        yield return Wait0_1_2;
                    }
                }
            }

            // Only the Turn case ends with lastCommunityPos at 4, giving it the longest hold
            // before SendRecvShowdown.
            if (lastCommunityPos == 4)
            {
                yield return Wait2_5;
            }

            masterHoldem.Events.Dispatch(eHoldemEventType.SendRecvShowdown);
        }


        /// <summary>
        /// A finish can arrive while a showdown or end-card routine is still animating; stopping it
        /// and then redrawing all dealt slots leaves the table complete without waiting for the
        /// animation.
        /// </summary>
        private void RecvFinish(int myset)
        {
            if (endcard_Coroutine != null)
            {
                StopCoroutine(endcard_Coroutine);
                endcard_Coroutine = null;

                // CommunityUpdate returns early once five cards are listed, so this check only
                // saves the loop.
                if (holdem_cards.Count != 5)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        CommunityUpdate(i, false);
                    }
                }
            }

            if (showdown_CoRoutine != null)
            {
                StopCoroutine(showdown_CoRoutine);
                showdown_CoRoutine = null;

                if (holdem_cards.Count != 5)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        CommunityUpdate(i, false);
                    }
                }
            }

            // Stored in _listUpdate so that a new hand or spectate can stop it before it
            // dispatches.
            _listUpdate = StartCoroutine(RecvFinishT1EndCardUpdate(myset));
        }

        /// <summary>
        /// Shows the hand-rank animation for the rank group myset and highlights its community
        /// cards, then dispatches RecvFinish_EndUIT1 with myset.
        /// </summary>
        IEnumerator RecvFinishT1EndCardUpdate(int myset)
        {
            // Skip stays true when there is no result for myset, so no rank animation plays in
            // that case.
            ani_jokbo.SetBool("Skip", true);

            // Waits one frame so the animator applies Skip before the trigger below may be set.
            yield return null;

            // Needs a nonzero ResultData and an entry for myset in PlayersByRank; otherwise the
            // end event goes out after that single frame with no 2.5-second hold.
            if (masterHoldem.Data.ResultData != 0 && masterHoldem.Data.PlayersByRank.ContainsKey(myset))
            {
                ani_jokbo.SetBool("Skip", false);

                // Ranks the first player of the group by CardRank and maps the ten hand levels,
                // highest first, to triggers F1 to F10; a level not listed sets no trigger but
                // still highlights and waits.
                switch(masterHoldem.Data.checkHand(masterHoldem.Data.PlayersByRank[myset][0].CardRank))
                {
                    case eHandLV.RoyalStraightFlush:
                        ani_jokbo.SetTrigger("F1");
                        break;
                    case eHandLV.StraightFlush:
                        ani_jokbo.SetTrigger("F2");
                        break;
                    case eHandLV.Quad:
                        ani_jokbo.SetTrigger("F3");
                        break;
                    case eHandLV.FullHouse:
                        ani_jokbo.SetTrigger("F4");
                        break;
                    case eHandLV.Flush:
                        ani_jokbo.SetTrigger("F5");
                        break;
                    case eHandLV.Straight:
                        ani_jokbo.SetTrigger("F6");
                        break;
                    case eHandLV.Trip:
                        ani_jokbo.SetTrigger("F7");
                        break;
                    case eHandLV.TwoPair:
                        ani_jokbo.SetTrigger("F8");
                        break;
                    case eHandLV.OnePair:
                        ani_jokbo.SetTrigger("F9");
                        break;
                    case eHandLV.HighCard:
                        ani_jokbo.SetTrigger("F10");
                        break;
                }

                CommunityUpdate_Jokbo(myset);

                yield return Wait2_5;
            }

            masterHoldem.Events.Dispatch(eHoldemEventType.RecvFinish_EndUIT1, myset);

        }

        /// <summary>
        /// A result with InsuranceCount 0 leaves the outs area as it is.
        /// </summary>
        private void RecvInsuranceResult(InsuranceResult message)
        {
            if (message.InsuranceCount == 0)
            {
                return;
            }

            if (outsContent != null) { outsContent.SetActive(true); }
            if (g_insurancePremium != null) { g_insurancePremium.SetActive(true); }
            if (t_premium != null) { t_premium.text = HoldemUtility.FormatChipAmount(message.Premium, false); }
            // Hides every outs image first, so images from an earlier result do not stay visible.
            if (i_outs != null)
            {
                foreach (Image img in i_outs)
                {
                    img.gameObject.SetActive(false);
                }
                for (int i = 0; i < i_outs.Length; i++)
                {
                    // InsuranceCardInformation is read at each index of i_outs, so it must hold at
                    // least i_outs.Length entries; a 0 entry leaves that image hidden.
                    if (message.InsuranceCardInformation[i] != 0)
                    {
                        i_outs[i].sprite = Sprite_Holdem.GetCardSpriteByIndex(message.InsuranceCardInformation[i]);
                        i_outs[i].gameObject.SetActive(true);
                    }
                }
            }
        }

        private void OneButtonT1(DialogOptions message)
        {
            graphic_commonOneButtonPopup.SetText(message.Label);
            graphic_commonOneButtonPopup.SetDescription(message.OnConfirm);
            graphic_commonOneButtonPopup.SetButtonText(message.OnSecondary);
            graphic_commonOneButtonPopup.SetEvent(message.OnClose);
        }

        private void TwoButtonT1(DialogOptions message)
        {
            graphic_commonTwoButtonPopup.SetText(message.Label);
            graphic_commonTwoButtonPopup.SetDescription(message.OnConfirm);
            graphic_commonTwoButtonPopup.SetButtonText(message.OnSecondary);
            graphic_commonTwoButtonPopup.SetEvent(message.OnClose);
        }

        /// <summary>
        /// The Label string is shown as the description, since this popup has no title or buttons.
        /// </summary>
        private void NoButtonT1(DialogOptions message)
        {
            graphic_commonNoButtonPopup.SetDescription(message.Label);
            graphic_commonNoButtonPopup.SetEvent(message.OnClose);
        }

        /// <summary>
        /// True when the history request came from a button click, which allows popups; false for a
        /// background load, which only refreshes data.
        /// </summary>
        bool buttonClick = false;

        /// <summary>
        /// Both requests send the same message; only the flag differs, and HoldemGetHistory reads
        /// it when the reply arrives.
        /// </summary>
        private void OnClickHistory()
        {
            buttonClick = true;
            NetworkClient.Send(HistoryRequests.GetHistoryData(masterHoldem.Data.TableRules.RoomNo, HoldemGetHistory));
        }

        private void LoadHistory()
        {
            buttonClick = false;
            NetworkClient.Send(HistoryRequests.GetHistoryData(masterHoldem.Data.TableRules.RoomNo, HoldemGetHistory));
        }

        /// <summary>
        /// Handles the history list reply: an empty list gives a no-history dialog only on a click,
        /// a new latest hand triggers a detail request, and an unchanged latest hand opens the
        /// popup directly on a click.
        /// </summary>
        private void HoldemGetHistory(JToken message)
        {
            HistoryInfo[] history = Global_Data.Function.ToObjectOrDefault<HistoryInfo[]>(message);

            if (history.Length == 0 && buttonClick)
            {
                masterHoldem.Events.Dispatch(eHoldemEventType.OneButtonT1, new DialogOptions(PopupMessages.GAME_TXT_HOLDEM_NOHISTORY, null, null, null));
                return;
            }

            if(history.Length == 0)
            {
                return;
            }

            // Compares only the newest entry's Idx; when it matches the cache, the details already
            // set on the popup are reused and no request is sent.
            if(_cashedHistory == null || _cashedHistory[0].Idx != history[0].Idx)
            {
                _cashedHistory = history;
                NetworkClient.Send(HistoryRequests.GetHistoryDetail(_cashedHistory[0].Idx, HoldemGetHistoryDetail));
            }
            else if(buttonClick && masterHoldem.Data.RoomSettings.Ante == 0L)
            {
                // Rooms with Ante 0 use the plain history popup, all others the ante one.
                graphic_HoldemHistory.ShowPopup(-1);
            }
            else if(buttonClick && masterHoldem.Data.RoomSettings.Ante != 0L)
            {
                graphic_HoldemHistoryAnte.ShowPopup(-1);
            }

        }

        /// <summary>
        /// Sets the details on the history popup matching the room's ante, then opens it only if
        /// the request came from a click.
        /// </summary>
        private void HoldemGetHistoryDetail(JToken message)
        {
            HistoryInfoDetail[] detail = Global_Data.Function.ToObjectOrDefault<HistoryInfoDetail[]>(message);
            if (masterHoldem.Data.RoomSettings.Ante == 0L)
                graphic_HoldemHistory.SetResult(detail);
            else
                graphic_HoldemHistoryAnte.SetResult(detail);

            if (buttonClick && masterHoldem.Data.RoomSettings.Ante == 0L)
            {
                graphic_HoldemHistory.ShowPopup(-1);
            }
            else if (buttonClick && masterHoldem.Data.RoomSettings.Ante != 0L)
            {
                graphic_HoldemHistoryAnte.ShowPopup(-1);
            }
        }


        /// <summary>
        /// Shows one community slot: it returns early for a slot value of 0 or less, or when five
        /// cards are already listed.
        /// </summary>
        private void CommunityUpdate(int posIdx, bool isActive)
        {
            if (masterHoldem.Data.CommunityCards[posIdx] <= 0)
             { return; }
            if (holdem_cards.Count == 5)
            { return; }
            Graphic_HoldemCard card;
            card = graphic_tableCards[posIdx];
            ani_tablecard.SetBool("Down", false);
            ani_tablecard.SetBool("Skip", isActive);
            // Open is set to 1 on slot 0, 2 on slot 3 and 3 on slot 4, with the card-flip sound on
            // slot 4; slots 1 and 2 keep the value set by slot 0.
            if (posIdx == 0) { ani_tablecard.SetInteger("Open", 1); }
            else if (posIdx == 3) { ani_tablecard.SetInteger("Open", 2); }
            else if (posIdx == 4)
            {
                masterHoldem.LocalSound.PlaySound(LOBBY_Sound.CardFlip, false);
                ani_tablecard.SetInteger("Open", 3);
            }

            // Setup gets the 1-based slot number, for example 1 to 3 for the flop.
            card.Setup(posIdx + 1);
            card.UpdateImg(Sprite_Holdem.GetCardSpriteByIndex(masterHoldem.Data.CommunityCards[posIdx]));
            // The check keeps a slot revealed twice, such as by RecvFinish's redraw, from being
            // listed twice.
            if (!holdem_cards.Contains(graphic_tableCards[posIdx]))
                holdem_cards.Add(graphic_tableCards[posIdx]);
        }

        /// <summary>
        /// Resets the table cards, the rank animation and the insurance display between hands; it
        /// also runs directly on SendFinish.
        /// </summary>
        private void init_Jokbo_True()
        {
            ani_tablecard.SetBool("Down", true);
            ani_tablecard.SetBool("Skip", false);
            ani_jokbo.SetBool("Skip", true);
            foreach (Graphic_HoldemCard tCard in holdem_cards)
            {
                tCard.Released();
            }
            holdem_cards = new List<Graphic_HoldemCard>();

            if (outsContent != null) { outsContent.SetActive(false); }
            if (g_insurancePremium != null) { g_insurancePremium.SetActive(false); }
        }

        /// <summary>
        /// Highlights the community cards that form the hand of the first player in rank group
        /// myset and leaves every other card unmarked.
        /// </summary>
        private void CommunityUpdate_Jokbo(int myset)
        {
            // With no cards on the table there is nothing to mark.
            if (holdem_cards.Count > 0)
            {
                foreach (Graphic_HoldemCard tCard in holdem_cards)
                {
                    tCard.DeactivateHighlightCorners();
                }
            }
            else
            {
                return;
            }

            List<int> HighTmp = new List<int>();

            if (masterHoldem.Data.PlayersByRank != null && masterHoldem.Data.PlayersByRank.ContainsKey(myset))
            {
                // 족보
                byte[] Jokbo = masterHoldem.Data.PlayersByRank[myset][0].HandCards;
                // For each nonzero byte of the hand, every slot holding the same value is marked;
                // for example, if the hand holds the values of CommunityCards[1] and [3], slots 1
                // and 3 light up. Hand cards that match no slot mark nothing.
                for (int i = 0; i < Jokbo.Length; i++)
                {
                    if (Jokbo[i] != 0)
                    {
                        // holdem_cards[j] is indexed by slot j here, so all slots up to the
                        // highest match must be in the list in slot order.
                        for (int j = 0; j < masterHoldem.Data.CommunityCards.Length; j++)
                        {
                            if (masterHoldem.Data.CommunityCards[j] == Jokbo[i])
                            {
                                holdem_cards[j].ActivateHighlightCorners();
                                HighTmp.Add(j);
                            }
                        }
                    }
                }

                // Clears the highlight from every slot not marked above.
                for (int j = 0; j < holdem_cards.Count; ++j)
                {
                    if (!HighTmp.Contains(j))
                    {
                        holdem_cards[j].DeactivateHighlightCorners();
                    }
                }
            }
        }
    }
}
