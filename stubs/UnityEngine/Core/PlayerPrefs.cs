// Stand-in for the Unity engine (not the real engine): PlayerPrefs kept in a JSON file under persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Values are kept with their kind (int, float, string), as the engine does: reading a key with another kind gives
    /// the default. Every change is written to the file at once (the engine writes on Save and on quit).
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly object gate = new object();
        static Dictionary<string, JToken> values;

        static string FilePath { get { return Path.Combine(EngineHost.DataPath, "PlayerPrefs.json"); } }

        internal static void Unload() { lock (gate) values = null; }

        static Dictionary<string, JToken> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, JToken>();
                try
                {
                    if (File.Exists(FilePath))
                    {
                        JObject o = JObject.Parse(File.ReadAllText(FilePath));
                        foreach (KeyValuePair<string, JToken> kv in o) values[kv.Key] = kv.Value;
                    }
                }
                catch (Exception e) { Console.Out.WriteLine("[Warning] PlayerPrefs file unreadable: " + e.Message); }
                return values;
            }
        }

        static void Write()
        {
            try
            {
                Directory.CreateDirectory(EngineHost.DataPath);
                JObject o = new JObject();
                foreach (KeyValuePair<string, JToken> kv in Values) o[kv.Key] = kv.Value;
                File.WriteAllText(FilePath, o.ToString(Formatting.Indented));
            }
            catch (Exception e) { Console.Out.WriteLine("[Warning] PlayerPrefs not saved: " + e.Message); }
        }

        static void Set(string key, JToken v)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            lock (gate) { Values[key] = v; Write(); }
        }

        static JToken Get(string key, JTokenType kind)
        {
            if (key == null) return null;
            lock (gate)
            {
                JToken v;
                if (!Values.TryGetValue(key, out v)) return null;
                // This also lets GetFloat read a key set with SetInt, where Unity gives the
                // default.
                if (kind == JTokenType.Float && v.Type == JTokenType.Integer) return v; // 1.0 written as 1
                return v.Type == kind ? v : null;
            }
        }

        public static void SetInt(string key, int value) { Set(key, new JValue(value)); }
        public static void SetFloat(string key, float value) { Set(key, new JValue((double)value)); }
        public static void SetString(string key, string value) { Set(key, new JValue(value ?? "")); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { JToken v = Get(key, JTokenType.Integer); return v == null ? defaultValue : v.Value<int>(); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { JToken v = Get(key, JTokenType.Float); return v == null ? defaultValue : v.Value<float>(); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { JToken v = Get(key, JTokenType.String); return v == null ? defaultValue : v.Value<string>(); }

        public static bool HasKey(string key) { lock (gate) return key != null && Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            lock (gate) { if (key != null && Values.Remove(key)) Write(); }
        }

        public static void DeleteAll()
        {
            lock (gate) { Values.Clear(); Write(); }
        }

        public static void Save() { lock (gate) Write(); }
    }
}
