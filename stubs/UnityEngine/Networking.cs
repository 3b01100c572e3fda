// Stand-in for Unity's UnityEngine.Networking (UnityWebRequest over HttpClient, file:// by reading the file).
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum AudioType
    {
        UNKNOWN = 0
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal byte[] m_data;
        internal bool m_done;

        public byte[] data => m_data;

        public string text => m_data == null ? null : Encoding.UTF8.GetString(m_data);

        public virtual void Dispose()
        {
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    /// <summary>
    /// The url and audioType are ignored and nothing is decoded, so audioClip and GetContent always
    /// give null, unlike Unity, which builds an AudioClip from the downloaded data.
    /// </summary>
    public sealed class DownloadHandlerAudioClip : DownloadHandler
    {
        public DownloadHandlerAudioClip(string url, AudioType audioType)
        {
        }

        public AudioClip audioClip => null;

        public static AudioClip GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerAudioClip)?.audioClip;
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        private readonly Task<UnityWebRequest.Response> m_task;

        internal UnityWebRequestAsyncOperation(UnityWebRequest request, Task<UnityWebRequest.Response> task)
        {
            webRequest = request;
            m_task = task;
        }

        public UnityWebRequest webRequest { get; }

        internal override bool Poll()
        {
            if (!m_task.IsCompleted)
            {
                return false;
            }
            webRequest.Apply(m_task.IsFaulted ? UnityWebRequest.Response.Failed(m_task.Exception?.GetBaseException().Message) : m_task.Result);
            Complete();
            return true;
        }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress = 0, Success = 1, ConnectionError = 2, ProtocolError = 3
        }

        public const string kHttpVerbGET = "GET";

        private static readonly HttpClient s_client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        private UnityWebRequestAsyncOperation m_operation;
        private readonly CancellationTokenSource m_abort = new CancellationTokenSource();

        public UnityWebRequest(string url) : this(url, kHttpVerbGET)
        {
        }

        public UnityWebRequest(string url, string method) : this(url, method, null)
        {
        }

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
        }

        public string url { get; set; }

        public string method { get; set; }

        public int timeout { get; set; }

        public DownloadHandler downloadHandler { get; set; }

        public bool isDone => m_operation != null && m_operation.isDone;

        public Result result { get; private set; } = Result.InProgress;

        public string error { get; private set; }

        public long responseCode { get; private set; }

        /// <summary>
        /// Progress stays 0 until the request is done and is 1 afterwards, unlike Unity, which
        /// reports the fraction received while the transfer runs.
        /// </summary>
        public float downloadProgress => isDone ? 1f : 0f;

        public ulong downloadedBytes { get; private set; }

        private string FullUrl => url != null && url.Contains("://") ? url
            : url != null && Path.IsPathRooted(url) && File.Exists(url) ? "file://" + url : "http://" + url;

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer());

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_operation != null)
            {
                throw new InvalidOperationException("UnityWebRequest has already been sent; a request can be sent only once.");
            }
            m_operation = new UnityWebRequestAsyncOperation(this, Execute());
            EngineLoop.AddOperation(m_operation);
            return m_operation;
        }

        public void Dispose()
        {
            downloadHandler?.Dispose();
        }

        internal sealed class Response
        {
            public Result result;
            public long code;
            public string error;
            public byte[] body;

            public static Response Failed(string error) => new Response { result = Result.ConnectionError, error = error ?? "Unknown Error" };
        }

        internal void Apply(Response r)
        {
            responseCode = r.code;
            result = r.result;
            error = r.error;
            if (r.body != null)
            {
                downloadedBytes = (ulong)r.body.Length;
                if (downloadHandler != null)
                {
                    downloadHandler.m_data = r.body;
                }
            }
            if (downloadHandler != null)
            {
                downloadHandler.m_done = true;
            }
        }

        private Task<Response> Execute()
        {
            string full = FullUrl;
            if (full.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string path = Uri.UnescapeDataString(full.Substring("file://".Length));
                if (path.Length > 2 && path[0] == '/' && path[2] == ':')
                {
                    path = path.Substring(1);
                }
                return Task.FromResult(File.Exists(path)
                    ? new Response { result = Result.Success, code = 200, body = File.ReadAllBytes(path) }
                    : Response.Failed("Cannot connect to destination host"));
            }
            HttpRequestMessage message;
            try
            {
                message = new HttpRequestMessage(new HttpMethod(method ?? kHttpVerbGET), full);
            }
            catch (UriFormatException)
            {
                return Task.FromResult(Response.Failed("Cannot resolve destination host"));
            }
            return Send(message, timeout);
        }

        private async Task<Response> Send(HttpRequestMessage message, int timeoutSeconds)
        {
            using (var cts = CancellationTokenSource.CreateLinkedTokenSource(m_abort.Token))
            {
                if (timeoutSeconds > 0)
                {
                    cts.CancelAfter(TimeSpan.FromSeconds(timeoutSeconds));
                }
                try
                {
                    using (HttpResponseMessage response = await s_client.SendAsync(message, cts.Token).ConfigureAwait(false))
                    {
                        byte[] body = await response.Content.ReadAsByteArrayAsync(cts.Token).ConfigureAwait(false);
                        int code = (int)response.StatusCode;
                        return new Response
                        {
                            code = code,
                            body = body,
                            result = code >= 400 ? Result.ProtocolError : Result.Success,
                            error = code >= 400 ? $"HTTP/1.1 {code} {response.ReasonPhrase}" : null
                        };
                    }
                }
                catch (OperationCanceledException)
                {
                    return Response.Failed(m_abort.IsCancellationRequested ? "Request aborted" : "Request timeout");
                }
                catch (HttpRequestException e)
                {
                    return Response.Failed(e.InnerException is System.Net.Sockets.SocketException s && s.SocketErrorCode == System.Net.Sockets.SocketError.HostNotFound
                        ? "Cannot resolve destination host" : "Cannot connect to destination host");
                }
            }
        }
    }

    public static class UnityWebRequestMultimedia
    {
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType)
        {
            return new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerAudioClip(uri, audioType));
        }
    }
}
