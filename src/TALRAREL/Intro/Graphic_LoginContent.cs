using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Network;
using Newtonsoft.Json.Linq;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace TALRAREL.Intro
{
    /// <summary>
    /// Sign-in form that can remember the ID and auto-login, and checks the client version before
    /// logging in.
    /// </summary>
    public class Graphic_LoginContent : MonoBehaviour
    {
        [SerializeField] private TMP_InputField id;
        public TMP_InputField IdInput { get { return id; } set { id = value; } }
        [SerializeField] private TMP_InputField pw;
        public TMP_InputField PwInput { get { return pw; } set { pw = value; } }
        [SerializeField] private GameObject g_SNSLockImage;
        [SerializeField] private Toggle maintainIDToggle;
        [SerializeField]
        private Toggle autoLoginToggle;

        /// <summary>
        /// The remembered-ID toggle must be restored before GetMaintainIdData, which only fills the
        /// ID when that toggle is on.
        /// </summary>
        private void Start()
        {
            SetLoadingVisible(false);
            MaintainIDCheck();
            GetMaintainIdData();
        }

        private void Update()
        {
            // Return submits through the version check, the same as the start button.
            if (Input.GetKeyDown(KeyCode.Return)) { OnClickPreStartCheck(); }
        }

        public void Active(string a = "")
        {
            if (string.IsNullOrEmpty(a)) { id.text = StringTable.GetString127(); }
            else
            {
                id.text = a;
            }

            pw.text = StringTable.GetString127();

            gameObject.SetActive(true);
        }

        public void OnClickFindPw() { Application.OpenURL(Global_Data.FindServerByType(ServerType.WEB).BuildPath(StringTable.lpk())); }
        public void OnClickLogin()
        {
            // The keep-ID choice is saved on every login; the ID itself is saved only when the
            // toggle is on, so an old ID stays stored after turning it off.
            SetMaintainIdData(maintainIDToggle.isOn);
            if (maintainIDToggle.isOn == true) { SetIdToPlayerPrefs(id.text); }
            Global_Data.ServerInfo.Tag = id.text;
            Global_Data.LastLoginToken = pw.text;
            Global_Data.LoginSocialType = SocialType.Company;
            GlobalEventSystem.Instance.Dispatch(eEventType.Lobby_Login_Try);
        }

        public void SetAutoLogin(bool a)
        { autoLoginToggle.isOn = a; }
        public void OnUpdateAutoLoginCheck()
        { Global_Data.AutoLogin = autoLoginToggle.isOn; }

        public void SetLoadingVisible(bool a) { g_SNSLockImage.SetActive(a); }
        private void MaintainIDCheck()
        {
            maintainIDToggle.isOn = PlayerPrefs.GetInt(Global_Data.qyw, 0) == 1;
        }
        private void SetMaintainIdData(bool a)
        {
            PlayerPrefs.SetInt(Global_Data.qyw, a ? 1 : 0);
        }
        private void GetMaintainIdData()
        {
            if (maintainIDToggle.isOn) { IdInput.text = PlayerPrefs.GetString(Global_Data.qyx, StringTable.GetString127()); }
        }
        private void SetIdToPlayerPrefs(string a)
        {
            PlayerPrefs.SetString(Global_Data.qyx, a);
        }
        /// <summary>
        /// Rejects a password matching the pattern before any request, then checks whether this
        /// client's version is in the server list.
        /// </summary>
        public void OnClickPreStartCheck()
        {
            if (Global_Data.MatchesRegexPattern(pw.text) == true)
            {
                GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(StringTable.GetString690(), null, null, null));
                return;
            }

            SetLoadingVisible(true);
            NetworkClient.Run(NetworkRoutines.ExchangeTokenRoutine(Global_Data.rae, delegate (JToken token)
            {
                // A null token or a non-array reply is not treated as an error: login goes ahead.
                if (token == null) { OnClickLogin(); return; }

                JArray ja = Global_Data.Function.ToObjectOrDefault<JArray>(token);

                if (ja == null)
                {
                    UnityEngine.Debug.LogError(StringTable.lpl());
                    OnClickLogin();
                    return;
                }

                string[] versions = ja.Select(a => (string)a[StringTable.lpj()]).ToArray();
                foreach (string version in versions)
                {
                    // A version list entry equal to this client's version blocks login and shows a
                    // dialog, leaving the loading lock off.
                    if (version == Global_Data.rae)
                    {
                        SetLoadingVisible(false);
                        GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(StringTable.lpm() + 9996.ToString() + StringTable.lly(), null, null, null));
                        return;
                    }
                }

                // When nothing matches, the lock stays visible; OnClickLogin does not hide it.
                OnClickLogin(); return;
            }, delegate (eErrorSymbol e) { SetLoadingVisible(false); UnityEngine.Debug.LogError(StringTable.lpn()); NetworkClient.ShowWebErrorMsg(e); }));
        }
    }
}
