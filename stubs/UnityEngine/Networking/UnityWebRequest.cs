// Stand-in for UnityEngine.Networking's UnityWebRequest and its handlers: real HTTP through HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        internal byte[] data;
    }

    /// <summary>
    /// Upload handlers carry no contentType here, so no default Content-Type is sent with the body
    /// as Unity's upload handlers provide; only a Content-Type set through SetRequestHeader reaches
    /// the content headers.
    /// </summary>
    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class DownloadHandler
    {
        public string text { get; internal set; } = string.Empty;
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, string> responseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        AsyncOperation operation;

        public UnityWebRequest(string url) { this.url = url; }

        public string url { get; set; }
        public string method { get; set; } = "GET";
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        /// <summary>0 until an answer came (and when none could come).</summary>
        public long responseCode { get; private set; }
        /// <summary>Null on success; the failure, or "HTTP/1.1 CODE REASON" for an HTTP error status.</summary>
        public string error { get; private set; }

        public void SetRequestHeader(string name, string value) => requestHeaders[name] = value;

        public string GetResponseHeader(string name) => responseHeaders.TryGetValue(name, out string value) ? value : null;

        /// <summary>
        /// Starts the transfer; the operation is done once every answer field is stored. Throws at once when the
        /// request cannot be sent at all (sent twice, or the url is not absolute).
        /// </summary>
        public AsyncOperation Send()
        {
            if (operation != null) throw new InvalidOperationException("UnityWebRequest has already been sent; cannot begin request");
            HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), url);
            if (uploadHandler != null) message.Content = new ByteArrayContent(uploadHandler.data);
            foreach (KeyValuePair<string, string> header in requestHeaders)
                if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value))
                    message.Content?.Headers.TryAddWithoutValidation(header.Key, header.Value);
            Task<HttpResponseMessage> sending = client.SendAsync(message);
            operation = new AsyncOperation();
            _ = Complete(sending);
            return operation;
        }

        async Task Complete(Task<HttpResponseMessage> sending)
        {
            try
            {
                using (HttpResponseMessage response = await sending.ConfigureAwait(false))
                {
                    foreach (KeyValuePair<string, IEnumerable<string>> header in response.Headers)
                        responseHeaders[header.Key] = string.Join(", ", header.Value);
                    foreach (KeyValuePair<string, IEnumerable<string>> header in response.Content.Headers)
                        responseHeaders[header.Key] = string.Join(", ", header.Value);
                    string text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (downloadHandler != null) downloadHandler.text = text;
                    if ((int)response.StatusCode >= 400) error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    responseCode = (long)response.StatusCode;
                }
            }
            catch (Exception e)
            {
                error = "Cannot connect to destination host: " + e.GetBaseException().Message;
            }
            System.Threading.Thread.MemoryBarrier();
            operation.isDone = true;
        }

        /// <summary>
        /// Nothing is released here; in Unity, Dispose signals that the request is no longer used
        /// and frees its resources.
        /// </summary>
        public void Dispose() { }
    }
}
