/*
 * Runs a popup that moves coin or gold between the user's balance and a safe, using a number pad.
 * ToggleItems[0] selects the direction, and isCoinMode selects the currency; ApplyPadLimit caps
 * the pad at the user's balance when ToggleItems[0] is on, otherwise at the safe's balance.
 * OnClickConfirm sends a signed amount to the server, and the reply goes to UpdateData, which
 * stores the new SafeData and redraws the balances. SafeInfo is assigned only in UpdateData, so
 * the safe-side limits and balance text read whatever that last reply held. The log region fills a
 * list of safe transactions for the current currency.
 */
using System.Text;

using UnityEngine;
using UnityEngine.UI;

using Newtonsoft.Json.Linq;

using DG.Tweening;
using App.Resources;
using TALRAREL.Event;
using TALRAREL.Data;
using TALRAREL.Network;

public class Panel_KeyPadPopup : Panel_Animation {
    [System.Serializable]
    public struct ToggleStruct {
        public Toggle toggle;
        public Text t_text;
        public Image i_checkmark;
        public GameObject g_IO_Icon;
    }

    // 입출금 버튼 전환시 수정할 내용들
    [SerializeField] protected ToggleStruct[] ToggleItems;
    [SerializeField] protected Color activeColor;
    [SerializeField] protected Color deactiveColor;

    // 한번에 한분류만 사용하는 GameObject
    [SerializeField] protected GameObject title_Coin;
    [SerializeField] protected GameObject title_Gold;
    [SerializeField] protected GameObject CoinIcon;
    [SerializeField] protected GameObject GoldIcon;
    [SerializeField] protected GameObject coinVfx;
    [SerializeField] protected GameObject goldVfx;

    // 한번에 한분류만 사용하는 Text GameObject
    [SerializeField] protected Text userMoney;
    [SerializeField] protected Text safeBalance;
    [SerializeField] protected Text safeLimit;
    [SerializeField] protected Text ConfirmText;

    // 돈인가 골드인가?
    protected bool isCoinMode = true;
    /// <summary>
    /// 1 means the coin tab and 0 means the gold tab; UpdateData uses this to decide which toggle
    /// and title to restore.
    /// </summary>
    protected int currentTab = 1;
    [SerializeField] protected bool UnitCheck = true;

    // 한분류 ToggleGroup
    [SerializeField] protected Toggle tg_gold;
    [SerializeField] protected Toggle tg_coin;

    // 가끔씩 갱신되는 금고정보
    protected SafeData SafeInfo;

    [SerializeField] protected Logic_NumberPad _numpad;

    // IO 토글 결과에 따른 최종 연산식
    protected StringBuilder amountBuilder = new StringBuilder();

    // Side Effect 동기화를 위해 공통기능 함수로 제작
    protected void UpdateData(JToken token) {
        // Stores the server's safe balances before the redraw, so RefreshAmount and ApplyPadLimit
        // use the new values.
        SafeInfo = Global_Data.Function.ToObjectOrDefault<SafeData>(token);

        // 화면 갱신
        RefreshAmount();
        ClearNumpad();

        // 이전 상태 이어서 유지하기
        if((currentTab == 1 && tg_coin.isOn) || (currentTab == 0 && tg_gold.isOn)) {
            return;
        }

        if(currentTab == 1) {
            title_Coin.SetActive(true);
            tg_coin.isOn = true;
        } else {
            title_Gold.SetActive(true);
            tg_gold.isOn = true;
        }
    }

    public virtual void RefreshAmount() {
        // 기본 계산 숫자를 초기화 해준다.
        ApplyPadLimit();
        ClearNumpad();

        amountBuilder.Append(_numpad.GetValue());
        if (amountBuilder.ToString() != "") {
            if (ToggleItems[0].toggle.isOn) {
                // With ToggleItems[0] on, an entered value at or above the user's balance is
                // replaced by the balance; for example, 8000 against Money 5000 becomes "5000".
                if (long.Parse(amountBuilder.ToString()) >= (isCoinMode ? Global_Data.ServerInfo.Money : Global_Data.ServerInfo.Gold)) {
                    amountBuilder.Clear();
                    amountBuilder.Append((isCoinMode ? Global_Data.ServerInfo.Money : Global_Data.ServerInfo.Gold));
                }
            }
            else if (!ToggleItems[0].toggle.isOn) {
                // In the other direction the clamp uses the safe's balance for the active
                // currency.
                if (long.Parse(amountBuilder.ToString()) >= (isCoinMode ? SafeInfo.SafeMoney : SafeInfo.SafeGold)) {
                    amountBuilder.Clear();
                    amountBuilder.Append((isCoinMode ? SafeInfo.SafeMoney : SafeInfo.SafeGold));
                }
            }
        }

        _numpad.RefreshDisplay();

        safeBalance.text = string.Format("{0:n0}", (isCoinMode ? SafeInfo.SafeMoney : SafeInfo.SafeGold));
        userMoney.text = string.Format("{0:n0}", (isCoinMode ? Global_Data.ServerInfo.Money : Global_Data.ServerInfo.Gold));
    }

    /// <summary>
    /// Hides both titles and both icons so the tab handlers can switch on just their own set, then
    /// clears and redraws with the new mode.
    /// </summary>
    private void BtnInitialize() {
        // 버튼들 초기화
        if (title_Coin != null)
            title_Coin.SetActive(false);

        if (title_Gold != null)
            title_Gold.SetActive(false);

        if (CoinIcon != null)
            CoinIcon.SetActive(false);

        if (GoldIcon != null)
            GoldIcon.SetActive(false);

        ClearNumpad();
        RefreshAmount();
    }

