/*
 * Runs the hold'em betting panel. Initialize subscribes handlers to Master_Holdem's event bus, and
 * each handler reads master.Data (MySeat, CurrentTurn, ActingSeat, RoomSettings) to show or hide
 * the turn panels, the action buttons, the raise panel, the waiting toggles and the show-card
 * group. Scene-wired OnClick and OnChange methods collect player input, and every betting decision
 * leaves as a SendBettingT1 dispatch carrying a Tally whose Count is a BetType and whose Total is
 * an amount. OnActiveRaisePanel computes min_bet_money and max_bet_money and sets the slider
 * range; the slider, input field, preset buttons and plus/minus buttons then all write lastBet,
 * which OnClickConfirm sends. Toggles pre-selected while it is not the player's turn are read by
 * OnTurnEvent and turned into an immediate action.
 */
using System;
using UnityEngine;
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;

using UnityEngine.Video;
using UnityEngine.Serialization;
using Button = UnityEngine.UI.Button;
using Slider = UnityEngine.UI.Slider;
using Mathf = UnityEngine.Mathf;

namespace TALRAREL.Holdem
{
    //! 홀덤 액션 패널 클래스
    public class Graphic_ActionPanel : MonoBehaviour
    {

        /// <summary>
        /// Pairs the two roots of a turn layout. ResetActionPanels hides both, and OnTurnEvent
        /// activates one of them depending on AllowedActions[1].
        /// </summary>
        [Serializable]
        public struct TurnPanel
        {
            public GameObject g_NoBet;
            public GameObject g_YesBet;
        }

        /// <summary>
        /// Set only in Initialize. Every event handler dereferences master.Data, so Initialize must
        /// run before any subscribed event fires.
        /// </summary>
        private Master_Holdem master;

        // #1. 내 턴과 내 턴이 아닐 때 플레이어 UI 구분
        public TurnPanel st_notMyTurnPanel;
        /// <summary>
        /// In the shown code only g_NoBet of this panel is ever switched on, by OnTurnEvent on the
        /// player's own turn; g_YesBet is only switched off.
        /// </summary>
        public TurnPanel st_myTurnPanel;

        // #2. 레이즈 패널
        public GameObject g_raisePanel;

        /// <summary>
        /// Shown instead of g_raise_postflopBtn whenever master.Data.IsActive is false;
        /// OnActiveRaisePanel, OnClickCalculator and OnClickSlider all apply this same rule.
        /// </summary>
        public GameObject g_raise_preflopBtn;

        public GameObject g_raise_postflopBtn;

        /// <summary>
        /// Optional; OnActiveRaisePanel activates it only when it is assigned.
        /// </summary>
        public GameObject g_raisePanel_normal;

        // #9. 계산기
        public Graphic_Calculator graphic_calculator;
        
        // #3. 콜 관련 UI
        public Text[] t_allIn;
        /// <summary>
        /// Call labels. Both OnTurnEvent and EventOnUpdateMoneyUnit_GridSlider rebuild their text,
        /// so a money-unit change redraws the amounts.
        /// </summary>
        public Text[] t_call;
        /// <summary>
        /// Along with the six arrays below, every element is switched off by OffAllButtonObject
        /// before OnTurnEvent switches on the subset the turn allows.
        /// </summary>
        public GameObject[] g_check_fold;
        public GameObject[] g_fold;
        public GameObject[] g_call;
        public GameObject[] g_check;
        public GameObject[] g_betting;
        public GameObject[] g_raise;
        public GameObject[] g_allin;

        // #4. N : 상대방의 턴일 때 버튼 토글 그룹
        public ToggleGroup notMyTurnNoBetGroup;
        // #5. Y : 상대방의 턴이었던 버튼 토글 그룹
        public ToggleGroup notMyTurnYesBetGroup;

        // #7. 베팅 슬라이더 데이터
        public GameObject g_Slider;

        /// <summary>
        /// Holds money values, not a 0–1 fraction. OnActiveRaisePanel sets minValue to
        /// min_bet_money and maxValue to max_bet_money, and UpdatePot maps the value onto
        /// potSliders.
        /// </summary>
        public Slider sl_bet;
        public GameObject betHandle;

        /// <summary>
        /// Balloon text showing lastBet truncated to hundreds; t_SliderPer beside it shows the
        /// slider's normalized position as a rounded percentage.
        /// </summary>
        public Text t_SliderBet;
        public Text t_SliderPer;

        public Text t_betMoney;
        
        public Text t_confirmText;

        /// <summary>
        /// The balloon's layout is rebuilt right after its texts change so its size matches the new
        /// text in the same frame.
        /// </summary>
        public RectTransform i_ballon;
        
        /// <summary>
        /// Its interactable flag is driven only through EventOnUpdateConfirmBtn, either directly or
        /// through the OnUpdateConfirmBtnT1 event.
        /// </summary>
        public Button b_confirm;
        
        // #8. 베팅 옵션 버튼(프리플랍 베팅 슬라이더, 포스트 플랍 베팅 슬라이더)
        [SerializeField] private Text[] preflopSliderTextes;
        /// <summary>
        /// The text arrays are indexed with the same i as preflopSliderBtns and
        /// afterflopSliderBtns, so each must be at least as long as its button array.
        /// </summary>
        [SerializeField] private Text[] preflopSliderBetTextes;
        [SerializeField] private Text[] afterflopSliderTextes;
        [SerializeField] private Text[] afterflopSliderBetTextes;
        
        [SerializeField] private Button[] preflopSliderBtns;
        [SerializeField] private Button[] afterflopSliderBtns;

        /// <summary>
        /// Optional; every use checks for null first. Text is written with SetTextWithoutNotify, so
        /// programmatic updates do not re-enter OnChangeInputField.
        /// </summary>
        [SerializeField] private InputField inputField;
        
        [SerializeField] private Button[] _btnPostFlopPotBet; 

        // #10. 최소/최대 베팅 금액
        private long min_bet_money = 0;
        /// <summary>
        /// Set to AllowedAmounts[3] - AllowedAmounts[2] when the raise panel opens, and zero before
        /// that. CalculatePostflopBet and CalculatePreflopRaiseMax treat zero as "no cap".
        /// </summary>
        private long max_bet_money = 0;

        // #11. 대기
        public GameObject g_waiting;
        /// <summary>
        /// Whenever g_waiting is hidden, this toggle is turned back on and tg_quikJoin off, so the
        /// waiting choice starts from the big-blind option next time.
        /// </summary>
        public Toggle tg_bigblind;
        public Toggle tg_quikJoin;

        // #12. 카드 오픈
        public ToggleGroup showCardGroup;
        public Graphic_ShowCard[] graphic_ShowCard;
        public GameObject g_returnGame;

        /// <summary>
        /// Pot indicator objects; UpdatePot lights a leading run of them in proportion to the
        /// slider position.
        /// </summary>
        [SerializeField]
        private GameObject[] potSliders; 

        private const float potTime = 0.05f;
        /// <summary>
        /// A preflop preset whose value equals this constant is treated as all-in rather than as a
        /// multiple of the big blind.
        /// </summary>
        private const int AllInPreset = 13;

        /// <summary>
        /// True only after OnEventFinish; RecvGameInit and RecvRoomOut clear it. OnClickShowCard
        /// ignores toggles while it is false.
        /// </summary>
        private bool isShowCard = false;

        /// <summary>
        /// Set true at preflop, or when spectating with ShowdownCount of 2; cleared on the flop.
        /// OnActiveRaisePanel reads it to decide whether the small blind is added to the minimum.
        /// </summary>
        private bool isCanShow = false;

        /// <summary>
        /// When true, the next OnChangeInputField keeps only the last character typed, so the first
        /// keystroke replaces the text the raise panel pre-filled.
        /// </summary>
        private bool isChangeInputField = false;

        /// <summary>
        /// Set by SetPostflopPresetBet and ApplyPotFraction so the next OnChangeBetSlider only
        /// refreshes texts and leaves their lastBet untouched instead of re-rounding it.
        /// </summary>
        private bool isChangeSlider = false; // 슬라이더 값 변경 시 true

        /// <summary>
        /// The amount OnClickConfirm sends as a raise, or sends as all-in when it reaches
        /// max_bet_money.
        /// </summary>
        private long lastBet; // 마지막 베팅 금액

