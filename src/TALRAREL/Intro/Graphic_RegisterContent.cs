using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Network;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TALRAREL.Intro
{
    /// <summary>
    /// Two-page sign-up form: terms on page 0, ID, password and phone on page 1, each field marked
    /// valid or invalid by an icon.
    /// </summary>
    public class Graphic_RegisterContent : MonoBehaviour
    {
        [SerializeField] private InputField id;
        [SerializeField] private InputField pw;
        [SerializeField] private InputField pw_check;
        [SerializeField] private InputField phone;
        [SerializeField] private Image i_idIcon;
        [SerializeField] private Image i_pwIcon;
        [SerializeField] private Image i_pwconfirmIcon;
        [SerializeField] private Image i_phoneIcon;
        [SerializeField] private Sprite[] s_checks;

        [SerializeField] private GameObject[] g_pages;

        [SerializeField] private Toggle[] toggles;
        [SerializeField] private Toggle allAcceptToggle;

        private bool isIdValid = false;
        private bool isPwConfirmed = false;
        private bool isPhoneValid = false;
        private bool isPwValid = false;
        public void Active()
        {
            id.text = StringTable.GetString127();
            pw.text = StringTable.GetString127();
            pw_check.text = StringTable.GetString127();
            phone.text = StringTable.GetString127();

            foreach (Toggle t in toggles) { t.isOn = false; }
            allAcceptToggle.isOn = false;

            i_idIcon.gameObject.SetActive(false);
            i_pwIcon.gameObject.SetActive(false);
            i_pwconfirmIcon.gameObject.SetActive(false);
            i_phoneIcon.gameObject.SetActive(false);

            // isPwValid is not reset here, so a valid password from an earlier opening still
            // counts until the password is edited again.
            isIdValid = false;
            isPwConfirmed = false;
            isPhoneValid = false;

            g_pages[0].SetActive(true);
            g_pages[1].SetActive(false);

            gameObject.SetActive(true);
        }

        public void OnClickTermPage() { Application.OpenURL(Global_Data.FindServerByType(ServerType.WEB).BuildPath(StringTable.lph())); }
        public void OnClickPrivacyPage() { Application.OpenURL(Global_Data.FindServerByType(ServerType.WEB).BuildPath(StringTable.lpi())); }

        public void OnClickToggle(bool b)
        {
            bool a = true;
            foreach (Toggle t in toggles)
            {
                if (t.isOn == false)
                { a = false; }
            }

            if (a == true)
            { allAcceptToggle.isOn = true; }
            else { allAcceptToggle.SetIsOnWithoutNotify(false); }

            if (toggles[2].isOn == false)
            { toggles[3].SetIsOnWithoutNotify(false); }

            if (toggles[3].isOn == true)
            { toggles[2].SetIsOnWithoutNotify(true); }
        }

        public void OnClickAllToggle(bool b)
        {
            if (b == true)
            {
                foreach (Toggle t in toggles)
                { t.SetIsOnWithoutNotify(true); }
            }
            else
            {
                foreach (Toggle t in toggles)
                { t.SetIsOnWithoutNotify(false); }
            }
        }

        /// <summary>
        /// Moves to page 1 only when toggles 0 and 1 are both on.
        /// </summary>
        public void OnClickFirstPagesCheck()
        {
            if (toggles[0].isOn == true && toggles[1].isOn == true)
            {
                g_pages[0].SetActive(false);
                g_pages[1].SetActive(true);
            }
        }

        public void OnEditEndID(string s)
        {
            // IDs under 4 characters are rejected locally; any character left after removing the
            // pattern matches also rejects it, before the server is asked.
            if (s.Length < 4) { i_idIcon.gameObject.SetActive(true); isIdValid = false; i_idIcon.sprite = s_checks[1]; return; }
            if (Regex.Replace(id.text, StringTable.lpo(), StringTable.GetString127(), RegexOptions.Singleline).Length > 0) { i_idIcon.gameObject.SetActive(true); isIdValid = false; i_idIcon.sprite = s_checks[1]; return; }

            // Validity comes from the server reply, so isIdValid stays false until that request
            // returns.
            NetworkClient.Run(NetworkRoutines.SendIdAndTokenRoutine(id.text, 4, delegate (JToken token) { i_idIcon.gameObject.SetActive(true); isIdValid = true; i_idIcon.sprite = s_checks[0]; }, delegate (eErrorSymbol e) { i_idIcon.gameObject.SetActive(true); isIdValid = false; i_idIcon.sprite = s_checks[1]; }));
        }
        public void OnEditEndPWCheck(string s)
        {
            i_pwIcon.gameObject.SetActive(true);

            // Accepted length is 8 to 15 characters inclusive; 7 or 16 fail without running the
            // pattern.
            if (s.Length < 8) { isPwValid = false; i_pwIcon.gameObject.SetActive(true); i_pwIcon.sprite = s_checks[1]; return; }
            if (15 < s.Length) { isPwValid = false; i_pwIcon.gameObject.SetActive(true); i_pwIcon.sprite = s_checks[1]; return; }
            bool isMatch = new Regex(StringTable.lpp()).IsMatch(s);
            if (isMatch)
            {
                isPwValid = true;
                i_pwIcon.sprite = s_checks[0];
            }
            else
            {
                isPwValid = false;
                i_pwIcon.sprite = s_checks[1];
            }
            // Rechecks the confirmation so editing the password after it invalidates a previously
            // matching confirmation.
            CheckPwConfirm(pw_check.text);
        }
        public void OnEditEndPWConfirmCheck(string s)
        {
            isPwConfirmed = false;
            // An empty confirmation hides its icon but still counts as not confirmed.
            if (s.Length == 0) { i_pwconfirmIcon.gameObject.SetActive(false); return; }

            i_pwconfirmIcon.gameObject.SetActive(true);
            CheckPwConfirm(s);   
        }
        public void CheckPwConfirm(string a)
        {
            if (a != pw.text)
            { i_pwconfirmIcon.sprite = s_checks[1]; isPwConfirmed = false; return; }
            i_pwconfirmIcon.sprite = s_checks[0]; isPwConfirmed = true;
        }
        public void OnEditEndPhone(string s)
        {
        }

        /// <summary>
        /// Checks run in order password, confirmation, phone, ID; an invalid ID returns with no
        /// dialog.
        /// </summary>
        public void OnClickFirstPage()
        {
            if (!isPwValid) { GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.InvalidPassword, null, null, null)); return; }
            if (!isPwConfirmed) { GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.PasswordNotConfirmed, null, null, null)); return; }
            // An empty phone is allowed; any entered phone fails while isPhoneValid is never set
            // true.
            if (!isPhoneValid && phone.text.Length > 0) { GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.mzu, null, null, null)); return; }
            if (!isIdValid) { return; }

            NetworkClient.Run(NetworkRoutines.SignUpRoutine(id.text, pw.text, 4, phone.text, toggles[2].isOn, toggles[3].isOn, OnSignUpSuccess, delegate (eErrorSymbol e)
            {
                GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.SignUpFailed, null, null, null));
            }));
        }
        /// 보낸 request에 대한 실질적 반응
        public void OnSignUpSuccess(Newtonsoft.Json.Linq.JToken response)
        {
            GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.SignUpSuccess, DoAfterCreateFunc, null, null));
        }
        /// <summary>
        /// Logs straight in with the credentials just registered once the success dialog is
        /// dismissed.
        /// </summary>
        private void DoAfterCreateFunc()
        {
            Global_Data.ServerInfo.Tag = id.text;
            Global_Data.LastLoginToken = pw.text;
            Global_Data.LoginSocialType = SocialType.Company;
            GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_Login_Try);
        }
    }
}
