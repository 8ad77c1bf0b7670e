/*
 * Caches a sprite and label, and maps a product id to a localized display name.
 */
using UnityEngine;

public class StarterPackItem : MonoBehaviour
{
    UISprite img;
    UILabel name_price;

    void Awake()
    {
        img = GetComponent<UISprite>();
        name_price = AcGameObject.FindComponent<UILabel>(transform, "Label");
    }

    string ConvertProductName(string productId)
    {
        // Any id containing GDGM shows the gold name, and one containing GMIP shows the jewel
        // name.
        if (productId.Contains("GDGM"))
        {
            return LocalizationDB.Dynamic("Lobby_RUI/Record_Recent/Gold");
        }
        else if (productId.Contains("GMIP"))
        {
            return LocalizationDB.Dynamic("Lobby_RUI/Record_Recent/Jewel");
        }
        // Other ids become part of the key, e.g. "X" gives "Lobby_LUI/Shop_Item_Name/X".
        return LocalizationDB.Dynamic(string.Format("Lobby_LUI/Shop_Item_Name/{0}", productId));
    }
}
