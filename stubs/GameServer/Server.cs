// Stand-in for the BlackSurvival game server's front: one HttpListener on 127.0.0.1 that answers the API routes and
// takes the battle and matching sockets over the same port.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace GameServer
{
    public class Server : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public string Url { get; private set; }
        public ApiRoutes Api { get; private set; }
        public SocketHub Sockets { get; private set; }

        public Server()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            Url = "http://127.0.0.1:" + port;
            Api = new ApiRoutes(this);
            Sockets = new SocketHub(this);
            _listener.Prefixes.Add(Url + "/");
            _listener.Start();
            Task.Run(Listen);
        }

        private async Task Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Handle(context));
            }
        }

        private async Task Handle(HttpListenerContext context)
        {
            if (context.Request.IsWebSocketRequest)
            {
                await Sockets.Accept(context);
                return;
            }

            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                body = await reader.ReadToEndAsync();

            int status;
            // A request's query parameters come to its route as its body.
            if (string.IsNullOrEmpty(body) && context.Request.QueryString.Count > 0)
                body = new Newtonsoft.Json.Linq.JObject(context.Request.QueryString.AllKeys.Select(k => new Newtonsoft.Json.Linq.JProperty(k, context.Request.QueryString[k]))).ToString();
            string answer = Api.Answer(context.Request.HttpMethod, context.Request.Url.AbsolutePath, context.Request.Headers["X-Bs-Session"], body, out status);
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        public string SocketUrl(SocketKind kind)
        {
            return "ws" + Url.Substring(4) + "/" + kind.ToString().ToLower();
        }

        public void Dispose()
        {
            Sockets.CloseAll();
            _listener.Close();
        }
    }
}
