/*
 * Drives the shop panel's deposit, withdrawal and history tabs. Opening the panel sends requests
 * for the managed deposit account and a record list, and Start requests the user's bank info; each
 * response fills input fields or the record slots. Button handlers build deposit and withdrawal
 * amounts in steps of 10000. The go handlers check account text, amount and the in-game flag
 * before sending a PostDW request. _isProgress is recomputed from the records and disables the
 * deposit button, while withdrawals wait one second in a coroutine with the lobby overlay shown
 * until they are sent or refused.
 */
using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Network;
using Newtonsoft.Json.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static TALRAREL.Data.Global_Data;


namespace TALRAREL.Lobby
{
    public class Panel_ShopRenewal : Panel_Animation
    {
        #region D Grid
        [SerializeField] GameObject _d;                         // 입금 그리드 오브젝트
        [SerializeField] GameObject _w;                         // 출금 그리드 오브젝트
        [SerializeField] GameObject _list;                      // 입출금 리스트 그리드 오브젝트
        [SerializeField] Toggle _toggleBtnD;                    // 입금 토글 버튼
        /// <summary>
        /// Replaced by the first entry of the bank info response; until then it is an empty
        /// instance.
        /// </summary>
        BankInfo _bankInfoData = new BankInfo();                    // 은행 계좌 정보
        // 충전 정보
        long _moneyD = 0;                                           // 입금액
        [SerializeField] InputField _bankName;                  // 관리 계좌 정보
        [SerializeField] InputField _accNum;                    // 관리 계좌 정보
        [SerializeField] InputField _accName;                   // 관리 계좌 정보
        [SerializeField] InputField _DTouchLimit;               // 입금액 입력
        [SerializeField] InputField _diamondLimit;              // 다이아 보유량 텍스트
        [SerializeField] Button _chargeDBtn;                    // 충전하기 버튼
        [SerializeField] UnityEngine.UI.Text _chargeBtnText;    // 충전하기 버튼 텍스트
        #endregion

        #region W Grid
        [SerializeField] InputField _bankNameW;                 // 은행 계좌 정보
        [SerializeField] InputField _accNumW;                   // 은행 계좌 정보
        [SerializeField] InputField _accNameW;                  // 은행 계좌 정보
        // 출금 정보
        long _wITouchLimit = 0;                                     // 출금 가능 한도
        [SerializeField] InputField _chargeWNum;                // 출금액 금액(상시)
        [SerializeField] InputField _diamondLimitW;             // 출금 가능 다이아 한도(상시)
        [SerializeField] InputFieldStatus _possibleAmount;      // 출금 가능 금액 표시
        [SerializeField] Dropdown _bankDropdown;                // 은행 선택 드롭다운
        string _selectedBankName;                                   // 선택된 은행 이름

        long _moneyW = 0;                                           // 출금액
        #endregion

        #region Record
        [SerializeField] DWSlot _gridPrefab;
        [SerializeField] Transform _recordGrid;
        List<DWData> _recordDataList = new List<DWData>();
        /// <summary>
        /// Slot pool that only grows: ListSetup adds slots when a list has more records than slots
        /// and never removes any.
        /// </summary>
        [SerializeField] List<DWSlot> _gridList = new List<DWSlot>();
        #endregion

        /// <summary>
        /// Recomputed by both record handlers, and read by TouchPossibleUpdate and OnClickDGo.
        /// </summary>
        bool _isProgress = false;                                   // 진행 중인 입금 신청 여부
        /// <summary>
        /// A single cached WaitForSeconds reused by every withdrawal attempt instead of allocating
        /// one per click.
        /// </summary>
        WaitForSeconds _delayTouchPossible = new WaitForSeconds(1f);
        /// <summary>
        /// Handle of the running ProcessWithdraw coroutine, so OnClickWGo can stop it before
        /// starting another.
        /// </summary>
        Coroutine _timer;



        /// <summary>
        /// Opening is driven by the OnClickShop event, which calls OnOpen.
        /// </summary>
        void Awake()
        {
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.OnClickShop, OnOpen);
        }

