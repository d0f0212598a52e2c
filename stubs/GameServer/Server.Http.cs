// Stand-in for the game's web servers: answers GET/POST on 127.0.0.1 with the files of the folder www/ beside
// the program (the room levels XML, the pay catalogues ...). A request is answered with the file named by the
// last segment of its path; a file named "<segment>@<query>" (the query as sent) wins over it when present.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    public partial class Server
    {
        public static readonly string WebRoot = Path.Combine(AppContext.BaseDirectory, "www");
        private HttpListener m_http;

        /// <summary>Serves www/ on 127.0.0.1:port (0 = any free port); returns the bound port.</summary>
        public int StartHttp(int port)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            m_http = new HttpListener();
            m_http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            m_http.Start();
            HttpListener listener = m_http;
            new Thread(() => httpLoop(listener)) { IsBackground = true, Name = "GameServer http" }.Start();
            return port;
        }

        private void httpLoop(HttpListener listener)
        {
            while (true)
            {
                HttpListenerContext c;
                try { c = listener.GetContext(); }
                catch (Exception) { return; }   // stopped
                try
                {
                    string name = Path.GetFileName(c.Request.Url.AbsolutePath);
                    string query = c.Request.Url.Query.TrimStart('?');
                    string file = Path.Combine(WebRoot, name + "@" + query);
                    if (query.Length == 0 || !File.Exists(file))
                        file = Path.Combine(WebRoot, name);
                    Log("http {0} -> {1}", c.Request.Url, File.Exists(file) ? Path.GetFileName(file) : "404");
                    if (name.Length == 0 || !File.Exists(file))
                        c.Response.StatusCode = 404;
                    else
                    {
                        byte[] data = File.ReadAllBytes(file);
                        c.Response.ContentLength64 = data.Length;
                        c.Response.OutputStream.Write(data, 0, data.Length);
                    }
                    c.Response.Close();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("GameServer: http request failed: " + e.Message);
                }
            }
        }
    }
}