        #region Unity && ValueInitialize
        //! 이벤트 등록, 게임 오브젝트 초기화
        public void Initialize(Master_Holdem HoldemManager)
        {
            // Stored before anything else, because PotBtnInit and the registered handlers all read
            // master.
            master = HoldemManager;

            HoldemManager.Events.AddListener(eHoldemEventType.RecvGameInit, RecvGameInit);
            HoldemManager.Events.AddListener(eHoldemEventType.RecvGameSpectate, RecvGameSpectate);
            HoldemManager.Events.AddListener(eHoldemEventType.RecvGameStart, RecvGameStart);
            HoldemManager.Events.AddListener(eHoldemEventType.RecvRoomMove, RecvRoomOut);
            HoldemManager.Events.AddListener<int, bool>(eHoldemEventType.RecvGameRoomOutT2, RecvGameRoomOut);
            HoldemManager.Events.AddListener(eHoldemEventType.RecvBetting, OnTurnEvent);
            HoldemManager.Events.AddListener<bool>(eHoldemEventType.ActiveShowCardBtnT1, OnActiveShowCardBtn);
            HoldemManager.Events.AddListener(eHoldemEventType.RecvPreflop, OnEventPreflop);
            HoldemManager.Events.AddListener(eHoldemEventType.RecvFlop, OnEventAfterflop);
            HoldemManager.Events.AddListener<int>(eHoldemEventType.RecvSeatOnT1, OnEventSeatOut);
            HoldemManager.Events.AddListener(eHoldemEventType.RecvBettingResult, OnEventBettingResult);
            HoldemManager.Events.AddListener(eHoldemEventType.RecvBettingPlay, ResetActionPanels);
            HoldemManager.Events.AddListener(eHoldemEventType.RecvAntePlay, ResetActionPanels);
            HoldemManager.Events.AddListener<int>(eHoldemEventType.RecvFinishT1, OnEventFinish);
            HoldemManager.Events.AddListener<int>(eHoldemEventType.RecvGameAwayT1, RecvGameAway);
            HoldemManager.Events.AddListener<int>(eHoldemEventType.RecvCardOpenT1, OnEventCardOpen);
            // Two handlers share OnUpdateMoneyUnitChange; the grid-slider one is registered first
            // and rebuilds the call, all-in, slider and preset texts.
            HoldemManager.Events.AddListener(eHoldemEventType.OnUpdateMoneyUnitChange, EventOnUpdateMoneyUnit_GridSlider);
            HoldemManager.Events.AddListener(eHoldemEventType.OnUpdateMoneyUnitChange, EventOnUpdateMoneyUnit);
            HoldemManager.Events.AddListener(eHoldemEventType.SendLeftSeat, 복귀예약시);
            // Cancelling a left-seat request reuses OnTurnEvent, so the turn buttons are rebuilt
            // from the current turn data.
            HoldemManager.Events.AddListener(eHoldemEventType.SendLeftSeatCancel, OnTurnEvent);
            HoldemManager.Events.AddListener(eHoldemEventType.OnUpdateSliderSettingChange, EventOnUpdateSliderSetting);
            HoldemManager.Events.AddListener<bool>(eHoldemEventType.OnUpdateConfirmBtnT1, EventOnUpdateConfirmBtn);
            HoldemManager.Events.AddListener<long>(eHoldemEventType.OnUpdateBetMoneyT1, EventOnUpdateBetMoney);
            
            this.graphic_calculator.Initialize(HoldemManager);

            // Runs last so the slider listener and pot indicators are set up only after master is
            // assigned.
            PotBtnInit();
        }

        //! 해제 시 오브젝트 초기화
        private void OnDisable()
        {
            // Clears pre-selected toggles, turn panels and the show-card group so a re-enabled
            // panel shows no state left over from the last hand.
            CancelTurnToggles();
            ResetActionPanels();
            HideShowCard();
                
            // The waiting toggles are reset only when a waiting root is assigned, the same guard
            // WaitingBigBlind uses.
            if (g_waiting != null)
            {
                tg_bigblind.isOn = true;
                tg_quikJoin.isOn = false;
                g_waiting.SetActive(false);
            }
        }
        #endregion

        #region SliderMovement
        private void PotBtnInit()
        {
            sl_bet.onValueChanged.AddListener(OnSliderValueChanged);
            // Setting a value equal to the current one does not raise onValueChanged, so UpdatePot
            // is also called directly below to set the indicators at start.
            sl_bet.value = 0;
            UpdatePot(sl_bet.value);
        }

        // ★방법 2: 이벤트 리스너 함수 직접 연결(SendMessage 대신)
        private void OnSliderValueChanged(float value)
        {
            UpdatePot(value);
        }
        private void UpdatePot(float value)
        {
            // Counts how many indicators to light. With 5 potSliders, min 100, max 1100 and value
            // 600: InverseLerp gives 0.5, times 5 is 2.5, floored to 2, so the first two are on.
            // At the maximum, every indicator is on.
            int count = Mathf.FloorToInt(Mathf.InverseLerp(sl_bet.minValue, sl_bet.maxValue, value) * potSliders.Length);
            for (int i = 0; i < potSliders.Length; i++)
                potSliders[i].SetActive(i < count);
        }
        #endregion
        
        #region ActionButtonEvent
        //! 턴과 턴이 아닐 때 이벤트
        public void ResetActionPanels()
        {
            // Runs first so the preset buttons are relabelled and rebound on every reset, not only
            // when the slider settings change.
            EventOnUpdateSliderSetting();
                
            st_notMyTurnPanel.g_NoBet.SetActive(false);
            st_notMyTurnPanel.g_YesBet.SetActive(false);
            st_myTurnPanel.g_NoBet.SetActive(false);
            st_myTurnPanel.g_YesBet.SetActive(false);
            g_raisePanel.SetActive(false);

            // The calculator is closed together with the panels so it never stays open over a
            // hidden raise panel.
            graphic_calculator.gameObject.SetActive(false);
        }

        private void 복귀예약시()
        {
            // 복귀예약시 only hides the return-to-game button; showing it again is left to RecvGameAway
            // and RecvGameSpectate.
            g_returnGame.SetActive(false);
        }
        #endregion

        #region UI Setting
        //! 시작했을 때 오브젝트 초기화 및 입장 대기
        private void RecvGameInit()
        {
            CancelTurnToggles();
            ResetActionPanels();
            WaitingBigBlind();
            HideShowCard();

            isShowCard = false;

            // With no seat (spectating) there is nothing to return to, so the return button is
            // hidden.
            if (master.Data.MySeat == null)
            {
                g_returnGame.SetActive(false);
            }
        }

        //! 관전으로 입장했을 때 복귀 버튼 및 카드 표시 갱신
        private void RecvGameSpectate()
        {
            if (master.Data.MySeat == null)
            {
                return;
            }

            // A spectator seat that HasActed gets the return button; HasActed is the same flag
            // RecvGameAway uses to show it.
            if (master.Data.MySeat.HasActed)    g_returnGame.SetActive(true);

            // isCanShow follows ShowdownCount when spectating, so the small-blind adjustment in
            // OnActiveRaisePanel uses the correct value.
            if (master.Data.ShowdownCount == 2) isCanShow = true;
            else                      isCanShow = false;

            WaitingBigBlind();

            // Loads the seat's hole cards into each show-card widget so the open-card choices
            // display the player's cards.
            foreach (var VARIABLE in this.graphic_ShowCard)
            {
                VARIABLE.SetCardSprites(master.Data.MySeat.Cards);
            }
        }

        //! 게임 시작할 때 입장 대기
        private void RecvGameStart()
        {
            WaitingBigBlind();
        }

        //! 게임방 나갔을 때 입장 대기
        private void RecvGameRoomOut(int pos, bool isme)
        {
            WaitingBigBlind();
            
            // Only the player's own departure hides the return button and the show-card group;
            // another seat leaving only refreshes the waiting toggles.
            if (isme)
            {
                g_returnGame.SetActive(false);
                HideShowCard();
            }
        }

        private void RecvRoomOut()
        {
            CancelTurnToggles();
            ResetActionPanels();
            WaitingBigBlind();
            HideShowCard();

            isShowCard = false;
            
            g_returnGame.SetActive(false);
        }

        /// <summary>
        /// Runs after any seat's bet is resolved. Each guard below clears all toggles and panels
        /// when there is no turn data, no seat, or the player is the one acting.
        /// </summary>
        private void OnEventBettingResult()
        {
            if (master.Data.CurrentTurn == null)
            {
                CancelTurnToggles();
                ResetActionPanels();
                return;
            }

            if (master.Data.CurrentTurn.AllowedAmounts == null)
            {
                CancelTurnToggles();
                ResetActionPanels();
                return;
            }

            if (master.Data.MySeat == null)
            {
                CancelTurnToggles();
                ResetActionPanels();
                return;
            }

            if (master.Data.ActingSeat == master.Data.MySeat)
            {
                CancelTurnToggles();
                ResetActionPanels();
                return;
            }

            // The acting seat has bet an amount different from AllowedAmounts[2], the amount a
            // call sends. A pre-selected call for the old amount is cleared, and if a no-bet
            // toggle was on, ToggleDefaultAlways moves the choice into the yes-bet group.
            if (master.Data.ActingSeat.BetAmount > 0 && master.Data.CurrentTurn.AllowedAmounts[2] != master.Data.ActingSeat.BetAmount)
            {
                ToggleAutoCheck();
                
                if (notMyTurnNoBetGroup.AnyTogglesOn())
                {
                    ToggleDefaultAlways();
                }
            }
        }