        /// <summary>
        /// Hooks end-of-edit normalizing onto both amount fields, then requests the user's bank
        /// info. ListSetup runs on the list as it stands, which is empty unless a record reply has
        /// already arrived.
        /// </summary>
        void Start()
        {
            _DTouchLimit.onEndEdit.AddListener(OnEndEditTouchModifyD);
            _chargeWNum.onEndEdit.AddListener(OnEndEditTouchModifyW);
            AccountSetup();
            ListSetup();
        }

        /// <summary>
        /// Runs on every enable and also from OnOpen. It schedules the opening method named by
        /// StringTable after 0.1 s, clears both running amounts, and requests the managed account
        /// and the record list that sets _isProgress.
        /// </summary>
        void OnEnable()
        {
            Invoke(StringTable.GetOpenInvokeName(), 0.1f);
            _moneyD = 0;
            _moneyW = 0;
            NetworkClient.Send(RequestFactory.GetAccountManage(Global_Data.ServerInfo.UserIdx, Response_BlackAccountManageList, OnDepositBankInfoFailed));
            DWRecordPossibleSetup();
        }

        /// <summary>
        /// Setting false then true makes the toggle raise its change event even when it was already
        /// on, since assigning the same value raises nothing.
        /// </summary>
        void SelectFirstToggle()
        {
            _toggleBtnD.isOn = false;
            _toggleBtnD.isOn = true;
        }

        /// <summary>
        /// Other popups are asked to close only when this one isn't already open. OnEnable is
        /// called directly so its resets and requests also run when the object is already active.
        /// </summary>
        public override void OnOpen()
        {
            if (!isOpen && isCloseOtherPopup)
            {
                GlobalEventSystem.Instance.Dispatch(eEventType.OtherPopupClose);
            }
            OnEnable();
            base.OnOpen();
        }

        /// <summary>
        /// Shared by the three tab handlers. It hides every grid, zeroes both amounts, puts the
        /// same StringTable text into the two diamond fields and the two amount fields, and
        /// refreshes the deposit button from _isProgress.
        /// </summary>
        void ResetSetting()
        {
            SetActive_D(false);
            SetActive_W(false);
            SetActive_List(false);
            _moneyD = 0;
            _moneyW = 0;
            _diamondLimit.text = StringTable.GetString127();
            _DTouchLimit.text = StringTable.GetString127();
            _diamondLimitW.text = StringTable.GetString127();
            _chargeWNum.text = StringTable.GetString127();
            TouchPossibleUpdate();
        }

        /// <summary>
        /// Normalizes deposit input to a multiple of 10000 between 10000 and 100000000. 123456
        /// floors to 120000 and the field shows 120000; 5000 floors to 0 and clamps to 10000, and
        /// because it was under 10000 the field shows a StringTable message instead; 250000000
        /// clamps to 100000000. Values already valid, like 50000, stay as typed. Text that isn't an
        /// int, including numbers past int range, is replaced by another StringTable string.
        /// </summary>
        void OnEndEditTouchModifyD(string touch)
        {
            if (string.IsNullOrEmpty(touch)) return;
            if (int.TryParse(touch, out int now))
            {
                int converted = (now / 10000) * 10000;
                converted = Mathf.Clamp(converted, 10000, 100000000);
                if (converted != now)
                {
                    if (now < 10000)
                        _DTouchLimit.text = StringTable.GetString316();
                    else
                        _DTouchLimit.text = converted.ToString();
                }
            }
            else
            {
                _DTouchLimit.text = StringTable.GetString127();
            }
        }

        /// <summary>
        /// Same flooring, clamping and replacement rules as the deposit field, applied to the
        /// withdrawal amount field.
        /// </summary>
        void OnEndEditTouchModifyW(string touch)
        {
            if (string.IsNullOrEmpty(touch)) return;
            if (int.TryParse(touch, out int now))
            {
                int converted = (now / 10000) * 10000;
                converted = Mathf.Clamp(converted, 10000, 100000000);
                if (converted != now)
                {
                    if (now < 10000)
                        _chargeWNum.text = StringTable.GetString316();
                    else
                        _chargeWNum.text = converted.ToString();
                }
            }
            else
            {
                _chargeWNum.text = StringTable.GetString127();
            }
        }

