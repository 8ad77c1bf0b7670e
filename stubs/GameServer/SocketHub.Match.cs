// Stand-in for the BlackSurvival game server: the way into a match and out again. The matching socket's queue and team
// rooms; on the battle socket the rooms (a private room its host starts, a room the queue made), the start of the
// match, the players' ready, leaving, giving up and coming back to a running match.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class SocketHub
    {
        // Players a queued match holds; the queue waits this many of the first waiter's pings (5 s each) for others,
        // then seats AI players in the empty seats.
        public const int MATCH_SIZE = 4;
        public const int QUEUE_PINGS = 2;
        // How long after its entry's answer a tournament entrant is told its league's entrants.
        public const int TOURNAMENT_COUNT_MS = 500;
        // A team room holds up to a team; a team match seats two teams.
        public const int TEAM_SIZE = 3;
        public const int TEAM_MATCH_SIZE = 2 * TEAM_SIZE;
        public const int ROOM_SIZE = 10;

        // The client's MatchingError numbers the answers use, and the BattleActionErrorType numbers of a battle room refused.
        private const int CANNOT_FIND_ROOM = 1, NO_MORE_JOIN_ROOM = 8, CANNOT_JOIN_BAN_USER = 3;
        private const int NO_JOIN_AGAIN = BATTLE_ERROR + 42, NO_ROOM_EXISTS = BATTLE_ERROR + 49, ROOM_IS_FULL = BATTLE_ERROR + 57;
        // The client's DeadReasonResult.Type of a player who gave up.
        public const int GIVE_UP = 8;
        // The client's ChatType of a team line.
        private const int TEAM_CHAT = 10;

        // One who waits in the queue: a player alone, or a team room's host with its party.
        private class Waiter
        {
            public SocketSession Session;
            public List<SocketSession> Party;
            public int PlayMode;
            public int Difficulty;
            public int Pings;
        }

        private readonly List<Waiter> _queue = new List<Waiter>();
        private readonly Dictionary<string, MatchState> _matches = new Dictionary<string, MatchState>();
        private readonly Dictionary<string, List<SocketSession>> _teamRooms = new Dictionary<string, List<SocketSession>>();   // in the order they came: the first is the host
        private readonly Dictionary<string, List<string>> _banned = new Dictionary<string, List<string>>();
        private int _lastRoom = 100000;

        // A match the player was playing when its device went away (a test's call): seated in a queued match of the
        // mode with AI players, started and running, waiting for the player to come back.
        public MatchState RunningMatch(Account account, int playMode = MatchState.NORMAL)
        {
            lock (_gate)
            {
                MatchState match = NewMatch(playMode, true);
                SeatAccount(match, account).Ready = true;
                while (match.Players.Count < MATCH_SIZE)
                    SeatAI(match);
                match.Started = match.Playing = true;
                return match;
            }
        }

        // The player's battle connection breaks (a test's call), as a network that goes away: the match goes on without it.
        public void Drop(long userNum)
        {
            foreach (SocketSession session in Sessions(x => x.Kind == SocketKind.Battle && x.Player?.UserNum == userNum))
                session.Close();
        }

        public MatchState FindMatch(string roomKey)
        {
            lock (_gate)
                return roomKey != null && _matches.TryGetValue(roomKey, out MatchState match) ? match : null;
        }

        partial void MatchHandlers()
        {
            OnMatching("EnterMatching", EnterMatching);
            OnMatching("ExitMatching", (s, p) =>
            {
                LeaveQueue(s, s);
                return Reply(new JObject());
            });
            OnMatching("Ping", (s, p) =>
            {
                foreach (Waiter waiter in _queue.Where(x => x.Party.Contains(s)))
                    waiter.Pings++;
                FormMatches(s);
                return Reply(new JObject());
            });
            OnMatching("PrepareMatching", PrepareMatching);
            OnMatching("StartMatching", StartTeamMatching);
            OnMatching("chat", (s, p) =>
            {
                var line = new JObject { ["userNick"] = s.Account?.nickname, ["message"] = p["message"] };
                foreach (SocketSession member in s.RoomKey == null ? new List<SocketSession> { s } : TeamRoom(s.RoomKey))
                    Tell(member, s, "Chat", line);
                return Reply(new JObject());
            });
            OnMatching("userBan", (s, p) =>
            {
                SocketSession banned = TeamRoom(s.RoomKey).FirstOrDefault(x => x.Account?.nickname == (string)p["banUserNick"]);
                if (banned == null || banned == s)
                    return Refuse(CANNOT_FIND_ROOM, "no such user in the room");
                Banned(s.RoomKey).Add(banned.Account.nickname);
                banned.RoomKey = null;
                banned.Notify("userBaned", null).Wait();
                NotifyTeamRoom(s.RoomKey, s);
                return Reply(new JObject());
            });

            OnBattle("createRoom", CreateRoom);
            OnBattle("createReadyRoom", (s, p) =>
            {
                JObject reply = CreateRoom(s, p);
                if (s.Match != null)
                    _server.Api.ReadyRoomMade(p["readyRoom"], s.Match.RoomKey);
                return reply;
            });
            OnBattle("joinRoom", JoinRoom);
            OnBattle("joinReadyRoom", JoinRoom);
            OnBattle("joinMatchedRoom", JoinMatchedRoom);
            OnBattle("startRoom", (s, p) =>
            {
                if (s.Match == null || !s.Player.Host || s.Match.Players.Count < 2)
                    return Refuse(UNSUPPORTED, "the host starts a room of two or more");
                StartMatch(s.Match, s);
                return Reply(new JObject());
            });
            OnBattle("joinAI", (s, p) =>
            {
                if (s.Match == null || s.Match.Started || !s.Player.Host || s.Match.Players.Count >= ROOM_SIZE)
                    return Refuse(UNSUPPORTED, "no seat for an AI player");
                MatchPlayer ai = SeatAI(s.Match);
                foreach (SocketSession member in Room(s.Match))
                    Tell(member, s, "userJoin", Joined(ai));
                return Reply(new JObject());
            });
            OnBattle("userBan", (s, p) =>
            {
                MatchPlayer banned = s.Match?.Players.FirstOrDefault(x => x.Nickname == (string)p["banUserNick"]);
                if (banned == null || !s.Player.Host || s.Match.Started || banned == s.Player)
                    return Refuse(UNSUPPORTED, "no such player to ban");
                Banned(s.Match.RoomKey).Add(banned.Nickname);
                Leave(s.Match, banned, s);
                return Reply(new JObject());
            });
            OnBattle("leftRoom", (s, p) =>
            {
                if (s.Match != null && !s.Match.Started)
                    Leave(s.Match, s.Player, s);
                else if (s.Match != null && s.Match.ObserverUserNum == s.Account?.userNum)
                    s.Account.match = null;    // the observer is done with the match it watched
                Detach(s);
                return Reply(new JObject());
            });
            OnBattle("ready", (s, p) =>
            {
                if (s.Match == null || !s.Match.Started)
                    return Refuse(UNSUPPORTED, "no match to be ready for");
                s.Player.Ready = true;
                if (s.Match.Playing)
                    return Reply(new JObject { ["wasStarted"] = true });
                if (s.Match.Players.All(x => x.IsAI || x.Ready || x.Dead))
                {
                    s.Match.Playing = true;
                    foreach (SocketSession member in Room(s.Match))
                        Tell(member, s, "readyGame", null);
                }
                return Reply(new JObject { ["wasStarted"] = false });
            });
            OnBattle("gameExit", (s, p) =>
            {
                if (s.Match == null || s.Player == null)
                    return Refuse(UNSUPPORTED, "not in a match");
                if (!s.Player.Dead)
                    Out(s.Match, s.Player, s, new JObject { ["drt"] = GIVE_UP });
                return Reply(new JObject());
            });
            OnBattle("reJoinRoom", (s, p) =>
            {
                Account account = _server.Api.Find((long?)p["userNum"] ?? 0);
                MatchState match = account?.match;
                MatchPlayer player = account?.RunningPlayer();
                if (player == null)
                    return Refuse(CANNOT_FIND_ROOM, "no running match");
                Attach(s, match, player);
                if (player == match.Observer)
                    return Reply(ObserveInfo(match));    // back to the room it watches
                JObject info = StartInfo(match, player);
                info["observer"] = false;
                return Reply(info);
            });
            OnBattle("battleStatus", (s, p) => s.Match == null ? Refuse(UNSUPPORTED, "not in a match")
                : Reply(new JObject { ["fieldCharacterStatus"] = new JArray(s.Match.Players.Select(x => x.Status())) }));
            // A line goes to the others in the room; in a team room that waits for its match it comes back to its sender
            // too, whose team waiting room does not write its own line. A team match's team line goes to the sender's team only,
            // once the match plays: in the waiting room each line goes to both teams.
            OnBattle("chat", (s, p) =>
            {
                foreach (SocketSession member in Room(s.Match).Where(x => x != s || s.Match.IsTeamMode && !s.Match.Playing)
                    .Where(x => !s.Match.IsTeamMode || !s.Match.Playing || (int?)p["chatType"] != TEAM_CHAT || x.Player.TeamNumber == s.Player.TeamNumber))
                    member.Notify("userChat", new JObject { ["userNick"] = s.Account?.nickname, ["message"] = p["message"], ["chatType"] = p["chatType"], ["chatSubType"] = p["chatSubType"] }).Wait();
                return Reply(new JObject());
            });
        }

        // The matching queue: a player waits with the mode and difficulty it chose.
        private JObject EnterMatching(SocketSession session, JToken param)
        {
            JToken matching = param["matchingParam"];
            session.Account = _server.Api.Find((long?)matching?["userNum"] ?? 0);
            if (session.Account == null || _queue.Any(x => x.Party.Contains(session)))
                return Refuse(UNSUPPORTED, "not a player to queue");
            _queue.Add(new Waiter
            {
                Session = session, Party = new List<SocketSession> { session }, PlayMode = (int?)matching["playMode"] ?? MatchState.NORMAL, Difficulty = (int?)matching["difficulty"] ?? 0,
            });
            // Each tournament entrant waiting is told how many entered its league and the prize; the one entering a moment
            // after its answer, which its client takes a frame to show the tournament it waits for.
            foreach (Waiter waiter in _queue.Where(x => x.PlayMode == MatchState.TOURNAMENT && x.Session != session).ToList())
                Tell(waiter.Session, session, "TournamentParticipantCount", _server.Api.TournamentParticipants(waiter.Session.Account));
            if (_queue.Last().PlayMode == MatchState.TOURNAMENT)
                Task.Delay(TOURNAMENT_COUNT_MS).ContinueWith(_ =>
                {
                    lock (_gate)
                        if (!_closed && _queue.Any(x => x.Session == session))
                            session.Notify("TournamentParticipantCount", _server.Api.TournamentParticipants(session.Account)).Wait();
                });
            FormMatches(session);
            return Reply(new JObject());
        }

        // A queue of one mode and difficulty becomes a match once full, or once its first player has waited long enough.
        private void FormMatches(SocketSession requester)
        {
            foreach (var group in _queue.GroupBy(x => new { x.PlayMode, x.Difficulty }).ToList())
            {
                List<Waiter> waiting = group.ToList();
                int size = group.Key.PlayMode == MatchState.TEAM ? TEAM_MATCH_SIZE : MATCH_SIZE;
                if (waiting.Sum(x => x.Party.Count) < size && waiting[0].Pings < QUEUE_PINGS)
                    continue;
                MatchState match = NewMatch(group.Key.PlayMode, true);
                var taken = new List<Waiter>();
                foreach (Waiter waiter in waiting.Where(x => match.Players.Count + x.Party.Count <= size))
                {
                    _queue.Remove(waiter);
                    taken.Add(waiter);
                    int team = match.IsTeamMode ? match.SmallestTeam() : 0;
                    foreach (SocketSession member in waiter.Party)
                        SeatAccount(match, member.Account, team);
                }
                while (match.Players.Count < size)
                    SeatAI(match);
                foreach (SocketSession member in taken.SelectMany(x => x.Party))
                {
                    Tell(member, requester, "MatchingComplete", new JObject { ["roomKey"] = match.RoomKey, ["host"] = _server.SocketUrl(SocketKind.Battle) });
                    member.RoomKey = null;
                }
            }
        }

        // A team room on the matching socket: the players who gather before the team queue.
        private JObject PrepareMatching(SocketSession session, JToken param)
        {
            session.Account = _server.Api.Find((long?)param["matchingParam"]?["userNum"] ?? 0);
            string roomKey = (string)param["roomKey"];
            if (roomKey != null && TeamRoom(roomKey).Count == 0)
                return Refuse(CANNOT_FIND_ROOM, "no such room");
            if (roomKey != null && Banned(roomKey).Contains(session.Account?.nickname))
                return Refuse(CANNOT_JOIN_BAN_USER, "banned from the room");
            if (roomKey != null && TeamRoom(roomKey).Count >= TEAM_SIZE)
                return Refuse(NO_MORE_JOIN_ROOM, "the room is full");
            session.RoomKey = roomKey ?? (++_lastRoom).ToString();
            if (!_teamRooms.TryGetValue(session.RoomKey, out List<SocketSession> members))
                _teamRooms[session.RoomKey] = members = new List<SocketSession>();
            members.Remove(session);
            members.Add(session);
            NotifyTeamRoom(session.RoomKey, session);
            return Reply(new JObject());
        }

        private JObject StartTeamMatching(SocketSession session, JToken param)
        {
            List<SocketSession> room = TeamRoom(session.RoomKey);
            if (room.FirstOrDefault() != session || _queue.Any(x => x.Party.Contains(session)))
                return Refuse(UNSUPPORTED, "only the host starts");
            // The party waits in the team queue together; its room stays for its chat until the match is made.
            _queue.Add(new Waiter { Session = session, Party = room, PlayMode = MatchState.TEAM, Difficulty = (int?)param["difficulty"] ?? 0 });
            foreach (SocketSession member in room)
                Tell(member, session, "MatchingStart", null);
            FormMatches(session);
            return Reply(new JObject());
        }

        // A player leaves the queue; a party waiting with it stops waiting, and its others are told who broke it off.
        private void LeaveQueue(SocketSession session, SocketSession requester)
        {
            foreach (Waiter waiter in _queue.Where(x => x.Party.Contains(session)).ToList())
            {
                _queue.Remove(waiter);
                foreach (SocketSession member in waiter.Party.Where(x => x != session))
                    Tell(member, requester, "MatchingBreak", new JObject { ["nickname"] = session.Account?.nickname, ["matchingStart"] = true });
            }
        }

        private List<SocketSession> TeamRoom(string roomKey)
        {
            if (roomKey == null || !_teamRooms.TryGetValue(roomKey, out List<SocketSession> members))
                return new List<SocketSession>();
            members.RemoveAll(x => x.RoomKey != roomKey);
            return members.ToList();
        }

        private void NotifyTeamRoom(string roomKey, SocketSession requester)
        {
            List<SocketSession> room = TeamRoom(roomKey);
            var users = new JArray(room.Select((x, i) => new JObject
            {
                ["userNum"] = x.Account?.userNum, ["nickname"] = x.Account?.nickname, ["rankPoint"] = x.Account?.leaguePoint, ["isHost"] = i == 0
            }));
            foreach (SocketSession member in room)
                Tell(member, requester, "MatchingWaiting", new JObject { ["roomKey"] = roomKey, ["matchingUserList"] = users });
        }

        private List<string> Banned(string roomKey)
        {
            if (!_banned.TryGetValue(roomKey, out List<string> banned))
                _banned[roomKey] = banned = new List<string>();
            return banned;
        }

        private MatchState NewMatch(int playMode, bool queue)
        {
            var match = new MatchState { RoomKey = (++_lastRoom).ToString(), PlayMode = playMode, Queue = queue, ItemRow = x => _server.Api.GameRow("item", "code", x),
                MasteryRanks = _server.Api.GameTable("masteryRank") };
            _matches[match.RoomKey] = match;
            return match;
        }

        private MatchPlayer SeatAccount(MatchState match, Account account, int teamNumber = 0)
        {
            JToken character = account.ActiveCharacter();
            MatchPlayer player = match.Seat(account, character, _server.Api.CharacterRow((int)character["characterClass"]), account.userNum, account.nickname, teamNumber);
            player.PotentialSkillId = account.activatedPotentialSkillId;
            _server.Api.StartKit(match, player);
            player.Boosters = account.battleGoods.Where(x => (string)x["goodsType"] == "BOOSTER").Select(x => (string)x["subType"]).ToList();
            player.SupplyBoxes = account.battleGoods.Where(x => (string)x["goodsType"] == "SUPPLY_BOX").Select(x => (string)x["subType"]).ToList();
            player.PerkIds = account.battlePerks;
            account.battleGoods = new List<JToken>();
            player.FieldType = StartField(match);
            account.match = match;
            return player;
        }

        // An AI player on one of the game's characters, in turn.
        private MatchPlayer SeatAI(MatchState match)
        {
            int ai = match.Players.Count(x => x.IsAI) + 1;
            JToken row = _server.Api.CharacterRow(0, ai);
            var character = new JObject
            {
                ["characterNum"] = 0, ["characterClass"] = row?["characterClass"], ["characterGrade"] = 1, ["characterStatus"] = "NORMAL", ["league"] = "MOUSE1"
            };
            MatchPlayer player = match.Seat(null, character, row, -ai, "AI_" + ai);
            player.FieldType = StartField(match);
            _server.Api.StartKit(match, player);
            return player;
        }

        // The players start spread over the areas of the match's map (those its restriction closes) but the POW camp.
        private int StartField(MatchState match)
        {
            List<int> fields = _server.Api.FieldCodes().Intersect(_server.Api.Restriction()?["closeOrder"]?.Values<int>() ?? Enumerable.Empty<int>()).Except(new[] { POWCAMP }).ToList();
            return fields.Count == 0 ? 0 : fields[(match.Players.Count - 1) % fields.Count];
        }

        // A private room: its host makes it, others join with its code.
        private JObject CreateRoom(SocketSession session, JToken param)
        {
            Account account = SeatedAccount(session, (string)param["battleSeatKey"]);
            if (account == null)
                return Refuse(UNSUPPORTED, "no seat");
            MatchState match = NewMatch((int?)param["playMode"] ?? (int?)param["readyRoom"]?["playMode"] ?? MatchState.NORMAL, false);
            JToken option = SeatOption((string)param["battleSeatKey"]);
            MatchPlayer host = SeatAccount(match, account);
            host.Host = true;
            if ((bool?)option?["useObserver"] ?? false)
                match.ObserverUserNum = account.userNum;
            Attach(session, match, host);
            return Reply(RoomInfo(match, session.Player));
        }

        private JObject JoinRoom(SocketSession session, JToken param)
        {
            Account account = SeatedAccount(session, (string)param["battleSeatKey"]);
            MatchState match = FindMatch((string)param["roomKey"]);
            if (account == null || match == null || match.Queue || match.Started)
                return Refuse(NO_ROOM_EXISTS, "no such room");
            if (Banned(match.RoomKey).Contains(account.nickname))
                return Refuse(NO_JOIN_AGAIN, "banned from the room");
            if (match.Players.Count >= ROOM_SIZE)
                return Refuse(ROOM_IS_FULL, "the room is full");
            MatchPlayer player = match.Player(account.userNum) ?? SeatAccount(match, account);
            foreach (SocketSession member in Room(match))
                member.Notify("userJoin", Joined(player)).Wait();
            Attach(session, match, player);
            return Reply(RoomInfo(match, player));
        }

        // A room the queue made: each player joins it, and the match starts for it at once. Its list holds every player the
        // queue seated, and those who joined before were told the start and are past the waiting room: no one is told the join.
        private JObject JoinMatchedRoom(SocketSession session, JToken param)
        {
            session.Account = _server.Api.Find((long?)param["userNum"] ?? 0);
            MatchState match = FindMatch((string)param["roomKey"]);
            MatchPlayer player = match?.Player(session.Account?.userNum ?? 0);
            if (player == null || match.Ended)
                return Refuse(CANNOT_FIND_ROOM, "no such match");
            Attach(session, match, player);
            JObject info = RoomInfo(match, player);
            info["myTeamNumber"] = player.TeamNumber;
            info["battleMode"] = match.PlayMode;
            match.Started = true;
            session.NotifyAfterReply("startGame", StartInfo(match, player));
            return Reply(info);
        }

        // The host starts the room: each player is told the match it is in.
        private void StartMatch(MatchState match, SocketSession requester)
        {
            match.Started = true;
            SocketSession observer = StartObserve(match, requester);
            foreach (SocketSession member in Room(match).Where(x => x != observer))
                Tell(member, requester, "startGame", StartInfo(match, member.Player));
        }

        // A player leaves a room before its match: the others see it go; when the host goes, the room breaks up.
        private void Leave(MatchState match, MatchPlayer player, SocketSession requester)
        {
            match.Players.Remove(player);
            if (player.Account != null)
                player.Account.match = null;
            foreach (SocketSession member in Room(match).Where(x => x.Player != player))
                Tell(member, requester, player.Host ? "userBaned" : "userLeft", player.Host ? null : Joined(player));
            SocketSession gone = Room(match).FirstOrDefault(x => x.Player == player);
            if (gone != null && gone != requester)
                gone.Notify("userBaned", null).Wait();
            if (player.Host)
                _matches.Remove(match.RoomKey);
        }

        // A player is out of the match (gave up or died): it takes the lowest place left, and the last one standing wins.
        private void Out(MatchState match, MatchPlayer player, SocketSession requester, JObject deadReason)
        {
            player.Rank = match.Alive.Count();
            player.Dead = true;
            player.OutAt = DateTime.UtcNow;
            player.DeadReason = deadReason;
            player.Health = 0;
            TeamOut(match, player, requester);
            if (match.PlayMode == MatchState.SCENARIO && !player.IsAI)
                return;   // practice: the player stands again when its client asks (reviveForPractice)
            // A match with humans ends when none of them stands (or comes back); a match of AI players alone, when it is won.
            match.Ended = match.Players.Any(x => !x.IsAI) && !match.Alive.Any(x => !x.IsAI) && !match.Players.Any(x => x.ComesBack && !x.IsAI);
            Won(match, requester);
        }

        // The last one standing (or the last team, or the team that reached the goal) wins: the match ends, and its winners
        // and its observer are told.
        private void Won(MatchState match, SocketSession requester)
        {
            List<MatchPlayer> alive = match.Alive.ToList();
            int goal = match.IsTeamMode ? new[] { 1, 2 }.FirstOrDefault(x => match.Score(x) >= TEAM_GOAL) : 0;
            if (goal != 0)
            {
                // the other team's players still standing take the places after the winners
                foreach (MatchPlayer loser in alive.Where(x => x.TeamNumber != goal))
                    loser.Rank = match.Players.Count(x => x.TeamNumber == goal) + 1;
                alive = alive.Where(x => x.TeamNumber == goal).ToList();
            }
            else if (alive.Count > 1 && !(match.IsTeamMode && alive.All(x => x.TeamNumber == alive[0].TeamNumber)))
                return;
            match.Ended = true;
            foreach (MatchPlayer standing in match.Alive)
                standing.OutAt = DateTime.UtcNow;
            // every player of the winning team wins, one down waiting to come back too
            foreach (MatchPlayer winner in match.IsTeamMode ? match.Players.Where(x => x.TeamNumber == alive.FirstOrDefault()?.TeamNumber) : alive)
                winner.Rank = 1;
            bool told = false;
            TeamEnd(match, alive, requester, ref told);
            foreach (SocketSession member in Room(match).Where(x => alive.Contains(x.Player) && !told))
                Tell(member, requester, "win", new JObject { ["userNick"] = member.Player.Nickname });
            ObserveEnd(match, alive);
        }

        private void Attach(SocketSession session, MatchState match, MatchPlayer player)
        {
            session.Match = match;
            session.Player = player;
            session.Account = player.Account ?? session.Account;
            session.RoomKey = match.RoomKey;
            session.FieldType = player.FieldType;
        }

        private void Detach(SocketSession session)
        {
            session.Match = null;
            session.Player = null;
            session.RoomKey = null;
        }

        // A socket that closes leaves the queue and the team room it was in.
        private void Closed(SocketSession session)
        {
            LeaveQueue(session, null);
            if (session.Kind == SocketKind.Matching && session.RoomKey != null)
            {
                string roomKey = session.RoomKey;
                session.RoomKey = null;
                NotifyTeamRoom(roomKey, null);
            }
        }

        // The clients in a match's room.
        private List<SocketSession> Room(MatchState match)
        {
            return match == null ? new List<SocketSession>() : Sessions(x => x.Kind == SocketKind.Battle && x.Match == match);
        }

        // A notification to a member: the one who asked gets it after its answer.
        private static void Tell(SocketSession member, SocketSession requester, string method, JToken param)
        {
            if (member == requester)
                member.NotifyAfterReply(method, param);
            else
                member.Notify(method, param).Wait();
        }

        private Account SeatedAccount(SocketSession session, string battleSeatKey)
        {
            if (battleSeatKey != null && Seats.TryGetValue(battleSeatKey, out Account seated))
                session.Account = seated;
            return session.Account;
        }

        private JToken SeatOption(string battleSeatKey)
        {
            return battleSeatKey != null && SeatOptions.TryGetValue(battleSeatKey, out JToken option) ? option : null;
        }

        // A player's character as the waiting room lists it.
        private static JObject Listed(MatchPlayer player)
        {
            JObject character = (JObject)player.Character.DeepClone();
            character["teamNumber"] = player.TeamNumber;
            character["host"] = player.Host;
            return character;
        }

        private static JObject Joined(MatchPlayer player)
        {
            return new JObject { ["character"] = Listed(player), ["perkIdList"] = new JArray(player.PerkIds), ["titleCode"] = 0 };
        }

        private JObject RoomInfo(MatchState match, MatchPlayer me)
        {
            MatchPlayer observer = match.Player(match.ObserverUserNum);
            return new JObject
            {
                ["roomKey"] = match.RoomKey, ["characters"] = new JArray(match.Players.Select(Listed)),
                ["observerNickName"] = observer?.Nickname, ["observerUserNum"] = match.ObserverUserNum,
                ["userPerkListMap"] = new JObject(match.Players.Select(x => new JProperty(x.UserNum.ToString(), new JArray(x.PerkIds)))),
                ["userTitleListMap"] = new JObject()
            };
        }

        // What startGame (and a rejoin) tells a player: the mode, its character and where it stands, every player in the
        // match, the areas the restriction closes first.
        private JObject StartInfo(MatchState match, MatchPlayer player)
        {
            JObject info = Restrictions(match);
            info.Merge(new JObject
            {
                ["mode"] = match.PlayMode, ["userNum"] = player.UserNum, ["userNick"] = player.Nickname, ["teamNumber"] = player.TeamNumber,
                ["fieldCharacter"] = player.FieldCharacter(), ["fieldType"] = player.FieldType,
                ["allInformations"] = match.Informations(player),
                ["averageLeague"] = "MOUSE1", ["memoryItemSize"] = 5, ["observerRoom"] = match.ObserverUserNum != 0
            });
            TeamStart(match, player, info);
            return info;
        }
    }
}
