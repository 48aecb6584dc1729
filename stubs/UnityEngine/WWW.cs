// Stand-in for Unity's WWW: fetches http(s):// over HttpClient, file:// from disk and jar:file://A!/B as entry B of
// zip A (an Android package) on a worker thread; the result lands on the main thread through FrameLoop.Post.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        byte[] m_Bytes;
        Texture2D m_Texture;
        public string url { get; private set; }
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get { return m_Bytes ?? new byte[0]; } }
        public string text { get { return m_Bytes == null ? "" : new UTF8Encoding(false).GetString(m_Bytes).TrimStart('\uFEFF'); } }
        public Texture2D texture
        {
            get
            {
                if (m_Texture == null) { m_Texture = new Texture2D(2, 2); m_Texture.LoadImage(bytes); }
                return m_Texture;
            }
        }

        public WWW(string url)
        {
            this.url = url;
            Task.Run(async () =>
            {
                byte[] data = null; string err = null;
                try { data = await Fetch(url); }
                catch (Exception e) { err = e is HttpStatusException ? e.Message : e.GetType().Name + ": " + e.Message; data = e is HttpStatusException ? ((HttpStatusException)e).body : null; }
                FrameLoop.Post(() => { m_Bytes = data; error = err; isDone = true; });
            });
        }
        class HttpStatusException : Exception { public byte[] body; public HttpStatusException(string m, byte[] b) : base(m) { body = b; } }

        static async Task<byte[]> Fetch(string url)
        {
            if (url.StartsWith("jar:file://"))
            {
                int bang = url.IndexOf("!/");
                if (bang < 0) throw new IOException("no entry in " + url);
                using (ZipArchive zip = ZipFile.OpenRead(url.Substring(11, bang - 11)))
                {
                    ZipArchiveEntry entry = zip.GetEntry(url.Substring(bang + 2));
                    if (entry == null) throw new FileNotFoundException(url);
                    using (Stream s = entry.Open()) using (var m = new MemoryStream()) { s.CopyTo(m); return m.ToArray(); }
                }
            }
            if (url.StartsWith("file://")) return File.ReadAllBytes(Uri.UnescapeDataString(url.Substring(7)));
            using (HttpResponseMessage r = await http.GetAsync(url))
            {
                byte[] body = await r.Content.ReadAsByteArrayAsync();
                if (!r.IsSuccessStatusCode) throw new HttpStatusException((int)r.StatusCode + " " + r.ReasonPhrase, body);
                return body;
            }
        }

        public void Dispose() { }
        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
        public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }
    }
}
