// Stand-in for the BlackSurvival game server: hacking the lab's system. A search in the laboratory by a player who
// carries the system passcode finds the lab's terminal; entering the passcode there shuts the system down on every
// other player (the player wins). A laptop hacks the system from the laboratory: once its hack has run its time the
// restricted areas open for everyone (the others are told it was hacked) and the restriction's schedule starts over;
// a hack called off or a system already hacked gives nothing.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class MatchState
    {
        public string HackedBy;            // who hacked the system with a laptop (the restrictions are lifted)
    }

    public partial class MatchPlayer
    {
        public DateTime? Hacking;          // when its laptop's hack began (null: none under way)
    }

    public partial class SocketHub
    {
        // The client's item codes of the system passcode and the laptop, and its DeadReasonResult.Type of a shutdown.
        public const int SYSTEM_PASSCODE = 53004, LAPTOP = 53009;
        private const int SYSTEM_SHUTDOWN = 9;
        // The client's BattleActionErrorType numbers the refusals use.
        private const int ALREADY_HACKED = BATTLE_ERROR + 1, NO_PASSCODE_EXISTS = BATTLE_ERROR + 46, ONLY_AVAILABLE_IN_LABORATORY = BATTLE_ERROR + 54;
        // How long a laptop's hack takes (the client's hacking casting time, less a frame's leeway).
        private static readonly TimeSpan HACK_TIME = TimeSpan.FromSeconds(4.5);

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
                ShutDown(s);
                return Reply(new JObject());
            });
            OnBattle("checkHackStatus", (s, p) =>
            {
                if (s.Player == null || s.Player.Dead || !s.Match.Playing || !s.Player.Inventory.Any(x => x.Item == LAPTOP))
                    return Refuse(UNSUPPORTED, "no laptop to hack with");
                if (!AtTerminal(s))
                    return Refuse(ONLY_AVAILABLE_IN_LABORATORY, "hacking is for the laboratory");
                return s.Match.HackedBy != null || s.Player.Hacking != null ? Refuse(ALREADY_HACKED, "already hacked") : Reply(new JObject());
            });
            Handler use = _battle.TryGetValue("useMyItem", out Handler item) ? item : null;
            OnBattle("useMyItem", (s, p) =>
            {
                if (s.Player?.Inventory.FirstOrDefault(x => x.Code == (string)p["fieldItemCode"])?.Item != LAPTOP)
                    return use?.Invoke(s, p) ?? Refuse(UNSUPPORTED, "no such item to use");
                if (!AtTerminal(s))
                    return Refuse(ONLY_AVAILABLE_IN_LABORATORY, "hacking is for the laboratory");
                bool free = s.Match.HackedBy == null && s.Player.Hacking == null;
                if (free)
                    s.Player.Hacking = DateTime.Now;
                return Reply(new JObject { ["me"] = Me(s), ["hackResult"] = free ? "SUCCESS" : "FAIL" });
            });
            OnBattle("unlockMap", (s, p) =>
            {
                if (s.Player?.Hacking == null || s.Player.Dead || DateTime.Now - s.Player.Hacking < HACK_TIME || s.Match.HackedBy != null)
                    return Refuse(UNSUPPORTED, "no hack done");
                s.Player.Hacking = null;
                s.Match.HackedBy = s.Player.Nickname;
                s.Match.Restricted.Clear();
                s.Match.WillRestrict.Clear();
                s.Match.RestrictionStep = 0;
                s.Match.NextRestriction = default(DateTime);
                var open = new JObject
                {
                    ["restrictedFieldTypes"] = new JArray(), ["willRestrictFieldTypes"] = new JArray(), ["remainRestrictionCounts"] = new JObject(),
                    ["restrictionFieldStep"] = 0, ["fieldRestrictRemainSec"] = _server.Api.Restriction()?["durations"]?.FirstOrDefault()
                };
                foreach (SocketSession member in Room(s.Match).Where(x => x != s))
                    member.Notify("hacked", open).Wait();
                return Reply(new JObject());
            });
            OnBattle("cancelHackingProgress", (s, p) =>
            {
                if (s.Player?.Hacking == null)
                    return Refuse(UNSUPPORTED, "not hacking");
                s.Player.Hacking = null;
                return Reply(new JObject());
            });
        }

        // The system shuts down on every rival of the player (in a team mode, every player of the other teams).
        private void ShutDown(SocketSession s)
        {
            MatchState match = s.Match;
            MatchPlayer me = s.Player;
            var reason = new JObject { ["drt"] = SYSTEM_SHUTDOWN };
            foreach (MatchPlayer other in match.Alive.Where(x => x != me && !(match.IsTeamMode && x.TeamNumber == me.TeamNumber)).ToList())
            {
                var death = new JObject { ["nickname"] = other.Nickname, ["characterSkinType"] = other.Character["activeCharacterSkinType"], ["deadReasonResult"] = reason };
                foreach (SocketSession member in Room(match))
                    Tell(member, s, "dead", member.Player == other ? new JObject { ["deadReasonResult"] = reason } : new JObject { ["deathInformations"] = new JArray(death) });
                Out(match, other, s, reason);
            }
        }

        // The laboratory, by its game data row (its cell on the island's map, E2).
        private int Lab()
        {
            return (int?)_server.Api.GameTable("fieldType").FirstOrDefault(x => (string)x["MapCode"] == "E2")?["code"] ?? 0;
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
