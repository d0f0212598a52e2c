// Stand-in for the Unity engine, written from the project's callers (not Unity's code): WWW, fetched with HttpClient.
// A host ending in ".example" is replaced by ELDETO_SERVER_HOST (default 127.0.0.1) and ELDETO_HTTP_PORT (default 8080).
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        volatile bool done;
        byte[] data = new byte[0];

        public string url { get; private set; }
        public bool isDone { get { return done; } }
        /// <summary>
        /// Only 0 or 1 here. Unity reports partial progress while the download runs.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }
        public string error { get; private set; }
        public byte[] bytes { get { return data; } }
        public string text { get { return Encoding.UTF8.GetString(data); } }

        public WWW(string url) : this(url, null) { }
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            string target = Redirect(url);
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage r = postData == null
                        ? await client.GetAsync(target)
                        : await client.PostAsync(target, new ByteArrayContent(postData)))
                    {
                        data = await r.Content.ReadAsByteArrayAsync();
                        if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
                    }
                }
                catch (Exception e) { error = e.InnerException?.Message ?? e.Message; }
                finally { done = true; }
            });
        }

        /// <summary>The URL actually fetched: a host ending in ".example" points at the stand-in server.</summary>
        public static string Redirect(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri u) || !u.Host.EndsWith(".example", StringComparison.OrdinalIgnoreCase)) return url;
            string host = Environment.GetEnvironmentVariable("ELDETO_SERVER_HOST");
            string port = Environment.GetEnvironmentVariable("ELDETO_HTTP_PORT");
            var b = new UriBuilder(u)
            {
                Host = string.IsNullOrEmpty(host) ? "127.0.0.1" : host,
                Port = int.TryParse(port, out int p) ? p : 8080
            };
            return b.Uri.AbsoluteUri;
        }

        public static string EscapeURL(string s) { return s == null ? null : WebUtility.UrlEncode(s); }
        public static string UnEscapeURL(string s) { return s == null ? null : WebUtility.UrlDecode(s); }

        /// <summary>
        /// Does nothing here, unlike Unity, where Dispose cancels a download still in progress.
        /// </summary>
        public void Dispose() { }
    }
}
