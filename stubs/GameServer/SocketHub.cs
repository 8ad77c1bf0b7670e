// Stand-in for the BlackSurvival game server's battle and matching sockets: takes the clients' connections, keeps the
// matches they are in, answers each request and sends the notifications the client's handlers wait for. Each part of
// the game adds the requests it serves in its own file (SocketHub.<Part>.cs), with OnBattle/OnMatching.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.WebSockets;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class SocketHub
    {
        private const int UNSUPPORTED = 500;
        // The client numbers its BattleActionErrorType from here.
        private const int BATTLE_ERROR = 4000;

        // Answers one request of a session from its parameters ({"code", "result"} as the client reads it).
        public delegate JObject Handler(SocketSession session, JToken param);

        private readonly Server _server;
        private readonly List<SocketSession> _sessions = new List<SocketSession>();
        private readonly Dictionary<string, Handler> _battle = new Dictionary<string, Handler>();
        private readonly Dictionary<string, Handler> _matching = new Dictionary<string, Handler>();
        private readonly object _gate = new object();
        private volatile bool _closed;   // the server stopped: its timers stop at their next tick

        // The seats the API hands out: who takes each, and the battle options it came with.
        public ConcurrentDictionary<string, Account> Seats { get; } = new ConcurrentDictionary<string, Account>();
        public ConcurrentDictionary<string, JToken> SeatOptions { get; } = new ConcurrentDictionary<string, JToken>();

        public SocketHub(Server server)
        {
            _server = server;
            OnBattle("ping", (s, p) => Reply(new JObject()));
            OnBattle("moveMap", MoveMap);
            MatchHandlers();
            SearchHandlers();
            ItemHandlers();
            CombatHandlers();
            SkillHandlers();
            TeamHandlers();
            HackHandlers();
            ObserverHandlers();
            MapHandlers();
            EvolutionHandlers();
            RoomHandlers();
        }

        // The requests of each part of the game, in the files beside this one.
        partial void MatchHandlers();
        partial void SearchHandlers();
        partial void ItemHandlers();
        partial void CombatHandlers();
        partial void SkillHandlers();
        partial void TeamHandlers();
        partial void TeamStart(MatchState match, MatchPlayer player, JObject info);
        partial void TeamOut(MatchState match, MatchPlayer player, SocketSession requester);
        partial void TeamEnd(MatchState match, List<MatchPlayer> alive, SocketSession requester, ref bool told);
        partial void HackHandlers();
        partial void ObserverHandlers();
        partial void MapHandlers();
        partial void EvolutionHandlers();
        partial void RoomHandlers();

        private void OnBattle(string method, Handler handler)
        {
            _battle[method] = handler;
        }

        private void OnMatching(string method, Handler handler)
        {
            _matching[method] = handler;
        }

        public async Task Accept(HttpListenerContext context)
        {
            SocketKind kind = context.Request.Url.AbsolutePath.Contains("matching") ? SocketKind.Matching : SocketKind.Battle;
            WebSocket socket = (await context.AcceptWebSocketAsync(null)).WebSocket;
            var session = new SocketSession(kind, socket);
            lock (_sessions)
                _sessions.Add(session);
            await session.Run((s, request) => Answer(kind == SocketKind.Battle ? _battle : _matching, s, request));
            lock (_sessions)
                _sessions.Remove(session);
            lock (_gate)
                Closed(session);
        }

        private JObject Answer(Dictionary<string, Handler> handlers, SocketSession session, JObject request)
        {
            lock (_gate)
            {
                if (!handlers.TryGetValue((string)request["method"] ?? string.Empty, out Handler handler))
                    return new JObject { ["code"] = UNSUPPORTED, ["msg"] = "unsupported: " + request["method"] };
                return handler(session, request["param"] ?? new JObject());
            }
        }

        public void Push(SocketKind kind, string method, JToken param)
        {
            foreach (SocketSession session in Sessions(x => x.Kind == kind))
                session.Notify(method, param).Wait();
        }

        public void CloseAll()
        {
            _closed = true;
            foreach (SocketSession session in Sessions(x => true))
                session.Abort();
        }

        private List<SocketSession> Sessions(Func<SocketSession, bool> which)
        {
            lock (_sessions)
                return _sessions.Where(which).ToList();
        }

        private JObject MoveMap(SocketSession session, JToken param)
        {
            int target = (int)param["fieldType"];
            if (!(_server.Api.Field(session.FieldType)?["nearField"]?.Values<int>().Contains(target) ?? false))
                return new JObject { ["code"] = ErrorCodes.NOT_ALLOWED_FIELD_TYPE, ["msg"] = "not a near field" };
            session.FieldType = target;
            if (session.Player != null)
                session.Player.FieldType = target;
            return Reply(new JObject { ["me"] = Mine(session), ["restrictRemainSec"] = 0, ["shiftFieldCoolTime"] = 0 });
        }

        // The player's character as the match holds it.
        private JToken Me(SocketSession session)
        {
            return session.Player?.FieldCharacter();
        }

        private static JObject Reply(JObject result)
        {
            return new JObject { ["code"] = 200, ["result"] = result };
        }

        private static JObject Refuse(int code, string message)
        {
            return new JObject { ["code"] = code, ["msg"] = message };
        }
    }
}
