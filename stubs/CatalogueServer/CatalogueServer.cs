// Stand-in for the furniture catalogue's server (a game's server that cannot be had): it answers on
// loopback with the JSON and files the caller hands it, by path, and keeps every request it got.
// Written for this project; not the server's code.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.StandIn
{
    public sealed class CatalogueServer : IDisposable
    {
        readonly HttpListener m_Listener = new HttpListener();
        readonly ConcurrentDictionary<string, byte[]> m_Answers = new ConcurrentDictionary<string, byte[]>();

        /// <summary>Every request: its path and body.</summary>
        public readonly ConcurrentQueue<(string path, string body)> Requests = new ConcurrentQueue<(string, string)>();

        /// <summary>The server's address, ending in a slash.</summary>
        public string Url { get; }

        public CatalogueServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            m_Listener.Prefixes.Add(Url);
            m_Listener.Start();
            Task.Run(Serve);
        }

        /// <summary>What a path answers: a file's bytes or a JSON text.</summary>
        public void Answer(string path, byte[] body) => m_Answers[path.TrimStart('/')] = body;
        public void Answer(string path, string json) => Answer(path, Encoding.UTF8.GetBytes(json));

        async Task Serve()
        {
            while (m_Listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await m_Listener.GetContextAsync(); }
                catch (Exception) { return; }
                string path = context.Request.Url.AbsolutePath.TrimStart('/');
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                Requests.Enqueue((path, body));
                if (m_Answers.TryGetValue(path, out byte[] answer))
                {
                    context.Response.ContentLength64 = answer.Length;
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                }
                else context.Response.StatusCode = 404;
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            m_Listener.Stop();
            m_Listener.Close();
        }
    }
}