        //! 다른 사람 턴이 되어 베팅이 있을 때
        private void OnTurnEvent()
        {
            // Rebuilds the action UI for the current turn. It returns early without a seat, when
            // the seat is not Playing, or without turn data, and clears everything if the seat
            // HasActed.
            if (master.Data.MySeat == null)
            {
                return;
            }

            if (master.Data.MySeat.Status != PlayerStatus.Playing)
            {
                return;
            }

            if (master.Data.MySeat.HasActed)
            {
                CancelTurnToggles();
                ResetActionPanels();
                return;
            }

            if (master.Data.CurrentTurn == null)
            {
                return;
            }

            if (master.Data.CurrentTurn.HeroFlag == 1)
            {
                AspectRatioController.ApplyWindowed();
            }
            
            // Captured before dispatching, so a pre-selected Call sends AllowedAmounts[2] and a
            // pre-selected AllIn sends the seat's TableMoney.
            long 콜할머니 = master.Data.CurrentTurn.AllowedAmounts[2];
            long 나의머니 = master.Data.MySeat.TableMoney;

            master.Data.SumOpponentsMoney(master.Data.MySeat.UserIdx);


            // On the player's own turn, a toggle chosen in advance becomes an immediate action
            // without showing any buttons. Raise is the exception: it opens the raise panel
            // instead of sending.
            if (master.Data.CurrentTurn.HeroFlag == 1 && IsBettingToggleOn())
            {
                switch (DetectBettingToggle())
                {
                    case BetType.Fold:
                        ResetActionPanels();
                        master.Events.Dispatch<Tally>(eHoldemEventType.SendBettingT1, new Tally
                                                                                     {
                                                                                         Count = (int)BetType.Fold,
                                                                                         Total = 0
                                                                                     });
                        break;
                    case BetType.Check:
                        ResetActionPanels();
                        master.Events.Dispatch<Tally>(eHoldemEventType.SendBettingT1, new Tally
                                                                                     {
                                                                                         Count = (int)BetType.Check,
                                                                                         Total = 0
                                                                                     });
                        break;
                    case BetType.Call:
                        ResetActionPanels();
                        master.Events.Dispatch<Tally>(eHoldemEventType.SendBettingT1, new Tally
                                                                                     {
                                                                                         Count = (int)BetType.Call,
                                                                                         Total = 콜할머니
                                                                                     });
                        break;
                    case BetType.AllIn:
                        ResetActionPanels();
                        master.Events.Dispatch<Tally>(eHoldemEventType.SendBettingT1, new Tally
                                                                                     {
                                                                                         Count = (int)BetType.AllIn,
                                                                                         Total = 나의머니
                                                                                     });
                        break;
                    case BetType.Raise:
                        OnActiveRaisePanel();
                        break;
                }
                
                // DetectBettingToggle has already cleared the toggles; clearing again here keeps
                // the groups empty whichever branch ran.
                CancelTurnToggles();
                return;
            }

            // On the player's own turn the label shows AllowedAmounts[2], or GetString127 when
            // that is zero. Otherwise 콜돈 uses TimeLimit: with TimeLimit 500, TableMoney 2000 and
            // BetCap 200, it is 500 - 200 = 300. A result of zero or less shows a fixed label
            // instead.
            foreach (var VARIABLE in t_call)
            {
                if (master.Data.CurrentTurn.HeroFlag == 1)
                {
                    VARIABLE.text = StringTable.lqq() + (master.Data.CurrentTurn.AllowedAmounts[2] == 0 ? StringTable.GetString127() : HoldemUtility.FormatAmountByModeD(master.Data.CurrentTurn.AllowedAmounts[2], master.Data.RoomSettings.BigBlind, false));
                }
                else
                {
                    long 콜돈 = master.Data.CurrentTurn.TimeLimit > 나의머니 ? 나의머니 : master.Data.CurrentTurn.TimeLimit - master.Data.MySeat.BetCap;

                    if(콜돈 > 0)    VARIABLE.text = StringTable.lqq() + HoldemUtility.FormatAmountByModeD(콜돈, master.Data.RoomSettings.BigBlind, false);
                    else            VARIABLE.text = StringTable.lqr();

                }
            }

            foreach (var VARIABLE in t_allIn)
            {
                // Shows the smaller of AllowedAmounts[3] and the stack; when AllowedAmounts[3] is
                // 0, the next line replaces it with AllowedAmounts[2].
                VARIABLE.text = StringTable.lqs() + HoldemUtility.FormatAmountByModeD(master.Data.CurrentTurn.AllowedAmounts[3] > 나의머니 ? 나의머니 : master.Data.CurrentTurn.AllowedAmounts[3], master.Data.RoomSettings.BigBlind, false);

                if (master.Data.CurrentTurn.AllowedAmounts[3] == 0) VARIABLE.text = StringTable.lqs() + HoldemUtility.FormatAmountByModeD(master.Data.CurrentTurn.AllowedAmounts[2], master.Data.RoomSettings.BigBlind, false);
            }
            
            // Everything is switched off first so that only the buttons this turn allows are
            // switched back on below.
            OffAllButtonObject();
            ResetActionPanels();
            
            // On the player's own turn, AllowedActions[0], [1] and [2] each gate fold, check and
            // call. Off turn, the combined check/fold buttons are shown instead.
            if (master.Data.CurrentTurn.HeroFlag == 1)
            {
                if (master.Data.CurrentTurn.AllowedActions[0] > 0)
                {
                    OnButtonObject(g_fold);
                }

                if (master.Data.CurrentTurn.AllowedActions[1] > 0)
                {
                    OnButtonObject(g_check);
                }

                if (master.Data.CurrentTurn.AllowedActions[2] > 0)
                {
                    OnButtonObject(g_call);
                }
            }
            else
            {
                OnButtonObject(g_check_fold);
            }
            
            // The all-in buttons depend on AllowedActions[3] == 2 alone, whoever's turn it is.
            if (master.Data.CurrentTurn.AllowedActions[3] == 2)
            {
                OnButtonObject(g_allin);
            }

            if (master.Data.CurrentTurn.HeroFlag == 1)
            {
                // AllowedActions[3] == 1 opens the raise panel straight away and returns before
                // the normal my-turn panel is shown.
                if (master.Data.CurrentTurn.AllowedActions[3] == 1)
                {
                    OnClickRaise();
                    return;
                }
                else
                {
                    st_myTurnPanel.g_NoBet.SetActive(true);
                }
            }
            else if (master.Data.CurrentTurn.HeroFlag == 0 && master.Data.CurrentTurn.CanAct == true)
            {
                if (master.Data.CurrentTurn.AllowedActions[1] == 1)
                {
                    st_notMyTurnPanel.g_NoBet.SetActive(true);
                    st_notMyTurnPanel.g_YesBet.SetActive(false);
                }
                else
                {
                    st_notMyTurnPanel.g_NoBet.SetActive(false);
                    st_notMyTurnPanel.g_YesBet.SetActive(true);
                }
            }
        }
        
        private void EventOnUpdateMoneyUnit()
        {
            if (master.Data.CurrentTurn == null)
            {
                return;
            }

            if (master.Data.CurrentTurn.AllowedAmounts == null)
            {
                return;
            }
        }

        //! 자리에 앉았을 때 입장 대기
        private void OnEventSeatOut(int pos)
        {
            // Despite its name, runs on RecvSeatOnT1 and only refreshes the waiting toggles.
            WaitingBigBlind();
        }

