// Stand-in for the UniWebView package (not the real package): a web view that loads nothing; Load logs the URL.
// The page side is played through the console: ConsoleInput("uniwebview://path?key=value") is a message from the page,
// ConsoleInput("close") is the device's back button.
using System;
using System.Collections.Generic;
using UnityEngine;
using UniWebViewNamespace;

namespace UniWebViewNamespace
{
    /// <summary>The screen edge a web view slides in from when shown.</summary>
    public enum UniWebViewTransitionEdge { None = 0, Top = 1, Left = 2, Bottom = 3, Right = 4 }
}

/// <summary>A message sent by the page through a "uniwebview://" URL.</summary>
public struct UniWebViewMessage
{
    public string RawMessage { get; private set; }
    public string Scheme { get; private set; }
    public string Path { get; private set; }
    public Dictionary<string, string> Args { get; private set; }

    /// <summary>Splits "scheme://path?key=value&amp;key2=value2".</summary>
    public UniWebViewMessage(string rawMessage) : this()
    {
        RawMessage = rawMessage ?? "";
        Args = new Dictionary<string, string>();
        string rest = RawMessage;
        int sep = rest.IndexOf("://", StringComparison.Ordinal);
        Scheme = sep >= 0 ? rest.Substring(0, sep) : "";
        if (sep >= 0) rest = rest.Substring(sep + 3);
        int q = rest.IndexOf('?');
        string query = q >= 0 ? rest.Substring(q + 1) : "";
        Path = Uri.UnescapeDataString(q >= 0 ? rest.Substring(0, q) : rest).TrimEnd('/');
        foreach (string pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = pair.IndexOf('=');
            string k = Uri.UnescapeDataString(eq >= 0 ? pair.Substring(0, eq) : pair);
            Args[k] = eq >= 0 ? Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' ')) : "";
        }
    }
}

public class UniWebView : MonoBehaviour, IConsoleControl
{
    public delegate void MessageReceivedDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate bool ShouldCloseDelegate(UniWebView webView);

    public event MessageReceivedDelegate OnMessageReceived;
    public event ShouldCloseDelegate OnShouldClose;

    [NonSerialized] string loadedUrl;
    [NonSerialized] bool shown;

    /// <summary>The last URL loaded.</summary>
    public string Url { get { return loadedUrl; } }

    public void Load(string url, bool skipEncoding = false, string readAccessURL = null)
    {
        loadedUrl = url;
        Debug.Log("UniWebView load: " + url);
    }

    public bool Show(bool fade = false, UniWebViewTransitionEdge edge = UniWebViewTransitionEdge.None, float duration = 0.4f, Action completionHandler = null)
    {
        shown = true;
        if (completionHandler != null) completionHandler();
        return true;
    }

    public bool Hide(bool fade = false, UniWebViewTransitionEdge edge = UniWebViewTransitionEdge.None, float duration = 0.4f, Action completionHandler = null)
    {
        shown = false;
        if (completionHandler != null) completionHandler();
        return true;
    }

    public string ConsoleText { get { return (shown ? "shown " : "hidden ") + (loadedUrl ?? ""); } }

    /// <summary>"close" presses back (OnShouldClose; true or no handler destroys the view); anything else is a page message.</summary>
    public void ConsoleInput(string text)
    {
        string s = (text ?? "").Trim();
        if (s == "close")
        {
            ShouldCloseDelegate close = OnShouldClose;
            if (close == null || close(this)) Destroy(this);
            return;
        }
        if (s.IndexOf("://", StringComparison.Ordinal) < 0) s = "uniwebview://" + s;
        MessageReceivedDelegate received = OnMessageReceived;
        if (received != null) received(this, new UniWebViewMessage(s));
    }
}
