// Stand-in for the Unity engine (networking module): UnityWebRequest with its download and upload handlers. The
// request is made for real on a background task when it is sent; isDone flips when the response has arrived, so
// that a coroutine yielding the send operation resumes then.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }

        public UnityWebRequest webRequest { get; private set; }

        // Polled from the engine's loop: the first read that sees the response raises completed there.
        public override bool isDone
        {
            get
            {
                if (base.isDone) return true;
                if (!webRequest.isDone) return false;
                SetDone();
                return true;
            }
        }

        public override float progress { get { return isDone ? 1f : webRequest.downloadProgress; } }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress = 0, Success = 1, ConnectionError = 2, ProtocolError = 3, DataProcessingError = 4 }

        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbHEAD = "HEAD";
        public const string kHttpVerbPOST = "POST";
        public const string kHttpVerbPUT = "PUT";
        public const string kHttpVerbCREATE = "CREATE";
        public const string kHttpVerbDELETE = "DELETE";

        private readonly Dictionary<string, string> requestHeaders_ = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private HttpJob job_;
        private UnityWebRequestAsyncOperation operation_;
        private bool completed_;

        public UnityWebRequest() { method = kHttpVerbGET; }
        public UnityWebRequest(string url) : this() { this.url = url; }
        public UnityWebRequest(Uri uri) : this(uri.AbsoluteUri) { }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(Uri uri, string method) : this(uri.AbsoluteUri, method) { }

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public UnityWebRequest(Uri uri, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
            : this(uri.AbsoluteUri, method, downloadHandler, uploadHandler) { }

        public string url { get; set; }
        public Uri uri { get { return new Uri(url); } set { url = value.AbsoluteUri; } }
        public string method { get; set; }
        public int timeout { get; set; }
        public int redirectLimit { get; set; } = 32;
        /// <summary>
        /// chunkedTransfer and useHttpContinue are only stored in this stub and never reach the
        /// request that SendWebRequest builds, while Unity applies them when sending.
        /// </summary>
        public bool chunkedTransfer { get; set; }
        public bool useHttpContinue { get; set; } = true;
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool disposeUploadHandlerOnDispose { get; set; } = true;
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public bool isModifiable { get { return job_ == null; } }

        // ---- factories ----

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }
        public static UnityWebRequest Get(Uri uri) { return Get(uri.AbsoluteUri); }
        public static UnityWebRequest Delete(string uri) { return new UnityWebRequest(uri, kHttpVerbDELETE); }
        public static UnityWebRequest Head(string uri) { return new UnityWebRequest(uri, kHttpVerbHEAD); }

        public static UnityWebRequest Put(string uri, byte[] bodyData)
        {
            return new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData));
        }

        public static UnityWebRequest Put(string uri, string bodyData) { return Put(uri, Encoding.UTF8.GetBytes(bodyData)); }

        // A string body is sent form-urlencoded, after URL-escaping, as Unity does.
        public static UnityWebRequest Post(string uri, string postData)
        {
            byte[] body = string.IsNullOrEmpty(postData) ? null : Encoding.UTF8.GetBytes(WWW.EscapeURL(postData));
            UploadHandlerRaw up = new UploadHandlerRaw(body) { contentType = "application/x-www-form-urlencoded" };
            return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), up);
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            UnityWebRequest r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(formData.data));
            foreach (KeyValuePair<string, string> h in formData.headers) r.SetRequestHeader(h.Key, h.Value);
            return r;
        }

        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
        {
            WWWForm form = new WWWForm();
            foreach (KeyValuePair<string, string> f in formFields) form.AddField(f.Key, f.Value);
            return Post(uri, form);
        }

        public static string EscapeURL(string s) { return WWW.EscapeURL(s); }
        public static string EscapeURL(string s, Encoding e) { return WWW.EscapeURL(s, e); }
        public static string UnEscapeURL(string s) { return WWW.UnEscapeURL(s); }
        public static string UnEscapeURL(string s, Encoding e) { return WWW.UnEscapeURL(s, e); }

        // ---- headers ----

        public void SetRequestHeader(string name, string value)
        {
            if (job_ != null) throw new InvalidOperationException("UnityWebRequest has already been sent and its request headers cannot be altered");
            requestHeaders_[name] = value;
        }

        public string GetRequestHeader(string name) { string v; return requestHeaders_.TryGetValue(name, out v) ? v : ""; }

        public string GetResponseHeader(string name)
        {
            string v;
            return job_ != null && job_.Done && job_.ResponseHeaders.TryGetValue(name, out v) ? v : null;
        }

        public Dictionary<string, string> GetResponseHeaders()
        {
            if (job_ == null || !job_.Done) return null;
            return new Dictionary<string, string>(job_.ResponseHeaders);
        }

        // ---- sending ----

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (job_ != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its request cannot be sent again");
            operation_ = new UnityWebRequestAsyncOperation(this);
            job_ = new HttpJob { Url = url, Method = method, TimeoutSeconds = timeout, RedirectLimit = redirectLimit };
            foreach (KeyValuePair<string, string> h in requestHeaders_)
            {
                if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) job_.ContentType = h.Value;
                else job_.RequestHeaders[h.Key] = h.Value;
            }
            if (uploadHandler != null)
            {
                job_.Body = uploadHandler.data ?? new byte[0];
                if (job_.ContentType == null) job_.ContentType = uploadHandler.contentType;
            }
            job_.Start();
            return operation_;
        }

        [Obsolete("Use SendWebRequest.")]
        public AsyncOperation Send() { return SendWebRequest(); }

        public void Abort() { if (job_ != null) job_.Abort(); }

        public void Dispose()
        {
            Abort();
            if (disposeDownloadHandlerOnDispose && downloadHandler != null) downloadHandler.Dispose();
            if (disposeUploadHandlerOnDispose && uploadHandler != null) uploadHandler.Dispose();
        }

        // ---- state ----

        public bool isDone
        {
            get
            {
                if (job_ == null || !job_.Done) return false;
                if (!completed_)
                {
                    completed_ = true;
                    if (downloadHandler != null && job_.Failure == HttpFailure.None) downloadHandler.Receive(job_.Data);
                }
                return true;
            }
        }

        public Result result
        {
            get
            {
                if (!isDone) return Result.InProgress;
                if (job_.Failure != HttpFailure.None) return Result.ConnectionError;
                if (job_.StatusCode >= 400) return Result.ProtocolError;
                if (downloadHandler != null && downloadHandler.error != null) return Result.DataProcessingError;
                return Result.Success;
            }
        }

        public bool isNetworkError { get { return result == Result.ConnectionError; } }
        public bool isHttpError { get { return result == Result.ProtocolError; } }

        public string error
        {
            get
            {
                switch (result)
                {
                    case Result.ConnectionError: return job_.FailureMessage;
                    case Result.ProtocolError: return "HTTP/" + job_.HttpVersion + " " + job_.StatusCode + " " + job_.ReasonPhrase;
                    case Result.DataProcessingError: return downloadHandler.error;
                    default: return null;
                }
            }
        }

        public long responseCode { get { return job_ != null && job_.Done ? job_.StatusCode : 0; } }
        public float downloadProgress { get { return job_ == null ? -1f : job_.Progress; } }
        /// <summary>
        /// Only ever 0 or 1 once sent in this stub: it becomes 1 as soon as any response bytes have
        /// come in or the job ends, whereas Unity reports the fraction of the body sent.
        /// </summary>
        public float uploadProgress { get { return job_ == null ? -1f : (job_.Done || job_.Received > 0 ? 1f : 0f); } }
        public ulong downloadedBytes { get { return job_ == null ? 0 : (ulong)job_.Received; } }
        public ulong uploadedBytes { get { return job_ == null || job_.Body == null ? 0 : (job_.Done || job_.Received > 0 ? (ulong)job_.Body.Length : 0); } }
    }

    public class DownloadHandler : IDisposable
    {
        private byte[] data_;

        public bool isDone { get; private set; }
        public byte[] data { get { return GetData(); } }
        public string text { get { return GetText(); } }
        public string error { get; protected set; }

        internal void Receive(byte[] bytes)
        {
            data_ = bytes;
            ReceiveData(bytes, bytes.Length);
            CompleteContent();
            isDone = true;
        }

        protected virtual byte[] GetData() { return data_; }
        protected virtual string GetText() { return data_ == null ? "" : WWW.Decode(data_, null); }
        protected virtual bool ReceiveData(byte[] data, int dataLength) { return true; }
        protected virtual void CompleteContent() { }
        protected virtual float GetProgress() { return isDone ? 1f : 0f; }
        public virtual void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
        public DownloadHandlerBuffer() { }

        public static string GetContent(UnityWebRequest www) { return www.downloadHandler != null ? www.downloadHandler.text : null; }
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        private Texture2D texture_;
        private byte[] bytes_;

        public DownloadHandlerTexture() : this(true) { }
        /// <summary>
        /// The readable flag is ignored in this stub, so the texture is always readable, while
        /// Unity makes it non-readable when the flag is false.
        /// </summary>
        public DownloadHandlerTexture(bool readable) { }

        public Texture2D texture
        {
            get
            {
                if (texture_ == null && bytes_ != null)
                {
                    Texture2D t = new Texture2D(2, 2);
                    if (t.LoadImage(bytes_)) texture_ = t;
                }
                return texture_;
            }
        }

        protected override bool ReceiveData(byte[] data, int dataLength) { bytes_ = data; return true; }

        protected override void CompleteContent()
        {
            if (bytes_ == null || (!ImageCodec.IsPng(bytes_) && !(bytes_.Length > 1 && bytes_[0] == 0xFF && bytes_[1] == 0xD8)))
                error = "Failed to decode texture";
        }

        public static Texture2D GetContent(UnityWebRequest www)
        {
            DownloadHandlerTexture h = www.downloadHandler as DownloadHandlerTexture;
            return h != null ? h.texture : null;
        }
    }

    public sealed class DownloadHandlerFile : DownloadHandler
    {
        private readonly string path_;

        public DownloadHandlerFile(string path) { path_ = path; }
        public DownloadHandlerFile(string path, bool append) { path_ = path; this.append = append; }

        /// <summary>
        /// Only stored in this stub: nothing here deletes the file when the request is aborted,
        /// whereas Unity removes it if this is true.
        /// </summary>
        public bool removeFileOnAbort { get; set; }
        private bool append;

        /// <summary>
        /// The whole body is written in one go once the response is complete, not piece by piece as
        /// it arrives, as Unity does.
        /// </summary>
        protected override bool ReceiveData(byte[] data, int dataLength)
        {
            string dir = Path.GetDirectoryName(path_);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            using (FileStream f = new FileStream(path_, append ? FileMode.Append : FileMode.Create)) f.Write(data, 0, dataLength);
            return true;
        }

        protected override byte[] GetData() { throw new NotSupportedException("Raw data access is not supported"); }
        protected override string GetText() { throw new NotSupportedException("String access is not supported"); }
    }

    public class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
        /// <summary>
        /// Always 0 in this stub, whereas Unity reports how much of the data has been sent.
        /// </summary>
        public float progress { get { return 0f; } }
        public virtual void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) { return GetTexture(uri, false); }
        public static UnityWebRequest GetTexture(Uri uri) { return GetTexture(uri.AbsoluteUri, false); }

        public static UnityWebRequest GetTexture(string uri, bool nonReadable)
        {
            return new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerTexture(!nonReadable), null);
        }

        public static UnityWebRequest GetTexture(Uri uri, bool nonReadable) { return GetTexture(uri.AbsoluteUri, nonReadable); }
    }
}
