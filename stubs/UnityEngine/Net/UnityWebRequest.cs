// Stand-in for the engine's UnityEngine.Networking web requests (not the real engine): real HTTP through one
// static HttpClient, run as a Task so the frame loop keeps going.
//
// Routing (the server stand-in follows this): EVERY request, whatever URL the code built, goes to the local
// stand-in web server named by the environment setting STANDIN_WEB (default http://127.0.0.1:5080) as
//
//     <METHOD> {STANDIN_WEB}/?url=<Uri.EscapeDataString(original url)>
//
// METHOD is GET (UnityWebRequest.Get, UnityWebRequestTexture.GetTexture) or POST (UnityWebRequest.Post with a
// WWWForm). The original URL is carried exactly as the code built it (a null URL is sent as ""); it is often made
// of opaque hidden-string keys and need not be a valid URL. A POST body is the form as
// application/x-www-form-urlencoded: key=value pairs joined by '&', each part escaped with Uri.EscapeDataString
// (UTF-8, space as %20), in the order the fields were added (a key added twice appears twice). Headers set with
// SetRequestHeader are passed through. The reply's status code and body come back as responseCode and
// downloadHandler.data/text.
//
// Results: the server answered with status < 400 -> Success; status >= 400 -> ProtocolError (error
// "HTTP/1.1 <code> <reason>", body still readable); no answer (refused, reset, timeout) -> ConnectionError with
// error text set and responseCode 0. The outcome of the task is copied into the request only when the main
// thread looks at it (isDone, result, ...), so no engine object is touched from a worker thread.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError,
            DataProcessingError
        }

        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbPOST = "POST";

        private static readonly HttpClient s_client = new HttpClient(new SocketsHttpHandler { UseProxy = false })
        {
            Timeout = Timeout.InfiniteTimeSpan
        };

        private readonly List<KeyValuePair<string, string>> m_headers = new List<KeyValuePair<string, string>>();
        private byte[] m_body;
        private string m_contentType;
        private Task<Outcome> m_task;
        private UnityWebRequestAsyncOperation m_operation;
        private CancellationTokenSource m_cancel;
        private bool m_applied;
        private volatile bool m_aborted;
        private Result m_result = Result.InProgress;
        private string m_error;
        private long m_responseCode;

        public string url { get; set; }
        public string method { get; set; }
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public CertificateHandler certificateHandler { get; set; }

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public static UnityWebRequest Get(string uri)
        {
            UnityWebRequest request = new UnityWebRequest(uri, kHttpVerbGET);
            request.downloadHandler = new DownloadHandlerBuffer();
            return request;
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            UnityWebRequest request = new UnityWebRequest(uri, kHttpVerbPOST);
            request.downloadHandler = new DownloadHandlerBuffer();
            request.m_body = formData != null ? formData.data : new byte[0];
            request.m_contentType = "application/x-www-form-urlencoded";
            return request;
        }

        public void SetRequestHeader(string name, string value)
        {
            if (string.Equals(name, "Content-Type", StringComparison.OrdinalIgnoreCase))
            {
                m_contentType = value;
                return;
            }
            m_headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_task != null)
            {
                throw new InvalidOperationException("UnityWebRequest has already been sent; its parameters cannot be modified");
            }
            m_cancel = new CancellationTokenSource();
            if (timeout > 0)
            {
                m_cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
            }
            m_task = Send(BuildMessage(), m_cancel.Token);
            m_operation = new UnityWebRequestAsyncOperation(this);
            return m_operation;
        }

        public bool isDone
        {
            get { Apply(); return m_applied; }
        }

        public Result result
        {
            get { Apply(); return m_result; }
        }

        public string error
        {
            get { Apply(); return m_error; }
        }

        public long responseCode
        {
            get { Apply(); return m_responseCode; }
        }

        public bool isNetworkError
        {
            get { return result == Result.ConnectionError; }
        }

        public bool isHttpError
        {
            get { return result == Result.ProtocolError; }
        }

        public void Dispose()
        {
            if (m_cancel != null && !m_applied)
            {
                m_aborted = true;
                m_cancel.Cancel();
            }
        }

        private HttpRequestMessage BuildMessage()
        {
            string root = Environment.GetEnvironmentVariable("STANDIN_WEB");
            if (string.IsNullOrEmpty(root))
            {
                root = "http://127.0.0.1:5080";
            }
            string target = root.TrimEnd('/') + "/?url=" + Uri.EscapeDataString(url ?? "");
            HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method ?? kHttpVerbGET), target);
            if (m_body != null)
            {
                message.Content = new ByteArrayContent(m_body);
                if (m_contentType != null)
                {
                    message.Content.Headers.TryAddWithoutValidation("Content-Type", m_contentType);
                }
            }
            foreach (KeyValuePair<string, string> header in m_headers)
            {
                if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
                {
                    message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            return message;
        }

        private async Task<Outcome> Send(HttpRequestMessage message, CancellationToken token)
        {
            Outcome outcome = new Outcome();
            try
            {
                using (message)
                using (HttpResponseMessage response = await s_client.SendAsync(message, token).ConfigureAwait(false))
                {
                    outcome.code = (long)response.StatusCode;
                    outcome.reason = response.ReasonPhrase;
                    outcome.data = await response.Content.ReadAsByteArrayAsync(token).ConfigureAwait(false);
                }
            }
            catch (OperationCanceledException)
            {
                outcome.code = 0;
                outcome.failure = m_aborted ? "Request aborted" : "Request timeout";
            }
            catch (HttpRequestException e)
            {
                outcome.code = 0;
                outcome.failure = e.InnerException is System.Net.Sockets.SocketException
                    ? "Cannot connect to destination host"
                    : e.Message;
            }
            catch (Exception e)
            {
                outcome.code = 0;
                outcome.failure = e.Message;
            }
            return outcome;
        }

        // Copies a finished task's outcome into the request, on the thread that asks (the main thread).
        private void Apply()
        {
            if (m_applied || m_task == null || !m_task.IsCompleted)
            {
                return;
            }
            Outcome outcome = m_task.Result;
            m_responseCode = outcome.code;
            if (outcome.failure != null)
            {
                m_result = Result.ConnectionError;
                m_error = outcome.failure;
            }
            else
            {
                if (downloadHandler != null)
                {
                    downloadHandler.ReceiveData(outcome.data);
                }
                if (outcome.code >= 400)
                {
                    m_result = Result.ProtocolError;
                    m_error = "HTTP/1.1 " + outcome.code + " " + outcome.reason;
                }
                else
                {
                    m_result = Result.Success;
                    m_error = null;
                }
            }
            m_applied = true;
            m_operation.SetDone();
        }

        private class Outcome
        {
            public long code;
            public string reason;
            public byte[] data;
            public string failure;
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; private set; }

        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            webRequest = request;
        }

        public override bool isDone
        {
            get { return webRequest.isDone; }
        }

        public override float progress
        {
            get { return webRequest.isDone ? 1f : 0f; }
        }
    }

    public class CertificateHandler
    {
        // Requests go to the plain-HTTP stand-in server, so no certificate ever reaches this.
        protected virtual bool ValidateCertificate(byte[] certificateData)
        {
            return false;
        }
    }

    public class DownloadHandler
    {
        private byte[] m_data;

        public byte[] data
        {
            get { return m_data; }
        }

        public string text
        {
            get { return m_data == null ? null : Encoding.UTF8.GetString(m_data); }
        }

        internal virtual void ReceiveData(byte[] bytes)
        {
            m_data = bytes ?? new byte[0];
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        private Texture2D m_texture;

        public DownloadHandlerTexture()
        {
        }

        // The picture is made from the received bytes on first use: a blank texture that LoadImage fills.
        public Texture2D texture
        {
            get
            {
                if (m_texture == null && data != null)
                {
                    Texture2D tex = new Texture2D(2, 2, TextureFormat.RGBA32, false);
                    tex.LoadImage(data);
                    m_texture = tex;
                }
                return m_texture;
            }
        }

        public static Texture2D GetContent(UnityWebRequest www)
        {
            DownloadHandlerTexture handler = www.downloadHandler as DownloadHandlerTexture;
            if (handler == null)
            {
                throw new InvalidOperationException("The request's download handler is not a DownloadHandlerTexture");
            }
            return handler.texture;
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            UnityWebRequest request = new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET);
            request.downloadHandler = new DownloadHandlerTexture();
            return request;
        }
    }
}
