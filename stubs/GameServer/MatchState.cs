// Stand-in for the BlackSurvival game server: one match as the server keeps it, from the room its players join to its
// end. Its players with their characters, what they carry and where they are; the items lying in each area. The
// requests of the battle socket read and change it, and build their answers and notifications from it.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class MatchState
    {
        // The client's PlayMode numbers the server tells apart.
        public const int NORMAL = 8, RANK = 9, SCENARIO = 10, TEAM = 15, TEAM_PRIVATE = 16, TOURNAMENT = 17;

        public const int BAG_CAPACITY = 6;
        // The client's ItemType number of the weapon slot.
        public const int WEAPON = 8;

        public string RoomKey;
        public int PlayMode;
        public bool Queue;                 // made by the matching queue (else a room its host starts)
        public Func<int, JToken> ItemRow;  // an item's row of the game data
        public JArray MasteryRanks = new JArray();   // the masteryRank table: each weapon type's grades by familiarity
        public long ObserverUserNum;       // the host who watches instead of playing (0: none)
        public MatchPlayer Observer;       // its seat once the room starts, out of the play
        public readonly List<MatchPlayer> Players = new List<MatchPlayer>();
        public bool Started;               // startGame sent: the players are in the battle
        public bool Playing                // readyGame sent: the match runs
        {
            get { return PlayingSince != default(DateTime); }
            set { PlayingSince = value ? (Playing ? PlayingSince : DateTime.UtcNow) : default(DateTime); }
        }
        public DateTime PlayingSince;
        public bool Ended;
        public readonly Dictionary<int, List<MatchItem>> FieldItems = new Dictionary<int, List<MatchItem>>();
        public readonly List<MatchMonster> Monsters = new List<MatchMonster>();   // the wild animals of the areas

        private int _lastItemCode;

        public bool IsTeamMode { get { return PlayMode == TEAM || PlayMode == TEAM_PRIVATE; } }

        public MatchPlayer Player(long userNum)
        {
            return Players.FirstOrDefault(x => x.UserNum == userNum);
        }

        public IEnumerable<MatchPlayer> Alive { get { return Players.Where(x => !x.Dead); } }

        // A new item of the match, with its own code the client names it by.
        public MatchItem NewItem(int item, int quantity)
        {
            JToken row = ItemRow?.Invoke(item);
            return new MatchItem
            {
                Code = RoomKey + "-" + (++_lastItemCode), Item = item, Quantity = quantity,
                Offence = (float?)row?["baseOffence"] ?? 0, Defence = (float?)row?["defence"] ?? 0, Properties = row?["properties"] as JArray ?? new JArray(),
                WeaponType = (string)row?["weaponType"], Loadable = row?["loadableType"] != null
            };
        }

        // Seats a player on the character it entered with; its numbers come from the character's first ability row.
        public MatchPlayer Seat(Account account, JToken character, JToken classRow, long userNum, string nickname, int teamNumber = 0)
        {
            JToken ability = classRow?["ability"]?.FirstOrDefault() ?? new JObject();
            var player = new MatchPlayer
            {
                Account = account, UserNum = userNum, Nickname = nickname, Character = (JObject)character.DeepClone(),
                TeamNumber = teamNumber != 0 ? teamNumber : IsTeamMode ? SmallestTeam() : Players.Count + 1,
                Level = 1, Health = (float?)ability["health"] ?? 100, MaxHealth = (float?)ability["maxHealth"] ?? 100,
                Stamina = (float?)ability["stamina"] ?? 100, MaxStamina = (float?)ability["maxStamina"] ?? 100,
                Offence = (float?)ability["offence"] ?? 0, Defence = (float?)ability["defence"] ?? 0,
                SkillIds = classRow?["skillIds"]?.Values<int>().ToList() ?? new List<int>(),
                MasteryTypes = classRow?["randomMasteryType"]?.Values<string>().ToList() ?? new List<string>(),
                Ability = ability, Ranks = MasteryRanks
            };
            player.Character["userNum"] = userNum;
            player.Character["userNickname"] = nickname;
            if (player.Character["activeCharacterSkinType"] == null)
                player.Character["activeCharacterSkinType"] = classRow?["defaultSkinCode"];
            Players.Add(player);
            return player;
        }

        // In a team mode, the team (of two) with the fewest players, the first if they are even.
        public int SmallestTeam()
        {
            return Players.Count(x => x.TeamNumber == 1) <= Players.Count(x => x.TeamNumber == 2) ? 1 : 2;
        }

        // How the players stand once one is out: those still alive count from the top.
        public int RankOf(MatchPlayer player)
        {
            return player.Dead ? player.Rank : 1;
        }
    }

    public partial class MatchPlayer
    {
        public Account Account;            // null for an AI player
        public long UserNum;
        public string Nickname;
        public JObject Character;          // the lobby character it entered with (class, skin, grade)
        public int TeamNumber;
        public bool Host;
        public bool Ready;
        public int FieldType;
        public int Level = 1, Exp;         // Exp: the share of the level reached, in hundredths
        public float Health, MaxHealth, Stamina, MaxStamina, Offence, Defence;
        public List<int> SkillIds = new List<int>();
        public int PotentialSkillId;
        public List<int> PerkIds = new List<int>();
        public List<string> MasteryTypes = new List<string>();
        public JToken Ability;             // the character's ability row (familiarities)
        public JArray Ranks;               // the match's masteryRank table
        public readonly Dictionary<string, int> Gained = new Dictionary<string, int>();   // the familiarity its blows added, by weapon type
        public List<string> Boosters = new List<string>();
        public List<string> SupplyBoxes = new List<string>();
        public readonly List<MatchItem> Inventory = new List<MatchItem>();
        public readonly Dictionary<int, MatchItem> Equipment = new Dictionary<int, MatchItem>();   // key: the client's ItemType number
        public bool Dead;
        public JObject DeadReason;         // the client's DeadReasonResult, as its dead notice told it
        public int Rank;
        public DateTime OutAt;             // when it went out of the match (its last death, or the end it stood to)
        public int Kills, MonsterKills;
        public float DamageToPlayer, DamageToMonster;   // what its blows dealt
        public int PlayerAttacks, PlayersMet, Searches, Moves, CombatSkills, FieldSkills;   // what it did, as its record counts
        public bool RewardTaken;
        public int Stance = 1;             // the client's CharacterStance (1: avoid, 2: battle)
        public float Meeting;              // the stance's find rate summed over its searches: at 1 it meets someone
        public readonly Dictionary<int, MatchSkill> Skills = new Dictionary<int, MatchSkill>();    // the skills used, by id
        public readonly HashSet<string> Muted = new HashSet<string>();   // the players whose chat it does not see
        public readonly Dictionary<MatchPlayer, (int Field, DateTime At)> Met = new Dictionary<MatchPlayer, (int, DateTime)>();   // where and when it last met each rival

        // The client's AcE_WEAPON_TYPE, by number.
        public static readonly string[] WeaponTypes = { "NONE", "PUNCH", "BLADE", "BLADE_STAB", "STAB", "BLUNT", "THROW", "BOW", "GUN" };

        // A weapon type as the client sends it (its AcE_WEAPON_TYPE number, or name), by name.
        public static string WeaponTypeName(string sent)
        {
            return int.TryParse(sent, out int number) && number >= 0 && number < WeaponTypes.Length ? WeaponTypes[number] : sent;
        }

        public bool IsAI { get { return Account == null; } }
        public int CharacterClass { get { return (int?)Character["characterClass"] ?? 0; } }
        // The type of the weapon in hand (none: PUNCH).
        public string HeldWeaponType { get { return Equipment.TryGetValue(MatchState.WEAPON, out MatchItem weapon) ? weapon.WeaponType ?? "PUNCH" : "PUNCH"; } }
        // The type it strikes with: a bow or gun holds no load here, so it strikes as a blunt weapon (as the client's GetEquipFamiliarity has it).
        public string StrikeType { get { return Equipment.TryGetValue(MatchState.WEAPON, out MatchItem weapon) && weapon.Loadable ? "BLUNT" : HeldWeaponType; } }

        // What the client's FieldCharacter reads: the character, its numbers, what it carries and its skills.
        public JObject FieldCharacter()
        {
            return new JObject
            {
                ["userNum"] = UserNum, ["userNickname"] = Nickname, ["userWatchword"] = Account?.watchword, ["userLastword"] = Account?.lastword,
                ["characterClass"] = CharacterClass,
                ["characterGrade"] = Character["characterGrade"], ["activeCharacterSkinType"] = Character["activeCharacterSkinType"],
                ["characterStatus"] = Dead ? "DEAD" : "NORMAL", ["characterStance"] = Stance, ["potentialSkillId"] = PotentialSkillId,
                ["characterAbility"] = AbilityNow(), ["CharacterOffence"] = OffenceNow, ["CharacterDefence"] = DefenceNow, ["properties"] = Properties(),
                ["inventory"] = new JObject { ["capacity"] = MatchState.BAG_CAPACITY, ["FieldItems"] = new JArray(Inventory.Select(x => x.ToJson())) },
                ["equipments"] = Equipments(),
                ["weaponVeteranGrades"] = new JArray(FamiliarTypes.Select(Mastery)),
                ["myWeaponType"] = HeldWeaponType,
                ["skillStatusList"] = new JArray(SkillIds.Append(PotentialSkillId).Where(x => x != 0)
                    .Select(x => Skills.TryGetValue(x, out MatchSkill skill) ? skill.Status() : new JObject { ["skillId"] = x })),
                ["perkIdList"] = new JArray(PerkIds), ["characterKillCount"] = Kills, ["reconCount"] = ReconCount, ["deadCount"] = Deaths, ["assistKillCount"] = Assists,
                ["muteList"] = new JArray(Muted.Select(x => new JObject { ["userName"] = x, ["mute"] = true }))
            };
        }

        // Where the player stands at the end, as the result's player list shows it.
        public JObject Status()
        {
            return new JObject
            {
                ["userNum"] = UserNum, ["userNickname"] = Nickname, ["characterSkinType"] = Character["activeCharacterSkinType"], ["teamNumber"] = TeamNumber,
                ["rank"] = Rank, ["level"] = Level, ["lastOffence"] = OffenceNow, ["lastDefence"] = DefenceNow,
                ["playerKillCount"] = Kills, ["monsterKillCount"] = MonsterKills, ["weaponType"] = HeldWeaponType,
                ["damageToPlayer"] = DamageToPlayer, ["damageToMonster"] = DamageToMonster, ["deadCount"] = Deaths, ["assistCount"] = Assists,
                ["equipments"] = Equipments(),
                ["potentialSkillId"] = PotentialSkillId, ["deadReasonResult"] = Dead ? DeadReason : null
            };
        }

        public JObject Equipments()
        {
            return new JObject { ["equips"] = new JObject(Equipment.Select(x => new JProperty(x.Key.ToString(), x.Value.ToJson()))) };
        }

        public JObject AbilityNow()
        {
            return new JObject
            {
                ["level"] = Level, ["exp"] = Exp / 100f, ["health"] = Health, ["maxHealth"] = MaxHealth, ["inherentMaxHealth"] = MaxHealth,
                ["stamina"] = Stamina, ["maxStamina"] = MaxStamina, ["offence"] = OffenceNow, ["defence"] = DefenceNow
            };
        }

        // A weapon type's familiarity: the character's (its ability row's) and what its blows added.
        public int Familiarity(string weaponType)
        {
            return BaseFamiliarity(weaponType) + Gained.GetValueOrDefault(weaponType);
        }

        // A type its ability row does not name is grade F's (55), as the client takes a type missing from its list.
        private int BaseFamiliarity(string weaponType)
        {
            return (int?)RowFamiliarity(weaponType) ?? 55;
        }

        private JToken RowFamiliarity(string weaponType)
        {
            return Ability?[weaponType.ToLower() + "Familiarity"];
        }

        // The types it has a familiarity in: its masteries, those its ability row names and those its blows added to.
        public IEnumerable<string> FamiliarTypes
        {
            get { return MasteryTypes.Concat(WeaponTypes.Where(x => RowFamiliarity(x) != null || Gained.ContainsKey(x))).Distinct(); }
        }

        // The rank (a masteryRank row) a weapon type's familiarity reached, and its grade as the client's VeteranGrade number.
        public JToken MasteryRank(string weaponType)
        {
            int familiarity = Familiarity(weaponType);
            return Ranks?.LastOrDefault(x => (string)x["weaponType"] == weaponType && (float)x["minFamiliarity"] <= familiarity);
        }

        public int Grade(string weaponType)
        {
            return Math.Max(0, Array.IndexOf(ApiRoutes.Grades, (string)MasteryRank(weaponType)?["grade"]));
        }

        // Exp in hundredths of a level: each whole level raises the level.
        public void AddExp(int hundredths)
        {
            Exp += hundredths;
            Level += Exp / 100;
            Exp %= 100;
        }

        // The two parts, as the client's FamiliarityStatus has them.
        public JObject Mastery(string weaponType)
        {
            return new JObject { ["weaponType"] = weaponType, ["baseFamiliarity"] = BaseFamiliarity(weaponType), ["addFamiliarity"] = Gained.GetValueOrDefault(weaponType) };
        }

        // The character's attack and defence with what it wears: its own and its equipment's item table numbers.
        public float OffenceNow { get { return Offence + Equipment.Values.Sum(x => x.Offence); } }
        public float DefenceNow { get { return Defence + Equipment.Values.Sum(x => x.Defence); } }

        // The stats its equipment adds (the character info's rows): the items' table properties, summed by ability.
        public JArray Properties()
        {
            return new JArray(Equipment.Values.SelectMany(x => x.Properties).GroupBy(x => (string)x["baseAbility"]).Select(x => new JObject
            {
                ["baseAbility"] = x.Key, ["value"] = x.Sum(y => (float?)y["value"] ?? 0), ["optionData"] = new JObject { ["baseAbility"] = x.Key }
            }));
        }

        // What another player knows of this one (the alive list, an encounter), with where and when that player last met it.
        public JObject Information(MatchPlayer viewer)
        {
            (int Field, DateTime At) met = viewer.Met.GetValueOrDefault(this);
            return new JObject
            {
                ["userNumber"] = UserNum, ["userNickname"] = Nickname, ["userWatchword"] = Account?.watchword, ["teamNumber"] = TeamNumber,
                ["activeCharacterSkinType"] = Character["activeCharacterSkinType"], ["level"] = Level,
                ["health"] = Health, ["maxHealth"] = MaxHealth, ["currentFildType"] = FieldType,
                ["characterKillCount"] = Kills, ["deadCount"] = Deaths, ["assistKillCount"] = Assists, ["Dead"] = Dead, ["potentialSkillId"] = PotentialSkillId, ["perkIdList"] = new JArray(PerkIds),
                ["weaponType"] = Math.Max(0, Array.IndexOf(WeaponTypes, HeldWeaponType)), ["veteranGrade"] = Grade(HeldWeaponType),
                ["equipments"] = Equipments(), ["lastEncounteredFieldType"] = met.Field, ["lastEncounteredAt"] = met.At
            };
        }
    }

    public partial class MatchItem
    {
        public string Code;
        public int Item;
        public int Quantity;
        public float Offence, Defence;   // the item table's numbers, the points the bag shows
        public JArray Properties = new JArray();   // the item table's properties (what it adds worn)
        public string WeaponType;        // the item table's weapon type (a weapon's)
        public bool Loadable;            // a weapon that takes arrows or bullets

        public JObject ToJson()
        {
            return new JObject { ["fieldItemCode"] = Code, ["item"] = Item, ["quantity"] = Quantity, ["offence"] = Offence, ["defence"] = Defence };
        }
    }
}