        //! 팟 옵션 변경
        private void EventOnUpdateSliderSetting()
        {
            if (master.Data.MySeat == null)
            {
                return;
            }

            if (master.Data.CurrentTurn == null || master.Data.CurrentTurn.AllowedAmounts == null)
            {
                return;
            }
            
            // Each preflop preset maps its saved setting to an enum position: the setting's
            // integer picks that position in PreflopRaiseSlider's declared values, and the value
            // there becomes presetIndex.
            for (int i = 0; i < preflopSliderBtns.Length; i++)
            {
                var presetIndex = (int)(PreflopRaiseSlider)Enum.GetValues(typeof(PreflopRaiseSlider)).GetValue((int)Global_Data.PreflopSliderSettings[i]);
                preflopSliderTextes[i].text = presetIndex == AllInPreset ? StringTable.lqu() : StringTable.lqt() + presetIndex.ToString();
                // The amount label is AllowedAmounts[3] - AllowedAmounts[2] for the all-in preset
                // and BigBlind × presetIndex otherwise. For example, BigBlind 100 and presetIndex
                // 3 give 300.
                preflopSliderBetTextes[i].text =
                    HoldemUtility.FormatAmountByModeD(presetIndex == AllInPreset ?
                    master.Data.CurrentTurn.AllowedAmounts[3] - master.Data.CurrentTurn.AllowedAmounts[2] : master.Data.RoomSettings.BigBlind * presetIndex, master.Data.RoomSettings.BigBlind, false);


                // This method runs on every panel reset, so old listeners are removed first;
                // otherwise one click would fire the send several times.
                preflopSliderBtns[i].onClick.RemoveAllListeners();
                if (presetIndex == AllInPreset)
                {
                    preflopSliderBtns[i].onClick.AddListener(() =>
                                                             {
                                                                 OnClickMax();
                                                                 OnClickAllIn();
                                                             });
                }
                else
                {
                    // A preset is clickable only if the raise room covers it. With
                    // AllowedAmounts[3] 1000, [2] 200 and BigBlind 100, room is 800, so preset 8
                    // is enabled and preset 9 is not.
                    preflopSliderBtns[i].interactable = master.Data.CurrentTurn.AllowedAmounts[3] - master.Data.CurrentTurn.AllowedAmounts[2] >= master.Data.RoomSettings.BigBlind * presetIndex;
                    preflopSliderBtns[i].onClick.AddListener(() =>
                                                             {
                                                                 // One click sets the bet and confirms it
                                                                 // immediately, with no second step.
                                                                 ApplyPresetBet(presetIndex);
                                                                 OnClickConfirm();
                                                             });
                }
            }
            
            
            // Postflop presets map OneThird, TwoThird, Pot, OneDouble and ThirdFour to fraction
            // codes 0, 1, 2, 3 and 4 of SetPostflopPresetBet. Max goes straight to all-in.
            // RefreshAfterflopSliderBtn uses the same codes.
            for (int i = 0; i < afterflopSliderBtns.Length; i++)
            {
                afterflopSliderTextes[i].text = EnumHelper.GetEnumDescription(Global_Data.PostflopSliderSettings[i]);
                afterflopSliderBtns[i].onClick.RemoveAllListeners();
                switch (Global_Data.PostflopSliderSettings[i])
                {
                    case AfterPreflopRaiseSlider.Max:
                        afterflopSliderBtns[i].onClick.AddListener(() =>
                        {
                            OnClickMax();
                            OnClickAllIn();
                        });
                        break;
                    case AfterPreflopRaiseSlider.Pot:
                        afterflopSliderBtns[i].onClick.AddListener(() =>
                        {
                            SetPostflopPresetBet(2);
                            OnClickConfirm();
                        });
                        break;
                    case AfterPreflopRaiseSlider.TwoThird:
                        afterflopSliderBtns[i].onClick.AddListener(() =>
                        {
                            SetPostflopPresetBet(1);
                            OnClickConfirm();
                        });
                        break;
                    case AfterPreflopRaiseSlider.OneDouble:
                        afterflopSliderBtns[i].onClick.AddListener(() =>
                        {
                            SetPostflopPresetBet(3);
                            OnClickConfirm();
                        });
                        break;
                    case AfterPreflopRaiseSlider.OneThird:
                        afterflopSliderBtns[i].onClick.AddListener(() =>
                        {
                            SetPostflopPresetBet(0);
                            OnClickConfirm();
                        });
                        break;
                    case AfterPreflopRaiseSlider.ThirdFour:
                        afterflopSliderBtns[i].onClick.AddListener(() =>
                        {
                            SetPostflopPresetBet(4);
                            OnClickConfirm();
                        });
                        break;
                }
            }
        }

        //! 포스트플랍 팟슬라이더 값 설정 함수
        private void RefreshAfterflopSliderBtn()
        {

            // Relabels each postflop preset with CalculatePostflopBet's amount, and disables it
            // when that amount is below the seat's BetCap or above its TableMoney.
            for (int i = 0; i < afterflopSliderBtns.Length; i++)
            {
                long nValue = 0;

                switch (Global_Data.PostflopSliderSettings[i])
                {
                    case AfterPreflopRaiseSlider.Max: nValue = CalculatePostflopBet(-1); break;
                    case AfterPreflopRaiseSlider.Pot: nValue = CalculatePostflopBet(2); break;
                    case AfterPreflopRaiseSlider.TwoThird: nValue = CalculatePostflopBet(1); break;
                    case AfterPreflopRaiseSlider.OneDouble: nValue = CalculatePostflopBet(3); break;
                    case AfterPreflopRaiseSlider.OneThird: nValue = CalculatePostflopBet(0); break;
                    case AfterPreflopRaiseSlider.ThirdFour: nValue = CalculatePostflopBet(4); break;
                }

                afterflopSliderBetTextes[i].text = HoldemUtility.FormatAmountByModeD(nValue, master.Data.RoomSettings.BigBlind, false);
                
                if (nValue < master.Data.MySeat.BetCap || nValue > master.Data.MySeat.TableMoney)
                {
                    afterflopSliderBtns[i].interactable = false;
                }
                else
                {
                    afterflopSliderBtns[i].interactable = true;
                }
            }
        }

        //! 게임이 끝났을 때 선택한 카드 오픈
        private void OnEventFinish(int pos)
        {
            // Any hand-end clears the turn UI and enables card opening. Cards already chosen in
            // the visible show-card group are sent right away.
            CancelTurnToggles();
            ResetActionPanels();

            isShowCard = true;

            if (showCardGroup.gameObject.activeSelf && showCardGroup.AnyTogglesOn())
            {
                foreach (var VARIABLE in graphic_ShowCard)
                {
                    if (VARIABLE.IsToggleOn())
                    {
                        master.Events.Dispatch<int>(eHoldemEventType.SendCardOpenT1, (int)VARIABLE.openType);
                    }
                }
            }
        }

        //! 자리 비움 상태가 바뀌었을 때
        private void RecvGameAway(int pos)
        {
            if (master == null)
            {
                return;
            }

            // The seat is away (HasActed): turn UI is cleared and the return button appears unless
            // the status is LeftSeat. If the seat is back and it is the acting seat, OnTurnEvent
            // rebuilds the buttons for the turn in progress.
            if (master.Data.MySeat != null && master.Data.MySeat.HasActed)
            {
                CancelTurnToggles();
                ResetActionPanels();

                if (master.Data.MySeat.Status != PlayerStatus.LeftSeat)
                {
                    g_returnGame.SetActive(true);
                }
            }
            else if (master.Data.MySeat != null && !master.Data.MySeat.HasActed)
            {
                g_returnGame.SetActive(false);

                if (master.Data.ActingSeat != null && master.Data.ActingSeat == master.Data.MySeat)
                {
                    OnTurnEvent();
                }
            }
        }

        //! 확인 버튼 활성화 설정
        private void EventOnUpdateConfirmBtn(bool isOn)
        {
            b_confirm.interactable = isOn;
        }

        //! 베팅 금액 갱신
        private void EventOnUpdateBetMoney(long money)
        {
            // Stores the amount raised by OnUpdateBetMoneyT1 as the next raise to confirm; no
            // texts are refreshed here.
            lastBet = money;
        }

        #region On/Off TurnPanel
        //! 모든 베팅 버튼 오브젝트 끄기
        private void OffAllButtonObject()
        {
            foreach (var item in g_check_fold)
            {
                item.SetActive(false);
            }
                
            foreach (var item in g_fold)
            {
                item.SetActive(false);
            }

            foreach (var item in g_call)
            {
                item.SetActive(false);
            }

            foreach (var item in g_check)
            {
                item.SetActive(false);
            }
            
            foreach (var item in g_betting)
            {
                item.SetActive(false);
            }

            foreach (var item in g_raise)
            {
                item.SetActive(false);
            }

            foreach (var item in g_allin)
            {
                item.SetActive(false);
            }
        }

        //! 베팅할 때 배열 버튼 오브젝트 켜기
        private void OnButtonObject(GameObject[] _objects)
        {
            // Activates every element; a null entry in the array would throw here.
            foreach (var item in _objects)
            {
                item.SetActive(true);
            }
        }

