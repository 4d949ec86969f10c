/*
 * Drives the poker table's per-seat visuals from game events. After SetMaster and RegisterEvents,
 * each handler reads seat state from master.Data and passes it to the Graphic_HoldemUser at that
 * seat's TablePosition, so a seat index and its on-screen slot can differ. Animated phases
 * (blinds, antes, dealing, chip returns, showdown and payouts) run as coroutines that pause
 * briefly and then dispatch a Send or Success event through master.Events, so the game continues
 * only after the visuals have played. Several of these coroutines are kept in fields so a reset
 * can stop them. Payouts go through pots in turn: ChipPayoutRoutine either ends with SendFinish or
 * raises RecvFinishT1 for the next pot, which this class handles by opening cards for that pot.
 */
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Sound;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace TALRAREL.Holdem
{
    public class Panel_HoldemUser : MonoBehaviour
    {
        /// <summary>
        /// Set by SetMaster. Every handler reads seat data, pool, sound and events through it, so
        /// it must be set before RegisterEvents runs or any event arrives.
        /// </summary>
        private Master_Holdem master;
        /// <summary>
        /// Indexed by table position. Most handlers reach a seat's graphic through
        /// Seats[i].TablePosition, while UpdateActiveJoinButton, FindUserGraphic and the dealer
        /// marker index it directly. Loops run to its Length and read Seats at the same index, so
        /// Seats needs at least as many entries.
        /// </summary>
        [SerializeField] private Graphic_HoldemUser[] graphic_HoldemUsers;
        /// <summary>
        /// The dealer marker. RecvGameDealer moves it between seats, and HideDealerIcon and
        /// OnDisable hide it.
        /// </summary>
        [SerializeField] private Image i_dealer;
        /// <summary>
        /// Handles of running coroutines, kept so RecvGameInit and RecvGameSpectate can stop them
        /// before seats are rebound. RefreshAllSeats also checks dealRoutine. The blind and ante
        /// routines share blindRoutine, so starting one replaces the other's handle.
        /// </summary>
        private Coroutine dealRoutine;
        private Coroutine payoutRoutine;
        private Coroutine blindRoutine;
        private Coroutine showdownRoutine;
        private Coroutine bettingReturnRoutine;

        public void SetMaster(Master_Holdem a)
        {
            master = a;
        }

        /// <summary>
        /// Subscribes every handler on master.Events, so SetMaster must run first. Several events
        /// share a handler: the post, big and small blind events all go to RecvBlind, and
        /// RecvGameAddOn, RecvReentry and RecvRebuy all go to RecvGameAddOn. The generic overloads
        /// pass the event's arguments through; for example, RecvBookingReadyT2 delivers two ints.
        /// </summary>
        public void RegisterEvents()
        {
            master.Events.AddListener(eHoldemEventType.OnUpdateCardType, OnUpdateCardType);
            master.Events.AddListener(eHoldemEventType.OnUpdateCardBack, OnUpdateCardBack);
            master.Events.AddListener(eHoldemEventType.RecvGameInit, RecvGameInit);
            master.Events.AddListener(eHoldemEventType.RecvGameStart, RecvGameStart);
            master.Events.AddListener(eHoldemEventType.RecvGameSpectate, RecvGameSpectate);
            master.Events.AddListener<int, int>(eHoldemEventType.RecvBookingReadyT2, RecvBookingReady);
            master.Events.AddListener<int>(eHoldemEventType.RecvSeatOnT1, RecvSeatOn);
            master.Events.AddListener<int>(eHoldemEventType.RecvSeatOffT1, RecvSeatOff);
            master.Events.AddListener<int>(eHoldemEventType.RecvGameAwayT1, RecvGameAway);
            master.Events.AddListener<int>(eHoldemEventType.RecvGameDisconnT1, RecvGameDisconn);
            master.Events.AddListener<int, bool>(eHoldemEventType.RecvGameRoomOutT2, RecvGameRoomOut);
            master.Events.AddListener<bool>(eHoldemEventType.RecvGameRebuyT1, RecvGameRebuy);
            master.Events.AddListener(eHoldemEventType.RecvGameRebuyResult, RecvGameRebuyResult);
            master.Events.AddListener(eHoldemEventType.RecvUserInfo, RecvUserInfo);
            master.Events.AddListener(eHoldemEventType.TurnPlayer, OnTurnPlayer);
            master.Events.AddListener<bool>(eHoldemEventType.RecvGameDealerT1, RecvGameDealer);
            master.Events.AddListener<int>(eHoldemEventType.RecvPostBlindT1, RecvBlind);
            master.Events.AddListener<int>(eHoldemEventType.RecvBigBlindT1, RecvBlind);
            master.Events.AddListener<int>(eHoldemEventType.RecvSmallBlindT1, RecvBlind);
            master.Events.AddListener(eHoldemEventType.RecvAnteBet, RecvAnteBet);
            master.Events.AddListener(eHoldemEventType.RecvPreflop, RecvPreflop);
            master.Events.AddListener(eHoldemEventType.RecvFlop_EndCard, RecvFlopEndCard);
            master.Events.AddListener(eHoldemEventType.RecvTurn_EndCard, RecvTurnEndCard);
            master.Events.AddListener(eHoldemEventType.RecvRiver_EndCard, RecvRiverEndCard);
            master.Events.AddListener(eHoldemEventType.RecvBetting, RecvBetting);
            master.Events.AddListener(eHoldemEventType.RecvBettingResult, RecvBettingResult);
            master.Events.AddListener(eHoldemEventType.RecvBettingPlay, RecvBettingPlay);
            master.Events.AddListener(eHoldemEventType.RecvAntePlay, RecvAntePlay);
            master.Events.AddListener(eHoldemEventType.SendBettingPlay, OnSendBettingPlay);
            master.Events.AddListener(eHoldemEventType.RecvGameAddOn, RecvGameAddOn);
            master.Events.AddListener<bool>(eHoldemEventType.RecvAddOnSuccessT1, RecvAddOnSuccess);
            master.Events.AddListener(eHoldemEventType.RecvReentry, RecvGameAddOn);
            master.Events.AddListener(eHoldemEventType.RecvRebuy, RecvGameAddOn);
            master.Events.AddListener(eHoldemEventType.RecvShowdown, RecvShowdown);
            master.Events.AddListener<int>(eHoldemEventType.RecvShowdown_ShowPercentT1, RecvShowdownShowPercent);
            master.Events.AddListener(eHoldemEventType.RecvShowdown_EndUI, RecvShowdownEndUI);
            master.Events.AddListener<int>(eHoldemEventType.RecvFinishT1, RecvFinish);
            master.Events.AddListener<int>(eHoldemEventType.RecvFinish_EndUIT1, RecvFinishEndUI);
            master.Events.AddListener<int>(eHoldemEventType.RecvCardOpenT1, RecvCardOpen);
            master.Events.AddListener(eHoldemEventType.RecvEmoticon, RecvEmoticon);
            master.Events.AddListener(eHoldemEventType.TimerSoundPlayer, OnTimerSoundPlayer);
            master.Events.AddListener(eHoldemEventType.OnUpdateMoneyUnitChange, OnUpdateMoneyUnitChange);
            master.Events.AddListener(eHoldemEventType.OpenBatPooPop, OnOpenBatPooPop);
            master.Events.AddListener(eHoldemEventType.HideDealerIcon, HideDealerIcon);
            master.Events.AddListener(eHoldemEventType.UpdateActiveJoinButton, UpdateActiveJoinButton);
            master.Events.AddListener(eHoldemEventType.UpdateTimer, UpdateTimer);
            master.Events.AddListener<InsuranceResult>(eHoldemEventType.RecvInsuranceResult, RecvInsuranceResult);
        }

        /// <summary>
        /// Returns the array itself, so callers share the same graphics this panel updates.
        /// </summary>
        public Graphic_HoldemUser[] GetUserGraphics()
        {
            return graphic_HoldemUsers;
        }

        /// <summary>
        /// Hides the dealer marker whenever the panel is disabled. RecvGameDealer shows it again
        /// once a dealer position is known.
        /// </summary>
        private void OnDisable()
        {
            i_dealer.gameObject.SetActive(false);
        }

        /// <summary>
        /// Redraws every seat's cards from its seat data. OnUpdateCardBack below does exactly the
        /// same for the card-back event.
        /// </summary>
        private void OnUpdateCardType()
        {
            for (int a = 0; a < graphic_HoldemUsers.Length; a++)
            {
                graphic_HoldemUsers[master.Data.Seats[a].TablePosition].RefreshCardImages(master.Data.Seats[a]);
            }
        }

        /// <summary>
        /// Redraws the money labels of all seats after the money unit changes.
        /// </summary>
        private void OnUpdateMoneyUnitChange()
        {
            for (int a = 0; a < graphic_HoldemUsers.Length; a++)
            {
                graphic_HoldemUsers[master.Data.Seats[a].TablePosition].RefreshMoneyLabels(master.Data.Seats[a]);
            }
        }

        /// <summary>
        /// Asks every seat graphic to show itself as an emoticon target.
        /// </summary>
        private void OnOpenBatPooPop()
        {
            for (int a = 0; a < graphic_HoldemUsers.Length; a++)
            {
                graphic_HoldemUsers[master.Data.Seats[a].TablePosition].ShowEmoticonTarget();
            }
        }

        private void OnUpdateCardBack()
        {
            for (int a = 0; a < graphic_HoldemUsers.Length; a++)
            {
                graphic_HoldemUsers[master.Data.Seats[a].TablePosition].RefreshCardImages(master.Data.Seats[a]);
            }
        }

        /// <summary>
        /// Resets the table for a new game. It stops every tracked coroutine so a leftover deal,
        /// blind, payout, showdown or chip-return animation cannot act on rebound seats. It then
        /// rebinds each seat with the false flag and dispatches SendGameInit.
        /// </summary>
        private void RecvGameInit()
        {
            if (dealRoutine != null)
            {
                StopCoroutine(dealRoutine);
                dealRoutine = null;
            }
            if (payoutRoutine != null)
            {
                StopCoroutine(payoutRoutine);
                payoutRoutine = null;
            }
            if (blindRoutine != null)
            {
                StopCoroutine(blindRoutine);
                blindRoutine = null;
            }
            if (showdownRoutine != null)
            {
                StopCoroutine(showdownRoutine);
                showdownRoutine = null;
            }
            if (bettingReturnRoutine != null)
            {
                StopCoroutine(bettingReturnRoutine);
                bettingReturnRoutine = null;
            }
            for (int a = 0; a < graphic_HoldemUsers.Length; a++)
            {
                graphic_HoldemUsers[master.Data.Seats[a].TablePosition].BindSeat(a, master, master.Data.Seats[a], false);
            }
            master.Events.Dispatch(eHoldemEventType.SendGameInit);
        }

        /// <summary>
        /// Clears the previous hand's visuals on every seat when a game starts.
        /// </summary>
        private void RecvGameStart()
        {
            for (int a = 0; a < graphic_HoldemUsers.Length; a++)
            {
                graphic_HoldemUsers[master.Data.Seats[a].TablePosition].ClearLastHand(master.Data.Seats[a]);
            }
        }

        /// <summary>
        /// Performs the same reset as RecvGameInit, for a spectator. Instead of dispatching
        /// SendGameInit, it ends by placing the dealer marker without animation.
        /// </summary>
        private void RecvGameSpectate()
        {
            if (dealRoutine != null)
            {
                StopCoroutine(dealRoutine);
                dealRoutine = null;
            }
            if (payoutRoutine != null)
            {
                StopCoroutine(payoutRoutine);
                payoutRoutine = null;
            }
            if (blindRoutine != null)
            {
                StopCoroutine(blindRoutine);
                blindRoutine = null;
            }
            if (showdownRoutine != null)
            {
                StopCoroutine(showdownRoutine);
                showdownRoutine = null;
            }
            if (bettingReturnRoutine != null)
            {
                StopCoroutine(bettingReturnRoutine);
                bettingReturnRoutine = null;
            }
            for (int a = 0; a < graphic_HoldemUsers.Length; a++)
            {
                graphic_HoldemUsers[master.Data.Seats[a].TablePosition].BindSeat(a, master, master.Data.Seats[a], false);
            }
            RecvGameDealer(false);
        }

        /// <summary>
        /// When DealerChanged is set, the whole table is rebuilt instead. Otherwise seat a is
        /// refreshed, and every seat whose UserIdx is 0 is rebound with the true flag and cleared.
        /// A value of -1 for a skips the single refresh, because RefreshSeat ignores it.
        /// </summary>
        private void RecvBookingReady(int a, int b)
        {
            if (master.Data.DealerChanged)
            {
                RefreshAllSeats();
                return;
            }
            RefreshSeat(a);
            for (int c = 0; c < graphic_HoldemUsers.Length; c++)
            {
                if (master.Data.Seats[c].UserIdx == 0)
                {
                    graphic_HoldemUsers[master.Data.Seats[c].TablePosition].BindSeat(c, master, master.Data.Seats[c], true);
                    graphic_HoldemUsers[master.Data.Seats[c].TablePosition].ClearLastHand(master.Data.Seats[c]);
                }
            }
        }

        /// <summary>
        /// A set DealerChanged flag takes precedence over the single-seat refresh. RefreshAllSeats
        /// also clears the flag and places the dealer marker.
        /// </summary>
        private void RecvSeatOn(int a)
        {
            if (master.Data.DealerChanged)
            {
                RefreshAllSeats();
                return;
            }
            RefreshSeat(a);
        }

        /// <summary>
        /// Handles a seat being left exactly as RecvSeatOn handles a seat being taken.
        /// </summary>
        private void RecvSeatOff(int a)
        {
            if (master.Data.DealerChanged)
            {
                RefreshAllSeats();
                return;
            }
            RefreshSeat(a);
        }

        /// <summary>
        /// Refreshes the seat that was left, or the whole table when DealerChanged is set. When
        /// isme is true, the empty seats are also redrawn.
        /// </summary>
        private void RecvGameRoomOut(int pos, bool isme)
        {
            if (master.Data.DealerChanged)
            {
                RefreshAllSeats();
            }
            else
            {
                RefreshSeat(pos);
            }
            if (isme)
            {
                RefreshEmptySeats();
            }
        }

        /// <summary>
        /// Shows the empty-seat UI on each seat whose Status is NoPlayer, or on every seat when
        /// PlayersByRank is null. Each call receives the seat index, the local seat, the pool, the
        /// small blind and a string from the string table.
        /// </summary>
        private void RefreshEmptySeats()
        {
            for (int a = 0; a < graphic_HoldemUsers.Length; a++)
            {
                if (master.Data.PlayersByRank == null || master.Data.Seats[a].Status == PlayerStatus.NoPlayer)
                {
                    graphic_HoldemUsers[master.Data.Seats[a].TablePosition].ShowEmptySeat(a, master.Data.Seats[a], master.Data.MySeat, master.Pool, master.Data.RoomSettings.SmallBlind, App.Resources.StringTable.GetString127());
                }
            }
        }

        /// <summary>
        /// Works on the graphics by array index, with no seat lookup.
        /// </summary>
        private void UpdateActiveJoinButton()
        {
            for (int a = 0; a < graphic_HoldemUsers.Length; a++)
            {
                graphic_HoldemUsers[a].UpdateJoinButton();
            }
        }

        /// <summary>
        /// Redraws the state of every seat through UpdateUserStates, not only the seat at pos. The
        /// disconnect handler below does the same.
        /// </summary>
        private void RecvGameAway(int pos)
        {
            UpdateUserStates();
        }

        private void RecvGameDisconn(int pos)
        {
            UpdateUserStates();
        }

        /// <summary>
        /// Redraws each seat's state. The rebuy result handler below does the same loop.
        /// </summary>
        private void RecvGameRebuy(bool isMe)
        {
            for (int a = 0; a < graphic_HoldemUsers.Length; a++)
            {
                graphic_HoldemUsers[master.Data.Seats[a].TablePosition].UpdateUserState(master.Data.Seats[a]);
            }
        }

        private void RecvGameRebuyResult()
        {
            for (int a = 0; a < graphic_HoldemUsers.Length; a++)
            {
                graphic_HoldemUsers[master.Data.Seats[a].TablePosition].UpdateUserState(master.Data.Seats[a]);
            }
        }

        /// <summary>
        /// New user info only refreshes the money displays.
        /// </summary>
        private void RecvUserInfo()
        {
            UpdateUserMoney();
        }

        /// <summary>
        /// An ActiveSeatPos below zero means there is no dealer, so the marker is hidden. Otherwise
        /// ActiveSeatPos is used directly as a graphic index. With isAni, the marker tweens there
        /// over 0.2 s and SendGameDealer is dispatched when the tween ends. Without it, the marker
        /// jumps there and no event is sent.
        /// </summary>
        private void RecvGameDealer(bool isAni)
        {
            if (master.Data.ActiveSeatPos < 0)
            {
                i_dealer.gameObject.SetActive(false);
                return;
            }
            i_dealer.gameObject.SetActive(true);
            if (isAni)
            {
                i_dealer.transform.DOMove(graphic_HoldemUsers[master.Data.ActiveSeatPos].GetDealerPosition(), 0.2f).OnComplete(OnDealerMoveComplete);
                return;
            }
            i_dealer.rectTransform.position = graphic_HoldemUsers[master.Data.ActiveSeatPos].GetDealerPosition();
        }

        /// <summary>
        /// These waits are cached and reused across yields, so a pause does not allocate a new
        /// object. waitShort paces dealt cards, waitChip follows chip actions, and waitOneSecond
        /// follows the showdown reveal.
        /// </summary>
        private WaitForSeconds waitShort = new WaitForSeconds(0.1f);
        private WaitForSeconds waitChip = new WaitForSeconds(0.2f);
        private WaitForSeconds waitOneSecond = new WaitForSeconds(1f);

        private void HideDealerIcon()
        {
            i_dealer.gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the turn marker on the acting seat, and does nothing when no seat is acting.
        /// </summary>
        private void OnTurnPlayer()
        {
            if (master.Data.ActingSeat == null)
            {
                return;
            }
            graphic_HoldemUsers[master.Data.ActingSeat.TablePosition].ShowTurnMarker();
        }

        /// <summary>
        /// Money is updated before the chips animate. BlindRoutine uses the code a to pick which
        /// seats bet.
        /// </summary>
        private void RecvBlind(int a)
        {
            UpdateUserMoney();
            blindRoutine = StartCoroutine(BlindRoutine(a));
        }

        /// <summary>
        /// Plays the blind chips for code a, using a as the bet action: code 6 uses seats marked
        /// IsDealer, 7 uses seats marked IsBigBlind, and 8 uses seats marked IsDealerButton. After
        /// 0.2 s it sends the matching event: 6 gives SendPostBlind, 7 gives SendBigBlindT1 with 0,
        /// and 8 gives SendSmallBlindT1 with 1. Any other code animates nothing and dispatches
        /// nothing.
        /// </summary>
        private System.Collections.IEnumerator BlindRoutine(int a)
        {
            for (int b = 0; b < graphic_HoldemUsers.Length; b++)
            {
                if (a == 6 && master.Data.Seats[b].IsDealer)
                {
                    graphic_HoldemUsers[master.Data.Seats[b].TablePosition].ShowBetAction(master.Data.Seats[b], a, master.Data.RoomSettings.SmallBlind, master.Pool, false);
                    continue;
                }
                if (a == 7 && master.Data.Seats[b].IsBigBlind)
                {
                    graphic_HoldemUsers[master.Data.Seats[b].TablePosition].ShowBetAction(master.Data.Seats[b], a, master.Data.RoomSettings.SmallBlind, master.Pool, false);
                    continue;
                }
                if (a == 8 && master.Data.Seats[b].IsDealerButton)
                {
                    graphic_HoldemUsers[master.Data.Seats[b].TablePosition].ShowBetAction(master.Data.Seats[b], a, master.Data.RoomSettings.SmallBlind, master.Pool, false);
                    continue;
                }
            }
            yield return waitChip;
            if (a == 6)
            {
                master.Events.Dispatch(eHoldemEventType.SendPostBlind);
                yield break;
            }
            if (a == 7)
            {
                master.Events.Dispatch(eHoldemEventType.SendBigBlindT1, 0);
                yield break;
            }
            if (a == 8)
            {
                master.Events.Dispatch(eHoldemEventType.SendSmallBlindT1, 1);
            }
            yield break;
        }

        /// <summary>
        /// Stores the ante animation in the blindRoutine field, so a reset stops it the same way it
        /// stops a blind animation.
        /// </summary>
        private void RecvAnteBet()
        {
            blindRoutine = StartCoroutine(AnteBetRoutine());
        }

        /// <summary>
        /// Every seat plays bet action code 10 at once, and SendAnteBet follows 0.2 s later.
        /// </summary>
        private System.Collections.IEnumerator AnteBetRoutine()
        {
            for (int a = 0; a < graphic_HoldemUsers.Length; a++)
            {
                graphic_HoldemUsers[master.Data.Seats[a].TablePosition].ShowBetAction(master.Data.Seats[a], 10, master.Data.RoomSettings.SmallBlind, master.Pool, false);
            }
            yield return waitChip;
            master.Events.Dispatch(eHoldemEventType.SendAnteBet);
            yield break;
        }

        /// <summary>
        /// Money is refreshed before the deal starts. The routine is kept in dealRoutine so
        /// RefreshAllSeats can stop it early.
        /// </summary>
        private void RecvPreflop()
        {
            UpdateUserMoney();
            dealRoutine = StartCoroutine(DealCardsRoutine());
        }

        /// <summary>
        /// Deals two rounds, one card per seat, going around from the seat that hoa returns for
        /// rfk. The index wraps by subtracting the count, so start + i stays below twice hlt. For
        /// example, with a count of 6 and a start of 4, the order is 4,5,0,1,2,3. The deal sound
        /// and the 0.1 s pause happen only when DealHoleCard reports a card was dealt.
        /// </summary>
        private System.Collections.IEnumerator DealCardsRoutine()
        {
            // The seat index where dealing starts, found from the small blind seat.
            int start = master.Data.IndexOfUser(master.Data.SmallBlindSeat);
            int i = 0;
            while (i < master.Data.TableRules.GetWaitCode())
            {
                int num = start + i;
                if (num >= master.Data.TableRules.GetWaitCode())
                {
                    num -= master.Data.TableRules.GetWaitCode();
                }
                // The first pass deals card slot 0 to each seat.
                if (this.graphic_HoldemUsers[master.Data.Seats[num].TablePosition].DealHoleCard(master.Data.Seats[num], master.Data.MySeat, 0, master.Pool, master.Data.GetStreetName()))
                {
                    master.LocalSound.PlaySound(LOBBY_Sound.CardDeal);
                    yield return waitShort;
                }
                i++;
            }
            // The second pass deals slot 1, so every seat gets its first card before any seat gets
            // its second.
            i = 0;
            while (i < master.Data.TableRules.GetWaitCode())
            {
                int num = start + i;
                if (num >= master.Data.TableRules.GetWaitCode())
                {
                    num -= master.Data.TableRules.GetWaitCode();
                }
                if (this.graphic_HoldemUsers[master.Data.Seats[num].TablePosition].DealHoleCard(master.Data.Seats[num], master.Data.MySeat, 1, master.Pool, master.Data.GetStreetName()))
                {
                    master.LocalSound.PlaySound(LOBBY_Sound.CardDeal);
                    yield return waitShort;
                }
                i++;
            }
            // A local player who is already folded or all-in gets UpdateFoldMark once both rounds are dealt.
            if (master.Data.MySeat != null && (master.Data.MySeat.Status == PlayerStatus.Fold || master.Data.MySeat.Status == PlayerStatus.AllIn))
            {
                this.graphic_HoldemUsers[master.Data.MySeat.TablePosition].UpdateFoldMark();
                yield return waitShort;
            }
            // Listeners continue the hand only after this dispatch. If RefreshAllSeats stops this
            // routine early, it sends the same event itself.
            master.Events.Dispatch(eHoldemEventType.SendPreflop);
            yield break;
        }

        /// <summary>
        /// With no local seat, nothing is shown, but SendRecvFlop is still dispatched so the hand
        /// goes on. Otherwise the local seat's hand name for the current street is shown first.
        /// </summary>
        private void RecvFlopEndCard()
        {
            if (master.Data.MySeat == null)
            {
                master.Events.Dispatch(eHoldemEventType.SendRecvFlop);
                return;
            }
            graphic_HoldemUsers[master.Data.MySeat.TablePosition].ShowHandName(master.Data.MySeat, master.Data.GetStreetName());
            master.Events.Dispatch(eHoldemEventType.SendRecvFlop);
        }

        /// <summary>
        /// Follows the same pattern as RecvFlopEndCard and answers with SendTurn.
        /// </summary>
        private void RecvTurnEndCard()
        {
            if (master.Data.MySeat == null)
            {
                master.Events.Dispatch(eHoldemEventType.SendTurn);
                return;
            }
            graphic_HoldemUsers[master.Data.MySeat.TablePosition].ShowHandName(master.Data.MySeat, master.Data.GetStreetName());
            master.Events.Dispatch(eHoldemEventType.SendTurn);
        }

        /// <summary>
        /// Follows the same pattern as RecvFlopEndCard and answers with SendRiver.
        /// </summary>
        private void RecvRiverEndCard()
        {
            if (master.Data.MySeat == null)
            {
                master.Events.Dispatch(eHoldemEventType.SendRiver);
                return;
            }
            graphic_HoldemUsers[master.Data.MySeat.TablePosition].ShowHandName(master.Data.MySeat, master.Data.GetStreetName());
            master.Events.Dispatch(eHoldemEventType.SendRiver);
        }

        /// <summary>
        /// Hides every turn timer, then starts one on the acting seat only if that seat has not
        /// acted yet and TurnDetail is set. After an action, therefore, no timer stays visible.
        /// ActingSeat must not be null when this event arrives.
        /// </summary>
        private void RecvBetting()
        {
            foreach (Graphic_HoldemUser graphic_HoldemUser in graphic_HoldemUsers)
            {
                graphic_HoldemUser.HideTurnTimer();
            }
            if (!master.Data.ActingSeat.HasActed && master.Data.TurnDetail != null)
            {
                graphic_HoldemUsers[master.Data.ActingSeat.TablePosition].ShowTurnTimer(master.Data.TurnDetail);
            }
        }

        /// <summary>
        /// Timers are hidden and money is updated before the chip animation. The routine is not
        /// kept in a field, so a reset does not stop it.
        /// </summary>
        private void RecvBettingResult()
        {
            foreach (Graphic_HoldemUser graphic_HoldemUser in graphic_HoldemUsers)
            {
                graphic_HoldemUser.HideTurnTimer();
            }
            UpdateUserMoney();
            StartCoroutine(BettingResultRoutine());
        }

        /// <summary>
        /// Action code 0 also runs CollectBetChips toward rha over 0.12 s. Every code plays the chip action,
        /// and SendBettingResult follows after 0.2 s.
        /// </summary>
        private System.Collections.IEnumerator BettingResultRoutine()
        {
            if (master.Data.ActingSeat.ActionCode == 0)
            {
                this.graphic_HoldemUsers[master.Data.ActingSeat.TablePosition].ShowBetAction(master.Data.ActingSeat, master.Data.ActingSeat.ActionCode, master.Data.RoomSettings.SmallBlind, master.Pool, false);
                this.graphic_HoldemUsers[master.Data.ActingSeat.TablePosition].CollectBetChips(master.Data.DealerOffset, 0.12f);
            }
            else
            {
                this.graphic_HoldemUsers[master.Data.ActingSeat.TablePosition].ShowBetAction(master.Data.ActingSeat, master.Data.ActingSeat.ActionCode, master.Data.RoomSettings.SmallBlind, master.Pool, false);
            }
            yield return waitChip;
            master.Events.Dispatch(eHoldemEventType.SendBettingResult);
            yield break;
        }

        /// <summary>
        /// The routine is kept in bettingReturnRoutine so a reset can stop it.
        /// </summary>
        private void RecvBettingPlay()
        {
            bettingReturnRoutine = StartCoroutine(BettingReturnChipRoutine());
        }

        /// <summary>
        /// Every seat runs RestoreBetChips and CollectBetChips toward rha over 0.25 s, then ClearBetAndAction. The success event is
        /// raised after only 0.1 s, so it does not wait for the 0.25 s tween to end.
        /// </summary>
        private System.Collections.IEnumerator BettingReturnChipRoutine()
        {
            for (int i = 0; i < graphic_HoldemUsers.Length; i++)
            {
                graphic_HoldemUsers[master.Data.Seats[i].TablePosition].RestoreBetChips(master.Data.Seats[i], master.Data.RoomSettings.SmallBlind, master.Pool, master.Data.DealerOffset);
                graphic_HoldemUsers[master.Data.Seats[i].TablePosition].CollectBetChips(master.Data.DealerOffset, 0.25f);
                graphic_HoldemUsers[master.Data.Seats[i].TablePosition].ClearBetAndAction(master.Data.Seats[i]);
            }
            yield return waitPayout;
            master.Events.Dispatch(eHoldemEventType.RecvBettingPlay_ReturnChipSuccess);
            yield break;
        }

        /// <summary>
        /// The ante counterpart of RecvBettingPlay. Its routine is not tracked, so a reset does not
        /// stop it.
        /// </summary>
        private void RecvAntePlay()
        {
            StartCoroutine(AnteReturnChipRoutine());
        }

        /// <summary>
        /// Runs the same chip return as BettingReturnChipRoutine on every seat, then answers with
        /// RecvAntePlay_ReturnChipSuccess after 0.1 s.
        /// </summary>
        private System.Collections.IEnumerator AnteReturnChipRoutine()
        {
            for (int i = 0; i < graphic_HoldemUsers.Length; i++)
            {
                graphic_HoldemUsers[master.Data.Seats[i].TablePosition].RestoreBetChips(master.Data.Seats[i], master.Data.RoomSettings.SmallBlind, master.Pool, master.Data.DealerOffset);
                graphic_HoldemUsers[master.Data.Seats[i].TablePosition].CollectBetChips(master.Data.DealerOffset, 0.25f);
                graphic_HoldemUsers[master.Data.Seats[i].TablePosition].ClearBetAndAction(master.Data.Seats[i]);
            }
            yield return waitPayout;
            master.Events.Dispatch(eHoldemEventType.RecvAntePlay_ReturnChipSuccess);
            yield break;
        }

        /// <summary>
        /// Clears each seat's round action with the false flag once the betting play is sent.
        /// RecvShowdown does the same, while CardOpenRoutine passes true.
        /// </summary>
        private void OnSendBettingPlay()
        {
            for (int i = 0; i < graphic_HoldemUsers.Length; i++)
            {
                graphic_HoldemUsers[master.Data.Seats[i].TablePosition].ClearRoundAction(master.Data.Seats[i], false);
            }
        }

        private void RecvShowdown()
        {
            for (int i = 0; i < graphic_HoldemUsers.Length; i++)
            {
                graphic_HoldemUsers[master.Data.Seats[i].TablePosition].ClearRoundAction(master.Data.Seats[i], false);
            }
        }

        /// <summary>
        /// Without OddsParts nothing changes, not even RoundIndex. Otherwise a is stored in
        /// RoundIndex so RefreshAllSeats can redraw the same odds later. Each seat gets the wins
        /// and ties at its own seat index in OddsParts, so OddsParts needs an entry for every
        /// graphic.
        /// </summary>
        private void RecvShowdownShowPercent(int a)
        {
            if (master.Data.OddsParts == null)
            {
                return;
            }
            master.Data.RoundIndex = a;
            for (int i = 0; i < graphic_HoldemUsers.Length; i++)
            {
                graphic_HoldemUsers[master.Data.Seats[i].TablePosition].ShowOdds(master.Data.OddsParts[i].wins, master.Data.OddsParts[i].ties);
            }
        }

        /// <summary>
        /// The routine is kept in showdownRoutine so a reset can stop the reveal before its event
        /// fires.
        /// </summary>
        private void RecvShowdownEndUI()
        {
            showdownRoutine = StartCoroutine(ShowdownEndRoutine());
        }

        /// <summary>
        /// Reveals the other players' cards on every seat. The card-open sound plays once if any
        /// seat revealed something, and RecvShowdown_EndCardOpen follows one second later.
        /// </summary>
        private System.Collections.IEnumerator ShowdownEndRoutine()
        {
            bool flag = false;
            for (int i = 0; i < graphic_HoldemUsers.Length; i++)
            {
                if (graphic_HoldemUsers[master.Data.Seats[i].TablePosition].RevealOtherCards(master.Data.Seats[i], master.Pool))
                {
                    flag = true;
                }
            }
            if (flag)
            {
                master.LocalSound.PlaySound(LOBBY_Sound.CardOpen);
            }
            yield return waitOneSecond;
            master.Events.Dispatch(eHoldemEventType.RecvShowdown_EndCardOpen);
            yield break;
        }

        /// <summary>
        /// Reveals all hands. When odds exist, it waits 1.2 s so they stay readable before card
        /// ranks replace them. Then it starts winner effects for pot a. HighlightWinningCards is started only when
        /// rgl is not zero. PlayWinnerEffect is told whether the pot is split.
        /// </summary>
        private System.Collections.IEnumerator CardOpenRoutine(int a)
        {
            // Winner effects from an earlier pot are cleared first, because this routine runs
            // again for each pot and on RefreshAllSeats.
            foreach (Graphic_HoldemUser graphic_HoldemUser in graphic_HoldemUsers)
            {
                graphic_HoldemUser.ClearWinnerEffects();
            }
            bool flag = false;
            for (int i = 0; i < graphic_HoldemUsers.Length; i++)
            {
                // ClearRoundAction receives true here, while the showdown and betting-play
                // handlers pass false.
                graphic_HoldemUsers[master.Data.Seats[i].TablePosition].ClearRoundAction(master.Data.Seats[i], true);
                if (graphic_HoldemUsers[master.Data.Seats[i].TablePosition].RevealOtherCards(master.Data.Seats[i], master.Pool))
                {
                    flag = true;
                }
                graphic_HoldemUsers[master.Data.Seats[i].TablePosition].HideActionMark();
            }
            if (master.Data.OddsParts != null)
            {
                yield return new WaitForSeconds(1.2f);
            }
            // Hand names use each seat's own CardRank rather than the current street.
            for (int j = 0; j < graphic_HoldemUsers.Length; j++)
            {
                graphic_HoldemUsers[master.Data.Seats[j].TablePosition].ShowHandName(master.Data.Seats[j], master.Data.GetStreetNameFor(master.Data.Seats[j].CardRank));
            }
            if (flag)
            {
                master.LocalSound.PlaySound(LOBBY_Sound.CardOpen);
            }
            // A pot number with no entry in PlayersByRank still reveals cards but starts no winner
            // effects. PlayersByRank must not be null here, and RefreshAllSeats checks it before
            // starting this routine.
            if (master.Data.PlayersByRank.ContainsKey(a))
            {
                List<PlayerSeat> list = master.Data.PlayersByRank[a];
                for (int k = 0; k < list.Count; k++)
                {
                    if (master.Data.BetLevel != 0)
                    {
                        StartCoroutine(this.graphic_HoldemUsers[list[k].TablePosition].HighlightWinningCards(list[k], list[k].HandCards, master.Data.GetStreetNameFor(list[k].CardRank)));
                    }
                    // More than one seat in the list marks a split pot, for example two seats
                    // sharing pot a. These effect coroutines are not tracked.
                    StartCoroutine(this.graphic_HoldemUsers[list[k].TablePosition].PlayWinnerEffect(list[k], list.Count > 1));
                }
            }
            yield break;
        }

        /// <summary>
        /// The routine is kept in payoutRoutine so a reset can stop a payout mid-animation.
        /// </summary>
        private void RecvFinishEndUI(int a)
        {
            payoutRoutine = StartCoroutine(ChipPayoutRoutine(a));
        }

        /// <summary>
        /// Pays out pot a and then moves on. If PlayersByRank is null or has no entry for a,
        /// SendFinish is dispatched at once.
        /// </summary>
        private System.Collections.IEnumerator ChipPayoutRoutine(int a)
        {
            if (master.Data.PlayersByRank != null)
            {
                if (master.Data.PlayersByRank.ContainsKey(a))
                {
                    List<PlayerSeat> list = master.Data.PlayersByRank[a];
                    List<Graphic_HoldemChip> list2 = new List<Graphic_HoldemChip>();
                    for (int i = 0; i < list.Count; i++)
                    {
                        master.LocalSound.PlaySound(LOBBY_Sound.ChipFinish);
                        // Builds the chip objects for this winner's WinAmount from the small blind
                        // and the pool. A null result adds no chips.
                        List<Graphic_HoldemChip> list3 = HoldemUtility.BuildChipListThousands(list[i].WinAmount, master.Data.RoomSettings.SmallBlind, master.Pool, false);
                        if (list3 != null)
                        {
                            for (int j = 0; j < list3.Count; j++)
                            {
                                // Each chip j gets sort order j+1 and a vertical offset of 0.02
                                // times j, so the stack keeps its shape while it moves. With three
                                // chips, the offsets are 0, 0.02 and 0.04, both at the
                                // DealerOffset start and at the seat's chip position, over 0.25 s.
                                list3[j].setSortAm(j + 1);
                                list3[j].MoveChip(master.Data.DealerOffset + new Vector3(0f, 0.02f * (float)j), graphic_HoldemUsers[list[i].TablePosition].GetChipPosition() + new Vector3(0f, 0.02f * (float)j), true, 0.25f);
                            }
                            list2.AddRange(list3);
                        }
                    }
                    // Only when some chips were built are the winners' bet areas cleared after 0.1
                    // s, with their money labels updated 0.2 s later.
                    if (list2.Count > 0)
                    {
                        yield return this.waitPayout;
                        for (int k = 0; k < list.Count; k++)
                        {
                            graphic_HoldemUsers[list[k].TablePosition].ClearBetArea();
                        }
                        yield return waitChip;
                        for (int l = 0; l < list.Count; l++)
                        {
                            graphic_HoldemUsers[list[l].TablePosition].UpdateUserMoney(list[l]);
                        }
                    }
                    // All chips built for this pot are deleted, and then the routine pauses for 3
                    // s.
                    foreach (Graphic_HoldemChip graphic_HoldemChip in list2)
                    {
                        graphic_HoldemChip.delete();
                    }
                    yield return this.waitLong;
                    // A MaxRound of -1, or reaching MaxRound, ends the payout with SendFinish.
                    // Otherwise CurrentRound moves to the first RankLevels entry greater than it;
                    // for example, levels 0,1,2 with CurrentRound 0 give 1. RecvFinishT1 then
                    // carries that round, and RecvFinish here turns it into a card open for that
                    // pot. If no entry is greater, CurrentRound is unchanged and the same value is
                    // sent.
                    if (master.Data.MaxRound == -1 || a == master.Data.MaxRound)
                    {
                        master.Events.Dispatch(eHoldemEventType.SendFinish);
                    }
                    else
                    {
                        foreach (int num in master.Data.RankLevels)
                        {
                            if (num > master.Data.CurrentRound)
                            {
                                master.Data.CurrentRound = num;
                                break;
                            }
                        }
                        master.Events.Dispatch(eHoldemEventType.RecvFinishT1, master.Data.CurrentRound);
                    }
                    yield break;
                }
            }
            // Reached only when there is no ranking or no entry for a.
            master.Events.Dispatch(eHoldemEventType.SendFinish);
            payoutRoutine = null;
            yield break;
        }

        /// <summary>
        /// The add-on, re-entry and rebuy events all land here and only refresh money.
        /// </summary>
        private void RecvGameAddOn()
        {
            UpdateUserMoney();
        }

        private void RecvAddOnSuccess(bool a)
        {
            UpdateUserMoney();
        }

        /// <summary>
        /// Here a is a seat index, and that seat's cards are opened on its graphic.
        /// </summary>
        private void RecvCardOpen(int a)
        {
            graphic_HoldemUsers[master.Data.Seats[a].TablePosition].OpenCards(master.Data.Seats[a]);
        }

        /// <summary>
        /// Plays each pending emoticon from its sender toward the avatar of the seat found by
        /// EmoticonTargetIndex. When no seat is found, it falls back to graphic 0. Emoticon is then
        /// cleared, so a later call does not replay it.
        /// </summary>
        private void RecvEmoticon()
        {
            for (int i = 0; i < graphic_HoldemUsers.Length; i++)
            {
                if (master.Data.Seats[i].Emoticon != null)
                {
                    PlayerSeat seat = master.Data.FindSeat(master.Data.Seats[i].Emoticon.EmoticonTargetIndex, true);
                    graphic_HoldemUsers[master.Data.Seats[i].TablePosition].PlayEmoticon(master.Data.Seats[i].Emoticon, graphic_HoldemUsers[seat == null ? 0 : seat.TablePosition].GetAvatarPosition());
                    master.Data.Seats[i].Emoticon = null;
                }
            }
        }

        /// <summary>
        /// Refreshes the acting seat's timer without the HasActed and TurnDetail checks that
        /// RecvBetting makes, and without hiding other timers.
        /// </summary>
        private void UpdateTimer()
        {
            if (master.Data.ActingSeat == null)
            {
                return;
            }
            graphic_HoldemUsers[master.Data.ActingSeat.TablePosition].ShowTurnTimer(master.Data.TurnDetail);
        }

        /// <summary>
        /// Plays the timer sound on the acting seat's graphic only.
        /// </summary>
        private void OnTimerSoundPlayer()
        {
            if (master.Data.ActingSeat != null)
            {
                graphic_HoldemUsers[master.Data.ActingSeat.TablePosition].PlayTimerSound();
            }
        }

        /// <summary>
        /// Rebinds one seat with the false flag and clears its last hand. A value of -1 means no
        /// seat and is ignored.
        /// </summary>
        private void RefreshSeat(int a)
        {
            if (a != -1)
            {
                graphic_HoldemUsers[master.Data.Seats[a].TablePosition].BindSeat(a, master, master.Data.Seats[a], false);
                graphic_HoldemUsers[master.Data.Seats[a].TablePosition].ClearLastHand(master.Data.Seats[a]);
            }
        }

        /// <summary>
        /// Fully rebuilds the table after a dealer change. A deal still in progress is stopped, and
        /// SendPreflop is dispatched in its place, because the stopped routine would otherwise
        /// never send it. The flag is then reset, all seats are rebound with true and cleared, and
        /// the dealer marker is placed without animation. Any showdown state is replayed: a card
        /// open for CurrentRound when rankings exist, and odds for RoundIndex when they exist.
        /// </summary>
        private void RefreshAllSeats()
        {
            if (dealRoutine != null)
            {
                StopCoroutine(dealRoutine);
                dealRoutine = null;
                master.Events.Dispatch(eHoldemEventType.SendPreflop);
            }
            master.Data.DealerChanged = false;
            for (int i = 0; i < graphic_HoldemUsers.Length; i++)
            {
                graphic_HoldemUsers[master.Data.Seats[i].TablePosition].BindSeat(i, master, master.Data.Seats[i], true);
                graphic_HoldemUsers[master.Data.Seats[i].TablePosition].ClearLastHand(master.Data.Seats[i]);
            }
            RecvGameDealer(false);
            if (master.Data.PlayersByRank != null)
            {
                StartCoroutine(CardOpenRoutine(master.Data.CurrentRound));
            }
            if (master.Data.OddsParts != null)
            {
                RecvShowdownShowPercent(master.Data.RoundIndex);
            }
        }

        /// <summary>
        /// Redraws each seat's away, disconnect or rebuy state from its seat data.
        /// </summary>
        private void UpdateUserStates()
        {
            for (int i = 0; i < graphic_HoldemUsers.Length; i++)
            {
                graphic_HoldemUsers[master.Data.Seats[i].TablePosition].UpdateUserState(master.Data.Seats[i]);
            }
        }

        /// <summary>
        /// Redraws every seat's money from its seat data. It runs before most chip animations.
        /// </summary>
        private void UpdateUserMoney()
        {
            for (int i = 0; i < graphic_HoldemUsers.Length; i++)
            {
                graphic_HoldemUsers[master.Data.Seats[i].TablePosition].UpdateUserMoney(master.Data.Seats[i]);
            }
        }

        /// <summary>
        /// waitPayout is 0.1 s and is used after chip returns and before the bet areas are cleared
        /// in a payout. waitLong is the 3 s pause that ends each pot's payout.
        /// </summary>
        private WaitForSeconds waitPayout = new WaitForSeconds(0.1f);
        private WaitForSeconds waitLong = new WaitForSeconds(3f);

        /// <summary>
        /// Finds the seat whose UserIdx equals a.nws and shows its insurance mark, passing true
        /// when a.nwt is 1.
        /// </summary>
        private void RecvInsuranceResult(InsuranceResult a)
        {
            graphic_HoldemUsers[master.Data.Seats.ToList<PlayerSeat>().Find((PlayerSeat seat) => seat.UserIdx == a.nws).TablePosition].ShowInsuranceMark(a.nwt == 1);
        }

        /// <summary>
        /// Handles chat that arrives outside the event system. The bubble goes to the first graphic
        /// whose seat nick equals the sender name, and a message with no match is dropped.
        /// </summary>
        public void OnPlayerMessage(ChatMessage a)
        {
            Graphic_HoldemUser graphic_HoldemUser = FindUserGraphic(a.Name);
            if (graphic_HoldemUser == null)
            {
                return;
            }
            graphic_HoldemUser.ShowChatBubble(a.Text);
        }

        /// <summary>
        /// Scans the graphics in array order, comparing each bound seat's nick with a, and returns
        /// null when none matches.
        /// </summary>
        private Graphic_HoldemUser FindUserGraphic(string a)
        {
            int i = 0;
            int num = graphic_HoldemUsers.Length;
            while (i < num)
            {
                if (graphic_HoldemUsers[i].GetSeat().GetNick() == a)
                {
                    return graphic_HoldemUsers[i];
                }
                i++;
            }
            return null;
        }

        /// <summary>
        /// Reached from the RecvFinishT1 event, including the one ChipPayoutRoutine raises for the
        /// next pot. The routine is not tracked, so a reset does not stop it.
        /// </summary>
        private void RecvFinish(int a)
        {
            StartCoroutine(CardOpenRoutine(a));
        }

        /// <summary>
        /// The tween callback for the animated dealer move. It tells the game the marker has
        /// arrived.
        /// </summary>
        private void OnDealerMoveComplete()
        {
            master.Events.Dispatch(eHoldemEventType.SendGameDealer);
        }
    }
}
