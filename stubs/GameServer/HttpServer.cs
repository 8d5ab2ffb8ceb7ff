// Part of the game server stand-in: its HTTP side on 127.0.0.1. GET /X answers the file Assets/X
// (the CDN config and the files it lists); in text files the address "127.0.0.1:8080" is
// rewritten to the port actually served, and the SmartFox port 9933 to the one in use.
// GET /balancer is the lobby balancer: JSON {"127.0.0.1:<SmartFox port>": load}.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace GameServer
{
    public class HttpServer
    {
        public const int DefaultPort = 8080, DefaultSfsPort = 9933;
        private static readonly string[] TextFiles = { ".xml", ".yaml", ".txt", ".json" };

        private readonly HttpListener _listener = new HttpListener();
        private readonly string _root;
        private readonly Func<int> _sfsPort;

        public HttpServer(string assetsRoot, int port, Func<int> sfsPort)
        {
            _root = Path.GetFullPath(assetsRoot);
            _sfsPort = sfsPort;
            Port = port;
        }

        public int Port { get; private set; }

        /// <summary>Starts serving; port 0 takes a free port (see Port).</summary>
        public void Start()
        {
            if (Port == 0)
            {
                System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            _listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            _listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "HttpServer" }.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e) when (e is IOException || e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
            byte[] body;
            if (path == "/balancer")
            {
                body = Encoding.UTF8.GetBytes("{\"127.0.0.1:" + _sfsPort() + "\": 0.1}");
                context.Response.ContentType = "application/json";
            }
            else
            {
                string file = Path.GetFullPath(Path.Combine(_root, path.TrimStart('/')));
                if (!file.StartsWith(_root + Path.DirectorySeparatorChar) || !File.Exists(file))
                {
                    context.Response.StatusCode = 404;
                    return;
                }
                body = File.ReadAllBytes(file);
                if (Array.IndexOf(TextFiles, Path.GetExtension(file).ToLowerInvariant()) >= 0)
                    body = Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(body)
                        .Replace("127.0.0.1:" + DefaultPort, "127.0.0.1:" + Port)
                        .Replace("ServerPort: " + DefaultSfsPort, "ServerPort: " + _sfsPort()));
            }
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
