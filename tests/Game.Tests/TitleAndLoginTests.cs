/*
 * Drives the program through text commands given to Do ("type", "click", "show") and checks the
 * results against the test server's store and options. Each test boots, arranges server state
 * (accounts, maintenance, versions, blocks, a stopped lobby), logs in through the form and then
 * polls with WaitFor for a scene change or a dialog's text. m_logs gathers engine log messages so
 * a test can check the URLs that were opened and that no FormatException was logged. Restart
 * starts the program again on the same player data, so what one start saves can be checked on the
 * next.
 */
using System.Collections.Generic;
using System.Reflection;
using App.Resources;
using StandInServer;
using TALRAREL.Data;
using TALRAREL.Intro;
using TALRAREL.Lobby;
using TALRAREL.Tcp;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>Jobs A1-A6 and A12: boot, title, web pages, boot checks, login and its failures.</summary>
    public class TitleAndLoginTests : GameTest
    {
        private const string Id = "player1";
        private const string Pw = "secret1";
        private const string Nick = "Nick1";
        /// <summary>
        /// Filled by the log handler added in the constructor; A2 searches it for OpenURL lines,
        /// and A5 for FormatException.
        /// </summary>
        private readonly List<string> m_logs = new List<string>();

        public TitleAndLoginTests()
        {
            Application.logMessageReceived += (m, s, t) => m_logs.Add(m);
        }

        // ---- helpers ----

        private static void LogInByForm(string id, string pw)
        {
            // Only fills the form and clicks; the login's outcome comes later, so every caller
            // then waits for a scene or a dialog.
            Do("type Graphic_LoginContent.id " + id);
            Do("type Graphic_LoginContent.pw " + pw);
            Do("click Graphic_LoginContent.OnClickPreStartCheck");
        }

        /// <summary>The text of the global dialog while it is open, else null.</summary>
        private static string DialogText()
        {
            // Null when no MessageDialog exists, so DialogShows is false while the dialog is
            // closed rather than matching stale text.
            MessageDialog d = EngineHost.Find<MessageDialog>();
            return d == null ? null : Do("show MessageDialog");
        }

        private static bool DialogShows(string text)
        {
            // Contains rather than equality, because the "show" output holds more than the message
            // itself.
            string shown = DialogText();
            return shown != null && shown.Contains(text);
        }

        // ---- one test per job ----

        [Fact]
        public void A1_BootKeepsTheGlobalObjectsAndTheTitleShowsTheVersion()
        {
            Assert.True(WaitFor(() => InScene(SCENE.INTRO)));
            // One further engine step after the intro scene is reached, before the title's version
            // label is read.
            EngineHost.Step();
            Assert.NotNull(EngineHost.Find<Master_Boot>());      // kept across the load
            Assert.NotNull(EngineHost.Find<TCP_Lobby>());
            string label = EngineHost.Find<TitleScreen>().t_version.text;
            // The label must be the version framed by the two table strings, and 189 checks that
            // the same text appears in the "show" output of the scene.
            Assert.StartsWith(StringTable.lpu() + Application.version + StringTable.lpv(), label);
            Assert.Contains("TitleScreen/t_version [Text]: " + label, Do("show"));
        }

        [Fact]
        public void A2_WebPagesOpenTheWebServersPages()
        {
            Booted();
            // Each of the three clicks must log an OpenURL that starts with this base URL; only
            // the endings tell the three pages apart, and log order does not matter.
            string web = Global_Data.FindServerByType(ServerType.WEB).BaseUrl;
            Do("click TitleScreen.OnClickSupport");
            Do("click Graphic_LoginContent.OnClickFindPw");
            Do("click TitleScreen.OpenNoticePage");
            Assert.Contains(m_logs, m => m.StartsWith("OpenURL " + web) && m.EndsWith(StringTable.lqc()));
            Assert.Contains(m_logs, m => m.StartsWith("OpenURL " + web) && m.EndsWith(StringTable.lpk()));
            Assert.Contains(m_logs, m => m.StartsWith("OpenURL " + web) && m.EndsWith(StringTable.lql()));
        }

        [Fact]
        public void A3_StartOnTheTitleOpensTheLoginPanel()
        {
            Booted();
            Assert.DoesNotContain("panel Panel_Login ", Do("show"));
            Do("click TitleScreen.OnClickGameStart");
            // Half a second of engine time so the panel can open before the scene is shown again.
            EngineHost.Run(0.5f);
            Assert.Contains("panel Panel_Login ", Do("show"));
        }

        [Fact]
        public void A4_BootFetchesTheNoticeTextAndServerListAndMaintenanceStopsTheLogin()
        {
            Booted();
            Assert.True(WaitFor(() => Global_Data.rae == Options.Host));        // the text the notice GET returned
            // The server list must map the lobby and API entries to the server's Lobby and Web
            // options.
            Assert.Equal(Server.Options.Lobby, Global_Data.FindServerByType(ServerType.Lobby).GameKind);
            Assert.Equal(Server.Options.Web, Global_Data.FindServerByType(ServerType.API).GameKind);

            AddAccount(Id, Pw, Nick);
            // Maintenance is turned on after the account exists, so the refusal cannot be a
            // missing account: the dialog shows, the scene stays on intro two seconds later, and
            // the lobby does not list the user as online.
            Server.Execute("maintenance on");
            LogInByForm(Id, Pw);
            Assert.True(WaitFor(() => DialogShows(StringTable.mjv())));        // the code's maintenance dialog
            EngineHost.Run(2f);
            Assert.True(InScene(SCENE.INTRO));
            Assert.False(Server.Lobby.IsOnline(Server.Store.Find(Id).UserIdx));
        }

        [Fact]
        public void A5_LoginWithIdAndPasswordReachesTheLobbyWithTheAccountsName()
        {
            Booted();
            AddAccount(Id, Pw, Nick);
            LogInByForm(Id, Pw);
            Assert.True(WaitFor(() => InScene(SCENE.LOBBY_HOLDEM)));
            Assert.Equal(Nick, Global_Data.ServerInfo.Nick);
            Assert.Equal(Id, Global_Data.ServerInfo.Tag);
            Assert.True(WaitFor(() => Do("show Graphic_LobbyUserInfo").Contains(Nick)));
            // The money label is formatted with its hidden format: the format runs and shows its own key.
            Assert.Contains("t_gold [Text]: " + StringTable.mxw().Trim('\''), Do("show Graphic_LobbyUserInfo"));
            Assert.DoesNotContain(m_logs, m => m.Contains("FormatException"));
        }

        [Fact]
        public void A6_QuickLoginUsesTheNumberedCompanyAccount()
        {
            Booted();
            // The account name is the company prefix followed by the same number passed to
            // OnClickLogin, and its store index must match the logged-in user's.
            string company = StringTable.GetCompanyAccountPrefix() + "3";
            Do("click Panel_Login.OnClickLogin 3");
            Assert.True(WaitFor(() => InScene(SCENE.LOBBY_HOLDEM)));
            Assert.Equal(company, Global_Data.ServerInfo.Tag);
            Assert.Equal(Server.Store.Find(company).UserIdx, Global_Data.ServerInfo.UserIdx);
        }

        [Fact]
        public void A12_LobbyServerDownShowsTheWaitBlockThenTheLogoutDialog()
        {
            Booted();
            AddAccount(Id, Pw, Nick);
            // With the lobby server stopped, the login must first show a wait block (a child under
            // the block parent), then the logout dialog, and stay on intro.
            Server.Lobby.Stop();
            LogInByForm(Id, Pw);
            Graphic_BlockParent block = EngineHost.Find<Graphic_BlockParent>();
            Assert.True(WaitFor(() => block.transform.childCount > 0));       // the wait block while connecting
            Assert.True(WaitFor(() => DialogShows(PopupMessages.NOTICE_LOGOUT)));
            Assert.True(InScene(SCENE.INTRO));
        }

        // ---- the rules the jobs rest on ----

        [Fact]
        public void RememberedIdAndAutoLoginAreRestoredOnTheNextStart()
        {
            Booted();
            AddAccount(Id, Pw, Nick);
            // Both toggles are set and the auto-login check runs before logging in, so the next
            // start can restore them.
            Do("type Graphic_LoginContent.maintainIDToggle on");
            Do("type Graphic_LoginContent.autoLoginToggle on");
            Do("click Graphic_LoginContent.OnUpdateAutoLoginCheck");
            LogInByForm(Id, Pw);
            Assert.True(WaitFor(() => InScene(SCENE.LOBBY_HOLDEM)));

            Restart();
            Assert.True(WaitFor(() => InScene(SCENE.INTRO)));
            EngineHost.Step();
            string form = Do("show Graphic_LoginContent");
            Assert.Contains("id [TMP_InputField]: " + Id, form);             // the kept ID
            Assert.Contains("maintainIDToggle [Toggle]: [x]", form);
            // No form input is given after the restart, so reaching the lobby shows that the saved
            // login was used.
            Assert.True(WaitFor(() => InScene(SCENE.LOBBY_HOLDEM)));          // auto-login with the saved login
            Assert.Equal(Nick, Global_Data.ServerInfo.Nick);
        }

        [Fact]
        public void VersionGateRefusesAnOldClientAndABlockedOne()
        {
            Booted();
            AddAccount(Id, Pw, Nick);
            // With minimum and latest both at 1.5, the client is refused with the update dialog,
            // which is then dismissed.
            Server.Options.MinVer = "1.5";
            Server.Options.Ver = "1.5";
            LogInByForm(Id, Pw);
            Assert.True(WaitFor(() => DialogShows(StringTable.mjw())));       // the update dialog
            Do("click MessageDialog.OnClickCancel");

            Server.Options.MinVer = "1.0";
            Server.Options.Ver = "1.0";
            // Blocks the value that A4 shows equals Options.Host; the dialog must show the lpm
            // string followed by 9996, and the scene stays on intro.
            Server.Store.Block(Global_Data.rae);
            LogInByForm(Id, Pw);
            Assert.True(WaitFor(() => DialogShows(StringTable.lpm() + "9996")));
            EngineHost.Run(2f);
            Assert.True(InScene(SCENE.INTRO));

            // At or above the minimum but below the latest version, the update dialog's second button logs in.
            Server.Store.Unblock(Global_Data.rae);
            // Minimum 1.0 and latest 1.5 put the client between the two, where Cancel on the
            // update dialog goes on to the lobby.
            Server.Options.Ver = "1.5";
            LogInByForm(Id, Pw);
            Assert.True(WaitFor(() => DialogShows(StringTable.mjw())));
            Do("click MessageDialog.OnClickCancel");
            Assert.True(WaitFor(() => InScene(SCENE.LOBBY_HOLDEM)));
        }

        [Fact]
        public void WrongPasswordIsRefusedByTheLobbyWithTheLoginFailureDialog()
        {
            Booted();
            AddAccount(Id, Pw, Nick);
            // A wrong password must bring the login failure dialog, keep the intro scene and leave
            // auto-login off.
            LogInByForm(Id, "wrong");
            Assert.True(WaitFor(() => DialogShows(PopupMessages.GameServerLoginFailed)));
            Assert.True(InScene(SCENE.INTRO));
            Assert.False(Global_Data.AutoLogin);
        }

        /// <summary>The program started again on the same player data (PlayerPrefs file), as a user restarts it.</summary>
        private static void Restart()
        {
            // Resets the engine and statics but keeps the PlayerPrefs file, then reloads the LOAD
            // scene so the boot sequence runs again; callers wait for INTRO themselves.
            EngineHost.Reset();
            ResetStatics();
            Program.RegisterScenes();
            SceneManager.LoadScene(SceneLoader.GetSceneKey(SCENE.LOAD));
        }
    }
}
