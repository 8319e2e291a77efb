// Stand-in for the login server: over HTTP on loopback, answers each path with the text a script lists for it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Server
{
    /// <summary>
    /// Script lines "/path text": the text is the rest of the line; a path listed on several lines
    /// answers them joined by newlines. A path with "?query" matches only that query; otherwise the
    /// query takes no part. Other paths get 404. Lines not starting with '/' are the game server's.
    /// </summary>
    public class LoginServer
    {
        private readonly Dictionary<string, string> pages = new Dictionary<string, string>();
        private HttpListener listener;
        private int port;

        public LoginServer(string script, int port = 0)
        {
            this.port = port;
            foreach (string raw in script.Split('\n'))
            {
                string line = raw.Trim();
                if (!line.StartsWith("/"))
                {
                    continue;
                }
                int space = line.IndexOfAny(new char[] { ' ', '\t' });
                string path = space < 0 ? line : line.Substring(0, space);
                string text = space < 0 ? string.Empty : line.Substring(space + 1).TrimStart();
                string before;
                pages[path] = pages.TryGetValue(path, out before) ? before + "\n" + text : text;
            }
        }

        public static LoginServer FromFile(string path, int port = 0)
        {
            return new LoginServer(File.ReadAllText(path), port);
        }

        /// <summary>The bound port, once started.</summary>
        public int Port
        {
            get { return port; }
        }

        public void Start()
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // Stopped.
                }
                try
                {
                    Answer(context);
                }
                catch (Exception)
                {
                    // The client left, or the server stopped while answering.
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            Uri url = context.Request.Url;
            context.Request.InputStream.CopyTo(Stream.Null);
            string text;
            if (!pages.TryGetValue(url.AbsolutePath + url.Query, out text) && !pages.TryGetValue(url.AbsolutePath, out text))
            {
                context.Response.StatusCode = 404;
                text = "Not found: " + url.AbsolutePath;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
