// Stand-in for the Unity engine (UnityEngine.Networking.UnityWebRequest, UnityEngine.WWW, Texture2D):
// real HTTP through HttpClient in the background, no canned replies. A coroutine yields on the
// request until the HTTP task has finished; with no network the request ends in its error, as on a
// device offline.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    /// <summary>A GET of url; a coroutine waits on it (keepWaiting) until the reply or the error is in.</summary>
    public class WWW : CustomYieldInstruction
    {
        readonly Networking.Transfer transfer;

        public WWW(string url)
        {
            transfer = new Networking.Transfer(url, "GET", null, null, 0, CancellationToken.None);
        }

        public override bool keepWaiting { get { return !transfer.task.IsCompleted; } }

        /// <summary>Null on success; Unity's WWW reports an HTTP error status as "404 Not Found".</summary>
        public string error
        {
            get
            {
                if (!transfer.task.IsCompleted) return null;
                if (transfer.error != null) return transfer.error;
                return transfer.code >= 400 ? transfer.code + " " + transfer.reason : null;
            }
        }

        public string text { get { return transfer.task.IsCompleted ? Networking.Transfer.Decode(transfer.body, transfer.charset) : ""; } }

        /// <summary>A new texture of the downloaded image's size (PNG, JPEG or GIF); 8x8 when the data is no image, as Unity's "?" texture.</summary>
        public Texture2D texture
        {
            get
            {
                int w, h;
                if (!transfer.task.IsCompleted || !Networking.Transfer.ImageSize(transfer.body, out w, out h)) { w = 8; h = 8; }
                // The texture holds only the size read from the image header and no pixels,
                // whereas Unity decodes the image into it. A GIF here gets its real size, but
                // Unity decodes only PNG and JPEG and gives a GIF its small "?" texture.
                return new Texture2D(w, h);
            }
        }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        readonly string url, method;
        readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
        readonly CancellationTokenSource disposal = new CancellationTokenSource();
        Transfer transfer;

        /// <summary>Seconds before the request is given up ("Request timeout"); 0 waits for ever.</summary>
        public int timeout;
        public UploadHandler uploadHandler;
        public DownloadHandler downloadHandler;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public void SetRequestHeader(string name, string value)
        {
            if (transfer != null) throw new InvalidOperationException("UnityWebRequest has already been sent and its request headers cannot be altered");
            headers.Add(new KeyValuePair<string, string>(name, value));
        }

        /// <summary>Starts the HTTP request in the background; the operation is done when its task has finished.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (transfer != null) throw new InvalidOperationException("UnityWebRequest has already been sent; cannot begin request");
            transfer = new Transfer(url, method, uploadHandler == null ? null : uploadHandler.data, headers, timeout, disposal.Token);
            Transfer t = transfer;
            DownloadHandler d = downloadHandler;
            UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation { webRequest = this };
            bool delivered = false;
            op.done = () =>
            {
                if (!t.task.IsCompleted) return false;
                // The handler captured at SendWebRequest gets the whole body at once, the first
                // time the operation is checked after the task has finished. In Unity, the
                // download handler receives the data as it arrives.
                if (!delivered && d != null) { d.data = t.body; d.charset = t.charset; }
                delivered = true;
                return true;
            };
            return op;
        }

        bool Finished { get { return transfer != null && transfer.task.IsCompleted; } }

        /// <summary>True when the request failed without a reply: no connection, no host, timeout.</summary>
        public bool isNetworkError { get { return Finished && transfer.error != null; } }

        /// <summary>Null on success; the system error, or "HTTP/1.1 404 Not Found" for an HTTP error status.</summary>
        public string error
        {
            get
            {
                if (!Finished) return null;
                if (transfer.error != null) return transfer.error;
                return transfer.code >= 400 ? "HTTP/1.1 " + transfer.code + " " + transfer.reason : null;
            }
        }

        /// <summary>The HTTP status code; 0 until a reply has come, and after a network error.</summary>
        public long responseCode { get { return Finished ? transfer.code : 0; } }

        public void Dispose()
        {
            // Only an unfinished request is cancelled, and the upload and download handlers are
            // left untouched. Unity's Dispose also disposes both handlers unless told not to.
            if (transfer == null || !transfer.task.IsCompleted) disposal.Cancel();
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest;
    }

    public class UploadHandler
    {
        internal byte[] data;
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class DownloadHandler
    {
        internal byte[] data;
        internal string charset;
        /// <summary>The body as text, in the charset of its Content-Type (UTF-8 when none).</summary>
        public string text { get { return Transfer.Decode(data, charset); } }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    /// <summary>One HTTP exchange running on the thread pool. Its fields are set before the task completes.</summary>
    internal sealed class Transfer
    {
        static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        internal readonly Task task;
        internal string error, reason, charset;
        internal long code;
        internal byte[] body;

        internal Transfer(string url, string method, byte[] upload, List<KeyValuePair<string, string>> headers, int timeoutSeconds, CancellationToken disposal)
        {
            task = Task.Run(() => Run(url, method, upload, headers, timeoutSeconds, disposal));
        }

        async Task Run(string url, string method, byte[] upload, List<KeyValuePair<string, string>> headers, int timeoutSeconds, CancellationToken disposal)
        {
            using (CancellationTokenSource timer = new CancellationTokenSource())
            using (CancellationTokenSource both = CancellationTokenSource.CreateLinkedTokenSource(timer.Token, disposal))
            {
                if (timeoutSeconds > 0) timer.CancelAfter(TimeSpan.FromSeconds(timeoutSeconds));
                try
                {
                    HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), url);
                    if (upload != null)
                    {
                        request.Content = new ByteArrayContent(upload);
                        request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/octet-stream");
                    }
                    if (headers != null)
                        foreach (KeyValuePair<string, string> h in headers)
                        {
                            if (h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                            {
                                if (request.Content == null) continue;
                                request.Content.Headers.Remove(h.Key);
                                request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                            }
                            else
                            {
                                request.Headers.Remove(h.Key);
                                request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                            }
                        }
                    using (request)
                    using (HttpResponseMessage response = await client.SendAsync(request, both.Token))
                    {
                        body = await response.Content.ReadAsByteArrayAsync(both.Token);
                        charset = response.Content.Headers.ContentType == null ? null : response.Content.Headers.ContentType.CharSet;
                        reason = response.ReasonPhrase;
                        code = (long)response.StatusCode;
                    }
                }
                catch (OperationCanceledException)
                {
                    Fail(disposal.IsCancellationRequested ? "Request aborted" : "Request timeout");
                }
                catch (HttpRequestException e)
                {
                    Fail(Describe(e));
                }
                catch (Exception e) when (e is UriFormatException || e is ArgumentException || e is InvalidOperationException || e is NotSupportedException)
                {
                    Fail("Malformed URL");
                }
                catch (Exception)
                {
                    Fail("Unknown Error");
                }
            }
        }

        void Fail(string message)
        {
            error = message;
            code = 0;
            body = null;
        }

        /// <summary>Unity's wording for a failed connection.</summary>
        static string Describe(HttpRequestException e)
        {
            switch (e.HttpRequestError)
            {
                case HttpRequestError.NameResolutionError: return "Cannot resolve destination host";
                case HttpRequestError.ConnectionError: return "Cannot connect to destination host";
                case HttpRequestError.SecureConnectionError: return "Unable to complete SSL connection";
                case HttpRequestError.ProxyTunnelError: return "Cannot connect to destination host";
            }
            SocketException s = e.InnerException as SocketException;
            if (s != null)
                return s.SocketErrorCode == SocketError.HostNotFound || s.SocketErrorCode == SocketError.NoData || s.SocketErrorCode == SocketError.TryAgain
                    ? "Cannot resolve destination host" : "Cannot connect to destination host";
            return "Unknown Error";
        }

        internal static string Decode(byte[] data, string charset)
        {
            if (data == null) return "";
            Encoding encoding = Encoding.UTF8;
            if (!string.IsNullOrEmpty(charset))
                try { encoding = Encoding.GetEncoding(charset.Trim('"')); } catch (ArgumentException) { }
            int skip = encoding is UTF8Encoding && data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
            return encoding.GetString(data, skip, data.Length - skip);
        }

        /// <summary>The pixel size written in a PNG, GIF or JPEG header.</summary>
        internal static bool ImageSize(byte[] d, out int width, out int height)
        {
            width = height = 0;
            if (d == null) return false;
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                width = d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19];
                height = d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23];
                return width > 0 && height > 0;
            }
            if (d.Length >= 10 && d[0] == 'G' && d[1] == 'I' && d[2] == 'F')
            {
                width = d[6] | d[7] << 8;
                height = d[8] | d[9] << 8;
                return width > 0 && height > 0;
            }
            if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF) { i++; continue; }
                    byte marker = d[i + 1];
                    if (marker == 0xFF) { i++; continue; }
                    if (marker == 0xD8 || marker == 0x01 || marker >= 0xD0 && marker <= 0xD7) { i += 2; continue; }
                    int length = d[i + 2] << 8 | d[i + 3];
                    bool frame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                    if (frame)
                    {
                        height = d[i + 5] << 8 | d[i + 6];
                        width = d[i + 7] << 8 | d[i + 8];
                        return width > 0 && height > 0;
                    }
                    if (marker == 0xD9 || marker == 0xDA) break;
                    i += 2 + length;
                }
            }
            return false;
        }
    }
}
