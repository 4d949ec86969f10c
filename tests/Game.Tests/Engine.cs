using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using System.Reflection;
using TALRAREL.Data;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game's state is static: tests run one at a time, each from a fresh engine and fresh statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Starts each test from a fresh engine and fresh game statics, as the program's own start would leave them.</summary>
    public abstract class EngineTest : IDisposable
    {
        protected EngineTest()
        {
            EngineHost.DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            EngineHost.Reset();
            ResetStatics();
        }

        private static Dictionary<FieldInfo, object> initialStatics;

        /// <summary>
        /// Sets every static field of the game back to what its type initializer gave it: the values are taken
        /// once, and each test gets fresh copies of the collections and objects among them.
        /// </summary>
        protected static void ResetStatics()
        {
            if (initialStatics == null)
            {
                initialStatics = new Dictionary<FieldInfo, object>();
                foreach (Type type in typeof(Global_Data).Assembly.GetTypes())
                {
                    if (type.ContainsGenericParameters)
                        continue;
                    RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                    foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly)
                            initialStatics[f] = f.GetValue(null);
                }
            }
            foreach (KeyValuePair<FieldInfo, object> pair in initialStatics)
                pair.Key.SetValue(null, Fresh(pair.Value));
        }

        private static object Fresh(object value)
        {
            if (value == null || value is string || value.GetType().IsValueType || value is Delegate)
                return value;
            if (value is Array array)
                return array.Clone();
            if (value is IEnumerable)
            {
                // List<T>, Dictionary<K, V>, ...: a new collection holding what the initializer put in.
                foreach (ConstructorInfo c in value.GetType().GetConstructors())
                {
                    ParameterInfo[] ps = c.GetParameters();
                    if (ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value) && ps[0].ParameterType != typeof(int))
                        return c.Invoke(new[] { value });
                }
            }
            ConstructorInfo empty = value.GetType().GetConstructor(Type.EmptyTypes);
            return empty != null ? empty.Invoke(null) : value;
        }

        /// <summary>Registers a scene of these root components, loads it and runs its first frame.</summary>
        protected static void LoadScene(string name, params Type[] roots)
        {
            EngineHost.RegisterScene(name, roots);
            SceneManager.LoadScene(name);
            EngineHost.Step();
        }

        /// <summary>Runs the frames until the condition holds (sockets and HTTP keep real time).</summary>
        protected static bool WaitFor(Func<bool> condition, float seconds = 60f)
        {
            return EngineHost.RunUntil(condition, seconds);
        }

        /// <summary>One console-player command, as a user types it.</summary>
        protected static string Do(string line)
        {
            return ConsolePlayer.Execute(line);
        }

        public virtual void Dispose()
        {
            EngineHost.Reset();
            if (Directory.Exists(EngineHost.DataPath))
                Directory.Delete(EngineHost.DataPath, true);
        }
    }
}
