// Stand-in for the BlackSurvival game server: the map of a match. The restriction schedule of the game data: from the
// start of play each step lasts its duration, then the areas announced close (in the table's order, so many a step)
// and the next ones are announced; every player is told (restrictField), and a player still in an area that closes
// dies there. What the map shows of where the others are (the dead, the animals, the players in each area); moving
// between areas (not into a closed one; a move, like a search, tires the player), resting to recover health or stamina
// over the time rested, and the robot drone setting a trap of the bag in the area picked (here or near), its skill ready;
// a trap goes off on the next other player who comes into its area.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class MatchState
    {
        public int RestrictionStep;                        // 0 until the schedule starts; then the steps begun
        public DateTime NextRestriction;                   // when the areas announced close (default: play not begun)
        public readonly List<int> Restricted = new List<int>();
        public readonly List<int> WillRestrict = new List<int>();
        public readonly List<MatchTrap> Traps = new List<MatchTrap>();
    }

    // A trap set in an area: it goes off on the next other player who comes into the area.
    public class MatchTrap
    {
        public int FieldType;
        public MatchItem Item;
        public MatchPlayer Owner;
    }

    public partial class MatchPlayer
    {
        public int Resting;                                // the client's CastingType of the rest (0: none)
        public DateTime RestSince;
    }

    public partial class SocketHub
    {
        // How often the server looks at its matches' restriction schedules.
        public const int RESTRICTION_TICK_MS = 200;
        // The client's CastingType numbers of resting, and the DeadReasonResult.Type of a closed area.
        private const int ST_CURE = 1, HP_CURE = 2, DEAD_BY_TRAP = 2, DEAD_BY_RESTRICTION = 4;
        // The client's BattleActionErrorType numbers of a rest refused.
        private const int ALREADY_MAX_HEALTH = BATTLE_ERROR + 3, ALREADY_MAX_STAMINA = BATTLE_ERROR + 4, ALREADY_RESTING = BATTLE_ERROR + 5;
        // The stamina a search and a move cost (the prologue's), and the DeadReasonResult.Type of a player worn out.
        private const float SEARCH_STAMINA = 3, MOVE_STAMINA = 5;
        private const int DEAD_BY_BURN_OUT = 1;

        private Timer _restrictions;

        partial void MapHandlers()
        {
            _restrictions = new Timer(_ =>
            {
                lock (_gate)
                    if (_closed)
                        _restrictions.Dispose();
                    else
                        foreach (MatchState match in _matches.Values.Where(x => x.Playing && !x.Ended).ToList())
                            Restrict(match);
            }, null, RESTRICTION_TICK_MS, RESTRICTION_TICK_MS);

            // A search tires the player whatever it meets (an item, an animal, a rival, the lab's terminal); the player's
            // record counts it, and each move.
            Handler search = _battle["startSearch"];
            OnBattle("startSearch", (s, p) =>
            {
                JObject answer = Tire(s, SEARCH_STAMINA, search(s, p));
                if (answer["result"] != null)
                    s.Player.Searches++;
                return answer;
            });
            Handler move = _battle["moveMap"];
            OnBattle("moveMap", (s, p) =>
            {
                if (s.Player == null || s.Player.Dead || s.Match.Restricted.Contains((int?)p["fieldType"] ?? 0))
                    return Refuse(ErrorCodes.NOT_ALLOWED_FIELD_TYPE, "a closed area");
                JObject answer = Tire(s, MOVE_STAMINA, move(s, p));
                if (!(answer["result"] is JObject result))
                    return answer;
                s.Player.Moves++;
                result["restrictRemainSec"] = RemainSec(s.Match);
                MatchTrap trap = s.Match.Traps.FirstOrDefault(x => x.FieldType == s.Player.FieldType && x.Owner != s.Player && !s.Player.Dead);
                if (trap != null)
                {
                    s.Match.Traps.Remove(trap);
                    float damage = (float?)GameRow("item", "code", trap.Item.Item)?["activePoint"] ?? 0;
                    s.Player.Health = Math.Max(0, s.Player.Health - damage);
                    s.NotifyAfterReply("trapBomb", new JObject { ["fieldType"] = trap.FieldType, ["trap"] = trap.Item.Item, ["damage"] = damage });
                    if (s.Player.Health <= 0)
                        Die(s.Match, s.Player, DEAD_BY_TRAP, s, trap.Owner);
                }
                return answer;
            });
            // What the map shows of the match: where the dead lie, where the living animals are (one area a kind), how
            // many others stand in each area.
            OnBattle("everythingLocation", (s, p) =>
            {
                MatchPlayer me = s.Player;
                if (me == null || !s.Match.Playing)
                    return Refuse(UNSUPPORTED, "not in a match");
                return Reply(new JObject
                {
                    ["corpseLocation"] = new JObject(s.Match.Players.Where(x => x.Dead && x != me).Select(x => new JProperty(x.UserNum.ToString(), x.FieldType))),
                    ["monsterLocation"] = new JObject(Monsters(s.Match).Where(x => !x.Dead).GroupBy(x => x.Class).Select(x => new JProperty(x.Key.ToString(), x.First().FieldType))),
                    ["fieldTypeAndCharacterCount"] = new JObject(s.Match.Alive.Where(x => x != me).GroupBy(x => x.FieldType).Select(x => new JProperty(x.Key.ToString(), x.Count())))
                });
            });
            OnBattle("restInformation", (s, p) => Reply((JObject)RestRow().DeepClone()));
            OnBattle("startRest", (s, p) =>
            {
                MatchPlayer me = s.Player;
                int type = (int?)p["castingType"] ?? 0;
                if (me == null || me.Dead || me.Resting != 0 || !(type == HP_CURE && me.Health < me.MaxHealth || type == ST_CURE && me.Stamina < me.MaxStamina))
                    return Refuse(me?.Resting != 0 ? ALREADY_RESTING : type == HP_CURE ? ALREADY_MAX_HEALTH : ALREADY_MAX_STAMINA, "nothing to rest for");
                me.Resting = type;
                me.RestSince = DateTime.UtcNow;
                return Reply(new JObject());
            });
            OnBattle("endRest", (s, p) =>
            {
                MatchPlayer me = s.Player;
                if (me == null)
                    return Refuse(UNSUPPORTED, "not in a match");
                int seconds = (int)(DateTime.UtcNow - me.RestSince).TotalSeconds;
                if (me.Resting == HP_CURE)
                    me.Health = Math.Min(me.MaxHealth, me.Health + seconds * (float)RestRow()["healthTic"]);
                if (me.Resting == ST_CURE)
                    me.Stamina = Math.Min(me.MaxStamina, me.Stamina + seconds * (float)RestRow()["staminaTic"]);
                me.Resting = 0;
                return Reply(new JObject { ["me"] = Me(s) });
            });
            OnBattle("selectRobotField", (s, p) =>
            {
                MatchPlayer me = s.Player;
                int field = (int?)p["fieldType"] ?? 0;
                MatchItem item = me?.Inventory.FirstOrDefault(x => x.Code == (string)p["fieldItemCode"]);
                bool near = field == me?.FieldType || (_server.Api.Field(me?.FieldType ?? 0)?["nearField"]?.Values<int>().Contains(field) ?? false);
                if (item == null || me.Dead || !near || s.Match.Restricted.Contains(field) || (string)GameRow("item", "code", item.Item)?["itemType"] != "TRAP"
                    || !me.SkillIds.Any(x => ReadySkill(me, x, "Field") != null))
                    return Refuse(UNSUPPORTED, "no trap, area or drone ready");
                me.Inventory.Remove(item);
                s.Match.Traps.Add(new MatchTrap { FieldType = field, Item = item, Owner = me });
                return Reply(new JObject { ["me"] = Me(s) });
            });
        }

        // An action done tires the player: what its stamina lacks of the cost it pays in health, exhausted (the answer says
        // so, and how much), and at no health left it dies of it.
        private JObject Tire(SocketSession session, float cost, JObject answer)
        {
            MatchPlayer me = session.Player;
            if (!(answer["result"] is JObject result))
                return answer;
            float damage = Math.Max(0, cost - me.Stamina);
            me.Stamina = Math.Max(0, me.Stamina - cost);
            me.Health = Math.Max(0, me.Health - damage);
            result["me"]["characterAbility"] = me.AbilityNow();
            if (damage > 0)
            {
                result["exhaust"] = true;
                result["exhaustDamage"] = damage;
            }
            if (me.Health <= 0)
                Die(session.Match, me, DEAD_BY_BURN_OUT, session);
            return answer;
        }

        private JToken RestRow()
        {
            return _server.Api.GameTable("rest").FirstOrDefault() ?? new JObject { ["healthTic"] = 0, ["staminaTic"] = 0, ["cureTime"] = 0 };
        }

        private int[] Durations()
        {
            return _server.Api.Restriction()?["durations"]?.Values<int>().ToArray() ?? new[] { 0 };
        }

        private int RemainSec(MatchState match)
        {
            return match.NextRestriction == default(DateTime) ? Durations()[0] : Math.Max(0, (int)Math.Ceiling((match.NextRestriction - DateTime.UtcNow).TotalSeconds));
        }

        // The first step is announced with the match; its time runs once play begins.
        private void Announce(MatchState match)
        {
            if (match.RestrictionStep > 0)
                return;
            match.RestrictionStep = 1;
            match.WillRestrict.AddRange(NextAreas(match));
        }

        // The areas that close next: the table's order, so many a step, one area always left open.
        private List<int> NextAreas(MatchState match)
        {
            JToken row = _server.Api.Restriction();
            List<int> open = (row?["closeOrder"]?.Values<int>() ?? Enumerable.Empty<int>()).Where(x => !match.Restricted.Contains(x)).ToList();
            return open.Take(Math.Min((int?)row?["fieldsPerStep"] ?? 0, open.Count - 1)).ToList();
        }

        // What a player is told of the restriction (at the start, on a rejoin, at each step).
        private JObject Restrictions(MatchState match)
        {
            Announce(match);
            return new JObject
            {
                ["fieldRestrictRemainSec"] = RemainSec(match), ["restrictionFieldStep"] = match.RestrictionStep,
                ["restrictedFieldTypes"] = new JArray(match.Restricted), ["willRestrictFieldTypes"] = new JArray(match.WillRestrict),
                ["remainRestrictionCounts"] = new JObject()
            };
        }

        // The schedule of a match at play: its clock starts with the first step's time, and when a step's time is up its
        // areas close; the players are told each time.
        private void Restrict(MatchState match)
        {
            Announce(match);
            int[] durations = Durations();
            if (match.NextRestriction != default(DateTime) && (DateTime.UtcNow < match.NextRestriction || match.WillRestrict.Count == 0))
                return;
            if (match.NextRestriction != default(DateTime))
            {
                match.Restricted.AddRange(match.WillRestrict);
                match.WillRestrict.Clear();
                match.WillRestrict.AddRange(NextAreas(match));
                match.RestrictionStep++;
            }
            match.NextRestriction = DateTime.UtcNow.AddSeconds(durations[Math.Min(match.RestrictionStep - 1, durations.Length - 1)]);
            foreach (SocketSession member in Room(match).Where(x => match.Players.Contains(x.Player)))
            {
                JObject told = Restrictions(match);
                told["characterAbility"] = member.Player.AbilityNow();
                told["characterOffence"] = member.Player.OffenceNow;
                told["characterDefence"] = member.Player.DefenceNow;
                told["weaponType"] = member.Player.StrikeType;
                told["weaponValue"] = member.Player.Familiarity(member.Player.StrikeType);
                member.Notify("restrictField", told).Wait();
            }
            foreach (MatchPlayer caught in match.Alive.Where(x => match.Restricted.Contains(x.FieldType)).ToList())
                Die(match, caught, DEAD_BY_RESTRICTION, null);
        }

        // A player dies of the area (closed, a trap, named by its owner, whose kill it is): every player is told, and it is
        // out of the match.
        private void Die(MatchState match, MatchPlayer dead, int type, SocketSession requester, MatchPlayer owner = null)
        {
            var reason = new JObject { ["drt"] = type };
            if (owner != null)
            {
                reason["knn"] = owner.Nickname;
                owner.Kills++;
                dead.Killer = owner;
            }
            var death = new JObject { ["nickname"] = dead.Nickname, ["characterSkinType"] = dead.Character["activeCharacterSkinType"], ["deadReasonResult"] = reason };
            foreach (SocketSession member in Room(match))
                Tell(member, requester, "dead", member.Player == dead ? new JObject { ["deadReasonResult"] = reason } : new JObject { ["deathInformations"] = new JArray(death) });
            if (!match.Ended)
                Out(match, dead, requester, reason);
        }
    }
}
