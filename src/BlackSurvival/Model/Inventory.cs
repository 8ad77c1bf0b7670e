/*
 * Holds a character's bag as a list of FieldItem with a slot capacity, and answers lookup and
 * space queries. Adding an item takes its starting quantity from GameDB item data.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 실험체의 가방
    public class Inventory
    {
        public int capacity;
        public List<FieldItem> FieldItems = new List<FieldItem>();

        public List<FieldItem> GetAllItems()
        {
            // Returns a new list so that callers can change it without touching FieldItems; the
            // items themselves are still shared.
            return new List<FieldItem>(FieldItems);
        }

        public FieldItem Find(int itemCode)
        {
            // Returns the first entry with this code, or null if there is none.
            return FieldItems.Find(x => x.item == itemCode);
        }

        public bool HaveItem(int itemCode)
        {
            return Find(itemCode) != null;
        }

        public bool hasEmptyInven()
        {
            return FieldItems.Count < capacity;
        }

        // 빈 칸이 있거나, 같은 아이템의 묶음에 한도까지 겹칠 수 있으면 넣을 수 있다
        public bool IsAddableItem(FieldItem item)
        {
            if (hasEmptyInven())
                return true;
            // Only the first stack that is not full is checked. For example, with stackable 5 and
            // 3 held, adding 2 passes but adding 3 fails.
            FieldItem same = FieldItems.Find(x => x.item == item.item && x.ItemData != null && x.quantity < x.ItemData.stackable);
            return same != null && same.quantity + item.quantity <= same.ItemData.stackable;
        }

        public bool IsAvailable(FieldItem item)
        {
            return IsAddableItem(item);
        }

        public void AddInventoryItem(int itemCode)
        {
            ItemData data = GameDB.item.Find(itemCode);
            // An unknown item code gets quantity 1; capacity is not checked here.
            FieldItems.Add(new FieldItem { item = itemCode, quantity = data != null ? data.initialBundleQty : 1 });
        }
    }
}