        //! 다음 게임 대기 토글 갱신
        private void WaitingBigBlind()
        {
            // Without a seat the waiting UI is hidden. Seated alone it is also hidden. Otherwise
            // it shows only while the status is WaitPostBlind or WaitBigBlind.
            if (g_waiting == null)
            {
                return;
            }

            if (master.Data.MySeat == null)
            {
                g_waiting.SetActive(false);
                tg_bigblind.isOn = true;
                tg_quikJoin.isOn = false;
                return;
            }

            if (master.Data.CountSeated() == 1)
            {
                g_waiting.SetActive(false);
            }
            else
            {
                g_waiting.SetActive(master.Data.MySeat.Status == PlayerStatus.WaitPostBlind || master.Data.MySeat.Status == PlayerStatus.WaitBigBlind);
            }

            // Hidden waiting UI always returns to the big-blind default, the same reset OnDisable
            // performs.
            if (!g_waiting.activeSelf)
            {
                tg_bigblind.isOn = true;
                tg_quikJoin.isOn = false;
            }
        }

        private void OnEventPreflop()
        {
            // Set before the seat check, so spectators also get isCanShow at preflop.
            isCanShow = true;
            
            if(master.Data.MySeat == null)
                return;
            
            foreach (var VARIABLE in this.graphic_ShowCard)
            {
                VARIABLE.SetCardSprites(master.Data.MySeat.Cards);
            }
        }

        private void OnEventAfterflop()
        {
            isCanShow = false;
        }
        
        //! 돈 단위가 변경되었을 때 콜 슬라이더 데이터 업데이트
        private void EventOnUpdateMoneyUnit_GridSlider()
        {
            if (master.Data.MySeat == null)
            {
                return;
            }

            if (master.Data.CurrentTurn == null)
            {
                return;
            }

            if (master.Data.CurrentTurn.AllowedAmounts == null)
            {
                return;
            }
            
            // Mybet is the seat's TableMoney; it caps the call and all-in labels the same way
            // OnTurnEvent does.
            var Mybet = master.Data.MySeat.TableMoney;
            
            foreach (var VARIABLE in t_call)
            {
                // Unlike OnTurnEvent, neither branch has a zero-amount special case: the prefix
                // and amount are always written.
                if(master.Data.CurrentTurn.HeroFlag == 1)
                    VARIABLE.text = StringTable.lqq() + HoldemUtility.FormatAmountByModeD(master.Data.CurrentTurn.AllowedAmounts[2], master.Data.RoomSettings.BigBlind, false);
                else
                {
                    long 콜돈 = master.Data.CurrentTurn.TimeLimit > Mybet ? Mybet : master.Data.CurrentTurn.TimeLimit - master.Data.MySeat.BetCap;

                    VARIABLE.text = StringTable.lqq() + HoldemUtility.FormatAmountByModeD(콜돈, master.Data.RoomSettings.BigBlind, false);
                }
            }

            foreach (var VARIABLE in t_allIn)
            {
                VARIABLE.text = StringTable.lqs() + HoldemUtility.FormatAmountByModeD(master.Data.CurrentTurn.AllowedAmounts[3] > Mybet ? Mybet : master.Data.CurrentTurn.AllowedAmounts[3], master.Data.RoomSettings.BigBlind, false);
                if (master.Data.CurrentTurn.AllowedAmounts[3] == 0) VARIABLE.text = StringTable.lqs() + HoldemUtility.FormatAmountByModeD(master.Data.CurrentTurn.AllowedAmounts[2], master.Data.RoomSettings.BigBlind, false);
            }

            t_SliderBet.text = HoldemUtility.FormatAmountByModeD(lastBet, master.Data.RoomSettings.BigBlind, false);
            t_SliderPer.text = Math.Round((sl_bet.normalizedValue * 100f)).ToString() +  StringTable.GetString270();

            // Presets are rebuilt and postflop labels recalculated so they also show the new money
            // unit.
            EventOnUpdateSliderSetting();
            RefreshAfterflopSliderBtn();

            t_betMoney.text = HoldemUtility.FormatAmountByModeD(lastBet, master.Data.RoomSettings.BigBlind, false);

            if (inputField == null)
            {
                return;
            }

            // The typed number is converted to the new unit. With BigBlind 100, "500" becomes "5"
            // in BB mode and "50000" otherwise. Unparsable text falls back to lastBet, divided by
            // the big blind in BB mode with integer truncation (250 → "2").
            if (long.TryParse(inputField.text, out var num))
                OnChangeInputField(TALRAREL.Data.Global_Data.MoneyUnit == MoneyUnit.BB ? (num / master.Data.RoomSettings.BigBlind).ToString() : (num * master.Data.RoomSettings.BigBlind).ToString());
            else
                OnChangeInputField(TALRAREL.Data.Global_Data.MoneyUnit == MoneyUnit.BB ? (lastBet / master.Data.RoomSettings.BigBlind).ToString() : lastBet.ToString());
        }
        #endregion
        
        #region 콜로직
        //! 퍼센트로 슬라이더 값 설정
        public void SetSliderPercent(float t)
        {
            if(sl_bet == null)
                return;

            // t is a percentage clamped to 0–100. With min 200 and max 2000, t = 50 gives a slider
            // value of 1100.
            float potPercentage = Mathf.Clamp(t, 0f, 100f);
            float sliderValue = Mathf.Lerp(sl_bet.minValue, sl_bet.maxValue, potPercentage / 100f);

            sl_bet.value = sliderValue;
        }

        //! 포스트플랍 비율 버튼으로 베팅 금액 설정
        public void SetPostflopPresetBet(int _per)
        {
            // margin = 2 × AllowedAmounts[2] plus a share of TotalPot, using integer division.
            // With [2] = 100 and TotalPot 900, code 0 gives 200 + 300 = 500. An unknown code gives
            // 0. The slider clamps the value to its range, but lastBet keeps margin; if that
            // reaches max_bet_money, OnClickConfirm sends all-in.
            this.isChangeSlider = true;

            long margin = 0;

            if (_per == 0)
                margin = master.Data.CurrentTurn.AllowedAmounts[2] * 2 + master.Data.TotalPot / 3;
            else if (_per == 1)
                margin = master.Data.CurrentTurn.AllowedAmounts[2] * 2 + master.Data.TotalPot * 2 / 3;
            else if (_per == 2)
                margin = master.Data.CurrentTurn.AllowedAmounts[2] * 2 + master.Data.TotalPot;
            else if (_per == 3)
                margin = master.Data.CurrentTurn.AllowedAmounts[2] * 2 + master.Data.TotalPot / 2;
            else if (_per == 4)
                margin = master.Data.CurrentTurn.AllowedAmounts[2] * 2 + master.Data.TotalPot * 3 / 4;

            sl_bet.value = margin;

            this.lastBet = margin;
        }
        
        /// <summary>
        /// Same fractions as SetPostflopPresetBet; code -1 gives max_bet_money, or
        /// AllowedAmounts[2] if that is 0. A nonzero max_bet_money caps the result: with max 1500,
        /// [2] = 200 and TotalPot 1200, code 2 gives 1600, capped to 1500.
        /// </summary>
        public long CalculatePostflopBet(int _per)
        {
            long margin = 0;

            long stackMoney = max_bet_money;

            if (_per == -1)
                margin = stackMoney == 0 ? master.Data.CurrentTurn.AllowedAmounts[2] : stackMoney;
            else if (_per == 0)
                margin = master.Data.CurrentTurn.AllowedAmounts[2] * 2 + master.Data.TotalPot / 3;
            else if (_per == 1)
                margin = master.Data.CurrentTurn.AllowedAmounts[2] * 2 + master.Data.TotalPot * 2 / 3;
            else if (_per == 2)
                margin = master.Data.CurrentTurn.AllowedAmounts[2] * 2 + master.Data.TotalPot;
            else if (_per == 3)
                margin = master.Data.CurrentTurn.AllowedAmounts[2] * 2 + master.Data.TotalPot / 2;
            else if (_per == 4)
                margin = master.Data.CurrentTurn.AllowedAmounts[2] * 2 + master.Data.TotalPot * 3 / 4;

            if (stackMoney != 0)
                margin = stackMoney < margin ? stackMoney : margin;

            return margin;
        }
        
