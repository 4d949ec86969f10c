using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game's state is static: tests run one at a time, each from a fresh engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Starts each test from a fresh engine, as the program's own start would leave it.</summary>
    public abstract class EngineTest : IDisposable
    {
        protected EngineTest()
        {
            EngineHost.DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            EngineHost.Reset();
        }

        /// <summary>Registers a scene of these root components, loads it and runs its first frame.</summary>
        protected static void LoadScene(string name, params Type[] roots)
        {
            EngineHost.RegisterScene(name, roots);
            SceneManager.LoadScene(name);
            EngineHost.Step();
        }

        public void Dispose()
        {
            EngineHost.Reset();
            if (Directory.Exists(EngineHost.DataPath))
                Directory.Delete(EngineHost.DataPath, true);
        }
    }
}
