// Stand-in for the BlackSurvival game server (its HTTP API, battle socket and matching socket): starts and stops the one
// server a run uses, on 127.0.0.1 with a free port, and hands its address to the client through BLACKSURVIVAL_SERVER_URL.
using System;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class GameServerHost
    {
        public const string SERVER_URL_SETTING = "BLACKSURVIVAL_SERVER_URL";

        public static Server Current { get; private set; }

        public static string Start()
        {
            Stop();
            Current = new Server();
            Environment.SetEnvironmentVariable(SERVER_URL_SETTING, Current.Url);
            return Current.Url;
        }

        public static void Stop()
        {
            if (Current == null)
                return;
            Current.Dispose();
            Current = null;
        }

        // Sends a notification to every client on the battle socket, as the server does when the game moves on.
        public static void Push(string method, JToken param)
        {
            Current.Sockets.Push(SocketKind.Battle, method, param);
        }
    }
}
