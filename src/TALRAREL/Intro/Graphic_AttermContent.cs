using App.Resources;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Network;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace TALRAREL.Intro
{
    /// <summary>
    /// Terms-consent popup shown to players who still owe consent after sign-in; toggles 0 and 1
    /// gate submission, toggles 2 and 3 are sent as extra flags.
    /// </summary>
    public class Graphic_AttermContent : MonoBehaviour
    {
        [SerializeField] private Toggle[] toggles;
        [SerializeField] private Toggle allAcceptToggle;
        private bool m_isSNSOrCompany = false;

        public void SetSignUpMode(bool a) { m_isSNSOrCompany = a; }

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

            // Turning the all-accept toggle on notifies its own handler, which simply sets every
            // toggle on again; turning it off is done silently so the remaining choices are kept.
            if (a == true)
            { allAcceptToggle.isOn = true; }
            else { allAcceptToggle.SetIsOnWithoutNotify(false); }

            // Toggle 3 depends on toggle 2: clearing 2 clears 3, and turning 3 on turns 2 on, both
            // without notify so this handler does not re-enter.
            if (toggles[2].isOn == false)
            { toggles[3].SetIsOnWithoutNotify(false); }

            if (toggles[3].isOn == true)
            { toggles[2].SetIsOnWithoutNotify(true); }
        }

        /// <summary>
        /// Sets every toggle silently, so OnClickToggle and the 2/3 dependency do not run for each
        /// one.
        /// </summary>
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
        /// Nothing happens unless both toggles 0 and 1 are on.
        /// </summary>
        public void OnClickFirstPagesCheck()
        {
            if (toggles[0].isOn == true && toggles[1].isOn == true)
            {
                // The mode set by SetSignUpMode decides whether the account is created here or
                // only consent is sent; both paths go on to the lobby login and close the panel on
                // success.
                if (m_isSNSOrCompany == true) { NetworkClient.Run(NetworkRoutines.SignUpRoutine(Global_Data.ServerInfo.Tag, StringTable.GetString131(), (int)Global_Data.LoginSocialType, StringTable.GetString127(), toggles[2].isOn, toggles[3].isOn, delegate (JToken token) { UnityEngine.Debug.LogError(StringTable.lpd()); GlobalEventSystem.Instance.Dispatch<object>(eEventType.Lobby_Login, Global_Data.FindServerByType(ServerType.Lobby)); GlobalEventSystem.Instance.Dispatch(eEventType.HideAttermPanel); }, delegate (eErrorSymbol e) { HoldemUtility.NoOpTaggedLogD(StringTable.lpe(), StringTable.lpf() + e.ToString(), true); GlobalEventSystem.Instance.Dispatch(eEventType.HideAttermPanel); })); }
                else { NetworkClient.Run(NetworkRoutines.SendConsentRoutine(Global_Data.ServerInfo.Tag, (int)Global_Data.LoginSocialType, toggles[2].isOn, toggles[3].isOn, delegate (JToken token) { UnityEngine.Debug.LogError(StringTable.lpg()); GlobalEventSystem.Instance.Dispatch<object>(eEventType.Lobby_Login, Global_Data.FindServerByType(ServerType.Lobby)); GlobalEventSystem.Instance.Dispatch(eEventType.HideAttermPanel); })); }
            }
        }
        public void OnClickClose() { GlobalEventSystem.Instance.Dispatch(eEventType.TwoButtonT1, new DialogOptions(PopupMessages.CloseTermsConfirm, delegate { HoldemUtility.RefreshAspectRatio(); }, null, null)); }
    }
}