        /// <summary>
        /// Stores the label of the chosen option; index must lie within the dropdown's options.
        /// </summary>
        void OnValueChangedBank(int index)
        {
            _selectedBankName = _bankDropdown.options[index].text;
        }

        /// <summary>
        /// While _isProgress is true the deposit button is disabled and shows progress text;
        /// otherwise it is enabled with the charge text.
        /// </summary>
        void TouchPossibleUpdate()
        {
            if(_isProgress)
            {
                _chargeDBtn.interactable = false;
                _chargeBtnText.text = StringTable.GetProgressButtonText();
            }
            else
            {
                _chargeDBtn.interactable = true;
                _chargeBtnText.text = StringTable.GetChargeButtonText();
            }
        }

        /// <summary>
        /// Toggles in a group call their handler when switched off too, so only the one switched on
        /// resets the panel and shows its grid.
        /// </summary>
        public void OnClickToggleD(Toggle toggle)
        {
            if (toggle.isOn)
            {
                ResetSetting();
                SetActive_D(true);
            }

        }
        public void OnClickToggleW(Toggle toggle)
        {
            if (toggle.isOn)
            {
                ResetSetting();
                SetActive_W(true);
            }
        }
        public void OnClickToggleList(Toggle toggle)
        {
            if (toggle.isOn)
            {
                ResetSetting();
                SetActive_List(true);
            }
        }
        /// <summary>
        /// Refreshes the diamond text and deposit button, then the withdrawal limit and its
        /// display, all from ServerInfo.Money.
        /// </summary>
        void WUpdate()
        {
            WMoneyUpdate();
            WPossibleUpdate();
        }
        #region D
        /// <summary>
        /// The reply goes to Response_BlackAccount, which fills the withdrawal-side account fields.
        /// </summary>
        void AccountSetup()
        {
            NetworkClient.Send(RequestFactory.GetBankInfo(Global_Data.ServerInfo.UserIdx, Response_BlackAccount, OnBankInfoFailed));
        }

        /// <summary>
        /// Expects a non-empty JSON array; only the first BankInfo is used, for the three
        /// withdrawal account fields.
        /// </summary>
        void Response_BlackAccount(JToken data)
        {
            if (data.Type != JTokenType.Array || !data.HasValues)
            {
                Debug.LogError(StringTable.GetBankInfoInvalidLog());
                return;
            }

            if (data == null)
                return;

            BankInfo[] list = Global_Data.Function.ToObjectOrDefault<BankInfo[]>(data);

            if (list == null)
                return;

            _bankInfoData = list[0];

            _accNameW.text = _bankInfoData.AccountHolder;
            _accNumW.text = _bankInfoData.AccountNumber;
            _bankNameW.text = _bankInfoData.BankName;
        }

        /// <summary>
        /// Showing the deposit grid first refreshes the held-money text and the deposit button.
        /// </summary>
        void SetActive_D(bool active)
        {
            if (active)
            {
                WMoneyUpdate();
            }
            _d.SetActive(active);
        }

        /// <summary>
        /// Writes the formatted ServerInfo.Money into _diamondLimit, the deposit grid's field, then
        /// refreshes the deposit button.
        /// </summary>
        void WMoneyUpdate()
        {
            _diamondLimit.text = HoldemUtility.FormatChipAmount(Global_Data.ServerInfo.Money, false);
            TouchPossibleUpdate();
        }
        #endregion
        #region W
        /// <summary>
        /// A GetMyInfo request is sent, but the limit shown right away comes from the current
        /// ServerInfo.Money, before any reply.
        /// </summary>
        void SetActive_W(bool active)
        {
            if (active)
            {
                NetworkClient.Send(RequestFactory.GetMyInfo());
                WPossibleUpdate();
            }
            _w.SetActive(active);
        }
        /// <summary>
        /// The withdrawal ceiling used by OnClickWPrice is the balance at this moment and only
        /// changes when this runs again.
        /// </summary>
        void WPossibleUpdate()
        {
            _wITouchLimit = Global_Data.ServerInfo.Money;

            _diamondLimitW.text = HoldemUtility.FormatChipAmount(Global_Data.ServerInfo.Money, false);
            _possibleAmount.SetSavedKey(_wITouchLimit);
        }
        #endregion

