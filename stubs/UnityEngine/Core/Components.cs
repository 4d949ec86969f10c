// Stand-in for the Unity engine (not the real engine): rendering/audio/animation components kept as plain state.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Plays nothing; keeps the state and counts engine time while "playing"; `show` prints that state.</summary>
    public class AudioSource : Behaviour, IConsoleControl
    {
        bool playing;
        float startedAt;

        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool playOnAwake { get; set; } = true;

        public float time
        {
            get { return playing ? Time.time - startedAt : 0f; }
            set { startedAt = Time.time - value; }
        }

        public bool isPlaying
        {
            get
            {
                if (!playing) return false;
                if (loop || clip == null) return true;
                if (Time.time - startedAt >= clip.length) playing = false;
                return playing;
            }
        }

        public void Play() { playing = true; startedAt = Time.time; }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }

        public string ConsoleText
        {
            get { return (clip == null ? "no clip" : clip.name) + (isPlaying ? ", playing" : ", stopped") + (mute ? ", muted" : "") + ", volume " + volume; }
        }

        public void ConsoleInput(string text) { }
    }

    /// <summary>No animation controller: parameters are stored so that they can be read back; `show` prints them.</summary>
    public class Animator : Behaviour, IConsoleControl
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed { get; set; } = 1f;
        public void SetTrigger(string name) { parameters[name] = "trigger"; }
        public void ResetTrigger(string name) { parameters.Remove(name); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (Equals(v, true) || Equals(v, "trigger")); }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) && v is int i ? i : 0; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) && v is float f ? f : 0f; }
        public void Play(string stateName) { }
        public void Rebind() { }

        public string ConsoleText
        {
            get { return parameters.Count == 0 ? "no parameters set" : string.Join(", ", parameters.Select(p => p.Key + " " + p.Value)); }
        }

        public void ConsoleInput(string text) { }
    }

    public class Camera : Behaviour
    {
        public int cullingMask { get; set; } = -1;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public Color backgroundColor { get; set; } = Color.black;
        public static Camera main { get { return EngineHost.Find<Camera>(); } }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public Material material { get; set; }
        public Material sharedMaterial { get { return material; } set { material = value; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Stop(bool withChildren) { isPlaying = false; }
        public void Clear() { }
    }
}
