// Stand-in for the BlackSurvival game server: fights in a match. A search meets what its area holds (a rival, else a
// wild animal) once the stance's find rate, summed over the searches, reaches one; an attack strikes with the
// character's offence and the weapon in hand against the other's defence and armour, the other strikes back if it
// lives, and the exchange ends the meeting. Each blow a player strikes raises its exp and the familiarity of the weapon
// type it struck with. A killed player is out of the match (the last one standing wins); a
// killed animal leaves its items to its killer.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    // A wild animal of an area, with the numbers of its game data row and the items it drops.
    public class MatchMonster
    {
        public int Class;
        public int FieldType;
        public float Health, MaxHealth, Attack, Defence;
        public bool Dead;
        public string Killer;
        public readonly List<MatchItem> Items = new List<MatchItem>();
    }

    public partial class SocketHub
    {
        // The client's FightAttackType, ItemType and DeadReasonResult.Type numbers the fights use.
        private const int NORMAL_ATTACK = 1, COMBAT_ATTACK = 2;
        private const int ARMOUR_FIRST = 1, ARMOUR_LAST = 4;
        private const int DEAD_BY_DAMAGE = 3, DEAD_BY_MONSTER = 11;

        partial void CombatHandlers()
        {
            Handler search = _battle.TryGetValue("startSearch", out Handler found) ? found : null;
            OnBattle("startSearch", (s, p) => Meet(s) ?? search?.Invoke(s, p) ?? Reply(new JObject { ["me"] = Me(s), ["searchResultType"] = "NONE" }));
            OnBattle("changeStance", (s, p) =>
            {
                if (s.Player == null || GameRow("stance", "stance", (int?)p["stance"] ?? 0) == null)
                    return Refuse(UNSUPPORTED, "no such stance");
                s.Player.Stance = (int)p["stance"];
                return Reply(new JObject { ["me"] = Me(s) });
            });
            OnBattle("attack", (s, p) =>
            {
                MatchPlayer rival = Rival(s, (string)p["enemyUserNick"]);
                return rival == null ? Refuse(UNSUPPORTED, "no such player here") : Strike(s, rival, MatchPlayer.WeaponTypeName((string)p["weaponType"]), (int?)p["skillId"] ?? 0);
            });
            OnBattle("attackMonster", (s, p) =>
            {
                MatchMonster monster = s.Player == null || s.Player.Dead ? null
                    : Monsters(s.Match).FirstOrDefault(x => x.FieldType == s.Player.FieldType && !x.Dead && x.Class == (int?)p["monsterClass"]);
                return monster == null ? Refuse(UNSUPPORTED, "no such animal here") : Strike(s, monster, MatchPlayer.WeaponTypeName((string)p["weaponType"]), (int?)p["skillId"] ?? 0);
            });
            OnBattle("runaway", (s, p) => s.Player == null ? Refuse(UNSUPPORTED, "not in a match") : Reply(new JObject { ["me"] = Me(s) }));
            OnBattle("targetingEnemy", (s, p) => Rival(s, (string)p["nickname"]) != null ? Reply(new JObject()) : Refuse(UNSUPPORTED, "no such player here"));
        }

        private JToken GameRow(string table, string key, int value)
        {
            return _server.Api.GameRow(table, key, value);
        }

        // A search meets the rival in the area (in a team match one of another team), else a live animal there.
        private JObject Meet(SocketSession session)
        {
            MatchPlayer me = session.Player;
            if (me == null || me.Dead || session.Match == null || !session.Match.Playing)
                return null;
            MatchState match = session.Match;
            me.Meeting += (float?)GameRow("stance", "stance", me.Stance)?["findEnemyRate"] ?? 0;
            if (me.Meeting < 1)
                return null;
            MatchPlayer rival = match.Alive.FirstOrDefault(x => x != me && x.FieldType == me.FieldType && !(match.IsTeamMode && x.TeamNumber == me.TeamNumber));
            MatchMonster monster = Monsters(match).FirstOrDefault(x => x.FieldType == me.FieldType && !x.Dead);
            if (rival == null && monster == null)
                return null;
            me.Meeting -= 1;
            if (rival != null)
                me.PlayersMet++;
            JObject result = rival != null ? Opponent(rival, me) : MonsterState(monster);
            result["searchResultType"] = rival != null ? "ENCOUNTER_ENEMY" : "ENCOUNTER_MONSTER";
            result["me"] = me.FieldCharacter();
            result["fightInfoList"] = new JArray();
            return Reply(result);
        }

        // A live player of another team in the player's area, by name.
        private MatchPlayer Rival(SocketSession session, string nickname)
        {
            MatchPlayer me = session.Player;
            return me == null || me.Dead ? null : session.Match.Alive.FirstOrDefault(x => x != me && x.Nickname == nickname && x.FieldType == me.FieldType
                && !(session.Match.IsTeamMode && x.TeamNumber == me.TeamNumber));
        }

        // The wild animals of the match: each row of the game data in each area it appears in.
        private List<MatchMonster> Monsters(MatchState match)
        {
            if (match.Monsters.Count > 0)
                return match.Monsters;
            foreach (JToken row in _server.Api.GameTable("monster"))
                foreach (int field in row["appearFieldTypes"]?.Values<int>() ?? Enumerable.Empty<int>())
                {
                    var monster = new MatchMonster
                    {
                        Class = (int)row["monsterClass"], FieldType = field, Health = (float?)row["health"] ?? 1, Attack = (float?)row["attack"] ?? 0,
                        Defence = (float?)row["defence"] ?? 0
                    };
                    monster.MaxHealth = monster.Health;
                    foreach (int item in row["fixedDropItem"]?.Values<int>() ?? Enumerable.Empty<int>())
                        monster.Items.Add(match.NewItem(item, 1));
                    match.Monsters.Add(monster);
                }
            return match.Monsters;
        }

        private static JObject MonsterState(MatchMonster monster)
        {
            return new JObject
            {
                ["monsterClass"] = monster.Class, ["monsterHealth"] = Math.Max(0, monster.Health), ["monsterSignedHealth"] = Math.Max(0, monster.Health),
                ["monsterMaxHealth"] = monster.MaxHealth, ["monsterDropItems"] = new JArray(monster.Items.Select(x => x.ToJson())), ["monsterRandomDropCount"] = 0
            };
        }

        // What a player sees of a rival it meets: its numbers, weapon and equipment; here and now is where and when it last met it.
        private JObject Opponent(MatchPlayer rival, MatchPlayer viewer)
        {
            viewer.Met[rival] = (viewer.FieldType, DateTime.Now);
            JObject info = rival.Information(viewer);
            info["signedHealth"] = rival.Health;
            info["weaponType"] = Array.IndexOf(MatchPlayer.WeaponTypes, rival.HeldWeaponType);
            return new JObject { ["enemyNickname"] = rival.Nickname, ["enemyInformation"] = info };
        }

        private float OffenceOf(MatchPlayer player)
        {
            bool armed = player.Equipment.TryGetValue(MatchState.WEAPON, out MatchItem weapon);
            return player.Offence + (armed ? (float?)GameRow("item", "code", weapon.Item)?["baseOffence"] ?? 0 : 0);
        }

        private float DefenceOf(MatchPlayer player)
        {
            return player.Defence + player.Equipment.Where(x => x.Key >= ARMOUR_FIRST && x.Key <= ARMOUR_LAST)
                .Sum(x => (float?)GameRow("item", "code", x.Value.Item)?["defence"] ?? 0);
        }

        // One side of a fight as the client's FightUnitInfo has it.
        private JObject Unit(object side, string weaponType)
        {
            if (side is MatchMonster monster)
                return new JObject { ["monsterClass"] = monster.Class, ["weaponType"] = "NONE" };
            var player = (MatchPlayer)side;
            return new JObject
            {
                ["nickname"] = player.Nickname, ["weaponType"] = weaponType ?? player.HeldWeaponType, ["charSkinType"] = player.Character["activeCharacterSkinType"],
                ["weapon"] = player.Equipment.TryGetValue(MatchState.WEAPON, out MatchItem weapon) ? weapon.Item : 0, ["hitSkillList"] = new JArray()
            };
        }

        // One blow: the damage it deals (at least one point) and what the defender keeps.
        private JObject Blow(object attacker, object defender, string weaponType, int skillId)
        {
            float offence = attacker is MatchMonster beast ? beast.Attack : OffenceOf((MatchPlayer)attacker);
            if (skillId != 0)
                offence += ((MatchPlayer)attacker).Offence;
            float defence = defender is MatchMonster animal ? animal.Defence : DefenceOf((MatchPlayer)defender);
            float damage = Math.Max(1, offence - defence);
            if (attacker is MatchPlayer striker && defender is MatchMonster)
                striker.DamageToMonster += damage;
            else if (attacker is MatchPlayer hitter)
                hitter.DamageToPlayer += damage;
            bool dead;
            if (defender is MatchMonster monster)
            {
                monster.Health = Math.Max(0, monster.Health - damage);
                dead = monster.Dead = monster.Health <= 0;
            }
            else
            {
                var player = (MatchPlayer)defender;
                player.Health = Math.Max(0, player.Health - damage);
                dead = player.Health <= 0;
            }
            JObject attack = Unit(attacker, weaponType), defend = Unit(defender, null);
            if (skillId != 0)
                attack["hitSkillList"] = new JArray(skillId);
            if (dead)
                defend["deadReasonResult"] = DeadReason(attacker);
            return new JObject
            {
                ["aif"] = attack, ["dif"] = defend, ["fat"] = skillId != 0 ? COMBAT_ATTACK : NORMAL_ATTACK, ["frt"] = dead ? "DEAD" : "DAMAGED",
                ["tdm"] = damage, ["tsdm"] = 0, ["hs"] = true
            };
        }

        private static JObject DeadReason(object killer)
        {
            return killer is MatchMonster monster ? new JObject { ["drt"] = DEAD_BY_MONSTER, ["klm"] = monster.Class }
                : new JObject { ["drt"] = DEAD_BY_DAMAGE, ["knn"] = ((MatchPlayer)killer).Nickname,
                    ["kwi"] = ((MatchPlayer)killer).Equipment.TryGetValue(MatchState.WEAPON, out MatchItem weapon) ? weapon.Item : 0 };
        }

        // The player strikes what it met; if that lives, it strikes back. The meeting ends with the exchange.
        private JObject Strike(SocketSession session, object target, string weaponType, int skillId)
        {
            MatchPlayer me = session.Player;
            MatchState match = session.Match;
            MatchSkill skill = skillId == 0 ? null : ReadySkill(me, skillId, "Combat");
            if (skillId != 0 && skill == null)
                return Refuse(UNSUPPORTED, "no such skill ready");
            if (skill != null)
                StartSkill(session, skill);
            Heard(match, me.FieldType, weaponType);
            JObject mine = Blow(me, target, weaponType, skillId);
            Grow(session, me, weaponType ?? me.HeldWeaponType);
            bool killed = (string)mine["frt"] == "DEAD";
            JObject theirs = killed ? null : Blow(target, me, null, 0);
            if (theirs != null && target is MatchPlayer striker)
                Grow(session, striker, striker.StrikeType);
            // The results stand in the list once; the client finds who struck first by their place in it.
            var fights = new JArray(new[] { mine, theirs }.Where(x => x != null).Select((x, i) => new JObject(new JProperty("$id", "f" + i), x.Properties())));
            var result = new JObject { ["fightInfoList"] = fights, ["myFightResult"] = Ref(mine, 0), ["enemyFightResult"] = Ref(theirs, 1) };
            var rival = target as MatchPlayer;
            if (target is MatchMonster monster)
            {
                result.Merge(MonsterState(monster));
                if (killed)
                {
                    me.MonsterKills++;
                    monster.Killer = me.Nickname;
                    result["items"] = new JArray(monster.Items.Select(x => x.ToJson()));
                }
            }
            else
            {
                me.PlayerAttacks++;
                Struck(match, me, rival, mine);
                if (theirs != null)
                    Struck(match, rival, me, theirs);
                result.Merge(Opponent(rival, me));
                SocketSession other = Room(match).FirstOrDefault(x => x.Player == rival);
                other?.Notify("fight", new JObject
                {
                    ["enemyNickname"] = me.Nickname, ["enemyInformation"] = Opponent(me, rival)["enemyInformation"], ["fightInfoList"] = fights,
                    ["myFightResult"] = Ref(theirs, 1), ["enemyFightResult"] = Ref(mine, 0), ["characterAbility"] = rival.AbilityNow(),
                    ["characterOffence"] = rival.OffenceNow, ["characterDefence"] = rival.DefenceNow
                }).Wait();
                if (killed)
                {
                    result["items"] = new JArray(CorpseItems(rival).Select(x => x.ToJson()));
                    Kill(match, rival, me, session);
                }
            }
            if (me.Health <= 0)
                Kill(match, me, target, session);
            result["me"] = me.FieldCharacter();
            if (me.Dead)
                result["deadReasonResult"] = DeadReason(target);
            return Reply(result);
        }

        // A blow a player strikes raises its exp by a fifth of a level (a whole level makes it a level higher) and the
        // familiarity of the weapon type it struck with by one; a familiarity reaching a rank of a higher grade is told to it.
        private void Grow(SocketSession session, MatchPlayer striker, string weaponType)
        {
            striker.AddExp(20);
            int before = striker.Grade(weaponType);
            striker.Gained[weaponType] = striker.Gained.GetValueOrDefault(weaponType) + 1;
            int grade = striker.Grade(weaponType);
            SocketSession told = Room(session.Match).FirstOrDefault(x => x.Player == striker);
            if (grade != before && told != null)
                Tell(told, session, "veteranUpdated", new JObject { ["weaponType"] = Array.IndexOf(MatchPlayer.WeaponTypes, weaponType), ["veteranGrade"] = grade });
        }

        private static JToken Ref(JObject fight, int place)
        {
            return fight == null ? null : new JObject { ["$ref"] = "f" + place };
        }

        // A player dies: it is told why, the others who died, and it is out of the match.
        private void Kill(MatchState match, MatchPlayer dead, object killer, SocketSession requester)
        {
            JObject reason = DeadReason(killer);
            var death = new JObject
            {
                ["nickname"] = dead.Nickname, ["killerNickname"] = (killer as MatchPlayer)?.Nickname, ["characterSkinType"] = dead.Character["activeCharacterSkinType"],
                ["deadReasonResult"] = reason
            };
            foreach (SocketSession member in Room(match))
                Tell(member, requester, "dead", member.Player == dead ? new JObject { ["deadReasonResult"] = reason }
                    : new JObject { ["deathInformations"] = new JArray(death) });
            dead.Killer = killer;
            Out(match, dead, requester, reason);
        }
    }
}
