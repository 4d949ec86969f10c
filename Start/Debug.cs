// The debug scene, chosen by the option --debug. No scene the code names holds the debug tools, so the
// start registers one of its own, DEBUG: the server pick and login bots (DebugTest, its bot prefab
// LoginLogoutDebugTest), the log request runner (NetworkTestRunner), the request runner their routines use
// (NetworkClient) and the debug log window (Interface_DebugWindow). DebugTest.LoadStartScene loads the game's start
// scene under the name the code gives it: it holds what LOAD holds, the boot.
using System;
using System.Collections.Generic;
using TALRAREL.Data;
using TALRAREL.Network;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Program
{
    public const string DebugScene = "DEBUG";

    /// <summary>Registers DEBUG and the start scene DebugTest loads; with --debug, loads DEBUG and returns true.</summary>
    public static bool StartDebug(string[] args)
    {
        EngineHost.RegisterScene(DebugScene, new[]
        {
            typeof(DebugTest), typeof(NetworkTestRunner), typeof(NetworkClient), typeof(Interface_DebugWindow),
        });
        EngineHost.RegisterScene("TurnIn_Update_Test3", new[] { typeof(Master_Boot) }, new Dictionary<string, int>
        {
            { "Global_Sound.bgmPlayer", 2 }, { "Global_Sound.sfxPlayer", 4 },
            { "Global_Sound.hpePlayer", 2 }, { "Global_Sound.voicePlayer", 2 },
            { "Global_SoundLibrary_UI.clips", Count<TALRAREL.Sound.UI_Sound>() }, { "Global_SoundLibrary_UI.bgClips", 1 },
        });
        if (Array.IndexOf(args, "--debug") < 0)
            return false;
        // The custom lobby address and the log request's domain: this machine, the host of STANDIN_WEB.
        string host = new Uri(Environment.GetEnvironmentVariable("STANDIN_WEB") ?? "http://127.0.0.1:5080").Host;
        Global_Data.qza = host;
        SceneManager.LoadScene(DebugScene);
        EngineHost.Step();
        // The scene file's part: the log list and its text box sit inside the window, which starts closed.
        Interface_DebugWindow window = EngineHost.Find<Interface_DebugWindow>();
        GameObject inside = (GameObject)Field(window, "_windowObject");
        ((Component)Field(window, "_logList")).transform.SetParent(inside.transform);
        ((Component)Field(window, "_logDisplay")).transform.SetParent(inside.transform);
        inside.SetActive(false);
        ConsolePlayer.Execute("type DebugTest.customIP " + host);
        return true;
    }
}
