/*
 * Runs a nickname-change panel. Another component opens it by dispatching OnLoginNickEdit with a
 * callback; the panel stores that callback and shows itself. When OK is clicked, the input goes
 * through local checks: same as the current nick, a character filter, a banned-word list loaded
 * from a CSV asset, and a "GM_" prefix. Only then is an update request sent. A successful reply
 * stores the new nick, hides the panel and calls the stored callback, while error codes are turned
 * into messages on the panel.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Network;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Panel_LoginNickEdit : MonoBehaviour {
    [SerializeField] private Panel_Animation _panel;
    [SerializeField] private InputField _inputField;

    [SerializeField] private Text t_content;
    [SerializeField] private GameObject g_attention;

    [SerializeField] private TextAsset csvFile;
    /// <summary>
    /// Banned words, one per non-empty CSV field.
    /// </summary>
    private List<string> lst_nickBan = new List<string>();

    // 완료시 호출하는 값
    private System.Action _OnCompleted;

    private char lineSeperater = '\n'; // It defines line seperate character
    private char fieldSeperator = ','; // It defines field seperate character
    private void Awake() {
        // Registers SetConfirmCallback with the event system, so the panel can be opened from
        // elsewhere with a completion action.
        GlobalEventSystem.Instance.AddPrimaryListener2<System.Action>(eEventType.OnLoginNickEdit, new EventSystem.EventFunc<System.Action>(SetConfirmCallback));

        // Every field on every line is treated as a banned word; empty fields are skipped.
        string[] records = csvFile.text.Split(lineSeperater);

        foreach (string record in records) {
            string[] fields = record.Split(fieldSeperator);
            foreach (string field in fields) {
                if (!string.IsNullOrEmpty(field))
                    lst_nickBan.Add(field);
            }
        }

        t_content.text = "15자까지만 입력가능합니다.";
    }

    /// <summary>
    /// Stores the callback that runs after a successful rename, replacing any earlier one, and then
    /// shows the panel.
    /// </summary>
    public void SetConfirmCallback(System.Action _COMPLETED) {
        _OnCompleted = _COMPLETED;
        _panel.OnShow();
    }

    /// <summary>
    /// Rejects a name if it contains a banned word or is contained in one, in either direction and
    /// also against upper and lower case forms. For example, the banned word "abc" rejects "xABCx",
    /// and it also rejects "ab".
    /// </summary>
    private bool IsAvailableNICK() {
        foreach (string csv in lst_nickBan) {
            if (_inputField.text.Contains(csv) || csv.Contains(_inputField.text)
         || _inputField.text.Contains(csv.ToUpper()) || csv.Contains(_inputField.text.ToUpper())
         || _inputField.text.Contains(csv.ToLower()) || csv.Contains(_inputField.text.ToLower())) {
                return false;
            }
        }
        return true;
    }

    #region Function

    // 닉네임 편집시 체크
    public void OnChangeInputField(string s) {
        // Updates only the hint text as the user types; nothing is sent from here.
        if (s.Length <= 1) {
            g_attention.SetActive(true);
            t_content.text = "두 글자 이상 입력해 주세요.";
            return;
        } else {
            g_attention.SetActive(false);
            t_content.text = "15자까지만 입력가능합니다.";
        }
    }

    private void OnVerifyFX() {
        if (Global_Data.ServerInfo.Nick == _inputField.text) {
            t_content.text = "이전 닉네임과 같은 닉네임입니다.";
        } else {
            // The regex removes every character the pattern allows; if anything is left, the name
            // holds a character that is not permitted.
            if (Regex.Replace(_inputField.text, @"[\uAC00-\uD7A3xfe0-9a-zA-Z\s%]", "", RegexOptions.Singleline).Length > 0) {
                g_attention.SetActive(true);
                t_content.text = "특수문자는 닉네임으로 사용할 수 없습니다.";
            } else {
                // The ban check runs only on non-empty input.
                if (!string.IsNullOrEmpty(_inputField.text)) {
                    if (!IsAvailableNICK() || lst_nickBan.Contains(_inputField.text) || _inputField.text.Contains("GM_")) {
                        g_attention.SetActive(true);
                        t_content.text = "사용 불가능한 닉네임입니다.";
                        return;
                    }
                }

                // Names that are empty, shorter than 2 characters or start with "GM_" are not
                // sent; the field is cleared instead.
                if (!string.IsNullOrEmpty(_inputField.text) && _inputField.text.Length >= 2 && !_inputField.text.StartsWith("GM_")) {
                    NetworkClient.SendRequest(RequestFactory.UpdateUserNick(_inputField.text, new OnResponseSuccess(OnResponseUpdateNickCompleted), new OnResponseError(OnResponseUpdateNickSubCompleted)));
                } else
                    _inputField.text = "";
            }
        }
    }
    private void OnResponseUpdateNickCompleted(JToken _token) {
        NickUpdateData param = Global_Data.Function.ToObjectOrDefault<NickUpdateData>(_token);

        // A reply that cannot be read as NickUpdateData leaves the panel open, and the callback is
        // not run.
        if (param == null) {
            return;
        }

        // The global nick is updated from the server's value before the callback runs.
        Global_Data.ServerInfo.Nick = param.Nick;
        _panel.Hide(null);
        _OnCompleted?.Invoke();
    }

    /// <summary>
    /// Known error codes are shown on the panel; any other code goes to the shared error window.
    /// </summary>
    private void OnResponseUpdateNickSubCompleted(eErrorSymbol _code) {
        if (_code == eErrorSymbol.DUPLICATENICK) {
            t_content.text = "이미 사용중인 닉네임입니다.";
        }

        // 젬 부족시
        else if (_code == eErrorSymbol.NOGEM) {
            t_content.text = "보석이 부족합니다.";
        }

        else if (_code == eErrorSymbol.PLAYINGOTHERGAME) {
            t_content.text = "룰렛게임이 진행중입니다." + '\n' + "잠시 후에 다시 시도해주세요.";
        }

        // 1시간 5회 제한
        else if (_code == eErrorSymbol.OVERFREECHAGECNT) {
            t_content.text = "닉네임 변경은 1시간에 5회까지 가능합니다.";
        }

        else
            NetworkClient.CallMG_ErrorWindow(_code);
    }
    #endregion

    public void OnClickOK() {
        OnVerifyFX();
    }
}
