// Stand-in for the BlackSurvival game server: hacking the lab's system. A search in the laboratory by a player who
// carries the system passcode finds the lab's terminal; entering the passcode there shuts the system down on every
// other player (the player wins). A laptop's hack is checked before it starts and stops when the player calls it off.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class MatchPlayer
    {
        public bool Hacking;               // a laptop's hack under way
    }

    public partial class SocketHub
    {
        // The client's item codes of the system passcode and the laptop, and its DeadReasonResult.Type of a shutdown.
        public const int SYSTEM_PASSCODE = 53004, LAPTOP = 53009;
        private const int SYSTEM_SHUTDOWN = 9;
        // The client's BattleActionErrorType numbers the refusals use.
        private const int ALREADY_HACKED = 1, NO_PASSCODE_EXISTS = 46;

        partial void HackHandlers()
        {
            Handler search = _battle.TryGetValue("startSearch", out Handler found) ? found : null;
            OnBattle("startSearch", (s, p) => Terminal(s) ?? search?.Invoke(s, p) ?? Reply(new JObject { ["me"] = Me(s), ["searchResultType"] = "NONE" }));
            OnBattle("enterPassCode", (s, p) =>
            {
                MatchItem passcode = AtTerminal(s) ? s.Player.Inventory.FirstOrDefault(x => x.Item == SYSTEM_PASSCODE) : null;
                if (passcode == null)
                    return Refuse(NO_PASSCODE_EXISTS, "no passcode at the lab's terminal");
                MatchState match = s.Match;
                MatchPlayer me = s.Player;
                me.Inventory.Remove(passcode);
                var reason = new JObject { ["drt"] = SYSTEM_SHUTDOWN };
                foreach (MatchPlayer other in match.Alive.Where(x => x != me && !(match.IsTeamMode && x.TeamNumber == me.TeamNumber)).ToList())
                {
                    var death = new JObject { ["nickname"] = other.Nickname, ["characterSkinType"] = other.Character["activeCharacterSkinType"], ["deadReasonResult"] = reason };
                    foreach (SocketSession member in Room(match))
                        Tell(member, s, "dead", member.Player == other ? new JObject { ["deadReasonResult"] = reason } : new JObject { ["deathInformations"] = new JArray(death) });
                    Out(match, other, s, SYSTEM_SHUTDOWN);
                }
                return Reply(new JObject());
            });
            OnBattle("checkHackStatus", (s, p) =>
            {
                if (s.Player == null || s.Player.Dead || !s.Match.Playing || !s.Player.Inventory.Any(x => x.Item == LAPTOP))
                    return Refuse(UNSUPPORTED, "no hack to start");
                if (s.Player.Hacking)
                    return Refuse(ALREADY_HACKED, "already hacking");
                return Reply(new JObject());
            });
            OnBattle("cancelHackingProgress", (s, p) =>
            {
                if (s.Player == null || !s.Player.Hacking)
                    return Refuse(UNSUPPORTED, "not hacking");
                s.Player.Hacking = false;
                return Reply(new JObject());
            });
        }

        // The laboratory, by its game data row.
        private int Lab()
        {
            return (int?)_server.Api.GameTable("fieldType").FirstOrDefault(x => (string)x["MapCode"] == "Laboratory")?["code"] ?? 0;
        }

        private bool AtTerminal(SocketSession session)
        {
            return session.Player != null && !session.Player.Dead && session.Match.Playing && session.Player.FieldType == Lab();
        }

        // A search at the lab's terminal with the passcode in the bag finds the terminal's clue.
        private JObject Terminal(SocketSession session)
        {
            if (!AtTerminal(session) || !session.Player.Inventory.Any(x => x.Item == SYSTEM_PASSCODE))
                return null;
            return Reply(new JObject { ["me"] = Me(session), ["searchResultType"] = "FIND_CLUE" });
        }
    }
}
