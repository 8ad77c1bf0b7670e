/*
 * A perk row. Level 1 marks a category's main perk and every other level a base perk. Text comes
 * from "Perk/{id}/{part}" keys, main and special icons are named by the category number, and
 * normal icons by id. All title-related colors derive from the hex color field.
 */
using UnityEngine;

/// <summary>
/// 연구 특성 (GameDB perk 테이블의 한 행). level 1 은 분야의 메인 특성 (id 가 분야 번호), 그 밖은 기본 특성.
/// 글은 LocalizationDB 의 Perk/{id}/... 키.
/// </summary>
public class PerkData
{
    public int id;
    public int category;
    public int level;
    public int skill_id;
    /// <summary>분야의 색 (RRGGBB).</summary>
    public string color = "FFFFFF";

    public bool isBasePerk()
    {
        // Any level other than 1, including 0, counts as a base perk.
        return level != 1;
    }

    public string GetCategoryNum(string format = "0")
    {
        // The format pads the category number: "00" turns 3 into "03".
        return category.ToString(format);
    }

    private string Text(string name)
    {
        return LocalizationDB.Dynamic(string.Format("Perk/{0}/{1}", id, name));
    }

    public string GetPerkTitle_Main() { return Text("Title_Main"); }
    public string GetPerkTitle_Special() { return Text("Title_Special"); }
    public string GetPerkTitle_Normal() { return Text("Title_Normal"); }
    public string GetPerkDesc_Special() { return Text("Desc_Special"); }
    public string GetPerkDesc_Normal() { return Text("Desc_Normal"); }
    public string GetPerkFlavorText_Main() { return Text("Flavor_Main"); }
    public string GetPerkFlavorText_Special() { return Text("Flavor_Special"); }
    public string GetPerkFlavorText_Normal() { return Text("Flavor_Normal"); }
    public string GetPerkFeaturedText_Main() { return Text("Featured_Main"); }

    /// <summary>
    /// For example, category 5 gives "PerkIcon_05", and the special variant adds "_Special".
    /// </summary>
    public string GetPerkIconName_Main() { return "PerkIcon_" + GetCategoryNum("00"); }
    public string GetPerkIconName_Speical() { return GetPerkIconName_Main() + "_Special"; }
    public string GetPerkIconName_Normal() { return "PerkIcon_Normal_" + id; }

    public Color GetPerkTitleColor()
    {
        // The color is parsed as base-16 text. A value that is not valid hex throws a
        // FormatException from Convert.
        int rgb = System.Convert.ToInt32(color, 16);
        // Splits the value into 8-bit channels: "FF8000" gives r 1, g about 0.502, b 0, with alpha
        // fixed at 1.
        return new Color((rgb >> 16 & 0xFF) / 255f, (rgb >> 8 & 0xFF) / 255f, (rgb & 0xFF) / 255f, 1f);
    }

    /// <summary>
    /// Multiplying a Unity Color scales all four components, so the outline also has alpha 0.5.
    /// </summary>
    public Color GetPerkTilteOutLine8Color() { return GetPerkTitleColor() * 0.5f; }
    public Color GetLobbyExperimentPerkItemEffectColor() { return GetPerkTitleColor(); }
    public Color GetSelectViewPerkItemEffectColor() { return GetPerkTitleColor(); }
}
