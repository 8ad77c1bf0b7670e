// Stand-in for the BlackSurvival game server: searching an area and what a search finds. Each area holds the items
// the game data gives it from the match's start; a search finds a corpse there the player has not walked away from
// (a dead rival's or a dead animal's, with what it carried), else the items lying there that the player has not left
// (up to three), else, the laboratory searched out, the clue of its system once, else nothing. An item found and left
// is remembered while it lies in the player's area, and the remember box finds it again (the player's answers carry
// what it remembers of the area it stands in). At the start the weapon in hand may be changed once for the start
// weapon of another type, and the start equipment of a weapon type taken once.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class MatchState
    {
        public bool Stocked;               // the areas hold the items of the game data
    }

    public partial class MatchPlayer
    {
        public readonly List<MatchItem> Remembered = new List<MatchItem>();    // items it found and left lying
        public readonly HashSet<object> LeftCorpses = new HashSet<object>();   // corpses it walked away from
        public object Corpse;              // the corpse its last search found
        public object Killer;              // who killed it in a fight: a player or an animal
        public readonly HashSet<int> Clues = new HashSet<int>();              // the areas whose clue it found
        public bool StartWeaponChanged, StartEquipTaken;
    }

    public partial class SocketHub
    {
        // The client's BattleActionErrorType numbers the search answers with.
        private const int ALREADY_GOT_START_ITEM = BATTLE_ERROR + 0, INVENTORY_IS_FULL = BATTLE_ERROR + 18, NOT_ALLOWED_SEARCH = BATTLE_ERROR + 26,
            NO_DEAD_ENEMY_EXISTS = BATTLE_ERROR + 38, NO_DEAD_MONSTER_EXISTS = BATTLE_ERROR + 39, NO_ITEM_EXISTS = BATTLE_ERROR + 41, NO_REMEMBER_ITEM = BATTLE_ERROR + 48;
        // How many found items a player remembers (the start's memoryItemSize).
        private const int MEMORY_SIZE = 5;
        // How many lying items a search finds at once (the found items' frames).
        private const int FOUND_AT_ONCE = 3;

        partial void SearchHandlers()
        {
            OnBattle("startSearch", (s, p) => Searcher(s) == null ? Refuse(NOT_ALLOWED_SEARCH, "no one to search") : Search(s));
            OnBattle("startItemSearch", (s, p) =>
            {
                MatchItem item = Searcher(s) == null ? null : Memory(s.Match, s.Player).FirstOrDefault(x => x.Code == (string)p["fieldItemCode"]);
                return item == null ? Refuse(NO_REMEMBER_ITEM, "no such item remembered here") : Found(s, "FIND_FIELD_ITEM", new JObject(), new[] { item });
            });
            OnBattle("takeFindItem", (s, p) => Take(s, Area(s.Match, s.Player?.FieldType ?? 0), (string)p["fieldItemCode"], NO_ITEM_EXISTS));
            OnBattle("dumpFindItem", (s, p) =>
            {
                MatchItem item = Searcher(s) == null ? null : Area(s.Match, s.Player.FieldType).FirstOrDefault(x => x.Code == (string)p["fieldItemCode"]);
                if (item == null)
                    return Refuse(NO_ITEM_EXISTS, "no such item here");
                s.Player.Remembered.Remove(item);
                s.Player.Remembered.Add(item);
                if (s.Player.Remembered.Count > MEMORY_SIZE)
                    s.Player.Remembered.RemoveAt(0);
                return Reply(new JObject { ["me"] = Mine(s) });
            });
            OnBattle("takeEnemyItem", (s, p) => TakeFromCorpse(s, Corpses(s).OfType<MatchPlayer>(), (string)p["fieldItemCode"], NO_DEAD_ENEMY_EXISTS));
            OnBattle("takeMonsterItem", (s, p) => TakeFromCorpse(s, Corpses(s).OfType<MatchMonster>(), (string)p["fieldItemCode"], NO_DEAD_MONSTER_EXISTS));
            OnBattle("abandonDeadEnemy", (s, p) => Abandon(s, Corpses(s).OfType<MatchPlayer>()));
            OnBattle("abandonDeadMonster", (s, p) => Abandon(s, Corpses(s).OfType<MatchMonster>()));
            OnBattle("changeStartWeapon", (s, p) =>
            {
                JToken row = StartRow("startWeapon", p["weapon"]);
                if (Searcher(s) == null || row == null)
                    return Refuse(NO_ITEM_EXISTS, "no such start weapon");
                if (s.Player.StartWeaponChanged || s.Player.Equipment.TryGetValue(MatchState.WEAPON, out MatchItem held) && held.Item == (int)row["code"])
                    return Refuse(ALREADY_GOT_START_ITEM, "the start weapon is given");
                s.Player.StartWeaponChanged = true;
                s.Player.Equipment[MatchState.WEAPON] = s.Match.NewItem((int)row["code"], 1);
                return Reply(new JObject { ["me"] = Mine(s) });
            });
            OnBattle("takeStartEquip", (s, p) =>
            {
                if (Searcher(s) == null || s.Player.StartEquipTaken)
                    return Refuse(ALREADY_GOT_START_ITEM, "the start equipment is given");
                JToken row = StartRow("startEquip", p["familiarity"]);   // none for NONE: the player takes nothing
                if (row != null && !Bag(s.Player, s.Match.NewItem((int)row["code"], 1)))
                    return Refuse(INVENTORY_IS_FULL, "the bag is full");
                s.Player.StartEquipTaken = true;
                return Reply(new JObject { ["me"] = Mine(s) });
            });
        }

        // The player who may search: in a running match, alive.
        private static MatchPlayer Searcher(SocketSession session)
        {
            return session.Match == null || !session.Match.Playing || session.Player == null || session.Player.Dead ? null : session.Player;
        }

        private JObject Search(SocketSession session)
        {
            MatchPlayer me = session.Player;
            object corpse = Corpses(session).FirstOrDefault(x => !me.LeftCorpses.Contains(x));
            me.Corpse = corpse;
            if (corpse is MatchPlayer dead)
                return Found(session, "FIND_DEAD_ENEMY", new JObject { ["enemyNickname"] = dead.Nickname, ["enemySkinType"] = dead.Character["activeCharacterSkinType"],
                    ["killerNickname"] = (dead.Killer as MatchPlayer)?.Nickname, ["killerMonsterClass"] = (dead.Killer as MatchMonster)?.Class }, CorpseItems(dead));
            if (corpse is MatchMonster monster)
                return Found(session, "FIND_DEAD_MONSTER", new JObject { ["monsterClass"] = monster.Class, ["killerNickname"] = monster.Killer }, monster.Items);
            List<MatchItem> items = Area(session.Match, me.FieldType).Where(x => !me.Remembered.Contains(x)).Take(FOUND_AT_ONCE).ToList();
            if (items.Count > 0)
                return Found(session, "FIND_FIELD_ITEM", new JObject(), items);
            return Found(session, me.FieldType == Lab() && me.Clues.Add(me.FieldType) ? "FIND_CLUE" : "NONE", new JObject(), null);
        }

        private JObject Found(SocketSession session, string type, JObject result, IEnumerable<MatchItem> items)
        {
            result["searchResultType"] = type;
            result["me"] = Mine(session);
            if (items != null)
                result[type == "FIND_FIELD_ITEM" ? "itemList" : "items"] = new JArray(items.Select(x => x.ToJson()));
            return Reply(result);
        }

        // The items lying in an area; the areas get theirs from the game data the first time the match asks.
        private List<MatchItem> Area(MatchState match, int field)
        {
            if (match == null)
                return new List<MatchItem>();
            if (!match.Stocked)
            {
                match.Stocked = true;
                foreach (JToken row in _server.Api.GameTable("fieldType"))
                    foreach (JProperty fixedItem in (row["fixedItems"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
                    {
                        int code = int.Parse(fixedItem.Name), count = (int)fixedItem.Value;
                        bool stacks = GameRow("item", "code", code)?["stackable"] != null;
                        for (int i = 0; i < (stacks ? 1 : count); i++)
                            Area(match, (int)row["code"]).Add(match.NewItem(code, stacks ? count : 1));
                    }
            }
            if (!match.FieldItems.TryGetValue(field, out List<MatchItem> items))
                match.FieldItems[field] = items = new List<MatchItem>();
            return items;
        }

        // What the player remembers of the area it stands in.
        private List<MatchItem> Memory(MatchState match, MatchPlayer player)
        {
            List<MatchItem> area = Area(match, player.FieldType);
            return player.Remembered.Where(area.Contains).ToList();
        }

        // The player's character with what it remembers of its area.
        private JObject Mine(SocketSession session)
        {
            JObject me = session.Player.FieldCharacter();
            me["memoryFieldItem"] = new JArray(Memory(session.Match, session.Player).Select(x => x.ToJson()));
            return me;
        }

        // The corpses in the player's area that still hold something: dead rivals, then dead animals.
        private IEnumerable<object> Corpses(SocketSession session)
        {
            MatchPlayer me = Searcher(session);
            if (me == null)
                return Enumerable.Empty<object>();
            return session.Match.Players.Where(x => x.Dead && x != me && x.FieldType == me.FieldType && CorpseItems(x).Any()).Cast<object>()
                .Concat(session.Match.Monsters.Where(x => x.Dead && x.FieldType == me.FieldType && x.Items.Count > 0));
        }

        private static IEnumerable<MatchItem> CorpseItems(MatchPlayer dead)
        {
            return dead.Inventory.Concat(dead.Equipment.Values);
        }

        // The player takes an item of a list into its bag: stacked on the same item where it stacks, else in a free slot.
        private JObject Take(SocketSession session, List<MatchItem> from, string code, int missing)
        {
            MatchItem item = Searcher(session) == null ? null : from.FirstOrDefault(x => x.Code == code);
            if (item == null)
                return Refuse(missing, "no such item here");
            if (!Bag(session.Player, item))
                return Refuse(INVENTORY_IS_FULL, "the bag is full");
            from.Remove(item);
            session.Player.Remembered.Remove(item);
            return Reply(new JObject { ["me"] = Mine(session) });
        }

        // A stack of the same item is filled up to the item's stack limit, the rest goes in a free slot (false: no room).
        private bool Bag(MatchPlayer player, MatchItem item)
        {
            MatchItem same = player.Inventory.FirstOrDefault(x => Filled(x, item) > 0);
            int filled = Filled(same, item);
            if (filled < item.Quantity && player.Inventory.Count >= MatchState.BAG_CAPACITY)
                return false;
            if (same != null)
                same.Quantity += filled;
            item.Quantity -= filled;
            if (item.Quantity > 0)
                player.Inventory.Add(item);
            return true;
        }

        // How much of an item a stack of the same item takes: up to the item's stack limit.
        private int Filled(MatchItem stack, MatchItem item)
        {
            int stackable = (int?)GameRow("item", "code", item.Item)?["stackable"] ?? 0;
            return stack == null || stack.Item != item.Item ? 0 : System.Math.Max(0, System.Math.Min(stackable - stack.Quantity, item.Quantity));
        }

        private JObject TakeFromCorpse(SocketSession session, IEnumerable<object> corpses, string code, int missing)
        {
            foreach (object corpse in corpses)
            {
                if (corpse is MatchMonster monster && monster.Items.Any(x => x.Code == code))
                    return Take(session, monster.Items, code, missing);
                if (corpse is MatchPlayer dead && dead.Inventory.Any(x => x.Code == code))
                    return Take(session, dead.Inventory, code, missing);
                if (corpse is MatchPlayer armed && armed.Equipment.Values.Any(x => x.Code == code))
                {
                    var slot = armed.Equipment.First(x => x.Value.Code == code);
                    JObject answer = Take(session, new List<MatchItem> { slot.Value }, code, missing);
                    if ((int)answer["code"] == 200)
                        armed.Equipment.Remove(slot.Key);
                    return answer;
                }
            }
            return Refuse(missing, "no such corpse here");
        }

        // The player walks away from the corpse its search found (else from those of the kind in its area).
        private JObject Abandon(SocketSession session, IEnumerable<object> corpses)
        {
            if (Searcher(session) == null)
                return Refuse(NOT_ALLOWED_SEARCH, "not in a match");
            List<object> here = corpses.ToList();
            foreach (object corpse in here.Contains(session.Player.Corpse) ? new List<object> { session.Player.Corpse } : here)
                session.Player.LeftCorpses.Add(corpse);
            session.Player.Corpse = null;
            return Reply(new JObject());
        }

        // The game data's start item of a weapon type (the client sends the type's number): the row marked so.
        private JToken StartRow(string mark, JToken weapon)
        {
            string type = weapon?.Type == JTokenType.Integer ? MatchPlayer.WeaponTypes.ElementAtOrDefault((int)weapon) : (string)weapon;
            return _server.Api.GameTable("item").FirstOrDefault(x => (bool?)x[mark] == true && (string)x["weaponType"] == type);
        }
    }
}
