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
            return new List<FieldItem>(FieldItems);
        }

        public FieldItem Find(int itemCode)
        {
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

        // 빈 칸이 있거나, 같은 아이템에 겹칠 수 있으면 넣을 수 있다
        public bool IsAddableItem(FieldItem item)
        {
            if (hasEmptyInven())
                return true;
            FieldItem same = Find(item.item);
            return same != null && same.ItemData != null && same.ItemData.IsStackableItem();
        }

        public bool IsAvailable(FieldItem item)
        {
            return IsAddableItem(item);
        }

        public void AddInventoryItem(int itemCode)
        {
            ItemData data = GameDB.item.Find(itemCode);
            FieldItems.Add(new FieldItem { item = itemCode, quantity = data != null ? data.initialBundleQty : 1 });
        }
    }
}
