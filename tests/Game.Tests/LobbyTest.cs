/*
 * Base for the lobby tests. It records every log message the engine raises, exceptions with their
 * stack trace. It also logs a registered account in through the title's login fields and waits
 * until the holdem lobby scene is active.
 */
using System.Collections.Generic;
using StandInServer;
using TALRAREL.Data;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The lobby jobs start here: an account logged in from the title, the lobby scene loaded.</summary>
    public abstract class LobbyTest : GameTest
    {
        protected const string Id = "lobby1";
        protected readonly List<string> Logs = new List<string>();

        protected LobbyTest()
        {
            // Exceptions keep their stack trace, so a test can search the log for an exception
            // type.
            Application.logMessageReceived += (m, s, t) => Logs.Add(t == LogType.Exception ? m + " " + s : m);
        }

        /// <summary>
        /// Read from the server's store on every access, so it always shows the server's current
        /// balances.
        /// </summary>
        protected Account Me { get { return Server.Store.Find(Id); } }

        protected void EnterLobby()
        {
            Booted();
            Server.Store.Register(new Account { Id = Id, Password = "pw1", Nick = "Lobby1", Social = 4, Consent = true });
            Do("type Graphic_LoginContent.id " + Id);
            Do("type Graphic_LoginContent.pw pw1");
            Do("click Graphic_LoginContent.OnClickPreStartCheck");
            Assert.True(WaitFor(() => InScene(SCENE.LOBBY_HOLDEM)));
            // Two more seconds let the lobby finish its first requests.
            EngineHost.Run(2f);
        }
    }
}
