// Stand-in for the Unity engine (not the real engine): the host API that the start program and the tests drive.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>Implemented by UI controls: ConsoleText is what `show` prints, ConsoleInput is what `type` does.</summary>
    public interface IConsoleControl
    {
        string ConsoleText { get; }
        void ConsoleInput(string text);
    }

    public static class EngineHost
    {
        static string dataPath;

        /// <summary>Other stand-in parts clear their static state here (tweens...).</summary>
        public static event Action ResetHooks;

        /// <summary>Once per frame (with deltaTime), after LateUpdate.</summary>
        public static event Action<float> FrameHooks;

        /// <summary>Once a scene is built and awake (Awake/OnEnable ran), before its first Start, with the scene's name:
        /// the host adds there what the scene file would hold.</summary>
        public static event Action<string> SceneHooks;

        internal static void RaiseSceneBuilt(string name)
        {
            Action<string> hooks = SceneHooks;
            if (hooks == null) return;
            foreach (Action<string> h in hooks.GetInvocationList())
            {
                try { h(name); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        /// <summary>persistentDataPath and the PlayerPrefs folder (default: ./PlayerData under the current directory).</summary>
        public static string DataPath
        {
            get { return dataPath ?? Path.Combine(Directory.GetCurrentDirectory(), "PlayerData"); }
            set
            {
                dataPath = value == null ? null : Path.GetFullPath(value);
                PlayerPrefs.Unload();
            }
        }

        public static string Version { get; set; } = "1.0.0";

        public static string ProductName { get; set; } = "";

        /// <summary>
        /// Fresh engine: every object (also DontDestroyOnLoad ones) goes away without callbacks, coroutines, Invokes and
        /// Application.logMessageReceived handlers are dropped, the scene registry is cleared, the clock is 0, input is
        /// clear, PlayerPrefs reload from the file; then ResetHooks.
        /// </summary>
        public static void Reset()
        {
            Scheduler.Clear();
            lock (nextFrame) nextFrame.Clear();
            Engine.ResetAll();
            SceneBuilder.Clear();
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.frameCount = 0;
            Input.Clear();
            LayerMask.Clear();
            PlayerPrefs.Unload();
            Application.ClearLogs();
            Action hooks = ResetHooks;
            if (hooks != null)
            {
                foreach (Action h in hooks.GetInvocationList())
                {
                    try { h(); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            }
        }

        /// <summary>arraySizes: key "TypeName.fieldName" (short type name) gives that array/list field so many distinct blank objects.</summary>
        public static void RegisterScene(string name, Type[] roots, IDictionary<string, int> arraySizes = null)
        {
            SceneBuilder.Register(name, roots, arraySizes);
        }

        /// <summary>
        /// One frame: pending scene load, Start for new behaviours, FixedUpdate, Update, Invokes, coroutines, LateUpdate,
        /// FrameHooks, end-of-frame coroutines, deferred Destroy, key release.
        /// </summary>
        public static void Step(float dt = 1f / 60f)
        {
            Engine.mainThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            Time.deltaTime = dt;
            Time.time += dt;
            Time.frameCount++;
            Input.BeginFrame();
            Application.FlushOffThreadLogs();
            RunNextFrameActions();
            SceneBuilder.ProcessPending();
            Engine.RunStarts();
            Engine.RunUpdate("FixedUpdate");
            Engine.RunUpdate("Update");
            Scheduler.RunInvokes();
            Scheduler.RunCoroutines(false);
            Engine.RunUpdate("LateUpdate");
            Action<float> hooks = FrameHooks;
            if (hooks != null)
            {
                foreach (Action<float> h in hooks.GetInvocationList())
                {
                    try { h(dt); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            }
            Scheduler.RunCoroutines(true);
            Engine.FlushDestroys();
        }

        /// <summary>Steps frames of 1/60 s until that much engine time passed, sleeping ~1 ms real time per frame.</summary>
        public static void Run(float seconds)
        {
            RunUntil(null, seconds);
        }

        /// <summary>Steps like Run until the condition holds (checked each frame) or the time is used up; returns the condition.</summary>
        public static bool RunUntil(Func<bool> condition, float seconds)
        {
            const float dt = 1f / 60f;
            int frames = (int)Math.Ceiling(seconds / dt - 1e-3);
            for (int i = 0; i < frames; i++)
            {
                if (condition != null && condition()) return true;
                Step(dt);
                System.Threading.Thread.Sleep(1);
            }
            return condition != null && condition();
        }

        static readonly Queue<Action> nextFrame = new Queue<Action>();

        /// <summary>
        /// Runs the action on the engine thread at the start of the next frame (callable from any thread); exceptions
        /// are logged. Not an engine API: for stand-in parts that answer later (stores, services).
        /// </summary>
        public static void NextFrame(Action action)
        {
            if (action == null) return;
            lock (nextFrame) nextFrame.Enqueue(action);
        }

        static void RunNextFrameActions()
        {
            int n;
            lock (nextFrame) n = nextFrame.Count;
            for (int i = 0; i < n; i++)
            {
                Action a;
                lock (nextFrame) a = nextFrame.Dequeue();
                try { a(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        /// <summary>The key is down during the next frame only.</summary>
        public static void PressKey(KeyCode key) { Input.Press(key); }

        /// <summary>Live objects (for the console player).</summary>
        public static IEnumerable<GameObject> AllObjects { get { return Engine.LiveObjects(); } }

        /// <summary>The first live component of that type on an active object, or null.</summary>
        public static T Find<T>() where T : Component
        {
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                T c = go.FindComponent<T>();
                if (c != null) return c;
            }
            return null;
        }

        /// <summary>Same as Find, by short type name (a base type's name also matches).</summary>
        public static Component FindByTypeName(string typeName)
        {
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (c.destroyed) continue;
                    for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                        if (t.Name == typeName) return c;
                }
            }
            return null;
        }
    }
}
