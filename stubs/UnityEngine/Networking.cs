// Stand-in for the Unity engine: web requests (UnityEngine.Networking) sent as real HTTP through
// HttpClient, so the system proxy setting reaches a local server.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string n, string v) => fields.Add(new KeyValuePair<string, string>(n, v));
        public void AddField(string n, int v) => AddField(n, v.ToString());
        public byte[] data => new FormUrlEncodedContent(fields).ReadAsByteArrayAsync().Result;
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; } = new byte[0];
        public string text => System.Text.Encoding.UTF8.GetString(data);
        public bool isDone { get; internal set; }
    }
    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }
        /// <summary>The client the stand-in sends with; it follows the system proxy (http_proxy).</summary>
        public static HttpClient Client = new HttpClient();
        public string url, method;
        HttpContent content;
        public DownloadHandler downloadHandler = new DownloadHandlerBuffer();
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isHttpError => result == Result.ProtocolError;
        public Result result { get; private set; }
        public int timeout;

        public static UnityWebRequest Get(string url) => new UnityWebRequest { url = url, method = "GET" };
        public static UnityWebRequest Post(string url, WWWForm form) =>
            new UnityWebRequest { url = url, method = "POST", content = new FormUrlEncodedContent(form.fields) };
        public static UnityWebRequest Post(string url, string data) =>
            new UnityWebRequest { url = url, method = "POST", content = new StringContent(data ?? "") };

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation { webRequest = this };
            Task.Run(async () =>
            {
                try
                {
                    HttpRequestMessage m = new HttpRequestMessage(new HttpMethod(method), url) { Content = content };
                    // In this stub a timeout of 0 waits 30 seconds. In Unity, 0 is the default and
                    // means no timeout at all.
                    using (System.Threading.CancellationTokenSource cts = new System.Threading.CancellationTokenSource(timeout > 0 ? timeout * 1000 : 30000))
                    {
                        HttpResponseMessage r = await Client.SendAsync(m, cts.Token);
                        responseCode = (long)r.StatusCode;
                        downloadHandler.data = await r.Content.ReadAsByteArrayAsync();
                        result = r.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
                        // error holds only the status code, for example HTTP/1.1 404, without the
                        // reason phrase Unity appends.
                        if (!r.IsSuccessStatusCode) error = "HTTP/1.1 " + responseCode;
                    }
                }
                catch (Exception e) { result = Result.ConnectionError; error = e.Message; }
                downloadHandler.isDone = true;
                isDone = true;
                op.progress = 1;
                op.isDone = true;
            });
            return op;
        }
        public void Dispose() { }
    }
}