        #region D/W Record Grid
        /// <summary>
        /// Requests records for the list tab with the fixed values 2, 20 and 7;
        /// Response_DWRecordList then rebuilds the slots.
        /// </summary>
        void SetActive_List(bool active)
        {
            if (active)
            {
                int request = 2;    
                int count = 20;
                int page = 7;
                NetworkClient.Send(RequestFactory.GetDWList(Global_Data.ServerInfo.UserIdx, request, count, page, Response_DWRecordList, OnWithdrawAccountsFailed));
            }
            _list.SetActive(active);
        }

        /// <summary>
        /// Fills the deposit-side account fields from the first entry; an empty or unparsable reply
        /// leaves them unchanged.
        /// </summary>
        void Response_BlackAccountManageList(JToken data)
        {
            Gaccount_manage[] dataArray = Global_Data.Function.ToObjectOrDefault<Gaccount_manage[]>(data);
            if (dataArray == null || dataArray.Length < 1)
                return;
            _bankName.text = dataArray[0].bank_name;
            _accNum.text = dataArray[0].account;
            _accName.text = dataArray[0].name;
        }
        /// <summary>
        /// Sends 0, 1 and 7 and routes the reply to the handler that only recomputes _isProgress,
        /// leaving the slots alone.
        /// </summary>
        void DWRecordPossibleSetup()
        {
            NetworkClient.Send(RequestFactory.GetDWList(Global_Data.ServerInfo.UserIdx, 0, 1, 7, Response_DWRecordList_Possible, OnDWListFailed));
        }

        /// <summary>
        /// Any record of Type 0, the type OnClickDGo sends, whose State matches neither of two
        /// StringTable strings marks a deposit as in progress. Records [Type 1, Type 0 matching one
        /// string, Type 0 matching neither] set _isProgress at the third.
        /// </summary>
        void Response_DWRecordList_Possible(JToken data)
        {
            DWData[] dataArray = Global_Data.Function.ToObjectOrDefault<DWData[]>(data);
            _recordDataList = dataArray.ToList();

            _isProgress = false;
            for (int i = 0, max = _recordDataList.Count; i < max; i++)
            {
                if (_recordDataList[i].State != StringTable.GetString522() && _recordDataList[i].State != StringTable.GetString452() && _recordDataList[i].Type == 0)
                {
                    _isProgress = true;
                    break;
                }
            }
            TouchPossibleUpdate();
        }
        /// <summary>
        /// Replaces the stored list and redraws the slots; ListSetup also recomputes _isProgress
        /// from it.
        /// </summary>
        void Response_DWRecordList(JToken data)
        {
            DWData[] dataArray = Global_Data.Function.ToObjectOrDefault<DWData[]>(data);
            _recordDataList = dataArray.ToList();

            ListSetup();
        }

        /// <summary>
        /// With 20 records and 8 slots, 12 slots are pooled first so every index up to 19 has one.
        /// Only the first Type 0 record decides _isProgress, whereas Response_DWRecordList_Possible
        /// checks them all. Slots past the record count are not touched, and the panel's own object
        /// is activated at the end.
        /// </summary>
        void ListSetup()
        {
            if (_recordDataList.Count < 1)
            {
                Function.DeactivateComponents<DWSlot>(_gridList);
                return;
            }
            int received = _recordDataList.Count;
            int grid = _gridList.Count;
            if (received > grid)
            {
                Function.PoolComponents<DWSlot>(_gridList, received - grid, _gridPrefab, _recordGrid);
            }

            _isProgress = false;
            bool possibleCheck = false;
            for (int i = 0; i < received; i++)
            {
                if (!possibleCheck && _recordDataList[i].Type == 0)
                {
                    possibleCheck = true;
                    if (_recordDataList[i].State != StringTable.GetString522() && _recordDataList[i].State != StringTable.GetString452())
                    {
                        _isProgress = true;
                    }
                }
                _gridList[i].SetData(_recordDataList[i]);
            }
            gameObject.SetActive(true);
        }
        #endregion

