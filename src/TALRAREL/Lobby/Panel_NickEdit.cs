/*
 * Handles changing a player's nickname through an edit panel, plus a second panel that reacts once
 * the change is done. On the OnClickNickEditT1 event, the edit panel loads the current nickname
 * and free-change count from the server. Pressing OK checks the typed text locally before any
 * request is sent: it must differ from the current nickname, pass the character regex and the word
 * filter, and meet the length and prefix rules. Server errors become messages in t_content. The
 * CloseNickEditPopup network event hides the edit panel and dispatches NickEditSuccess, which
 * Panel_NickEditSuccess answers by requesting user info.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

using TALRAREL.Network;
using TALRAREL.Data;
using TALRAREL.Event;
using App.Resources;

namespace TALRAREL.Lobby
{
    public class Panel_NickEdit : Panel_Animation
    {
        [SerializeField] InputField inputField;
        [SerializeField] GameObject g_attention;
        [SerializeField] Text t_content;
        [SerializeField] Text t_okText;
        [SerializeField] Button b_freeOK;
        [SerializeField] GameObject g_cashOK;
        [SerializeField] Text t_freeText;
        [SerializeField] Button b_cancle;

        /// <summary>
        /// Filtered-word source, read once in Awake: it is split on rows and then on cols into
        /// inappropriateList.
        /// </summary>
        public TextAsset csvFile;
        char[] rows = new[] {'\n'};
        char[] cols = new[] {','};
        List<string> inappropriateList = new List<string>();

        /// <summary>
        /// Gem price taken from the latest GetNickData response.
        /// </summary>
        int currentPrice;

        protected override void Awake()
        {
            base.Awake();

            // Hiding before dispatching NickEditSuccess lets Panel_NickEditSuccess refresh user
            // info after the popup closes.
            NetworkClient.Events.HandleEvent(eTREvent.CloseNickEditPopup, (rev) =>
            {
                Hide();
                GlobalEventSystem.Instance.Dispatch(eEventType.NickEditSuccess);
            });

            GlobalEventSystem.Instance.AddPrimaryListener2<bool>(eEventType.OnClickNickEditT1, (isFree) =>
            {
                // The cancel button is shown only when the listener receives isFree as true.
                if (isFree)
                    b_cancle.gameObject.SetActive(true);
                else
                    b_cancle.gameObject.SetActive(false);

                // The field is reset to the stored nickname each time the panel is opened this
                // way, so earlier typing is discarded.
                inputField.text = Global_Data.ServerInfo.Nick;
                t_content.text = StringTable.NickEdit_T3();
                g_attention.SetActive(false);
                NetworkClient.SetRequest(RequestFactory.GetNickData(
                    (rev) =>
                    {
                        NickData[] data = Global_Data.Function.ToObjectOrDefault<NickData[]>(rev);
                        if (data == null)
                            return;

                        Global_Data.ServerInfo.Nick = data[0].Nick;
                        // OK for the free path stays clickable only while the server reports a
                        // nonzero free-change count.
                        b_freeOK.interactable = (data[0].FreeCnt != 0) ? true : false;
                        currentPrice = data[0].GemPrice;
                        GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_UpdateUserInfo);
                        Callback();
                    }
                    ));
            });

            foreach (string row in csvFile.text.Split(rows, StringSplitOptions.None))
            {
                foreach (string word in row.Split(cols, StringSplitOptions.None))
                {
                    // Empty cells, such as those from blank lines or trailing commas, are skipped
                    // so an empty string never enters the filter.
                    if (!string.IsNullOrEmpty(word))
                        inappropriateList.Add(word);
                }
            }

            t_content.text = StringTable.NickEdit_T3();
        }

        public void OnChangeInputField(string s)
        {
            // (2 - 1) is 1, so the warning shows for 0 or 1 characters; "A" shows it and "AB"
            // hides it.
            if (s.Length <= (2 - 1))
            {
                g_attention.SetActive(true);
                t_content.text = StringTable.NickEdit_T3();
            }
            else
            {
                g_attention.SetActive(false);
                t_content.text = StringTable.NickEdit_T3();
            }
        }

        // 닉네임 욕 필터, 부자연스러운 조합 확인
        bool CheckAppropriateNickname()
        {
            // A match in either direction fails the name: the input containing a filtered word, or
            // a filtered word containing the input. Each direction is tried as-is, upper-cased and
            // lower-cased; for a list entry "abc", the input "xABCy" fails through s.ToUpper().
            foreach (string s in inappropriateList)
            {
                if (inputField.text.Contains(s) || s.Contains(inputField.text)
                || inputField.text.Contains(s.ToUpper()) || s.Contains(inputField.text.ToUpper())
                || inputField.text.Contains(s.ToLower()) || s.Contains(inputField.text.ToLower()))
                    return false;
            }

            return true;
        }

        void CheckInputField()
        {
            //이전 닉네임과 현재 닉네임이 같으면
            if (Global_Data.ServerInfo.Nick == inputField.text)
            {
                t_content.text = StringTable.NickEdit_T6();
                return;
            }

            // Anything left after the regex replacement counts as a disallowed character, so
            // validation stops here.
            if (Regex.Replace(inputField.text, StringTable.GetString325(), StringTable.GetString127(), RegexOptions.Singleline).Length > 0)    //허용되지 않는 특수문자
            {
                g_attention.SetActive(true);
                t_content.text = StringTable.NickEdit_T4();
                return;
            }

            if (!string.IsNullOrEmpty(inputField.text))
            {
                if (!CheckAppropriateNickname() || inappropriateList.Contains(inputField.text)
                || inputField.text.Contains(StringTable.GetString327()))
                {
                    g_attention.SetActive(true);
                    t_content.text = StringTable.NickEdit_T10();
                    return;
                }
            }

            // (3 - 1) is 2, so at least two characters are needed, and the text must not begin
            // with GetString327; otherwise the else branch replaces the field text.
            if (!string.IsNullOrEmpty(inputField.text) && inputField.text.Length >= (3 - 1)
                && !inputField.text.StartsWith(StringTable.GetString327()))
            {
                NetworkClient.SetRequest(RequestFactory.SetNicknameData(inputField.text,
                               (rev) =>
                               {
                                   NickUpdateData data = Global_Data.Function.ToObjectOrDefault<NickUpdateData>(rev);
                                   if (data == null)
                                       return;

                                   // After a successful change, nickname data is fetched again so
                                   // the free count and price reflect the new state.
                                   NetworkClient.SetRequest(RequestFactory.GetNickData(
                                         (nickRev) =>
                                         {
                                             NickData[] nickData = Global_Data.Function.ToObjectOrDefault<NickData[]>(nickRev);
                                             if (nickData == null)
                                                 return;

                                             Global_Data.ServerInfo.Nick = nickData[0].Nick;
                                             b_freeOK.interactable = (nickData[0].FreeCnt != 0) ? true : false;
                                             currentPrice = nickData[0].GemPrice;
                                             GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_UpdateUserInfo);
                                             Callback();
                                         }
                                         ));
                                   GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_UpdateUserInfo);
                                   // The confirmation dialog's button hides this panel.
                                   GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(PopupMessages.NickChanged,
                                                                                 () => Hide(),
                                                                                 null,
                                                                                 null));
                               },
                               (err) =>
                               {
                                   // Error codes not listed here leave t_content unchanged.
                                   if (err == eErrorSymbol.DUPLICATENICK)
                                       t_content.text = StringTable.NickEdit_T7();
                                   else if (err == eErrorSymbol.NOGEM)
                                       t_content.text = StringTable.NickEdit_T8();
                                   else if (err == eErrorSymbol.PLAYINGOTHERGAME)
                                       t_content.text = StringTable.NickEdit_T14() + PopupMessages.Separator + StringTable.GetString124();
                                   else if (err == eErrorSymbol.OVERFREECHAGECNT)
                                       t_content.text = StringTable.NickEdit_T13();
                               }
                    ));
            }
            else
                inputField.text = StringTable.GetString127();
        }

        public void OnClickOK()
        {
            CheckInputField();
        }
    }

    public class Panel_NickEditSuccess : Panel_Animation
    {
        protected override void Awake()
        {
            // Requests fresh user info whenever NickEditSuccess is dispatched, which the
            // CloseNickEditPopup handler does.
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.NickEditSuccess, () =>
            {
                NetworkClient.SetRequest(RequestFactory.GetUserInfoData());
                Callback();
            });
        }
    }
}
