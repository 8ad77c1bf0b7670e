// Stand-in for the BlackSurvival game server: one client's battle or matching socket, reading its requests and sending
// answers and notifications as JSON text frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class SocketSession
    {
        private readonly WebSocket _socket;
        private readonly SemaphoreSlim _sendLock = new SemaphoreSlim(1, 1);
        private readonly List<JObject> _afterReply = new List<JObject>();

        public SocketKind Kind { get; private set; }
        public Account Account { get; set; }
        public string RoomKey { get; set; }
        public int FieldType { get; set; }
        public MatchState Match { get; set; }
        public MatchPlayer Player { get; set; }

        public SocketSession(SocketKind kind, WebSocket socket)
        {
            Kind = kind;
            _socket = socket;
        }

        public async Task Run(Func<SocketSession, JObject, JObject> answer)
        {
            var buffer = new byte[8192];
            while (_socket.State == WebSocketState.Open)
            {
                var text = new MemoryStream();
                WebSocketReceiveResult received;
                do
                {
                    try
                    {
                        received = await _socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    }
                    catch (WebSocketException)
                    {
                        return;
                    }
                    text.Write(buffer, 0, received.Count);
                } while (!received.EndOfMessage);

                if (received.MessageType == WebSocketMessageType.Close)
                {
                    await Close();
                    return;
                }
                JObject request = JObject.Parse(Encoding.UTF8.GetString(text.ToArray()));
                JObject reply = answer(this, request);
                reply["id"] = request["id"];
                reply["method"] = request["method"];
                await Send(reply);
                foreach (JObject notification in _afterReply.ToArray())
                    await Send(notification);
                _afterReply.Clear();
            }
        }

        public Task Notify(string method, JToken param)
        {
            return Send(Notification(method, param));
        }

        public void NotifyAfterReply(string method, JToken param)
        {
            _afterReply.Add(Notification(method, param));
        }

        private static JObject Notification(string method, JToken param)
        {
            return new JObject { ["id"] = 0, ["method"] = method, ["param"] = param };
        }

        private async Task Send(JObject message)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(message.ToString(Formatting.None));
            await _sendLock.WaitAsync();
            try
            {
                if (_socket.State == WebSocketState.Open)
                    await _socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None);
            }
            catch (WebSocketException)
            {
            }
            finally
            {
                _sendLock.Release();
            }
        }

        public void Abort()
        {
            _socket.Abort();
        }

        public async Task Close()
        {
            try
            {
                if (_socket.State == WebSocketState.Open || _socket.State == WebSocketState.CloseReceived)
                    await _socket.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
            }
            catch (WebSocketException)
            {
            }
        }
    }
}
