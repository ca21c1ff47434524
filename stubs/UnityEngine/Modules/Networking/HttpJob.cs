// Stand-in for the Unity engine (networking module): the real HTTP request behind WWW and UnityWebRequest. It runs
// on a background task with HttpClient (file:// URLs read the file) and flips done when the response is in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    internal enum HttpFailure { None, Network, Timeout, Aborted }

    internal sealed class HttpJob
    {
        private static readonly HttpClient client_ = new HttpClient(new HttpClientHandler { AllowAutoRedirect = true, AutomaticDecompression = DecompressionMethods.All })
        {
            Timeout = System.Threading.Timeout.InfiniteTimeSpan
        };

        private readonly CancellationTokenSource cancel_ = new CancellationTokenSource();
        private volatile bool done_;
        private long received_;
        private long expected_ = -1;

        public string Url;
        public string Method = "GET";
        public byte[] Body;
        public string ContentType;
        public readonly Dictionary<string, string> RequestHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public int TimeoutSeconds;
        /// <summary>
        /// Nothing in this class reads RedirectLimit, so redirects follow only the shared client's
        /// own settings; UnityWebRequest's redirectLimit caps how many redirects a request follows.
        /// </summary>
        public int RedirectLimit = 32;

        // Filled before done turns true.
        public byte[] Data = new byte[0];
        public long StatusCode;
        public string ReasonPhrase = "";
        public string HttpVersion = "1.1";
        public HttpFailure Failure;
        public string FailureMessage;
        public readonly Dictionary<string, string> ResponseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public bool Done { get { return done_; } }
        public long Received { get { return Interlocked.Read(ref received_); } }

        public float Progress
        {
            get
            {
                if (done_) return 1f;
                long e = Interlocked.Read(ref expected_);
                return e > 0 ? Mathf.Clamp01((float)Received / e) : 0f;
            }
        }

        public void Start() { Task.Run(Run); }

        public void Abort()
        {
            if (done_) return;
            Failure = HttpFailure.Aborted;
            FailureMessage = "Request aborted";
            cancel_.Cancel();
        }

        private async Task Run()
        {
            try
            {
                if (TimeoutSeconds > 0) cancel_.CancelAfter(TimeSpan.FromSeconds(TimeoutSeconds));
                Uri uri = new Uri(Url);
                if (uri.IsFile) { ReadFile(uri); return; }
                using (HttpRequestMessage req = new HttpRequestMessage(new HttpMethod(Method), uri))
                {
                    if (Body != null)
                    {
                        req.Content = new ByteArrayContent(Body);
                        if (!string.IsNullOrEmpty(ContentType)) req.Content.Headers.TryAddWithoutValidation("Content-Type", ContentType);
                    }
                    foreach (KeyValuePair<string, string> h in RequestHeaders)
                    {
                        if (req.Headers.TryAddWithoutValidation(h.Key, h.Value)) continue;
                        if (req.Content == null) req.Content = new ByteArrayContent(new byte[0]);
                        req.Content.Headers.Remove(h.Key);
                        req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                    using (HttpResponseMessage resp = await client_.SendAsync(req, HttpCompletionOption.ResponseHeadersRead, cancel_.Token).ConfigureAwait(false))
                    {
                        StatusCode = (long)resp.StatusCode;
                        ReasonPhrase = resp.ReasonPhrase ?? "";
                        HttpVersion = resp.Version.ToString(2);
                        CopyHeaders(resp.Headers);
                        CopyHeaders(resp.Content.Headers);
                        if (resp.Content.Headers.ContentLength.HasValue) Interlocked.Exchange(ref expected_, resp.Content.Headers.ContentLength.Value);
                        MemoryStream ms = new MemoryStream();
                        using (Stream s = await resp.Content.ReadAsStreamAsync(cancel_.Token).ConfigureAwait(false))
                        {
                            byte[] buf = new byte[81920];
                            int n;
                            while ((n = await s.ReadAsync(buf, 0, buf.Length, cancel_.Token).ConfigureAwait(false)) > 0)
                            {
                                ms.Write(buf, 0, n);
                                Interlocked.Add(ref received_, n);
                            }
                        }
                        Data = ms.ToArray();
                    }
                }
            }
            catch (OperationCanceledException)
            {
                if (Failure != HttpFailure.Aborted) { Failure = HttpFailure.Timeout; FailureMessage = "Request timeout"; }
            }
            catch (Exception e)
            {
                Failure = HttpFailure.Network;
                FailureMessage = Describe(e);
            }
            finally
            {
                done_ = true;
            }
        }

        private void ReadFile(Uri uri)
        {
            string path = uri.LocalPath;
            if (!File.Exists(path))
            {
                Failure = HttpFailure.Network;
                FailureMessage = "Cannot connect to destination host";
                return;
            }
            Data = File.ReadAllBytes(path);
            Interlocked.Exchange(ref received_, Data.Length);
            StatusCode = 0;
        }

        private void CopyHeaders(HttpHeaders headers)
        {
            foreach (KeyValuePair<string, IEnumerable<string>> h in headers)
                ResponseHeaders[h.Key] = string.Join(", ", h.Value);
        }

        private static string Describe(Exception e)
        {
            for (Exception x = e; x != null; x = x.InnerException)
            {
                SocketException se = x as SocketException;
                if (se == null) continue;
                if (se.SocketErrorCode == SocketError.HostNotFound || se.SocketErrorCode == SocketError.NoData || se.SocketErrorCode == SocketError.TryAgain)
                    return "Cannot resolve destination host";
                return "Cannot connect to destination host";
            }
            if (e is UriFormatException) return "Malformed URL";
            return "Cannot connect to destination host";
        }
    }
}
