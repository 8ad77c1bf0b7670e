/*
 * Holds the item table rows in list order and answers lookups with linear searches. It finds items
 * by code, by map, type and weapon filters, by loadable type, and by a pair of crafting materials.
 * Names come from the row itself, and icons are loaded from Unity Resources by item code.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// GameDB.item: 아이템.
/// </summary>
public class ItemDB
{
    private readonly List<ItemData> _items;

    public ItemDB(List<ItemData> items)
    {
        _items = items;
    }

    public ItemData Find(int code)
    {
        // Returns the first row with this code, or null when none matches.
        return _items.Find(x => x.code == code);
    }

    public string GetItemName(int code)
    {
        ItemData data = Find(code);
        // A code with no row yields an empty name rather than null.
        return data == null ? string.Empty : data.GetItemName();
    }

    public Texture2D GetIconTexture(int code)
    {
        // The path is built from the code alone, so no row is needed: code 205 loads
        // "ItemIcon_205". Resources.Load returns null when no such asset exists.
        return Resources.Load<Texture2D>("ItemIcon_" + code);
    }

    /// <summary>맵의 아이템 중 종류와 무기 종류가 맞는 것 (NONE 은 전부).</summary>
    public List<ItemData> FindItemsByTypes(MapType mapType, ItemType itemType, AcE_WEAPON_TYPE weaponType)
    {
        // Rows marked MapType.ALL match any requested map. A NONE item type or NONE weapon type
        // acts as a wildcard for that filter.
        return _items.FindAll(x => (x.mapType == mapType || x.mapType == MapType.ALL)
            && (itemType == ItemType.NONE || x.itemType == itemType)
            && (weaponType == AcE_WEAPON_TYPE.NONE || x.weaponType == weaponType));
    }

    public List<ItemData> FindLoadableItem(LoadableType loadableType)
    {
        // Returns an empty list, never null, when no row matches.
        return _items.FindAll(x => x.loadableType == loadableType);
    }

    /// <summary>두 재료로 만들어지는 아이템.</summary>
    public ItemData Combine(int material1, int material2)
    {
        return _items.Find(x =>
        {
            // Each row is checked against its own map, so a is simply material1, and it is 0 when
            // the row has no recipe.
            int a = x.GetMaterial1(x.mapType);
            int b = x.GetMaterial2(x.mapType);
            // The material order does not matter. For a row with material1 102 and material2 101,
            // both (101, 102) and (102, 101) find it. Rows whose material1 is 0 never match, and
            // the first matching row in list order wins.
            return a != 0 && ((a == material1 && b == material2) || (a == material2 && b == material1));
        });
    }
}
