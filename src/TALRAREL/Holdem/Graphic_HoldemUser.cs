using System.Collections;
using System.Collections.Generic;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Sound;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace TALRAREL.Holdem
{
    /// <summary>
    /// One seat of the table as the player sees it: nick, avatar, money, the last action, the bet
    /// chips in front of the seat, the two hole cards, the turn timer, hand name and odds, winner
    /// effects, emoticons and chat bubbles. Panel_HoldemUser drives it; BindSeat must run first, since
    /// it stores the master and the seat that the other calls read.
    /// </summary>
    public class Graphic_HoldemUser : MonoBehaviour
    {
        [SerializeField] private GameObject g_player;
        [SerializeField] private GameObject g_empty;
        [SerializeField] private Button b_join;
        [SerializeField] private Text t_empty;

        [SerializeField] private Text t_nick;
        [SerializeField] private Text t_money;
        [SerializeField] private Image i_avatar;
        [SerializeField] private Image i_action;
        [SerializeField] private GameObject g_away;
        [SerializeField] private GameObject g_fold;

        [SerializeField] private Graphic_HoldemCard[] cardViews;
        [SerializeField] private Transform tr_cardPos;
        [SerializeField] private Transform tr_chipPos;
        [SerializeField] private Transform tr_dealerPos;
        [SerializeField] private Text t_bet;

        [SerializeField] private GameObject g_turn;
        [SerializeField] private Image i_timer;
        [SerializeField] private Text t_timer;

        [SerializeField] private Text t_handName;
        [SerializeField] private Text t_odds;

        [SerializeField] private GameObject g_winner;
        [SerializeField] private Image i_winner;

        [SerializeField] private Image i_emoticon;
        [SerializeField] private GameObject g_target;
        [SerializeField] private GameObject g_insurance;

        [SerializeField] private GameObject g_chat;
        [SerializeField] private Text t_chat;

        private Master_Holdem master;
        private PlayerSeat seat;
        private int seatIndex = -1;
        private List<Graphic_HoldemChip> betChips = new List<Graphic_HoldemChip>();
        private Coroutine chatRoutine;
        private Coroutine emoticonRoutine;

        private WaitForSeconds waitWinFrame = new WaitForSeconds(0.1f);
        private WaitForSeconds waitChat = new WaitForSeconds(3f);
        private WaitForSeconds waitEmoticon = new WaitForSeconds(2f);

        public Graphic_HoldemCard[] GetCardViews()
        {
            return cardViews;
        }

        /// <summary>
        /// The seat this view shows, as the last BindSeat or ShowEmptySeat stored it.
        /// </summary>
        public PlayerSeat GetSeat()
        {
            return seat;
        }

        /// <summary>
        /// Rebuilds the seat from its data. A seat without a user shows the empty-seat layout. With
        /// isRefresh the cards the seat already holds are put back (a reseat in the middle of a
        /// hand); otherwise the hand's cards, bet, labels and effects are cleared.
        /// </summary>
        public void BindSeat(int index, Master_Holdem _master, PlayerSeat _seat, bool isRefresh)
        {
            master = _master;
            seatIndex = index;
            seat = _seat;

            ReleaseBetChips();
            ClearHandView();
            HideTurnTimer();
            g_winner.SetActive(false);
            g_insurance.SetActive(false);
            g_target.SetActive(false);

            if (_seat.UserIdx == 0 || _seat.Status == PlayerStatus.NoPlayer)
            {
                ShowEmptySeat(index, _seat, _master.Data.MySeat, _master.Pool, _master.Data.RoomSettings.SmallBlind, App.Resources.StringTable.GetString127());
                return;
            }

            g_empty.SetActive(false);
            g_player.SetActive(true);
            t_nick.text = _seat.GetDisplayName();
            i_avatar.sprite = Global_Sprite.GetAvatarSprite(_seat.Avatar);
            UpdateUserMoney(_seat);
            UpdateUserState(_seat);
            ShowBetLabel(_seat);

            if (isRefresh)
            {
                for (int i = 0; i < cardViews.Length; i++)
                {
                    if (HasCard(_seat, i))
                    {
                        ShowCard(i, IsMine(_seat) ? _seat.Cards[i] : 0);
                    }
                }
            }
        }

        /// <summary>
        /// The empty seat's join button: books this seat.
        /// </summary>
        public void OnClickJoin()
        {
            master.Events.Dispatch<int>(eHoldemEventType.OnClickJoinT1, seatIndex);
        }

        /// <summary>
        /// A player's seat: opens the HUD and the stats chart for it.
        /// </summary>
        public void OnClickProfile()
        {
            master.Events.Dispatch<int>(eHoldemEventType.UpdateUserHUDData, seat.TablePosition);
        }

        /// <summary>
        /// Empty-seat layout: no player content, the given text, and the join button only while
        /// the local user has no seat at this table.
        /// </summary>
        public void ShowEmptySeat(int index, PlayerSeat _seat, PlayerSeat mySeat, Pool_Holdem pool, long bigBlind, string emptyText)
        {
            seatIndex = index;
            seat = _seat;
            ReleaseBetChips();
            ClearHandView();
            HideTurnTimer();
            g_player.SetActive(false);
            g_winner.SetActive(false);
            g_insurance.SetActive(false);
            g_target.SetActive(false);
            g_empty.SetActive(true);
            t_empty.text = emptyText;
            b_join.gameObject.SetActive(mySeat == null);
        }

        /// <summary>
        /// Start of a hand: last hand's labels and effects go, the state marks follow the status.
        /// </summary>
        public void ClearLastHand(PlayerSeat _seat)
        {
            seat = _seat;
            t_handName.gameObject.SetActive(false);
            t_odds.gameObject.SetActive(false);
            g_winner.SetActive(false);
            g_insurance.SetActive(false);
            if (_seat.UserIdx == 0)
            {
                return;
            }
            UpdateUserState(_seat);
        }

        /// <summary>
        /// After the bets went to the pot: the bet label and the action mark are cleared, except
        /// the marks of a folded or all-in seat, which stay for the rest of the hand.
        /// </summary>
        public void ClearBetAndAction(PlayerSeat _seat)
        {
            t_bet.gameObject.SetActive(false);
            if (_seat.Status != PlayerStatus.Fold && _seat.Status != PlayerStatus.AllIn)
            {
                i_action.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the join button on an empty seat only while the local user is not seated.
        /// </summary>
        public void UpdateJoinButton()
        {
            bool isEmpty = seat == null || seat.UserIdx == 0 || seat.Status == PlayerStatus.NoPlayer;
            b_join.gameObject.SetActive(isEmpty && master != null && master.Data.MySeat == null);
        }

        /// <summary>
        /// Turn marker and timer off.
        /// </summary>
        public void HideTurnTimer()
        {
            g_turn.SetActive(false);
            i_timer.gameObject.SetActive(false);
            t_timer.gameObject.SetActive(false);
        }

        /// <summary>
        /// Turn timer of the acting seat: ToCall holds the seconds left and MinRaise the full
        /// time, as the data's timer sets them; the ring shows the share left.
        /// </summary>
        public void ShowTurnTimer(TurnInfo timer)
        {
            g_turn.SetActive(true);
            i_timer.gameObject.SetActive(true);
            t_timer.gameObject.SetActive(true);
            i_timer.fillAmount = timer.MinRaise > 0 ? (float)timer.ToCall / (float)timer.MinRaise : 0f;
            t_timer.text = timer.ToCall.ToString();
        }

        /// <summary>
        /// This seat is to act.
        /// </summary>
        public void ShowTurnMarker()
        {
            g_turn.SetActive(true);
        }

        /// <summary>
        /// The turn runs short: the timer warning sounds, on the local seat only.
        /// </summary>
        public void PlayTimerSound()
        {
            if (IsMine(seat))
            {
                master.LocalSound.PlaySound(LOBBY_Sound.Timer, false);
            }
        }

        /// <summary>
        /// Before the winners are shown: every winner effect and card highlight is cleared.
        /// </summary>
        public void ClearWinnerEffects()
        {
            g_winner.SetActive(false);
            foreach (Graphic_HoldemCard card in cardViews)
            {
                card.DeactivateHighlightCorners();
            }
        }

        /// <summary>
        /// Winner effect: the win frames play once, the split frames when the pot is shared.
        /// </summary>
        public IEnumerator PlayWinnerEffect(PlayerSeat _seat, bool isSplit)
        {
            Sprite[] frames = isSplit ? Sprite_Holdem.GetSplitWinSprites() : Sprite_Holdem.GetNormalWinSprites();
            g_winner.SetActive(true);
            for (int i = 0; i < frames.Length; i++)
            {
                i_winner.sprite = frames[i];
                yield return waitWinFrame;
            }
            yield break;
        }

        /// <summary>
        /// The pot's chips have landed on the winner: the seat's bet area is emptied.
        /// </summary>
        public void ClearBetArea()
        {
            ReleaseBetChips();
            t_bet.gameObject.SetActive(false);
        }

        /// <summary>
        /// Plays an emoticon of this seat. Type 0 shows the emoticon image here; the bat (1) and
        /// poop (2) attacks fly from this seat to the target position, where the hit plays.
        /// </summary>
        public void PlayEmoticon(EmoticonData emoticon, Vector3 target)
        {
            if (emoticonRoutine != null)
            {
                StopCoroutine(emoticonRoutine);
            }
            emoticonRoutine = StartCoroutine(EmoticonRoutine(emoticon, target));
        }

        private IEnumerator EmoticonRoutine(EmoticonData emoticon, Vector3 target)
        {
            if (emoticon.EmoticonType == 1 || emoticon.EmoticonType == 2)
            {
                GameObject attack = emoticon.EmoticonType == 1 ? master.Pool.GetBatAttack() : master.Pool.GetPoopAttack();
                attack.transform.position = i_avatar.transform.position;
                attack.transform.DOMove(target, 0.5f);
                yield return new WaitForSeconds(0.5f);
                attack.SetActive(false);
                GameObject hit = emoticon.EmoticonType == 1 ? master.Pool.GetBatHit() : master.Pool.GetPoopHit();
                hit.transform.position = target;
                yield return waitEmoticon;
                hit.SetActive(false);
            }
            else
            {
                i_emoticon.sprite = Sprite_Holdem.GetEmoticonSprite(emoticon.EmoticonIndex);
                i_emoticon.gameObject.SetActive(true);
                yield return waitEmoticon;
                i_emoticon.gameObject.SetActive(false);
            }
            emoticonRoutine = null;
        }

        /// <summary>
        /// State marks: away for a sitting-out or disconnected player, fold for a folded one.
        /// </summary>
        public void UpdateUserState(PlayerSeat _seat)
        {
            g_away.SetActive(_seat.UserIdx != 0 && (_seat.IsSitOut || _seat.IsDisconnected || _seat.Status == PlayerStatus.LeftSeat));
            g_fold.SetActive(_seat.Status == PlayerStatus.Fold);
        }

        /// <summary>
        /// Hand name under the local seat's cards, once it holds cards.
        /// </summary>
        public void ShowHandName(PlayerSeat _seat, string handName)
        {
            if (!HasCard(_seat, 0))
            {
                t_handName.gameObject.SetActive(false);
                return;
            }
            t_handName.text = handName;
            t_handName.gameObject.SetActive(true);
        }

        /// <summary>
        /// Lights the hole cards that are part of the winning hand and shows the hand's name.
        /// </summary>
        public IEnumerator HighlightWinningCards(PlayerSeat _seat, byte[] handCards, string handName)
        {
            t_handName.text = handName;
            t_handName.gameObject.SetActive(true);
            for (int i = 0; i < cardViews.Length; i++)
            {
                cardViews[i].DeactivateHighlightCorners();
                if (handCards == null || !HasCard(_seat, i))
                {
                    continue;
                }
                for (int j = 0; j < handCards.Length; j++)
                {
                    if (handCards[j] != 0 && handCards[j] == _seat.Cards[i])
                    {
                        cardViews[i].ActivateHighlightCorners();
                    }
                }
            }
            yield break;
        }

        /// <summary>
        /// After the reveal the odds and action marks make room for the card ranks.
        /// </summary>
        public void HideActionMark()
        {
            i_action.gameObject.SetActive(false);
        }

        /// <summary>
        /// Win and tie chances of the seat, in percent.
        /// </summary>
        public void ShowOdds(int wins, int ties)
        {
            if (seat == null || seat.UserIdx == 0 || seat.Status == PlayerStatus.Fold)
            {
                t_odds.gameObject.SetActive(false);
                return;
            }
            t_odds.text = wins.ToString() + App.Resources.StringTable.GetString155() + App.Resources.StringTable.GetString317() + ties.ToString() + App.Resources.StringTable.GetString155();
            t_odds.gameObject.SetActive(true);
        }

        /// <summary>
        /// Shows an action of this seat (a BetType code: blinds 6 to 8, ante 10, or the seat's
        /// betting action) and puts chips for its bet in front of it. A seat with no user shows
        /// nothing. With isInstant the chips are placed without flying in.
        /// </summary>
        public void ShowBetAction(PlayerSeat _seat, int actionCode, long bigBlind, Pool_Holdem pool, bool isInstant)
        {
            if (_seat.UserIdx == 0)
            {
                return;
            }
            i_action.sprite = Sprite_Holdem.GetPlayerActionSprite(actionCode);
            i_action.gameObject.SetActive(true);
            ShowBetLabel(_seat);

            ReleaseBetChips();
            List<Graphic_HoldemChip> chips = HoldemUtility.BuildChipListThousands(_seat.BetAmount, bigBlind, pool, true);
            if (chips == null)
            {
                return;
            }
            for (int i = 0; i < chips.Count; i++)
            {
                Vector3 to = tr_chipPos.position + new Vector3(0f, 0.02f * i);
                chips[i].setSortAm(i + 1);
                chips[i].MoveChip(isInstant ? to : i_avatar.transform.position, to, false, isInstant ? 0f : 0.2f);
            }
            betChips.AddRange(chips);
        }

        /// <summary>
        /// Before the bets are collected: a seat with a bet but no chips shown (a refreshed seat)
        /// gets its chips in front of it, so that CollectBetChips has something to move.
        /// </summary>
        public void RestoreBetChips(PlayerSeat _seat, long bigBlind, Pool_Holdem pool, Vector3 potPos)
        {
            if (betChips.Count > 0 || _seat.BetAmount == 0)
            {
                return;
            }
            List<Graphic_HoldemChip> chips = HoldemUtility.BuildChipListThousands(_seat.BetAmount, bigBlind, pool, true);
            if (chips == null)
            {
                return;
            }
            for (int i = 0; i < chips.Count; i++)
            {
                Vector3 to = tr_chipPos.position + new Vector3(0f, 0.02f * i);
                chips[i].setSortAm(i + 1);
                chips[i].MoveChip(to, to, false, 0f);
            }
            betChips.AddRange(chips);
        }

        /// <summary>
        /// Showdown: the action marks go, except fold and all-in; at the end of the hand the turn
        /// marker goes as well.
        /// </summary>
        public void ClearRoundAction(PlayerSeat _seat, bool isFinish)
        {
            if (_seat.Status != PlayerStatus.Fold && _seat.Status != PlayerStatus.AllIn)
            {
                i_action.gameObject.SetActive(false);
            }
            if (isFinish)
            {
                HideTurnTimer();
            }
        }

        /// <summary>
        /// The bet chips fly to target over duration seconds and go back to the pool there.
        /// </summary>
        public void CollectBetChips(Vector3 target, float duration)
        {
            foreach (Graphic_HoldemChip chip in betChips)
            {
                chip.MoveChip(chip.transform.position, target, true, duration);
            }
            betChips.Clear();
        }

        /// <summary>
        /// Where chips paid to this seat land.
        /// </summary>
        public Vector3 GetChipPosition()
        {
            return tr_chipPos.position;
        }

        /// <summary>
        /// Deals hole card n to the seat when it takes part in the hand: a card flies from the
        /// pool to the card slot, which then shows the card, face up for the local seat and face
        /// down for the others. The local seat gets its hand name with the last card. Returns
        /// whether a card was dealt.
        /// </summary>
        public bool DealHoleCard(PlayerSeat _seat, PlayerSeat mySeat, int n, Pool_Holdem pool, string handName)
        {
            if (_seat.UserIdx == 0 || _seat.Status == PlayerStatus.NoPlayer || _seat.Status >= PlayerStatus.Waiting)
            {
                return false;
            }
            if (n >= cardViews.Length)
            {
                return false;
            }
            bool isMine = mySeat != null && mySeat.UserIdx == _seat.UserIdx;
            int card = isMine ? _seat.Cards[n] : 0;

            Graphic_HoldemCard flying = pool.GetPlayerCard().GetComponent<Graphic_HoldemCard>();
            flying.UpdateImg(Sprite_Holdem.GetCardSpriteByIndex(0));
            flying.transform.position = master.Data.DealerOffset;
            flying.transform.DOMove(tr_cardPos.position, 0.1f).OnComplete(() =>
            {
                flying.Released();
                ShowCard(n, card);
            });

            if (isMine && n == cardViews.Length - 1)
            {
                ShowHandName(_seat, handName);
            }
            return true;
        }

        /// <summary>
        /// The local player is out of the betting (folded or all-in) when the cards are dealt.
        /// </summary>
        public void UpdateFoldMark()
        {
            g_fold.SetActive(seat != null && seat.Status == PlayerStatus.Fold);
        }

        /// <summary>
        /// Showdown reveal of another player's cards, when the seat is still in the hand and its
        /// cards are known. Returns whether any card was turned.
        /// </summary>
        public bool RevealOtherCards(PlayerSeat _seat, Pool_Holdem pool)
        {
            if (_seat.UserIdx == 0 || _seat.Status == PlayerStatus.Fold || IsMine(_seat))
            {
                return false;
            }
            bool opened = false;
            for (int i = 0; i < cardViews.Length; i++)
            {
                if (HasCard(_seat, i))
                {
                    ShowCard(i, _seat.Cards[i]);
                    opened = true;
                }
            }
            return opened;
        }

        /// <summary>
        /// The player chose to show the cards: every known card is turned face up.
        /// </summary>
        public void OpenCards(PlayerSeat _seat)
        {
            for (int i = 0; i < cardViews.Length; i++)
            {
                if (HasCard(_seat, i))
                {
                    ShowCard(i, _seat.Cards[i]);
                }
            }
        }

        /// <summary>
        /// Card style or back changed: the shown cards are drawn again.
        /// </summary>
        public void RefreshCardImages(PlayerSeat _seat)
        {
            for (int i = 0; i < cardViews.Length; i++)
            {
                if (cardViews[i].gameObject.activeSelf)
                {
                    cardViews[i].UpdateImg(Sprite_Holdem.GetCardSpriteByIndex(IsMine(_seat) || _seat.Status != PlayerStatus.Fold ? CardOrBack(_seat, i) : 0));
                }
            }
        }

        /// <summary>
        /// Money unit changed: money and bet are written again.
        /// </summary>
        public void RefreshMoneyLabels(PlayerSeat _seat)
        {
            if (_seat.UserIdx == 0)
            {
                return;
            }
            UpdateUserMoney(_seat);
            ShowBetLabel(_seat);
        }

        /// <summary>
        /// Emoticon target choice: every other seated player gets the target button.
        /// </summary>
        public void ShowEmoticonTarget()
        {
            g_target.SetActive(seat != null && seat.UserIdx != 0 && !IsMine(seat));
        }

        public void ShowInsuranceMark(bool isInsured)
        {
            g_insurance.SetActive(isInsured);
        }

        /// <summary>
        /// Where the dealer marker sits for this seat.
        /// </summary>
        public Vector3 GetDealerPosition()
        {
            return tr_dealerPos.position;
        }

        /// <summary>
        /// Where emoticons aimed at this seat land.
        /// </summary>
        public Vector3 GetAvatarPosition()
        {
            return i_avatar.transform.position;
        }

        /// <summary>
        /// Chat bubble over the seat for three seconds; a new line replaces the shown one.
        /// </summary>
        public void ShowChatBubble(string text)
        {
            if (chatRoutine != null)
            {
                StopCoroutine(chatRoutine);
            }
            chatRoutine = StartCoroutine(ChatRoutine(text));
        }

        private IEnumerator ChatRoutine(string text)
        {
            t_chat.text = text;
            g_chat.SetActive(true);
            yield return waitChat;
            g_chat.SetActive(false);
            chatRoutine = null;
        }

        public void UpdateUserMoney(PlayerSeat _seat)
        {
            if (_seat.UserIdx == 0)
            {
                return;
            }
            t_money.text = HoldemUtility.FormatAmountByMode(_seat.TableMoney, master.Data.RoomSettings.SmallBlind, false);
        }

        private void ShowBetLabel(PlayerSeat _seat)
        {
            if (_seat.BetAmount <= 0)
            {
                t_bet.gameObject.SetActive(false);
                return;
            }
            t_bet.text = HoldemUtility.FormatAmountByMode(_seat.BetAmount, master.Data.RoomSettings.SmallBlind, false);
            t_bet.gameObject.SetActive(true);
        }

        private void ShowCard(int n, int card)
        {
            cardViews[n].Setup(n + 1);
            cardViews[n].UpdateImg(Sprite_Holdem.GetCardSpriteByIndex(card));
        }

        private int CardOrBack(PlayerSeat _seat, int n)
        {
            return HasCard(_seat, n) ? _seat.Cards[n] : 0;
        }

        private bool HasCard(PlayerSeat _seat, int n)
        {
            return _seat != null && _seat.Cards != null && n < _seat.Cards.Length && _seat.Cards[n] > 0;
        }

        private bool IsMine(PlayerSeat _seat)
        {
            return _seat != null && master != null && master.Data.MySeat != null && master.Data.MySeat.UserIdx == _seat.UserIdx;
        }

        private void ClearHandView()
        {
            foreach (Graphic_HoldemCard card in cardViews)
            {
                card.Released();
            }
            t_handName.gameObject.SetActive(false);
            t_odds.gameObject.SetActive(false);
            i_action.gameObject.SetActive(false);
            t_bet.gameObject.SetActive(false);
        }

        private void ReleaseBetChips()
        {
            foreach (Graphic_HoldemChip chip in betChips)
            {
                chip.delete();
            }
            betChips.Clear();
        }
    }
}