    public void OnClickCoinTab() {
        // The mode and tab are set before BtnInitialize, so its RefreshAmount already shows the
        // coin figures.
        isCoinMode = true;
        currentTab = 1;
        BtnInitialize();

        // 코인버튼 눌렀을 시
        if (title_Coin != null)
            title_Coin.SetActive(true);

        if (CoinIcon != null)
            CoinIcon.SetActive(true);

        if (coinVfx != null)
            coinVfx.SetActive(true);

        if (goldVfx != null)
            goldVfx.SetActive(false);

        ApplyPadLimit();
        // Reloads the safe log so the list matches the newly chosen currency.
        NetworkClient.SendRequest(RequestFactory.GetSafeLogs(new OnResponseSuccess(ShowSafeLogs)));
    }

    public void OnClickGoldTab() {
        // The mode is set before BtnInitialize so the redraw uses the gold balances.
        isCoinMode = false;
        currentTab = 0;
        BtnInitialize();

        // 골드 눌렀을 시
        if (title_Gold != null)
            title_Gold.SetActive(true);

        if (GoldIcon != null)
            GoldIcon.SetActive(true);

        if (coinVfx != null)
            coinVfx.SetActive(false);

        if (goldVfx != null)
            goldVfx.SetActive(true);

        ApplyPadLimit();
        NetworkClient.SendRequest(RequestFactory.GetSafeLogs(new OnResponseSuccess(ShowSafeLogs)));
    }

    /// <summary>
    /// Shows the transfer view and styles both direction toggles, using activeColor for the toggle
    /// that is on and deactiveColor for the other.
    /// </summary>
    public void OnClickIO() {
        IOPanel.SetActive(true);
        logPanel.SetActive(false);
        ClearNumpad();

        ToggleItems[0].t_text.color = ToggleItems[0].toggle.isOn ? activeColor : deactiveColor;
        if (ToggleItems[0].g_IO_Icon != null)
            ToggleItems[0].g_IO_Icon.SetActive(ToggleItems[0].toggle.isOn ? true : false);

        ToggleItems[1].t_text.color = ToggleItems[1].toggle.isOn ? activeColor : deactiveColor;
        if (ToggleItems[1].g_IO_Icon != null)
            ToggleItems[1].g_IO_Icon.SetActive(ToggleItems[1].toggle.isOn ? true : false);

        // 금고-유저 입금시 수치제한
        ApplyPadLimit();

        ConfirmText.text = ToggleItems[0].toggle.isOn ? "입금" : "출금";
    }

    // 보유금의 수치한계를 체크하여 numberpad에 적용하는 과정이다.
    public void ApplyPadLimit() {
        if (ToggleItems[0].toggle.isOn) {
            if (isCoinMode) {
                _numpad.MaxSetting = new PadSetting(Global_Data.ServerInfo.Money);
            } else {
                _numpad.MaxSetting = new PadSetting(Global_Data.ServerInfo.Gold);
            }
        } else {
            if (isCoinMode) {
                _numpad.MaxSetting = new PadSetting(SafeInfo.SafeMoney);
            } else {
                _numpad.MaxSetting = new PadSetting(SafeInfo.SafeGold);
            }
        }
    }

    public void ClearNumpad() {
        _numpad.OnClickReset();
    }

    public virtual void OnClickConfirm() {
        // Confirm을 눌렀을 때 금액을 서버에 전달하여 갱신시킨다.
        long amount = _numpad.GetValue() * (ToggleItems[0].toggle.isOn ? 1 : -1);
        // A zero amount sends nothing.
        if (amount == 0)
            return;

        // The amount goes only into the field for the active currency; the other is 0. For
        // example, a gold withdrawal of 3000 is sent as (0, -3000). On success the reply goes to
        // UpdateData.
        NetworkClient.SendRequest(RequestFactory.UpdateSafeMoney(new OnResponseSuccess(UpdateData), null,
            isCoinMode ? amount : 0,
            isCoinMode ? 0 : amount,
            StringTable.GetString321()));

        ClearNumpad();
    }

    public void OpenSafeHelp() {
        GlobalEventSystem.Instance.Dispatch(eEventType.OnClickSafeHelp);
    }

    #region Log
    [SerializeField] protected GameObject IOPanel;
    [SerializeField] protected GameObject logPanel;

    [SerializeField] protected Transform safelogContent;
    [SerializeField] protected GameObject safelogObj;

    // OnClick
    public void OnClickSafeLog() {
        IOPanel.SetActive(false);
        logPanel.SetActive(true);

        NetworkClient.SendRequest(RequestFactory.GetSafeLogs(new OnResponseSuccess(ShowSafeLogs)));
    }

    /// <summary>
    /// Deserializes the log array and fills safelogContent by position, reusing child i when it
    /// exists and instantiating safelogObj when there are fewer children than entries.
    /// </summary>
    public void ShowSafeLogs(JToken _token) {
        SafeLogData[] Node = Global_Data.Function.ToObjectOrDefault<SafeLogData[]>(_token);

        // useless pool
        for (int i = 0; i < Node.Length; ++i) {
            Graphic_SafeLogObj logObj;

            if (safelogContent.childCount <= i) {
                logObj = Instantiate(safelogObj, safelogContent).GetComponent<Graphic_SafeLogObj>();
            }
            else {
                logObj = safelogContent.GetChild(i).GetComponent<Graphic_SafeLogObj>();
            }

            // Each entry shows the value for the current currency only.
            logObj.ShowLog(isCoinMode ? Node[i].Money : Node[i].Gold, Node[i].RegDate);

            // 0값 같은건 집어넣지 말자
            logObj.gameObject.SetActive(
                (isCoinMode && Node[i].Money != 0) ||
                (!isCoinMode && Node[i].Gold != 0));
        }
    }
    #endregion
}
