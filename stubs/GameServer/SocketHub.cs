// Stand-in for the BlackSurvival game server's battle and matching sockets: takes the clients' connections, keeps the
// rooms they are in, answers each request and sends the notifications the client's handlers wait for.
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

        private readonly Server _server;
        private readonly List<SocketSession> _sessions = new List<SocketSession>();

        public ConcurrentDictionary<string, Account> Seats { get; } = new ConcurrentDictionary<string, Account>();

        public SocketHub(Server server)
        {
            _server = server;
        }

        public async Task Accept(HttpListenerContext context)
        {
            SocketKind kind = context.Request.Url.AbsolutePath.Contains("matching") ? SocketKind.Matching : SocketKind.Battle;
            WebSocket socket = (await context.AcceptWebSocketAsync(null)).WebSocket;
            var session = new SocketSession(kind, socket);
            lock (_sessions)
                _sessions.Add(session);
            await session.Run(kind == SocketKind.Battle ? (Func<SocketSession, JObject, JObject>)Battle : Matching);
            lock (_sessions)
                _sessions.Remove(session);
        }

        public void Push(SocketKind kind, string method, JToken param)
        {
            foreach (SocketSession session in Sessions(x => x.Kind == kind))
                session.Notify(method, param).Wait();
        }

        public void CloseAll()
        {
            foreach (SocketSession session in Sessions(x => true))
                session.Abort();
        }

        private List<SocketSession> Sessions(Func<SocketSession, bool> which)
        {
            lock (_sessions)
                return _sessions.Where(which).ToList();
        }

        private JObject Battle(SocketSession session, JObject request)
        {
            JToken param = request["param"] ?? new JObject();
            switch ((string)request["method"])
            {
                case "createRoom":
                case "createReadyRoom":
                    return Join(session, (string)param["battleSeatKey"], Guid.NewGuid().ToString("N").Substring(0, 6));
                case "joinRoom":
                case "joinReadyRoom":
                    return Join(session, (string)param["battleSeatKey"], (string)param["roomKey"]);
                case "joinMatchedRoom":
                    session.Account = _server.Api.Find((long)param["userNum"]);
                    JObject joined = Join(session, (string)param["battleSeatKey"], (string)param["roomKey"]);
                    StartGame(session, session);
                    return joined;
                case "startRoom":
                    foreach (SocketSession member in Sessions(x => x.Kind == SocketKind.Battle && x.RoomKey != null && x.RoomKey == session.RoomKey))
                        StartGame(member, session);
                    return Reply(new JObject());
                case "moveMap":
                    int target = (int)param["fieldType"];
                    if (!(_server.Api.Field(session.FieldType)?["nearField"]?.Values<int>().Contains(target) ?? false))
                        return new JObject { ["code"] = ErrorCodes.NOT_ALLOWED_FIELD_TYPE, ["msg"] = "not a near field" };
                    session.FieldType = target;
                    return Reply(new JObject { ["me"] = Me(session), ["restrictRemainSec"] = 0, ["shiftFieldCoolTime"] = 0 });
                case "startSearch":
                    var items = new JArray();
                    foreach (JProperty item in (_server.Api.Field(session.FieldType)?["fixedItems"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
                        items.Add(new JObject { ["fieldItemCode"] = Guid.NewGuid().ToString("N"), ["item"] = int.Parse(item.Name), ["quantity"] = item.Value });
                    return Reply(new JObject { ["me"] = Me(session), ["searchResultType"] = items.Count > 0 ? "FIND_FIELD_ITEM" : "NONE", ["itemList"] = items });
                case "chat":
                    foreach (SocketSession other in RoomMates(session))
                        other.Notify("userChat", new JObject { ["userNick"] = session.Account?.nickname, ["message"] = param["message"], ["chatType"] = param["chatType"], ["chatSubType"] = param["chatSubType"] }).Wait();
                    return Reply(new JObject());
                case "leftRoom":
                case "gameExit":
                    foreach (SocketSession other in RoomMates(session))
                        other.Notify("userLeft", session.Account?.ChangeCharacter()).Wait();
                    session.RoomKey = null;
                    return Reply(new JObject());
                case "ready":
                    session.NotifyAfterReply("readyGame", null);
                    return Reply(new JObject { ["wasStarted"] = false });
                case "ping":
                    return Reply(new JObject());
            }
            return new JObject { ["code"] = UNSUPPORTED, ["msg"] = "unsupported: " + request["method"] };
        }

        private JObject Join(SocketSession session, string battleSeatKey, string roomKey)
        {
            if (battleSeatKey != null && Seats.TryGetValue(battleSeatKey, out Account seated))
                session.Account = seated;
            session.RoomKey = roomKey;
            List<SocketSession> room = Sessions(x => x.Kind == SocketKind.Battle && x.RoomKey == roomKey);
            foreach (SocketSession other in room.Where(x => x != session))
                other.Notify("userJoin", session.Account?.ChangeCharacter()).Wait();
            return Reply(new JObject
            {
                ["roomKey"] = roomKey, ["myTeamNumber"] = room.IndexOf(session) + 1,
                ["characters"] = new JArray(room.Where(x => x.Account?.ActiveCharacter() != null).Select(x => x.Account.ActiveCharacter())),
                ["userPerkListMap"] = new JObject(), ["userTitleListMap"] = new JObject()
            });
        }

        private void StartGame(SocketSession member, SocketSession requester)
        {
            JObject myInfo = _server.Api.StartGame(member.Account);
            member.FieldType = (int?)myInfo["fieldType"] ?? 0;
            if (member == requester)
                member.NotifyAfterReply("startGame", myInfo);
            else
                member.Notify("startGame", myInfo).Wait();
        }

        private JToken Me(SocketSession session)
        {
            return _server.Api.StartGame(session.Account)["fieldCharacter"];
        }

        private List<SocketSession> RoomMates(SocketSession session)
        {
            return Sessions(x => x != session && x.Kind == session.Kind && x.RoomKey != null && x.RoomKey == session.RoomKey);
        }

        private JObject Matching(SocketSession session, JObject request)
        {
            JToken param = request["param"] ?? new JObject();
            long? userNum = (long?)param["matchingParam"]?["userNum"];
            if (userNum != null)
                session.Account = _server.Api.Find(userNum.Value);
            switch ((string)request["method"])
            {
                case "EnterMatching":
                case "StartMatching":
                    session.NotifyAfterReply("MatchingComplete", new JObject
                    {
                        ["roomKey"] = Guid.NewGuid().ToString("N").Substring(0, 6), ["host"] = _server.SocketUrl(SocketKind.Battle)
                    });
                    return Reply(new JObject());
                case "PrepareMatching":
                    session.RoomKey = (string)param["roomKey"] ?? Guid.NewGuid().ToString("N").Substring(0, 6);
                    session.NotifyAfterReply("MatchingWaiting", new JObject
                    {
                        ["roomKey"] = session.RoomKey,
                        ["matchingUserList"] = new JArray(Sessions(x => x.Kind == SocketKind.Matching && x.RoomKey == session.RoomKey).Select(x => new JObject { ["nickname"] = x.Account?.nickname }))
                    });
                    return Reply(new JObject());
                case "chat":
                    foreach (SocketSession other in Sessions(x => x != session && x.Kind == SocketKind.Matching))
                        other.Notify("Chat", new JObject { ["userNick"] = session.Account?.nickname, ["message"] = param["message"] }).Wait();
                    return Reply(new JObject());
                case "ExitMatching":
                case "Ping":
                case "userBan":
                    return Reply(new JObject());
            }
            return new JObject { ["code"] = UNSUPPORTED, ["msg"] = "unsupported: " + request["method"] };
        }

        private static JObject Reply(JObject result)
        {
            return new JObject { ["code"] = 200, ["result"] = result };
        }
    }
}
