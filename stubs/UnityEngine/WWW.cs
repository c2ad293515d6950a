// Stand-in for the Unity engine: WWW (an HTTP request over HttpClient) and WWWForm.
// The request starts in the constructor and runs in the background; a coroutine that yields the
// WWW waits until isDone. Proxy: the standard variables HTTP_PROXY / HTTPS_PROXY (or lower case)
// are read for each request, so the client's HTTP goes to the proxy they name (the server stand-in).
// text is the body decoded as UTF-8; error is null on success, "<code> <reason>" for an HTTP error
// status, or the failure's message when no answer came.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : IEngineWait, IDisposable
    {
        static readonly Dictionary<string, HttpClient> s_Clients = new Dictionary<string, HttpClient>();

        static WWW() { Engine.EnsureInit(); }

        readonly string m_Url;
        readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        volatile bool m_Done;
        byte[] m_Bytes;
        string m_Error;
        string m_Text;
        long m_Received, m_Total = -1;
        AssetBundle m_AssetBundle;
        Texture2D m_Texture;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, WWWForm form) : this(url, form?.data, form?.headers) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_Url = url;
            byte[] body = postData;
            var hdrs = headers != null ? new Dictionary<string, string>(headers) : new Dictionary<string, string>();
            if (body != null && !ContainsKey(hdrs, "Content-Type"))
                hdrs["Content-Type"] = "application/x-www-form-urlencoded";
            Task.Run(() => Run(body, hdrs));
        }

        static bool ContainsKey(Dictionary<string, string> d, string key)
        {
            foreach (var k in d.Keys) if (string.Equals(k, key, StringComparison.OrdinalIgnoreCase)) return true;
            return false;
        }

        static HttpClient ClientFor(Uri uri)
        {
            string proxy = null;
            if (uri.Scheme == Uri.UriSchemeHttps)
                proxy = Environment.GetEnvironmentVariable("HTTPS_PROXY") ?? Environment.GetEnvironmentVariable("https_proxy");
            if (string.IsNullOrEmpty(proxy))
                proxy = Environment.GetEnvironmentVariable("HTTP_PROXY") ?? Environment.GetEnvironmentVariable("http_proxy");
            proxy = proxy ?? "";
            lock (s_Clients)
            {
                if (s_Clients.TryGetValue(proxy, out HttpClient c)) return c;
                var handler = new HttpClientHandler();
                if (proxy.Length > 0)
                {
                    string p = proxy.Contains("://") ? proxy : "http://" + proxy;
                    handler.Proxy = new WebProxy(new Uri(p)) { BypassProxyOnLocal = false };
                    handler.UseProxy = true;
                }
                else
                {
                    handler.UseProxy = false;
                }
                // Requests here fail after 60 s; Unity's WWW sets no timeout of its own.
                c = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(60) };
                s_Clients[proxy] = c;
                return c;
            }
        }

        async Task Run(byte[] body, Dictionary<string, string> headers)
        {
            try
            {
                var uri = new Uri(m_Url);
                var req = new HttpRequestMessage(body != null ? HttpMethod.Post : HttpMethod.Get, uri);
                if (body != null) req.Content = new ByteArrayContent(body);
                foreach (var kv in headers)
                {
                    if (req.Content != null && kv.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                    {
                        req.Content.Headers.Remove(kv.Key);
                        req.Content.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
                    }
                    else
                    {
                        req.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
                    }
                }
                using (HttpResponseMessage resp = await ClientFor(uri).SendAsync(req, HttpCompletionOption.ResponseHeadersRead, m_Cancel.Token).ConfigureAwait(false))
                {
                    m_Total = resp.Content.Headers.ContentLength ?? -1;
                    var ms = new MemoryStream();
                    using (Stream s = await resp.Content.ReadAsStreamAsync().ConfigureAwait(false))
                    {
                        var buf = new byte[16384];
                        int n;
                        while ((n = await s.ReadAsync(buf, 0, buf.Length, m_Cancel.Token).ConfigureAwait(false)) > 0)
                        {
                            ms.Write(buf, 0, n);
                            Interlocked.Add(ref m_Received, n);
                        }
                    }
                    m_Bytes = ms.ToArray();
                    if ((int)resp.StatusCode >= 400)
                        m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (OperationCanceledException) when (m_Cancel.IsCancellationRequested)
            {
                m_Error = "Aborted";
            }
            catch (Exception e)
            {
                Exception inner = e;
                while (inner.InnerException != null) inner = inner.InnerException;
                m_Error = inner.Message;
            }
            if (m_Bytes == null) m_Bytes = new byte[0];
            m_Done = true;
        }

        void MustBeDone()
        {
            if (!m_Done) throw new InvalidOperationException("WWW is not ready downloading yet");
        }

        public bool isDone => m_Done;

        bool IEngineWait.IsDone => m_Done;

        /// <summary>0..1; 1 once done. Without a Content-Length it stays 0 until done.</summary>
        public float progress
        {
            get
            {
                if (m_Done) return 1f;
                long total = Interlocked.Read(ref m_Total);
                if (total <= 0) return 0f;
                return Math.Min(0.99f, (float)Interlocked.Read(ref m_Received) / total);
            }
        }

        public string error => m_Done ? m_Error : null;

        public byte[] bytes
        {
            get { MustBeDone(); return m_Bytes; }
        }

        public string text
        {
            get
            {
                MustBeDone();
                if (m_Text == null)
                {
                    byte[] b = m_Bytes;
                    int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                    // Always UTF-8 here, while Unity's WWW uses the charset named in the
                    // response's Content-Type and falls back to UTF-8.
                    m_Text = Encoding.UTF8.GetString(b, skip, b.Length - skip);
                }
                return m_Text;
            }
        }

        /// <summary>A blank asset bundle named after the URL's file name (there are no real bundles).</summary>
        public AssetBundle assetBundle
        {
            get
            {
                MustBeDone();
                if (m_Error != null) return null;
                if (m_AssetBundle == null)
                {
                    string name = m_Url;
                    try { name = Path.GetFileName(new Uri(m_Url).AbsolutePath); } catch (UriFormatException) { }
                    m_AssetBundle = new AssetBundle(name);
                }
                return m_AssetBundle;
            }
        }

        /// <summary>A texture with the image's size (PNG/JPEG); other data gives an 8x8 texture.</summary>
        public Texture2D texture
        {
            get
            {
                MustBeDone();
                if (m_Texture == null)
                {
                    m_Texture = new Texture2D(8, 8);
                    m_Texture.LoadImage(m_Bytes);
                }
                return m_Texture;
            }
        }

        public void Dispose()
        {
            if (!m_Done) m_Cancel.Cancel();
        }
    }

    /// <summary>Form fields for a WWW POST, sent as application/x-www-form-urlencoded.</summary>
    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// Only string fields exist here. Unity's WWWForm also takes int fields and binary data,
        /// and binary data switches it to multipart/form-data.
        /// </summary>
        public void AddField(string fieldName, string value)
        {
            m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }

        public Dictionary<string, string> headers =>
            new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };

        public byte[] data
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var kv in m_Fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(Uri.EscapeDataString(kv.Key)).Append('=').Append(Uri.EscapeDataString(kv.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }
}