        /// <summary>
        /// stackMoney is max_bet_money minus AllowedAmounts[2], and potMoney is TotalPot plus
        /// AllowedAmounts[2]. With TotalPot 600 and [2] = 200, potMoney is 800 and code 2 gives 800
        /// × 2 × 3 / 4 = 1200 in long arithmetic; a stackMoney of 1000 then caps it to 1000.
        /// </summary>
        public float CalculatePreflopRaiseMax(int _per)
        {
            float lastBetValue = 0;
            long stackMoney = max_bet_money - master.Data.CurrentTurn.AllowedAmounts[2];
            long potMoney = master.Data.TotalPot + master.Data.CurrentTurn.AllowedAmounts[2];

            if (_per == 0)
            {
                lastBetValue = stackMoney == 0 ? master.Data.CurrentTurn.AllowedAmounts[2] : stackMoney;
            }
            else if (_per == 1)
            {
                lastBetValue = potMoney * 2;
            }
            else if (_per == 2)
            {
                lastBetValue = potMoney * 2 * 3 / 4;
            }
            else if (_per == 3)
            {
                lastBetValue = potMoney * 2 * 2 / 3;
            }
            else if (_per == 4)
            {
                lastBetValue = potMoney * 2 / 2;
            }
            else if (_per == 5)
            {
                lastBetValue = potMoney * 2 / 3;
            }

            if (stackMoney != 0)
                lastBetValue = stackMoney < lastBetValue ? stackMoney : lastBetValue;

            return lastBetValue;
        }

        public void ApplyPotFraction(float normalized)
        {
            this.isChangeSlider = true;

            // With TotalPot 800, AllowedAmounts[2] 200 and normalized 0.5, betMoney is 500.
            long betMoney = (long)((master.Data.TotalPot + master.Data.CurrentTurn.AllowedAmounts[2]) * normalized);

            sl_bet.value = master.Data.MySeat.BetCap + master.Data.CurrentTurn.AllowedAmounts[2] + betMoney;

            // lastBet is read back from the slider, so unlike SetPostflopPresetBet it is clamped
            // to the slider range.
            this.lastBet = (long)sl_bet.value;
        }
        #endregion
        
        #region ShowCard
        //! 족보 오픈
        private void OnEventCardOpen(int _pos)
        {
            if (master.Data.MySeat != null )
            {
                // Only the player's own card-open hides the show-card group; other seats opening
                // cards change nothing here.
                if (master.Data.Seats[_pos] == master.Data.MySeat )
                {
                    HideShowCard();
                }
            }
        }

        private void OnActiveShowCardBtn(bool isShow)
        {
            if (master.Data.MySeat == null)
            {
                return;
            }

            // A seat that HasActed never gets the show-card group.
            if (master.Data.MySeat.HasActed == true)
            {
                showCardGroup.gameObject.SetActive(false);
                return;
            }

            // With isShow true, the group appears only for a folded seat. With isShow false, any
            // status outside the listed waiting and empty states qualifies. An already visible
            // group is left unchanged, so choices already made are kept.
            if (isShow)
            {
                if (master.Data.MySeat.Status == PlayerStatus.Fold)
                {
                    if (showCardGroup.gameObject.activeSelf == false)
                    {
                        showCardGroup.gameObject.SetActive(true);
                        showCardGroup.SetAllTogglesOff(false);
                    }
                }
            }
            else
            {
                if (master.Data.MySeat.Status != PlayerStatus.Booking &&
                    master.Data.MySeat.Status != PlayerStatus.Waiting &&
                    master.Data.MySeat.Status != PlayerStatus.WaitBigBlind &&
                    master.Data.MySeat.Status != PlayerStatus.WaitPostBlind &&
                    master.Data.MySeat.Status != PlayerStatus.NoPlayer)
                {
                    if (showCardGroup.gameObject.activeSelf == false)
                    {
                        showCardGroup.gameObject.SetActive(true);
                        showCardGroup.SetAllTogglesOff(false);
                    }
                }
            }
        }

        //! 쇼 카드 숨기기
        private void HideShowCard()
        {
            // Both hides the group and clears its toggles, so no earlier selection is sent when it
            // reappears.
            showCardGroup.gameObject.SetActive(false);
            showCardGroup.SetAllTogglesOff(false);
        }
        #endregion
        #endregion
        
        #region 그룹 토글 초기화 및 값 리턴
        //! 토글 그룹 끄기
        private void CancelTurnToggles()
        {
            // Reads a Toggle from every child of both groups, so each child must carry a Toggle
            // component.
            foreach (Transform VARIABLE in notMyTurnNoBetGroup.transform)
            {
                VARIABLE.GetComponent<Toggle>().isOn = false;
            }
                
            foreach (Transform VARIABLE in notMyTurnYesBetGroup.transform)
            {
                VARIABLE.GetComponent<Toggle>().isOn = false;
            }
        }
        
        //! 토글 그룹에서 켜져 있는거 검색
        private BetType DetectBettingToggle()
        {
            // Maps the sibling index of the first active, switched-on toggle to a BetType. Indices
            // with no case keep their raw number cast to BetType. The yes-bet group is read
            // second, so it overrides the no-bet result. With nothing on, the result is
            // (BetType)0.
            var value = 0;
            foreach (var VARIABLE in notMyTurnNoBetGroup.ActiveToggles())
            {
                if (VARIABLE.gameObject.activeSelf)
                {
                    value = VARIABLE.transform.GetSiblingIndex();
                    
                    switch (value)
                    {
                        // Child 0 means check while checking is allowed (AllowedActions[1] == 1)
                        // and fold otherwise.
                        case 0 :
                            if (master.Data.CurrentTurn.AllowedActions[1] == 1)
                            {
                                value = (int)BetType.Check;
                            }
                            else
                            {
                                value = (int)BetType.Fold;
                            }
                            break;
                        case 2 :
                            value = (int)BetType.Raise;
                            break;
                        case 3 :
                            value = (int)BetType.Fold;
                            break;
                        case 4 :
                            value = (int)BetType.AllIn;
                            break;
                    }
                    break;
                }
            }
                
            foreach (var VARIABLE in notMyTurnYesBetGroup.ActiveToggles())
            {
                if (VARIABLE.gameObject.activeSelf)
                {
                    value = VARIABLE.transform.GetSiblingIndex();
                    
                    switch (value)
                    {
                        case 0 :
                            if (master.Data.CurrentTurn.AllowedActions[1] == 1)
                            {
                                value = (int)BetType.Check;
                            }
                            else
                            {
                                value = (int)BetType.Fold;
                            }
                            break;
                        case 1 :
                            value = (int)BetType.Fold;
                            break;
                        case 2 :
                            value = (int)BetType.Call;
                            break;
                        case 3 :
                            value = (int)BetType.Raise;
                            break;
                        case 4 :
                            value = (int)BetType.AllIn;
                            break;
                    }
                    break;
                }
            }
            
            // Reading a choice consumes it: the toggles are cleared so a choice is used for only
            // one turn.
            CancelTurnToggles();
            
            return (BetType)value;
        }

