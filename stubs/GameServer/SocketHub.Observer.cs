// Stand-in for the BlackSurvival game server: observer rooms. The host of a room made with useObserver watches instead
// of playing: when the room starts it leaves the players and is told startObserve (every player, where each stands,
// the areas the restriction closes), and from then on asks observerLog for what happened since it last asked. What it
// is shown follows the match state: the moves, numbers and deaths the other requests make, the hits and kills of each
// fight between players (a player's attack as an AI's), and the AI players' turns.
// While no human plays, the AI players act on a timer from the time the observer starts watching (search, move towards
// a rival, fight it to the death as a player's attack does) until one stands; the observer is told who won. The map the
// observer sees follows the match too: the wild animals where they stand and those killed, the traps set and gone off,
// the noise of each fight (a gunshot when a gun strikes) and each step of the restriction. An observer who comes back
// while the room plays (reJoinRoom) is told the match as it stands, its kill counts as before the log, and reads its log
// from the start.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class SocketHub
    {
        // How often the AI players of a match no human plays take their turn.
        public const int AI_TURN_MS = 600;

        // What an observed match has shown: its actions in order (time in ms from its start) and each player as last shown.
        private class Observation
        {
            public DateTime Start;
            public readonly List<JObject> Actions = new List<JObject>();
            public readonly Dictionary<MatchPlayer, JObject> Shown = new Dictionary<MatchPlayer, JObject>();
            public readonly HashSet<MatchPlayer> Searched = new HashSet<MatchPlayer>();
            public readonly Dictionary<SocketSession, int> Read = new Dictionary<SocketSession, int>();
            public Timer Turns;
            public string Winner;              // once the match is won
            public readonly HashSet<SocketSession> Told = new HashSet<SocketSession>();
            public int Step;                   // the restriction step last shown
            public readonly HashSet<MatchTrap> Traps = new HashSet<MatchTrap>();
            public readonly HashSet<MatchMonster> Killed = new HashSet<MatchMonster>();
        }

        // The client's FieldSoundType numbers of a fight's noise.
        private const int GUN_SOUND = 1, NOISY_SOUND = 2;

        private readonly Dictionary<MatchState, Observation> _observations = new Dictionary<MatchState, Observation>();

        partial void ObserverHandlers()
        {
            OnBattle("observerLog", (s, p) =>
            {
                MatchState match = s.Match;
                if (match == null || !_observations.TryGetValue(match, out Observation seen))
                    return Refuse(UNSUPPORTED, "not observing a match");
                if (seen.Turns == null)
                    seen.Turns = new Timer(_ =>
                    {
                        lock (_gate)
                            if (!_closed)
                                AITurns(match, seen);
                            else
                                seen.Turns.Dispose();
                    }, null, AI_TURN_MS, AI_TURN_MS);
                Follow(match, seen);
                seen.Read.TryGetValue(s, out int read);
                seen.Read[s] = seen.Actions.Count;
                if (seen.Winner != null && seen.Told.Add(s))
                    s.NotifyAfterReply("win", new JObject { ["userNick"] = seen.Winner });
                return Reply(new JObject
                {
                    ["battleActionList"] = new JArray(seen.Actions.Skip(read)), ["moreData"] = false,
                    ["startDtm"] = Microseconds(seen.Start), ["curDtm"] = Microseconds(DateTime.UtcNow)
                });
            });
        }

        // The room starts: its observer leaves the players and is told the match it watches. A match no one must get
        // ready for (its players all AI) begins at once, and its AI players start their turns. The observer's session, or null.
        private SocketSession StartObserve(MatchState match, SocketSession requester)
        {
            SocketSession observer = Room(match).FirstOrDefault(x => x.Player != null && x.Player.UserNum == match.ObserverUserNum);
            if (match.ObserverUserNum == 0 || observer == null)
                return null;
            match.Players.Remove(observer.Player);
            match.Observer = observer.Player;
            observer.Player.Dead = true;       // out of the play: leaving does not end anyone's match
            var seen = new Observation { Start = DateTime.UtcNow };
            _observations[match] = seen;
            Record(seen, "GAME_START", null);
            JObject info = ObserveInfo(match);
            seen.Step = match.RestrictionStep;
            Follow(match, seen);
            Tell(observer, requester, "startObserve", info);
            if (match.Players.All(x => x.IsAI))
            {
                match.Playing = true;
                Tell(observer, requester, "readyGame", null);
            }
            return observer;
        }

        // The match is won: the AI players stop, and the observer is told who stands once its log reaches the end.
        private void ObserveEnd(MatchState match, List<MatchPlayer> winners)
        {
            if (!_observations.TryGetValue(match, out Observation seen))
                return;
            seen.Turns?.Dispose();
            Follow(match, seen);
            seen.Winner = winners.FirstOrDefault()?.Nickname ?? string.Empty;
        }

        // What startObserve tells: the mode, the areas (closed, closing next), where the wild animals stand (one area a
        // kind) and every player as the observer sees them. An observer who comes back reads the log from the start, which
        // counts each kill again: the kills it is told are those before the log.
        private JObject ObserveInfo(MatchState match)
        {
            JObject info = Restrictions(match);
            _observations.TryGetValue(match, out Observation seen);
            info.Merge(new JObject
            {
                ["mode"] = match.PlayMode, ["observer"] = true, ["observerRoom"] = true,
                ["monsterLocation"] = new JObject(Monsters(match).Where(x => !x.Dead).GroupBy(x => x.Class)
                    .Select(x => new JProperty(x.Key.ToString(), x.First().FieldType))),
                ["observerPlayers"] = new JArray(match.Players.Select(x =>
                {
                    JObject player = Observed(x);
                    player["ckc"] = x.Kills - (seen?.Actions.Count(a => (string)a["battleActionType"] == "KILL_CHARACTER" && a["enemyInfoList"] != null
                        && (long?)a["myInfo"]?["userNum"] == x.UserNum) ?? 0);
                    return player;
                }))
            });
            return info;
        }

        // A player as the observer knows it (the client's PlayerInformation).
        private JObject Observed(MatchPlayer player)
        {
            JObject character = player.FieldCharacter();
            return new JObject
            {
                ["unm"] = player.UserNum, ["unn"] = player.Nickname, ["cls"] = player.CharacterClass, ["ast"] = player.Character["activeCharacterSkinType"],
                ["tnm"] = player.TeamNumber, ["cha"] = player.AbilityNow(), ["ivn"] = character["inventory"], ["eqp"] = character["equipments"],
                ["cto"] = player.Offence, ["ctd"] = player.Defence, ["cft"] = player.FieldType, ["ded"] = player.Dead, ["ckc"] = player.Kills,
                ["mkc"] = player.MonsterKills, ["sbl"] = character["skillStatusList"], ["wvg"] = Masteries(player), ["pkl"] = new JArray(player.PerkIds)
            };
        }

        // The player's weapon masteries with their rank (the client's FamiliarityStatus), the weapon in hand's among them.
        public JArray Masteries(MatchPlayer player)
        {
            return new JArray(player.FamiliarTypes.Append(player.HeldWeaponType).Distinct().Select(type =>
            {
                JObject mastery = player.Mastery(type);
                mastery["masteryRank"] = player.MasteryRank(type)?["masteryId"] ?? 0;
                return mastery;
            }));
        }

        // What changed in the match since the observer was last shown it: a step of the restriction; a move, new numbers,
        // a death with its reason; a trap set or gone off, an animal killed.
        private void Follow(MatchState match, Observation seen)
        {
            if (seen.Step != match.RestrictionStep)
            {
                seen.Step = match.RestrictionStep;
                Record(seen, "RESTRICT_FIELD", null, x => x["restrictInfoSet"] = new JObject
                {
                    ["warnFieldList"] = new JArray(match.WillRestrict), ["banFieldList"] = new JArray(match.Restricted),
                    ["remainRestrictionCounts"] = new JObject(), ["fieldRestrictRemainSec"] = RemainSec(match)
                });
            }
            foreach (MatchPlayer player in match.Players)
            {
                JObject now = Observed(player);
                seen.Shown.TryGetValue(player, out JObject before);
                seen.Shown[player] = now;
                if (before == null)
                    continue;
                if ((int)before["cft"] != player.FieldType)
                    Record(seen, "SHIFT_FIELD", player, x => x["fieldType"] = player.FieldType);
                if (!JToken.DeepEquals(before["cha"], now["cha"]) || !JToken.DeepEquals(before["ivn"], now["ivn"]) || !JToken.DeepEquals(before["eqp"], now["eqp"]))
                    Record(seen, "UPDATE_STATUS", player, x => x["updateInfoSet"] = Numbers(player));
                if (!(bool)before["ded"] && player.Dead)
                    Record(seen, "KILL_CHARACTER", player, x => { x["fieldType"] = player.FieldType; x["Param1"] = player.DeadReason?["drt"] ?? 0; });
            }
            foreach (MatchTrap trap in match.Traps.Where(seen.Traps.Add).ToList())
                Record(seen, "ITEM_USE", trap.Owner, x => { x["fieldType"] = trap.FieldType; x["Param1"] = trap.Item.Item; });
            foreach (MatchTrap trap in seen.Traps.Where(x => !match.Traps.Contains(x)).ToList())
            {
                // It went off on the one who came into its area: found as a search finds a trap.
                seen.Traps.Remove(trap);
                MatchPlayer caught = match.Players.FirstOrDefault(x => x.FieldType == trap.FieldType && x != trap.Owner);
                Record(seen, "SEARCH", caught, x =>
                {
                    x["fieldType"] = trap.FieldType; x["subParam1"] = "TRAP"; x["Param2"] = trap.Item.Item;
                    x["damage"] = (float?)GameRow("item", "code", trap.Item.Item)?["activePoint"] ?? 0;
                });
            }
            foreach (MatchMonster monster in match.Monsters.Where(x => x.Dead && seen.Killed.Add(x)).ToList())
                Record(seen, "KILL_MONSTER", match.Players.FirstOrDefault(x => x.Nickname == monster.Killer), x =>
                {
                    x["fieldType"] = monster.FieldType;
                    x["enemyInfoList"] = new JArray(new JObject { ["monsterClass"] = monster.Class });
                });
        }

        // A fight in an observed match is heard in its area: a gunshot when a gun strikes, else noise. What came before it (a
        // move into the area) is shown first.
        private void Heard(MatchState match, int field, string weaponType)
        {
            if (match == null || !_observations.TryGetValue(match, out Observation seen))
                return;
            Follow(match, seen);
            Record(seen, "FIELD_SOUND", null, x => { x["fieldType"] = field; x["Param1"] = weaponType == "GUN" ? GUN_SOUND : NOISY_SOUND; });
        }

        // The client's UpdateInfoSet: a player's numbers, weapon, equipment and bag.
        private JObject Numbers(MatchPlayer player)
        {
            string weapon = player.HeldWeaponType;
            JObject numbers = player.AbilityNow();
            numbers["weaponType"] = weapon;
            numbers["veteranGrade"] = player.MasteryRank(weapon)?["grade"] ?? "NONE";
            numbers["equipmentItems"] = new JArray(player.Equipment.Values.Select(x => x.ToJson()));
            numbers["inventoryItems"] = new JArray(player.Inventory.Select(x => x.ToJson()));
            return numbers;
        }

        private static void Record(Observation seen, string type, MatchPlayer player, Action<JObject> fill = null)
        {
            var action = new JObject { ["time"] = (long)(DateTime.UtcNow - seen.Start).TotalMilliseconds, ["battleActionType"] = type };
            if (player != null)
                action["myInfo"] = new JObject { ["userNum"] = player.UserNum };
            fill?.Invoke(action);
            seen.Actions.Add(action);
        }

        // The AI players' turn, while no human plays: each fights a rival in its area, else searches the area once,
        // else moves towards the nearest rival.
        private void AITurns(MatchState match, Observation seen)
        {
            if (!match.Playing || seen.Winner != null || match.Alive.Any(x => !x.IsAI))
                return;
            Won(match, null);    // one left standing (a room of one AI player) has won
            foreach (MatchPlayer ai in match.Alive.ToList())
            {
                if (ai.Dead || match.Alive.Count() < 2)
                    continue;
                MatchPlayer rival = match.Alive.FirstOrDefault(x => x != ai && x.FieldType == ai.FieldType && !(match.IsTeamMode && x.TeamNumber == ai.TeamNumber));
                if (rival != null)
                    Fight(match, ai, rival);
                else if (seen.Searched.Add(ai))
                {
                    ai.AddExp(10);
                    Record(seen, "SEARCH", ai, x => { x["fieldType"] = ai.FieldType; x["subParam1"] = "EXP_ACQUISITION"; });
                }
                else
                {
                    ai.FieldType = Towards(ai.FieldType, match.Alive.Where(x => x != ai).Select(x => x.FieldType).ToList());
                    seen.Searched.Remove(ai);
                }
                Follow(match, seen);
            }
        }

        // The AI strikes its rival as a player's attack does, and the rival strikes back if it lives; a killed player is out.
        private void Fight(MatchState match, MatchPlayer attacker, MatchPlayer defender)
        {
            Heard(match, attacker.FieldType, attacker.HeldWeaponType);
            foreach (MatchPlayer[] side in new[] { new[] { attacker, defender }, new[] { defender, attacker } })
            {
                JObject blow = Blow(side[0], side[1], null, 0);
                Struck(match, side[0], side[1], blow);
                if ((string)blow["frt"] != "DEAD")
                    continue;
                Kill(match, side[1], side[0], null);
                return;
            }
        }

        // A blow of one player on another (an AI's or a player's attack, or the blow back): a kill counts to the striker, and
        // an observed match records the hit and the kill with the striker and the one it struck.
        private void Struck(MatchState match, MatchPlayer attacker, MatchPlayer defender, JObject blow)
        {
            bool killed = (string)blow["frt"] == "DEAD";
            defender.StruckBy.Add(attacker);
            if (killed)
                attacker.Kills++;
            if (!_observations.TryGetValue(match, out Observation seen))
                return;
            foreach (string type in killed ? new[] { "PLAYER_HIT", "KILL_CHARACTER" } : new[] { "PLAYER_HIT" })
                Record(seen, type, attacker, x =>
                {
                    x["fieldType"] = attacker.FieldType;
                    x["enemyInfoList"] = new JArray(new JObject { ["userNum"] = defender.UserNum });
                    if (type == "PLAYER_HIT")
                        x["damage"] = blow["tdm"];
                });
        }

        // The near area on the way to the nearest of the targets' areas.
        private int Towards(int from, List<int> targets)
        {
            var paths = new Dictionary<int, int> { [from] = from };
            var queue = new Queue<int>(new[] { from });
            while (queue.Count > 0)
            {
                int at = queue.Dequeue();
                if (at != from && targets.Contains(at))
                {
                    while (paths[at] != from)
                        at = paths[at];
                    return at;
                }
                foreach (int near in _server.Api.Field(at)?["nearField"]?.Values<int>() ?? Enumerable.Empty<int>())
                    if (!paths.ContainsKey(near))
                    {
                        paths[near] = at;
                        queue.Enqueue(near);
                    }
            }
            return from;
        }

        private static long Microseconds(DateTime time)
        {
            return (time.Ticks - DateTime.UnixEpoch.Ticks) / 10;
        }
    }
}