        #region Deposit / Withdraw Response
        /// <summary>
        /// After a successful deposit request, shows the done dialog, clears the typed amount and
        /// refreshes _isProgress through a new record request.
        /// </summary>
        void Response_D(JToken data)
        {
            GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetDepositDoneMessage(), null, null, null));
            OnClickDRemove();
            DWRecordPossibleSetup();
        }
        /// <summary>
        /// Does the same as Response_D for a withdrawal, then after one second invokes the method
        /// whose name StringTable gives.
        /// </summary>
        void Response_W(JToken data)
        {
            GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetWithdrawDoneMessage(), null, null, null));
            OnClickWRemove();
            DWRecordPossibleSetup();
            Invoke(StringTable.GetWithdrawInvokeName(), 1f);
        }
        #endregion

        #region Error Response
        /// <summary>
        /// Each failure handler logs its own StringTable message and passes the error to
        /// NetworkClient.HandleError.
        /// </summary>
        void OnDepositBankInfoFailed(eErrorSymbol error)
        {
            Debug.LogError(StringTable.GetDepositBankInfoErrorLog());
            NetworkClient.HandleError(error);
        }
        void OnBankInfoFailed(eErrorSymbol error)
        {
            Debug.LogError(StringTable.GetBankInfoErrorLog());
            NetworkClient.HandleError(error);
        }
        void OnWithdrawAccountsFailed(eErrorSymbol error)
        {
            Debug.LogError(StringTable.GetListErrorLog());
            NetworkClient.HandleError(error);
        }
        void OnDWListFailed(eErrorSymbol error)
        {
            Debug.LogError(StringTable.GetListErrorLog());
            NetworkClient.HandleError(error);
        }
        void OnDepositRequestFailed(eErrorSymbol error)
        {
            Debug.LogError(StringTable.GetRequestErrorLog());
            NetworkClient.HandleError(error);
        }
        void OnWithdrawRequestFailed(eErrorSymbol error)
        {
            Debug.LogError(StringTable.GetRequestErrorLog());
            NetworkClient.HandleError(error);
        }
        #endregion

        #region Diposit
        /// <summary>
        /// Adds man times 10000 to the deposit amount, and a sum reaching 100000000 is refused.
        /// 99990000 plus 1 step is ignored, while 99980000 plus 1 step gives 99990000.
        /// </summary>
        public void OnClickDPrice(int man)
        {
            long money = man * 10000;
            if (_moneyD + money >= 100000000) return; // 1억 미만만 입력되게

            _moneyD += money;
            _DTouchLimit.text = _moneyD.ToString();
        }
        public void OnClickDRemove()
        {
            _moneyD = 0;
            _DTouchLimit.text = _moneyD.ToString();
        }
        /// <summary>
        /// Checks run in order: a deposit already in progress, an empty account field, an empty
        /// amount, non-numeric text, an amount under 10000, then the in-game flag.
        /// </summary>
        public void OnClickDGo()
        {
            if (_isProgress)
            {
                Debug.LogError(StringTable.GetDepositInProgressLog());
                return;
            }
            if (_bankName.text.Length < 1 || _accNum.text.Length < 1 || _accName.text.Length < 1)
            {
                GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetNoDepositAccountMessage(), null, null, null));
                return;
            }
            if (_DTouchLimit.text.Length < 1)
            {
                GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetNoAmountMessage(), null, null, null));
                return;
            }
            // Text that isn't a number, like the below-minimum message from OnEndEditTouchModifyD,
            // ends the click without a request.
            if (!int.TryParse(_DTouchLimit.text, out int touchNow))
                return;
            // Amounts under the 10000 minimum also end the click silently, with no dialog.
            if (touchNow < 10000)
                return;

            if (Global_Data.IsInGame)
            {
                GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetInGameMessage(), null, null, null));
                return;
            }
            OnEndEditTouchModifyD(_DTouchLimit.text);
            GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetDepositRequestedMessage(), null, null, null));
            // The requested dialog appears as soon as the request is sent, before Response_D runs;
            // the call passes 0 as the type, the same Type that _isProgress is computed from.
            NetworkClient.Send(RequestFactory.PostDW(Global_Data.ServerInfo.UserIdx, 0, touchNow, Global_Data.ServerInfo.Tag, 1, Global_Data.ServerInfo.Money.ToString(), Response_D, OnDepositRequestFailed));
        }
        #endregion


        #region Widthdraw
        /// <summary>
        /// Each step must stay within both the balance captured by WPossibleUpdate and 100000000,
        /// and unlike deposits a sum equal to either limit is allowed. With a balance of 50000 and
        /// 40000 entered, one step gives 50000 and another is refused.
        /// </summary>
        public void OnClickWPrice(int man)
        {
            long money = man * 10000;
            if (_wITouchLimit < _moneyW + money || 100000000 < _moneyW + money) return; // 1억 이하, 출금 잔고 이하만 입력되게

            _moneyW += money;
            _chargeWNum.text = _moneyW.ToString();
        }
        public void OnClickWRemove()
        {
            _moneyW = 0;
            _chargeWNum.text = _moneyW.ToString();
        }
        /// <summary>
        /// The overlay goes up first and each early return hides it again. The request itself is
        /// left to ProcessWithdraw, and a repeat click restarts its one-second wait.
        /// </summary>
        public void OnClickWGo()
        {
            LobbyController.GetInstance().SetOverlayShown(true);
            if (_bankNameW.text.Length < 1 || _accNumW.text.Length < 1 || _accNameW.text.Length < 1)
            {
                GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetNoWithdrawAccountMessage(), null, null, null));
                LobbyController.GetInstance().SetOverlayShown(false);
                return;
            }
            if (_chargeWNum.text.Length < 1)
            {
                GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetNoAmountMessage(), null, null, null));
                LobbyController.GetInstance().SetOverlayShown(false);
                return;
            }
            if (Global_Data.IsInGame)
            {
                GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetInGameMessage(), null, null, null));
                LobbyController.GetInstance().SetOverlayShown(false);
                return;
            }
            if (_timer != null)
            {
                StopCoroutine(_timer);
                _timer = null;
            }
            _timer = StartCoroutine(ProcessWithdraw());
        }
        /// <summary>
        /// After the wait the field is read again, so edits made during that second count. The
        /// amount must be at least 10000 and no more than ServerInfo.Money at that point.
        /// </summary>
        public IEnumerator ProcessWithdraw()
        {
            yield return _delayTouchPossible;
            // Text that isn't a number leaves money at 0, so the check below hides the overlay.
            int.TryParse(_chargeWNum.text, out int money);
            if (Global_Data.ServerInfo.Money < money || money < 10000)
            {
                WUpdate();
                GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetWithdrawLimitMessage(), null, null, null));
                LobbyController.GetInstance().SetOverlayShown(false);
                yield break;
            }
            OnEndEditTouchModifyW(_chargeWNum.text);
            NetworkClient.Send(RequestFactory.PostDW(Global_Data.ServerInfo.UserIdx, 1, money, Global_Data.ServerInfo.Tag, 1, Global_Data.ServerInfo.Money.ToString(), Response_W, OnWithdrawRequestFailed));
            // Sends GetMyInfo right after the withdrawal request, then refreshes the display from
            // the balance already held and hides the overlay without waiting for either reply.
            NetworkClient.Send(RequestFactory.GetMyInfo());
            WUpdate();
            LobbyController.GetInstance().SetOverlayShown(false);
        }
        #endregion
    }
}
