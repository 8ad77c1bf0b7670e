// Stand-in for the BlackSurvival game server: the players of a match among themselves. Whom a player mutes in the
// chat; in a team match its teammates' status, the team's bag, alerts and revival.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class MatchState
    {
        // A team's score: the deaths of the other team's players (team 1 is red, team 2 blue).
        public int Score(int teamNumber)
        {
            return Players.Where(x => x.TeamNumber != teamNumber).Sum(x => x.Deaths);
        }

        // What the player knows of the others (the start's allInformations): in a team match, its mates where they stand.
        public JArray Informations(MatchPlayer viewer)
        {
            var all = new JArray(Players.Where(x => x != viewer).Select(x => x.Information(viewer)));
            foreach (JObject mate in all.Where(x => IsTeamMode && (int)x["teamNumber"] == viewer.TeamNumber))
                mate["lastEncounteredFieldType"] = mate["currentFildType"];
            return all;
        }

        public IEnumerable<MatchPlayer> TeamOf(MatchPlayer player)
        {
            return Players.Where(x => x.TeamNumber == player.TeamNumber);
        }

        // The team's bag as the client's TeamInventory reads it: a box for each member, empty until it puts something in.
        public JObject TeamBag(MatchPlayer player)
        {
            return new JObject
            {
                ["items"] = new JArray(TeamOf(player).Select(x => new JObject
                {
                    ["userNum"] = x.UserNum, ["itemCode"] = x.Shared?.Item ?? 0, ["fieldItem"] = x.Shared?.ToJson()
                }))
            };
        }
    }

    public partial class MatchPlayer
    {
        public MatchItem Shared;           // what it put in its team's bag (its own box)
        public readonly List<JObject> Alerts = new List<JObject>();   // the alerts it sent its team
        public int Deaths;                 // how often it died in a team match
        public int Assists;                // the deaths of rivals it struck that a mate of its finished
        public readonly HashSet<MatchPlayer> StruckBy = new HashSet<MatchPlayer>();   // who struck it since it last came back
        public bool ComesBack;             // dead in a team match whose team stands: it is revived soon
        public int StayLeft;               // the checks a revived player may still stay in the underground passage

        // What a teammate's client keeps of it (TeamPlayer).
        public JObject TeamStatus()
        {
            return new JObject
            {
                ["nik"] = Nickname, ["unm"] = UserNum, ["ast"] = Character["activeCharacterSkinType"], ["chp"] = Health, ["mhp"] = MaxHealth,
                ["exp"] = Exp / 100f, ["lvl"] = Level, ["ftp"] = FieldType, ["wpt"] = System.Math.Max(0, System.Array.IndexOf(WeaponTypes, HeldWeaponType)), ["vgr"] = Grade(HeldWeaponType)
            };
        }
    }

    public partial class SocketHub
    {
        // The client's muteChat types.
        private const int MUTE = 1, UNMUTE = 2;
        // The client's BattleActionErrorType number of an empty team bag (a full bag, a missing item: as the search's).
        private const int NO_TEAM_ITEM_EXISTS = BATTLE_ERROR + 51;
        // In a team match a dead player whose team still stands comes back this long after, and its revival takes this long.
        public const int REVIVE_MS = 5000;
        private const float REVIVE_SECONDS = 3;
        // A team match's goal: the team whose score reaches it wins, as the client's score board shows it (20).
        public const int TEAM_GOAL = 20;
        // The dead of a team match are taken to the underground passage (the POW camp, the client's FieldType 24); a
        // revived player who stays there past its checks (the client asks every 3 seconds) dies of no action.
        private const int POWCAMP = 24, STAY_CHECKS = 6, DEAD_BY_NO_ACTION = 7;

        partial void TeamHandlers()
        {
            // Combat training (the scenario mode) is practice: a player who dies there asks to stand again.
            OnBattle("reviveForPractice", (s, p) =>
            {
                if (s.Player == null || s.Match.PlayMode != MatchState.SCENARIO)
                    return Refuse(UNSUPPORTED, "not in combat training");
                return Reply(Revived(s.Match, s.Player, s));
            });
            OnBattle("checkNoMove", (s, p) =>
            {
                if (s.Player == null || s.Player.Dead || !s.Match.IsTeamMode)
                    return Refuse(UNSUPPORTED, "not in a team match");
                if (s.Player.FieldType == POWCAMP && s.Player.StayLeft > 0 && --s.Player.StayLeft == 0)
                    Die(s.Match, s.Player, DEAD_BY_NO_ACTION, s);
                return Reply(new JObject { ["remainCount"] = s.Player.StayLeft });
            });
            OnBattle("muteChat", (s, p) =>
            {
                string nickname = (string)p["nickname"];
                if (s.Player == null || !s.Match.Players.Any(x => x.Nickname == nickname && x != s.Player) || !new[] { MUTE, UNMUTE }.Contains((int?)p["type"] ?? 0))
                    return Refuse(UNSUPPORTED, "no such player to mute");
                if ((int)p["type"] == MUTE)
                    s.Player.Muted.Add(nickname);
                else
                    s.Player.Muted.Remove(nickname);
                return Reply(new JObject());
            });
            OnBattle("updateTeamStatus", (s, p) =>
            {
                if (s.Player == null || !s.Match.IsTeamMode || !s.Match.Playing)   // a dead player's status too (its health gone)
                    return Refuse(UNSUPPORTED, "not in a team match");
                TellTeam(s, false, "updateTeamPlayer", new JObject { ["teamPlayers"] = new JArray(s.Player.TeamStatus()) });
                return Reply(new JObject());
            });
            OnBattle("uploadTeamItem", (s, p) =>
            {
                MatchItem item = InTeam(s) ? s.Player.Inventory.FirstOrDefault(x => x.Code == (string)p["fieldItemCode"]) : null;
                int filled = item == null || s.Player.Shared == null ? 0 : Filled(s.Player.Shared, item);
                if (item == null || (s.Player.Shared != null && filled == 0))
                    return Refuse(NO_ITEM_EXISTS, "no such item to share");
                // The box's stack is filled up to the item's stack limit, the rest stays in the bag.
                if (s.Player.Shared == null)
                    s.Player.Shared = item;
                s.Player.Shared.Quantity += filled;
                if ((item.Quantity -= filled) == 0 || s.Player.Shared == item)
                    s.Player.Inventory.Remove(item);
                return TeamBagChanged(s);
            });
            OnBattle("downloadTeamItem", (s, p) =>
            {
                MatchPlayer owner = InTeam(s) ? s.Match.TeamOf(s.Player).FirstOrDefault(x => x.Shared?.Code == (string)p["fieldItemCode"]) : null;
                if (owner == null)
                    return Refuse(NO_TEAM_ITEM_EXISTS, "no such item in the team's bag");
                if (!Bag(s.Player, owner.Shared))
                    return Refuse(INVENTORY_IS_FULL, "the bag is full");
                owner.Shared = null;
                return TeamBagChanged(s);
            });
            OnBattle("teamAlert", (s, p) =>
            {
                if (!InTeam(s))
                    return Refuse(UNSUPPORTED, "not in a team match");
                var alert = new JObject
                {
                    ["alertType"] = (int?)p["alertType"] ?? 0, ["nickName"] = s.Player.Nickname, ["activeSkinType"] = s.Player.Character["activeCharacterSkinType"],
                    ["fieldType"] = s.Player.FieldType, ["option1"] = (int?)p["option1"] ?? 0, ["option2"] = (string)p["option2"]
                };
                s.Player.Alerts.Add(alert);
                TellTeam(s, false, "alertTeam", alert);
                return Reply(new JObject());
            });
        }

        private static bool InTeam(SocketSession session)
        {
            return session.Player != null && !session.Player.Dead && session.Match.IsTeamMode && session.Match.Playing;
        }

        // Each client of the player's team (the player's own too, after its answer) is told.
        private void TellTeam(SocketSession session, bool self, string method, JToken param)
        {
            foreach (SocketSession member in Room(session.Match).Where(x => x.Player != null && x.Player.TeamNumber == session.Player.TeamNumber && (self || x != session)))
                Tell(member, session, method, param);
        }

        private JObject TeamBagChanged(SocketSession session)
        {
            TellTeam(session, true, "updateTeamInventory", new JObject { ["teamInventory"] = session.Match.TeamBag(session.Player) });
            return Reply(new JObject { ["me"] = Me(session) });
        }

        // A player out of a team match scores for the other team, and its killer's mates who struck it since it came back
        // assist: every client is told the score and what it knows of the others, their counts with it.
        // While its team stands, the player comes back after a while.
        partial void TeamOut(MatchState match, MatchPlayer player, SocketSession requester)
        {
            if (!match.IsTeamMode)
                return;
            player.Deaths++;
            if (player.Killer is MatchPlayer killer)
                foreach (MatchPlayer mate in player.StruckBy.Where(x => x != killer && x.TeamNumber == killer.TeamNumber))
                    mate.Assists++;
            var score = new JObject { ["scoreRed"] = match.Score(1), ["scoreBlue"] = match.Score(2) };
            foreach (SocketSession member in Room(match))
            {
                Tell(member, requester, "updateTeamScore", score);
                if (member.Player != null)
                    Tell(member, requester, "informationAll", new JObject { ["enemyInfomationList"] = match.Informations(member.Player) });
            }
            if (!match.Alive.Any(x => x.TeamNumber == player.TeamNumber && x != player))
                return;
            player.ComesBack = true;
            if (_server.Api.Field(POWCAMP) != null)
                player.FieldType = POWCAMP;
            Timer revive = null;
            revive = new Timer(_ =>
            {
                revive.Dispose();
                lock (_gate)
                    if (!_closed && !match.Ended && player.Dead)
                        Revive(match, player);
            }, null, REVIVE_MS, Timeout.Infinite);
        }

        // The player is back on its feet in the area it was taken to, and its client is told.
        private void Revive(MatchState match, MatchPlayer player)
        {
            SocketSession session = Room(match).FirstOrDefault(x => x.Player == player);
            JObject revived = Revived(match, player, session);
            revived["reviveTime"] = REVIVE_SECONDS;
            session?.Notify("revive", revived).Wait();
            // what it knows of the others: the counts told while it was down went unheard
            session?.Notify("informationAll", new JObject { ["enemyInfomationList"] = match.Informations(player) }).Wait();
        }

        // A dead player stands again with full health, in an open area; what its client is told of it and the map (a
        // player already standing is told where it is).
        private JObject Revived(MatchState match, MatchPlayer player, SocketSession session)
        {
            if (player.Dead)
            {
                player.Dead = player.ComesBack = false;
                player.Rank = 0;
                player.DeadReason = null;
                player.Killer = null;
                player.StruckBy.Clear();
                player.Health = player.MaxHealth;
                player.StayLeft = STAY_CHECKS;
                if (match.Restricted.Contains(player.FieldType))
                    player.FieldType = _server.Api.FieldCodes().FirstOrDefault(x => !match.Restricted.Contains(x));
            }
            if (session != null)
                session.FieldType = player.FieldType;
            JObject revived = Restrictions(match);
            revived.Merge(new JObject { ["me"] = player.FieldCharacter(), ["fieldType"] = player.FieldType, ["isNight"] = false, ["skillEffects"] = new JArray() });
            return revived;
        }

        // A team match ends when one team is left or reaches the goal: every client is told which team won (none: -1) and
        // the score.
        partial void TeamEnd(MatchState match, List<MatchPlayer> alive, SocketSession requester, ref bool told)
        {
            if (!match.IsTeamMode)
                return;
            told = true;
            var end = new JObject { ["winTeamNumber"] = alive.FirstOrDefault()?.TeamNumber ?? -1, ["scoreRed"] = match.Score(1), ["scoreBlue"] = match.Score(2) };
            foreach (SocketSession member in Room(match))
                Tell(member, requester, "winTeam", end);
        }

        // What a team match's start adds for a player: its team's bag, the score.
        partial void TeamStart(MatchState match, MatchPlayer player, JObject info)
        {
            if (!match.IsTeamMode)
                return;
            info["teamInven"] = match.TeamBag(player);
            info["scoreRed"] = match.Score(1);
            info["scoreBlue"] = match.Score(2);
        }
    }
}