        //! 토글 그룹이 켜져 있는지
        private bool IsBettingToggleOn()
        {
            // Counts a toggle only if both its group and the toggle itself are active, so choices
            // hidden with their panel do not trigger an automatic action.
            var result = false;
            
            if (notMyTurnNoBetGroup.gameObject.activeSelf)
            {
                foreach (Transform VARIABLE in notMyTurnNoBetGroup.transform)
                {
                    if (VARIABLE.gameObject.activeSelf && VARIABLE.GetComponent<Toggle>().isOn)
                    {
                        result = true;
                        break;
                    }
                }
            }

            if (notMyTurnYesBetGroup.gameObject.activeSelf)
            {
                foreach (Transform VARIABLE in notMyTurnYesBetGroup.transform)
                {
                    if (VARIABLE.gameObject.activeSelf && VARIABLE.GetComponent<Toggle>().isOn)
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }
        #endregion

        #region 토글 그룹 세팅
        //! 토글 그룹 자동 체크 (콜)
        private void ToggleDefaultAlways()
        {
            // A child-0 choice in either group switches on children 0 and 1 of the yes-bet group.
            if (notMyTurnNoBetGroup.transform.GetChild(0).GetComponent<Toggle>().isOn ||
                notMyTurnYesBetGroup.transform.GetChild(0).GetComponent<Toggle>().isOn)
            {
                notMyTurnYesBetGroup.transform.GetChild(0).GetComponent<Toggle>().isOn = true;
                notMyTurnYesBetGroup.transform.GetChild(1).GetComponent<Toggle>().isOn = true;
            }
        }

        //! 토글 그룹 자동 체크 해제
        private void ToggleAutoCheck()
        {
            // Child 2 of the yes-bet group is the one DetectBettingToggle maps to Call, so
            // clearing it drops a pre-selected call.
            notMyTurnYesBetGroup.transform.GetChild(2).GetComponent<Toggle>().isOn = false;
        }
        #endregion
        
        
        //! 레이즈 패널 활성화
        private void OnActiveRaisePanel()
        {
            // Opens the raise panel, sets the bounds every bet input is checked against,
            // configures the slider, and pre-fills the texts with the minimum.
            g_raisePanel.SetActive(true);
            if (g_raisePanel_normal != null)
            {
                g_raisePanel_normal.SetActive(true);
            }
            graphic_calculator.gameObject.SetActive(false);
            
            if (master.Data.CurrentTurn.AllowedActions[1] == 1)
            {
                t_confirmText.text = StringTable.lqv();
            }
            else
            {
                t_confirmText.text = StringTable.lqw();
            }

            // With AllowedAmounts[3] 5000 and [2] 200, max_bet_money is 4800.
            max_bet_money = master.Data.CurrentTurn.AllowedAmounts[3] - master.Data.CurrentTurn.AllowedAmounts[2];

            // When a check is allowed, the minimum is BigBlind + BetCap. Otherwise it is twice
            // AllowedAmounts[2] plus BetCap: BigBlind 100, BetCap 50 and [2] 200 give 450.
            if (master.Data.CurrentTurn.AllowedActions[1] == 1)
            {
                min_bet_money = master.Data.RoomSettings.BigBlind + master.Data.MySeat.BetCap;
            }
            else
            {
                min_bet_money = master.Data.CurrentTurn.AllowedAmounts[2] * 2 + master.Data.MySeat.BetCap;
            }

            // The small blind is added only when isCanShow is set, IsActive is false and the seat
            // holds the dealer button.
            if (isCanShow == true && !master.Data.IsActive && master.Data.MySeat.IsDealerButton == true)
            {
                min_bet_money += master.Data.RoomSettings.SmallBlind;
            }

            if (!master.Data.IsActive)
            {
                g_raise_preflopBtn.SetActive(true);
                g_raise_postflopBtn.SetActive(false);
            }
            else
            {
                g_raise_preflopBtn.SetActive(false);
                g_raise_postflopBtn.SetActive(true);
                
                // Postflop preset amounts depend on max_bet_money, which was set just above, so
                // they are recalculated here.
                RefreshAfterflopSliderBtn();
            }
            
            // The range is set before the value, so assigning minValue places the slider at the
            // new minimum. This also raises onValueChanged, which redraws the pot indicators.
            sl_bet.minValue = min_bet_money;
            sl_bet.maxValue = max_bet_money;
            graphic_calculator.SetMinValue(min_bet_money);
            sl_bet.value = sl_bet.minValue;

            t_betMoney.text = HoldemUtility.FormatAmountByModeD(min_bet_money, master.Data.RoomSettings.BigBlind, false);

            if (inputField != null)
            {
                // Flags the pre-filled minimum so the player's first keystroke replaces it instead
                // of appending to it.
                isChangeInputField = true;
                inputField.SetTextWithoutNotify(HoldemUtility.FormatAmountByModeD(min_bet_money, master.Data.RoomSettings.BigBlind, false));
            }
        }

        #region 전체 베팅 버튼 이벤트 정리
        //! 폴드 버튼 정리
        public void OnClickFold()
        {
            // Each send clears the toggles and panels first, so OnTurnEvent cannot replay a stale
            // pre-selection later.
            CancelTurnToggles();
            ResetActionPanels();
            master.Events.Dispatch<Tally>(eHoldemEventType.SendBettingT1, new Tally
                                                                         {
                                                                             Count = (int)BetType.Fold,
                                                                             Total = 0
                                                                         });
        }

        //! 콜 버튼 정리
        public void OnClickCall()
        {
            CancelTurnToggles();
            ResetActionPanels();
            master.Events.Dispatch<Tally>(eHoldemEventType.SendBettingT1, new Tally
                                                                         {
                                                                             Count = (int)BetType.Call,
                                                                             Total = master.Data.CurrentTurn.AllowedAmounts[2]
                                                                         });
        }

        //! 체크 버튼 정리
        public void OnClickCheck()
        {
            CancelTurnToggles();
            ResetActionPanels();
            master.Events.Dispatch<Tally>(eHoldemEventType.SendBettingT1, new Tally
                                                                         {
                                                                             Count = (int)BetType.Check,
                                                                             Total = 0
                                                                         });
        }

        //! 레이즈 패널 열기
        public void OnClickRaise()
        {
            CancelTurnToggles();
            ResetActionPanels();
            OnActiveRaisePanel();
        }

        //! 올인 버튼 정리
        public void OnClickAllIn()
        {
            CancelTurnToggles();
            ResetActionPanels();
            // All-in always sends AllowedAmounts[3], not the seat's TableMoney.
            master.Events.Dispatch<Tally>(eHoldemEventType.SendBettingT1, new Tally
                                                                         {
                                                                             Count = (int)BetType.AllIn,
                                                                             Total = master.Data.CurrentTurn.AllowedAmounts[3]
                                                                         });
        }

        //! 베팅 버튼 정리
        public void OnClickConfirm()
        {
            CancelTurnToggles();
            ResetActionPanels();

            // Any lastBet at or above the cap becomes all-in: with max 4800 and lastBet 5000,
            // OnClickAllIn sends AllowedAmounts[3] instead of a raise.
            if(lastBet >= max_bet_money)
            {
                OnClickAllIn();
                return;
            }
            
            master.Events.Dispatch<Tally>(eHoldemEventType.SendBettingT1, new Tally
                                                                         {
                                                                             Count = (int)BetType.Raise,
                                                                             Total = lastBet
                                                                         });
        }
        #endregion

        //! 빅블라인드 전까지 버튼 누를 때
        public void OnClickBigBlindWait(bool isOn)
        {
            // The event is sent only when the toggle turns on: 1 for waiting for the big blind,
            // and OnClickQuikJoin sends 0. Turning a toggle off sends nothing.
            if (isOn)
            { 
                master.Events.Dispatch<int>(eHoldemEventType.OnClickBigBlindWaitT1, 1);
            }
        }
        
        //! 즉시 참여 버튼을 누를 때
        public void OnClickQuikJoin(bool isOn)
        {
            if (isOn)
            {
                master.Events.Dispatch<int>(eHoldemEventType.OnClickBigBlindWaitT1, 0);
            }
        }

        //! 카드 오픈을 누를 때
        public void OnClickShowCard(bool isOn)
        {
            // Works only after hand end (isShowCard). Each selected widget's openType is sent and
            // the group is then hidden.
            if (!isOn || !isShowCard)   return;
            
            foreach (var VARIABLE in graphic_ShowCard)
            {
                if (!VARIABLE.IsToggleOn())  continue;
                
                master.Events.Dispatch<int>(eHoldemEventType.SendCardOpenT1, (int)VARIABLE.openType);
                자동오픈 = (int)VARIABLE.openType;
            }
            HideShowCard();
        }
        
        //! 게임 복귀 버튼 누를 때
        public void OnClickReturnGame()
        {
            master.Events.Dispatch(eHoldemEventType.SendGameAway);
        }

        //! 베팅 금액 슬라이더 값이 변경시
        public void OnChangeBetSlider(float t)
        {
            // After a preset set isChangeSlider, the label shows the value truncated to hundreds
            // (1250 → 1200) and the input shows it unrounded. lastBet is left as the preset set
            // it.
            EventOnUpdateConfirmBtn(true);
            
            if (isChangeSlider)
            {
                isChangeSlider = false;

                t_betMoney.text = HoldemUtility.FormatAmountByModeD((long)t / 100 * 100, master.Data.RoomSettings.BigBlind, false);

                if (inputField != null)
                {
                    inputField.SetTextWithoutNotify(HoldemUtility.FormatAmountByModeD((long)t, master.Data.RoomSettings.BigBlind, false));
                }

                LayoutRebuilder.ForceRebuildLayoutImmediate(i_ballon);

                return;
            }
         
            // At either end of the range, lastBet snaps exactly to max_bet_money or min_bet_money,
            // so the cap and floor are never lost to rounding.
            if ((int)t == sl_bet.maxValue || (int)t == sl_bet.minValue)
            {
                t_betMoney.text = HoldemUtility.FormatAmountByModeD((long)t, master.Data.RoomSettings.BigBlind, false);

                if (inputField != null)
                {
                    inputField.SetTextWithoutNotify(HoldemUtility.FormatAmountByModeD((long)t, master.Data.RoomSettings.BigBlind, false));
                }

                lastBet = t == sl_bet.maxValue ? max_bet_money : min_bet_money;
            }
            else
            {
                // Between the ends, the value rounds down to a whole big blind: with BigBlind 100,
                // 1375.6 becomes 1300.
                t_betMoney.text = HoldemUtility.FormatAmountByModeD((int)t / master.Data.RoomSettings.BigBlind * master.Data.RoomSettings.BigBlind, master.Data.RoomSettings.BigBlind, false);
                    
                if (inputField != null)
                {
                    inputField.SetTextWithoutNotify(HoldemUtility.FormatAmountByModeD((int)t / master.Data.RoomSettings.BigBlind * master.Data.RoomSettings.BigBlind, master.Data.RoomSettings.BigBlind, false));
                }
                
                lastBet = (int)t / master.Data.RoomSettings.BigBlind * master.Data.RoomSettings.BigBlind;
            }
            
            t_SliderBet.text = HoldemUtility.FormatAmountByModeD(lastBet / 100 * 100, master.Data.RoomSettings.BigBlind, false);
            t_SliderPer.text = Math.Round((sl_bet.normalizedValue * 100f)).ToString() +  StringTable.GetString270();

            
            LayoutRebuilder.ForceRebuildLayoutImmediate(i_ballon);
        }

        //! 베팅 입력 필드 값이 바뀔 시
        public void OnChangeInputField(string s)
        {
            // An emptied field sets the flag, so the next input is handled as a fresh single
            // character.
            if (s.Length == 0)
            {
                isChangeInputField = true;
            }

            // Two table strings are replaced with a third one before any checks run.
            if (s.Contains(StringTable.lqx()))
            {
                s = s.Replace(StringTable.lqx(), StringTable.GetString127());
            }
            
            if (s.Contains(StringTable.GetString317()))
            {
                s = s.Replace(StringTable.GetString317(), StringTable.GetString127());
            }
            
            // After a pre-fill or an emptied field, only the newest character is kept.
            if (isChangeInputField)
            {
                isChangeInputField = false;

                if (s.Length == 0)
                {
                    s = StringTable.GetString127();
                }
                else
                {
                    s = s.Substring(s.Length - 1);
                }
            }
            
            // Input that fails the table pattern is ignored; lastBet and the button stay as they
            // were.
            if(!System.Text.RegularExpressions.Regex.IsMatch(s, StringTable.lqy()))
            {
                return;
            }

            // In KRW mode, input containing this table string is rejected.
            if (TALRAREL.Data.Global_Data.MoneyUnit == MoneyUnit.KRW && s.Contains(StringTable.GetString916()))
            {
                return;
            }
            
            if (float.TryParse(s, out float num))
            {
                // Input ending in this string is treated as unfinished: a suffix is appended to
                // the text and confirm is disabled until more is typed.
                if (s.Substring(s.Length - 1).Equals(StringTable.GetString916()))
                {
                    inputField.SetTextWithoutNotify(s + StringTable.GetString155());
                    master.Events.Dispatch<bool>(eHoldemEventType.OnUpdateConfirmBtnT1, false);
                    return;
                }

                // Floors to one decimal and converts BB amounts to money: 2.57 becomes 2.5, and
                // with BigBlind 100 in BB mode that is 250.
                num = (float)Math.Floor(num * 10f) / 10f;
                
                long _num = (long)(num * (TALRAREL.Data.Global_Data.MoneyUnit == MoneyUnit.BB ? master.Data.RoomSettings.BigBlind : 1));
                
                // Above the maximum, the text and lastBet are both clamped to max_bet_money. Below
                // the minimum, only the confirm button is disabled. In range, the text is
                // reformatted and lastBet takes the typed amount.
                if (_num > max_bet_money)
                {
                    inputField.SetTextWithoutNotify(HoldemUtility.FormatAmountByModeD(max_bet_money, master.Data.RoomSettings.BigBlind, false));
                    EventOnUpdateConfirmBtn(true);

                    lastBet = max_bet_money;
                }
                else if (_num < min_bet_money)
                {
                    EventOnUpdateConfirmBtn(false);
                    inputField.SetTextWithoutNotify(HoldemUtility.FormatAmountByModeD(_num, master.Data.RoomSettings.BigBlind, false));
                }
                else
                {
                    EventOnUpdateConfirmBtn(true);
                    inputField.SetTextWithoutNotify(HoldemUtility.FormatAmountByModeD(_num, master.Data.RoomSettings.BigBlind, false));
                    lastBet = _num;
                }

                return;
            }
            
            // Text that does not parse as a number disables confirm through the event bus.
            master.Events.Dispatch<bool>(eHoldemEventType.OnUpdateConfirmBtnT1, false);
            return;
        }

        //! 베팅 입력 필드 클릭
        public void OnClickInputField()
        {

        }
        
        //! 베팅 금액 슬라이더 증가
        public void OnClickPlus()
        {
            if(sl_bet.value >= sl_bet.maxValue)
                return;
            
            // Steps one big blind at a time; the slider clamps the result to its range.
            sl_bet.value += master.Data.RoomSettings.BigBlind;
        }

        //! 베팅 금액 슬라이더 감소
        public void OnClickMinus()
        {
            if(sl_bet.value <= sl_bet.minValue)
                return;
            
            sl_bet.value -= master.Data.RoomSettings.BigBlind;
        }

        //! 베팅 금액 슬라이더 최대값 지정
        public void OnClickMax()
        {
            // The slider clamps to its maximum, while lastBet becomes max_bet_money plus
            // AllowedAmounts[2]. The preset lambdas follow this call with OnClickAllIn, which
            // sends AllowedAmounts[3].
            sl_bet.value = sl_bet.maxValue + master.Data.CurrentTurn.AllowedAmounts[2];
            
            lastBet = max_bet_money + master.Data.CurrentTurn.AllowedAmounts[2];
        }

        //! 베팅 금액 슬라이더 버튼 비율 설정
        public void ApplyPresetBet(int _multiple_bb)
        {
            // The slider gets the preset amount, capped at AllowedAmounts[3], plus
            // AllowedAmounts[2]. With [3] 5000, [2] 200, BigBlind 100 and multiple 3, both the
            // slider and lastBet become 500.
            sl_bet.value = (master.Data.CurrentTurn.AllowedAmounts[3] < master.Data.RoomSettings.BigBlind * _multiple_bb ? master.Data.CurrentTurn.AllowedAmounts[3] : master.Data.RoomSettings.BigBlind * _multiple_bb) + master.Data.CurrentTurn.AllowedAmounts[2];
            lastBet = (master.Data.CurrentTurn.AllowedAmounts[3] < master.Data.RoomSettings.BigBlind * _multiple_bb ? master.Data.CurrentTurn.AllowedAmounts[3] + master.Data.CurrentTurn.AllowedAmounts[2] : master.Data.RoomSettings.BigBlind * _multiple_bb) + master.Data.CurrentTurn.AllowedAmounts[2];
        }

        //! 계산기 버튼 클릭
        public void OnClickCalculator()
        {
            // Opening the calculator hides the slider and both preset rows. Closing it brings back
            // the preflop or postflop row by IsActive, using the same rule as OnActiveRaisePanel.
            var ano_Check = graphic_calculator.gameObject.activeSelf;
            if(ano_Check == false)
            {
                graphic_calculator.Active(min_bet_money);
            }
            else
            {
                graphic_calculator.gameObject.SetActive(false);
            }
            g_Slider.SetActive(false);

            if (ano_Check)
            {
                if (!master.Data.IsActive)
                {
                    this.g_raise_preflopBtn.SetActive(true);
                    this.g_raise_postflopBtn.SetActive(false);
                }
                else
                {
                    this.g_raise_preflopBtn.SetActive(false);
                    this.g_raise_postflopBtn.SetActive(true);
                }
            }
            else
            {
                this.g_raise_postflopBtn.SetActive(false);
                this.g_raise_preflopBtn.SetActive(false);
            }
        }
        
        //! 슬라이더 버튼 클릭
        public void OnClickSlider()
        {
            // Toggles the slider. When it closes, the preset row for the current street returns;
            // when it opens, both rows and the calculator are hidden.
            var ano_Check = g_Slider.gameObject.activeSelf;
            
            if (g_Slider != null)
            {
                g_Slider.gameObject.SetActive(!ano_Check);
            }

            graphic_calculator.gameObject.SetActive(false);

            if (ano_Check)
            {
                if (!master.Data.IsActive)
                {
                    this.g_raise_preflopBtn.SetActive(true);
                    this.g_raise_postflopBtn.SetActive(false);
                }
                else
                {
                    this.g_raise_preflopBtn.SetActive(false);
                    this.g_raise_postflopBtn.SetActive(true);
                }
            }
            else
            {
                this.g_raise_postflopBtn.SetActive(false);
                this.g_raise_preflopBtn.SetActive(false);
            }
        }

        /// <summary>
        /// Holds the openType of the last card opened through OnClickShowCard; -1 until one is
        /// opened.
        /// </summary>
        private int 자동오픈 = -1;
    }
}
