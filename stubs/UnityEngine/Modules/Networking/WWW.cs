// Stand-in for the Unity engine (networking module): WWW and WWWForm. A WWW makes a real HTTP GET (or POST, with
// post data or a form) on a background task as it is created; a coroutine that yields it resumes when the
// response has arrived.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly HttpJob job_;
        private Texture2D texture_;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            job_ = new HttpJob { Url = url, Method = postData != null ? "POST" : "GET", Body = postData };
            if (headers != null)
                foreach (KeyValuePair<string, string> h in headers)
                {
                    if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) job_.ContentType = h.Value;
                    else job_.RequestHeaders[h.Key] = h.Value;
                }
            if (postData != null && job_.ContentType == null) job_.ContentType = "application/x-www-form-urlencoded";
            job_.Start();
        }

        public string url { get; private set; }
        public bool isDone { get { return job_.Done; } }
        public float progress { get { return job_.Progress; } }
        /// <summary>
        /// Only 0 or 1 in this stub, flipping to 1 once any response bytes arrive, whereas Unity
        /// reports the fraction uploaded.
        /// </summary>
        public float uploadProgress { get { return job_.Done || job_.Received > 0 ? 1f : 0f; } }
        public int bytesDownloaded { get { return (int)job_.Received; } }
        /// <summary>
        /// Always null in this stub, whereas Unity loads the downloaded asset bundle.
        /// </summary>
        public AssetBundle assetBundle { get { return null; } }

        public override bool keepWaiting { get { return !job_.Done; } }

        // The downloaded sound as a clip: a PCM WAV file gives its length and samples; other data an empty clip.
        public AudioClip GetAudioClip(bool threeD)
        {
            byte[] data = bytes;
            int channels = 1, frequency = 44100, bits = 16, start = -1, size = 0;
            for (int i = 12; data.Length >= 12 && i + 8 <= data.Length; i += 8 + BitConverter.ToInt32(data, i + 4))
            {
                string id = Encoding.ASCII.GetString(data, i, 4);
                if (id == "fmt ")
                {
                    channels = BitConverter.ToInt16(data, i + 10);
                    frequency = BitConverter.ToInt32(data, i + 12);
                    bits = BitConverter.ToInt16(data, i + 22);
                }
                else if (id == "data")
                {
                    start = i + 8;
                    size = Math.Min(BitConverter.ToInt32(data, i + 4), data.Length - start);
                    break;
                }
            }
            // Only 16-bit PCM in a WAV container yields samples in this stub; Unity also decodes
            // other formats such as Ogg Vorbis, which here give an empty clip.
            int samples = start < 0 || bits != 16 ? 0 : size / 2 / Math.Max(1, channels);
            AudioClip clip = AudioClip.Create(url, samples, Math.Max(1, channels), frequency, false);
            if (samples > 0)
            {
                var pcm = new float[samples * channels];
                for (int k = 0; k < pcm.Length; k++) pcm[k] = BitConverter.ToInt16(data, start + 2 * k) / 32768f;
                clip.SetData(pcm, 0);
            }
            return clip;
        }

        // null while running and on success; Unity's message for a failed connection or an HTTP error status.
        public string error
        {
            get
            {
                if (!job_.Done) return null;
                if (job_.Failure != HttpFailure.None) return job_.FailureMessage;
                if (job_.StatusCode >= 400) return job_.StatusCode + " " + job_.ReasonPhrase;
                return null;
            }
        }

        public byte[] bytes { get { return job_.Done ? job_.Data : new byte[0]; } }
        public string text { get { return job_.Done ? Decode(job_.Data, ContentTypeHeader()) : ""; } }

        public Dictionary<string, string> responseHeaders
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                if (!job_.Done) return h;
                if (job_.StatusCode > 0) h["STATUS"] = "HTTP/" + job_.HttpVersion + " " + job_.StatusCode + " " + job_.ReasonPhrase;
                foreach (KeyValuePair<string, string> kv in job_.ResponseHeaders) h[kv.Key.ToUpperInvariant()] = kv.Value;
                return h;
            }
        }

        public Texture2D texture { get { return CreateTexture(); } }
        /// <summary>
        /// Gives the same readable texture as texture in this stub, unlike Unity, which returns a
        /// non-readable one.
        /// </summary>
        public Texture2D textureNonReadable { get { return CreateTexture(); } }

        private Texture2D CreateTexture()
        {
            // One texture is cached and reloaded on every read in this stub, unlike Unity, which
            // allocates a new Texture2D each time texture is read.
            if (texture_ == null) texture_ = new Texture2D(2, 2);
            if (job_.Done) LoadImageIntoTexture(texture_);
            return texture_;
        }

        public void LoadImageIntoTexture(Texture2D texture)
        {
            if (texture == null || !job_.Done) return;
            texture.LoadImage(job_.Data);
        }

        public void Dispose() { job_.Abort(); }

        public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
        public static string EscapeURL(string s, Encoding e) { return s == null ? null : Encoding.ASCII.GetString(WebUtility.UrlEncodeToBytes(e.GetBytes(s), 0, e.GetByteCount(s))); }
        public static string UnEscapeURL(string s) { return UnEscapeURL(s, Encoding.UTF8); }
        public static string UnEscapeURL(string s, Encoding e) { if (s == null) return null; byte[] b = Encoding.ASCII.GetBytes(s); return e.GetString(WebUtility.UrlDecodeToBytes(b, 0, b.Length)); }

        private string ContentTypeHeader()
        {
            string ct;
            return job_.ResponseHeaders.TryGetValue("Content-Type", out ct) ? ct : null;
        }

        // Text in the charset that the response names, else UTF-8 (a byte-order mark wins).
        internal static string Decode(byte[] data, string contentType)
        {
            if (data == null || data.Length == 0) return "";
            Encoding enc = Encoding.UTF8;
            if (contentType != null)
            {
                int i = contentType.IndexOf("charset=", StringComparison.OrdinalIgnoreCase);
                if (i >= 0)
                {
                    string cs = contentType.Substring(i + 8).Trim().Trim('"', '\'');
                    int end = cs.IndexOf(';');
                    if (end >= 0) cs = cs.Substring(0, end);
                    try { enc = Encoding.GetEncoding(cs); } catch (ArgumentException) { }
                }
            }
            using (StreamReader r = new StreamReader(new MemoryStream(data), enc, true)) return r.ReadToEnd();
        }
    }

    public sealed class WWWForm
    {
        private readonly List<string> names_ = new List<string>();
        private readonly List<byte[]> values_ = new List<byte[]>();
        private readonly List<string> fileNames_ = new List<string>();
        private readonly List<string> types_ = new List<string>();
        private readonly byte[] boundary_;
        private bool containsFiles_;

        public WWWForm()
        {
            boundary_ = Encoding.ASCII.GetBytes("----UnityWWWForm" + Guid.NewGuid().ToString("N").Substring(0, 24));
        }

        public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }

        public void AddField(string fieldName, string value, Encoding e)
        {
            names_.Add(fieldName);
            values_.Add(e.GetBytes(value ?? ""));
            fileNames_.Add(null);
            types_.Add("text/plain; charset=\"" + e.WebName + "\"");
        }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, null, null); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, null); }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            containsFiles_ = true;
            names_.Add(fieldName);
            values_.Add(contents ?? new byte[0]);
            fileNames_.Add(fileName ?? fieldName + ".dat");
            types_.Add(mimeType ?? "application/octet-stream");
        }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = containsFiles_
                    ? "multipart/form-data; boundary=\"" + Encoding.ASCII.GetString(boundary_) + "\""
                    : "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                MemoryStream o = new MemoryStream();
                if (!containsFiles_)
                {
                    for (int i = 0; i < names_.Count; i++)
                    {
                        if (i > 0) o.WriteByte((byte)'&');
                        Write(o, WWW.EscapeURL(names_[i]));
                        o.WriteByte((byte)'=');
                        byte[] v = WebUtility.UrlEncodeToBytes(values_[i], 0, values_[i].Length);
                        o.Write(v, 0, v.Length);
                    }
                    return o.ToArray();
                }
                string b = Encoding.ASCII.GetString(boundary_);
                for (int i = 0; i < names_.Count; i++)
                {
                    Write(o, "--" + b + "\r\n");
                    Write(o, "Content-Type: " + types_[i] + "\r\n");
                    Write(o, "Content-disposition: form-data; name=\"" + names_[i] + "\"");
                    if (fileNames_[i] != null) Write(o, "; filename=\"" + fileNames_[i] + "\"");
                    Write(o, "\r\n\r\n");
                    o.Write(values_[i], 0, values_[i].Length);
                    Write(o, "\r\n");
                }
                Write(o, "--" + b + "--");
                return o.ToArray();
            }
        }

        private static void Write(Stream o, string s)
        {
            byte[] b = Encoding.UTF8.GetBytes(s);
            o.Write(b, 0, b.Length);
        }
    }
}
