// Stand-in for the BlackSurvival game server: what a player does with the items it carries. Food and drink restore
// health or stamina by the item's active point; a piece of equipment goes on its slot (what was there goes into the
// bag); a trap is set in the player's area, where it goes off as the drone's does; an item taken off goes into the bag,
// one dropped lies in the player's area; crafting spends the two materials the item table names for the item (from the
// bag, else from what is worn) and puts the made item in the bag, refused where the bag has no room for it.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class MatchPlayer
    {
        // The client's ItemType, by number: the equipment slots are ARM_PROTECTOR..TRINKET and WEAPON.
        public static readonly string[] ItemTypes = { "NONE", "ARM_PROTECTOR", "CHEST_PROTECTOR", "HEAD_PROTECTOR", "LEG_PROTECTOR", "TRINKET", null, null, "WEAPON" };

        public MatchItem Carried(string fieldItemCode)
        {
            return Inventory.FirstOrDefault(x => x.Code == fieldItemCode);
        }

        // Puts an item in the bag: on a stack of the same item while the stack holds it, else in a free slot (false: no room).
        public bool PutInBag(MatchItem item, int stackable)
        {
            MatchItem same = Inventory.FirstOrDefault(x => x.Item == item.Item && x.Quantity + item.Quantity <= stackable);
            if (same != null)
                same.Quantity += item.Quantity;
            else if (Inventory.Count < MatchState.BAG_CAPACITY)
                Inventory.Add(item);
            else
                return false;
            return true;
        }

        // How many of an item the player carries, in the bag and worn.
        public int Holds(int item)
        {
            return Inventory.Where(x => x.Item == item).Sum(x => x.Quantity) + Equipment.Values.Count(x => x.Item == item);
        }

        // One of an item leaves the bag (its stack shrinks), else the equipment wearing it.
        public void Spend(int item)
        {
            MatchItem carried = Inventory.FirstOrDefault(x => x.Item == item);
            if (carried == null)
                Equipment.Remove(Equipment.First(x => x.Value.Item == item).Key);
            else if (--carried.Quantity <= 0)
                Inventory.Remove(carried);
        }
    }

    public partial class SocketHub
    {
        partial void ItemHandlers()
        {
            OnBattle("useMyItem", UseMyItem);
            OnBattle("unEquip", (s, p) =>
            {
                int slot = s.Player?.Equipment.FirstOrDefault(x => x.Value.Code == (string)p["fieldItemCode"]).Key ?? 0;
                if (slot == 0)
                    return Refuse(UNSUPPORTED, "not worn");
                if (!s.Player.PutInBag(s.Player.Equipment[slot], 0))
                    return Refuse(INVENTORY_IS_FULL, "the bag is full");
                s.Player.Equipment.Remove(slot);
                return Reply(new JObject { ["me"] = Me(s) });
            });
            OnBattle("dropMyItem", (s, p) =>
            {
                MatchItem item = s.Player?.Carried((string)p["fieldItemCode"]);
                if (item == null)
                    return Refuse(NO_ITEM_EXISTS, "not in the bag");
                s.Player.Inventory.Remove(item);
                if (!s.Match.FieldItems.TryGetValue(s.Player.FieldType, out var lying))
                    s.Match.FieldItems[s.Player.FieldType] = lying = new System.Collections.Generic.List<MatchItem>();
                lying.Add(item);
                return Reply(new JObject { ["me"] = Me(s) });
            });
            OnBattle("makeNewItem", MakeNewItem);
        }

        private JObject UseMyItem(SocketSession s, JToken p)
        {
            MatchPlayer me = s.Player;
            MatchItem item = me?.Carried((string)p["fieldItemCode"]);
            JToken row = item == null ? null : GameRow("item", "code", item.Item);
            string type = (string)row?["itemType"];
            if (row == null || me.Dead)
                return Refuse(NO_ITEM_EXISTS, "not in the bag");
            int slot = Array.IndexOf(MatchPlayer.ItemTypes, type);
            float health = 0, stamina = 0, point = (float?)row["activePoint"] ?? 0;
            if (slot > 0)
            {
                me.Inventory.Remove(item);
                if (me.Equipment.TryGetValue(slot, out MatchItem worn))
                    me.Inventory.Add(worn);
                me.Equipment[slot] = item;
            }
            else if (type == "HEALTH_FOOD" || type == "STAMINA_FOOD")
            {
                if (type == "HEALTH_FOOD")
                    me.Health += health = Math.Min(point, me.MaxHealth - me.Health);
                else
                    me.Stamina += stamina = Math.Min(point, me.MaxStamina - me.Stamina);
                if (--item.Quantity <= 0)
                    me.Inventory.Remove(item);
            }
            else if (type == "TRAP")
            {
                me.Inventory.Remove(item);
                s.Match.Traps.Add(new MatchTrap { FieldType = me.FieldType, Item = item, Owner = me });
            }
            else
                return Refuse(UNSUPPORTED, "not usable");
            return Reply(new JObject { ["me"] = Me(s), ["increaseHealth"] = health, ["increaseStamina"] = stamina });
        }

        // The item table's combination: the target is made of exactly these two materials, which the player carries.
        private JObject MakeNewItem(SocketSession s, JToken p)
        {
            MatchPlayer me = s.Player;
            int first = (int?)p["materialCode1"] ?? 0, second = (int?)p["materialCode2"] ?? 0;
            JToken row = GameRow("item", "code", (int?)p["targetItemCode"] ?? 0);
            var materials = new[] { (int?)row?["material1"] ?? 0, (int?)row?["material2"] ?? 0 };
            if (me == null || me.Dead || !materials.OrderBy(x => x).SequenceEqual(new[] { first, second }.OrderBy(x => x)))
                return Refuse(UNSUPPORTED, "no such combination");
            if (first == second ? me.Holds(first) < 2 : me.Holds(first) < 1 || me.Holds(second) < 1)
                return Refuse(UNSUPPORTED, "no material");
            // The made item goes in the bag as the materials leave it: with no room there, nothing is spent.
            var left = me.Inventory.ToDictionary(x => x, x => x.Quantity);
            foreach (int material in new[] { first, second })
                if (left.Keys.FirstOrDefault(x => x.Item == material && left[x] > 0) is MatchItem used)
                    left[used]--;
            int made = (int)row["code"], quantity = (int?)row["initialBundleQty"] ?? 1, stackable = (int?)row["stackable"] ?? 0;
            if (left.Count(x => x.Value > 0) >= MatchState.BAG_CAPACITY && !me.Inventory.Any(x => x.Item == made && x.Quantity + quantity <= stackable))
                return Refuse(INVENTORY_IS_FULL, "the bag is full");
            me.Spend(first);
            me.Spend(second);
            me.PutInBag(s.Match.NewItem(made, quantity), stackable);
            return Reply(new JObject { ["me"] = Me(s) });
        }
    }
}
