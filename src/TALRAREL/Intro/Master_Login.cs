using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Network;
using Newtonsoft.Json.Linq;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;


namespace TALRAREL.Intro
{
    /// <summary>
    /// Drives the intro login flow: fetches the version value, listens for login events and routes
    /// server errors.
    /// </summary>
    public class Master_Login : MonoBehaviour
    {
        public static Master_Login Instance;

        private void Awake()
        {
            Instance = this;
            // Fills Global_Data.rae, which Graphic_LoginContent compares with the version list; if
            // the download fails it keeps its previous value.
            StartCoroutine(DownloadNotice());
            }
        [SerializeField] private TMP_InputField[] inputList;
        public Graphic_LoginContent loginContent;


        [SerializeField] private GameObject g_wait;
        public IEnumerator DownloadNotice()
        {
           
            using (UnityWebRequest request = UnityWebRequest.Get(StringTable.lpr()))
            {
                yield return request.SendWebRequest();
                if (request.result == UnityWebRequest.Result.Success) { Global_Data.rae = request.downloadHandler.text; }
                else { UnityEngine.Debug.LogError(StringTable.lps() + request.error); }
            }
        }
        public void StartLoginFlow()
        {
            NetworkClient.Run(NetworkRoutines.InitializeRoutine(OnProcessInfoLoaded));
        }
        private void OnProcessInfoLoaded()
        {
            if (Global_Data.ProcessInfo != null)
            {
                Global_Data.SavedIndex = Global_Data.ProcessInfo._serverkind;
                Global_Data.ServerInfo.Tag = Global_Data.ProcessInfo._id;
                Global_Data.LastLoginToken = StringTable.GetString131();
                Global_Data.LoginSocialType = SocialType.Company;
                OnEventLoginRoutine();
            }
        }
        private void Start()
        {
            Dictionary<ServerConnectType, int> valueMapping = new Dictionary<ServerConnectType, int>();

            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.QA_ON, OnEventQAModeOn);
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.QA_OFF, OnEventQAModeOff);

            // The mapping is empty, so a is always 0; ValueChanged overrides it anyway.
            valueMapping.TryGetValue((ServerConnectType)Global_Data.SavedIndex, out int a); ValueChanged(a);

            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.VersionLoadSuccess, OnEventStart); //VersionLoadSuccess

            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.Lobby_Login_Try, OnEventLoginRoutine); //Gameserver login try
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.Lobby_Login_Success, OnEventLoginSuccess);
            GlobalEventSystem.Instance.AddPrimaryListener(eEventType.Lobby_Login_Fail, OnEventGameserverLoginFailure);

            GlobalEventSystem.Instance.Dispatch(eEventType.DebugStart);
        }
        private void Update()
        {
            if (g_wait.activeSelf) { return; }

            if (Input.GetKeyDown(KeyCode.Tab))
            {
                if (inputList[0].isFocused)
                    inputList[1].Select();
                else
                    inputList[0].Select();
            }
        }

        private void OnEventQAModeOn()
        {
        }

        private void OnEventQAModeOff()
        {
        }

        /// <summary>
        /// The argument is ignored: the saved index is always set to 1 before initializing.
        /// </summary>
        public void ValueChanged(int i)
        {            
            i = 1;
            Global_Data.SavedIndex = i;
            NetworkClient.Run(NetworkRoutines.InitializeRoutine(OnProcessInfoLoaded));
        }

        private void OnEventLoginRoutine()
        {
            NetworkClient.Run(NetworkRoutines.CheckApiRoutine());
        }
        private void OnEventStart()
        {
            loginContent.SetLoadingVisible(false);

            // Success here means the ID is not yet registered: social logins go to the terms panel
            // to sign up, company logins get a dialog.
            NetworkClient.Run(NetworkRoutines.SendIdAndTokenRoutine(Global_Data.ServerInfo.Tag, (int)Global_Data.LoginSocialType, delegate (JToken token)
            {
                if (Global_Data.LoginSocialType != SocialType.Company) { GlobalEventSystem.Instance.Dispatch(eEventType.ShowAttermPanelT1, true); return; }

                GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.AccountNotRegistered, null, null, null));

            }, OnLoginError));
        }

        /// <summary>
        /// An empty nickname opens the nickname editor first and activates the scene only after it
        /// completes.
        /// </summary>
        private void OnEventLoginSuccess()
        {
            if (string.IsNullOrEmpty(Global_Data.ServerInfo.Nick))
                GlobalEventSystem.Instance.Dispatch(eEventType.OnLoginNickEdit, new System.Action(DoAfterNickCheck));

            else { DoAfterNickCheck(); }
        }
        private void DoAfterNickCheck()
        {
            SceneLoader2.Instance.EnableSceneActivation();
        }
        private void OnEventGameserverLoginFailure()
        {
            GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(PopupMessages.GameServerLoginFailed, null, null, null));
            loginContent.SetLoadingVisible(false);
        }
        public void ReservedHook(string s, string s2)
        {
        }

        /// <summary>
        /// An already-used ID means the account exists, so it proceeds to lobby login; missing
        /// consent opens the terms panel in consent mode.
        /// </summary>
        private void OnLoginError(eErrorSymbol code)
        {
            if (code.Equals(eErrorSymbol.ALREADYUSERID)) { loginContent.SetLoadingVisible(true); GlobalEventSystem.Instance.Dispatch<object>(eEventType.Lobby_Login, Global_Data.FindServerByType(ServerType.Lobby)); }
            else if(code.Equals(eErrorSymbol.NOTYETATTERM)) { GlobalEventSystem.Instance.Dispatch(eEventType.ShowAttermPanelT1, false); }
            else if (code.Equals(eErrorSymbol.MAINTENANCE))
            {
                // 점검 팝업 나오게 하기.
                NetworkClient.Run(NetworkRoutines.MaintenanceRoutine());
            
            } else { GlobalEventSystem.Instance.Dispatch(eEventType.OneButtonT1, new DialogOptions(code.ToString() + StringTable.lpt(), null, null, null)); }
        }
    }
}
