// Stand-in for the Unity engine (not the real engine): Application facts (set by the host) and the log event.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Raised on the main thread (messages logged on other threads are delivered at the next frame).</summary>
        public static event LogCallback logMessageReceived;

        /// <summary>Raised on whatever thread logged.</summary>
        public static event LogCallback logMessageReceivedThreaded;

        static readonly Queue<(string, string, LogType)> offThread = new Queue<(string, string, LogType)>();
        [ThreadStatic] static bool inLogHandler;

        internal static void RaiseLog(string message, string stackTrace, LogType type)
        {
            if (inLogHandler) return; // a handler that logs does not re-enter
            inLogHandler = true;
            try
            {
                LogCallback threaded = logMessageReceivedThreaded;
                if (threaded != null) try { threaded(message, stackTrace, type); } catch { }
                if (Engine.IsMainThread)
                {
                    LogCallback h = logMessageReceived;
                    if (h != null) try { h(message, stackTrace, type); } catch (Exception e) { Console.Out.WriteLine("[Exception] in log handler: " + e.Message); }
                }
                else
                {
                    lock (offThread) offThread.Enqueue((message, stackTrace, type));
                }
            }
            finally { inLogHandler = false; }
        }

        internal static void FlushOffThreadLogs()
        {
            while (true)
            {
                (string, string, LogType) m;
                lock (offThread)
                {
                    if (offThread.Count == 0) return;
                    m = offThread.Dequeue();
                }
                LogCallback h = logMessageReceived;
                if (h == null) continue;
                inLogHandler = true;
                try { h(m.Item1, m.Item2, m.Item3); }
                catch (Exception e) { Console.Out.WriteLine("[Exception] in log handler: " + e.Message); }
                finally { inLogHandler = false; }
            }
        }

        internal static void ClearLogs()
        {
            lock (offThread) offThread.Clear();
            logMessageReceived = null;
            logMessageReceivedThreaded = null;
        }

        public static string version { get { return EngineHost.Version; } }
        public static string productName { get { return EngineHost.ProductName; } }
        public static string persistentDataPath { get { return EngineHost.DataPath; } }
        /// <summary>The game's data folder: "Data" in the program's own folder, as the engine's sits beside the player (read-only data in the engine).</summary>
        public static string dataPath { get { return System.IO.Path.Combine(AppContext.BaseDirectory, "Data"); } }

        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        /// <summary>The engine ends the player; the stand-in calls OnApplicationQuit on live behaviours and logs.</summary>
        public static void Quit() { Engine.Quit(); }
        public static void Quit(int exitCode) { Engine.Quit(); }
    }
}
