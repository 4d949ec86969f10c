// Stand-in for the Unity engine (not the real engine): VideoPlayer as plain state; no video is decoded or shown.
using System;
using System.Collections.Generic;

namespace UnityEngine.Video
{
    /// <summary>A video asset (blank placeholder).</summary>
    public sealed class VideoClip : Object
    {
        public VideoClip() { }
    }

    /// <summary>`show` prints its state: its clip or URL, prepared, playing or stopped.</summary>
    public sealed class VideoPlayer : Behaviour, IConsoleControl
    {
        [SerializeField] string m_Url = "";
        [SerializeField] VideoClip m_Clip;
        [NonSerialized] bool prepared;
        [NonSerialized] bool playing;
        [NonSerialized] int prepareFrame = -1;
        [NonSerialized] Texture frameTexture;

        public string url { get { return m_Url; } set { m_Url = value ?? ""; } }
        public VideoClip clip { get { return m_Clip; } set { m_Clip = value; } }

        public bool isPrepared { get { return prepared; } }
        public bool isPlaying { get { return playing; } }

        /// <summary>The frame image: a blank texture once the video is prepared.</summary>
        public Texture texture { get { return prepared ? frameTexture : null; } }

        /// <summary>Preparation finishes on the next frame.</summary>
        public void Prepare()
        {
            if (prepared || prepareFrame >= 0) return;
            prepareFrame = Time.frameCount;
            Pending.Add(this);
        }

        public void Play()
        {
            playing = true;
            Prepare();
        }

        /// <summary>Stops and releases the prepared video (isPrepared becomes false).</summary>
        public void Stop()
        {
            playing = false;
            prepared = false;
            prepareFrame = -1;
            Pending.Remove(this);
        }

        public string ConsoleText
        {
            get { return (m_Clip != null ? m_Clip.name : m_Url.Length > 0 ? m_Url : "no clip") + (prepared ? ", prepared" : "") + (playing ? ", playing" : ", stopped"); }
        }

        public void ConsoleInput(string text) { }

        static readonly List<VideoPlayer> Pending = new List<VideoPlayer>();

        static VideoPlayer()
        {
            EngineHost.FrameHooks += dt =>
            {
                foreach (VideoPlayer p in Pending.ToArray())
                {
                    if (p == null) { Pending.Remove(p); continue; }
                    if (p.prepareFrame >= Time.frameCount) continue;
                    Pending.Remove(p);
                    p.prepareFrame = -1;
                    p.prepared = true;
                    if (p.frameTexture == null) p.frameTexture = new Texture2D(16, 9) { name = "VideoFrame" };
                }
            };
            EngineHost.ResetHooks += () => Pending.Clear();
        }
    }
}
