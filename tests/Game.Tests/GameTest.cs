using System;
using System.Collections.Generic;
using StandInServer;
using TALRAREL.Data;
using Xunit;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Game.Tests
{
    /// <summary>
    /// The program as a user runs it: the server stand-in in process on free loopback ports, the scenes
    /// registered by the start, LOAD loaded; the console player drives it.
    /// </summary>
    public abstract class GameTest : EngineTest
    {
        protected readonly Servers Server;

        protected GameTest()
        {
            Server = Servers.Start(new Options { Web = 0, Lobby = 0, Holdem = 0, SitAndGo = 0, Tournament = new List<int> { 0 } });
            Environment.SetEnvironmentVariable("STANDIN_WEB", "http://127.0.0.1:" + Server.Options.Web);
            Program.RegisterScenes();
            SceneManager.LoadScene(SceneLoader.GetSceneKey(SCENE.LOAD));
        }

        /// <summary>The title is up and the server list has arrived.</summary>
        protected static void Booted()
        {
            Assert.True(WaitFor(() => InScene(SCENE.INTRO) && Global_Data.FindServerByType(ServerType.Lobby) != null));
        }

        protected void AddAccount(string id, string pw, string nick, bool consent = true)
        {
            Assert.Equal(eErrorSymbol.SUCCESS, Server.Store.Register(new Account { Id = id, Password = pw, Nick = nick, Social = 4, Consent = consent }));
        }

        /// <summary>The name of the active scene is the scene's key.</summary>
        protected static bool InScene(SCENE scene)
        {
            return SceneManager.GetActiveScene().name == SceneLoader.GetSceneKey(scene);
        }

        public override void Dispose()
        {
            base.Dispose();
            Server.Dispose();
        }
    }
}
