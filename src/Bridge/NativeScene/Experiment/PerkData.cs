using UnityEngine;

// 연구(특성) 테이블의 한 줄 (GameDB.perk). level 1 이 계열의 대표 특성
public class PerkData
{
    private static readonly Color[] CategoryColors =
    {
        new Color(1f, 1f, 1f), new Color(0.89f, 0.41f, 0.13f), new Color(0.31f, 0.65f, 1f), new Color(0.61f, 0.83f, 0.36f), new Color(0.78f, 0.49f, 1f),
    };

    public int id;
    public int category;
    public int level;
    public int skill_id;

    public bool isBasePerk()
    {
        return level == 1;
    }

    public string GetCategoryNum(string format)
    {
        return category.ToString(format);
    }

    public string GetPerkIconName_Main()
    {
        return "PerkIcon_" + GetCategoryNum("00");
    }

    public string GetPerkIconName_Speical()
    {
        return GetPerkIconName_Main() + "_Special";
    }

    public string GetPerkIconName_Normal()
    {
        return string.Format("PerkIcon_{0}_{1}", GetCategoryNum("00"), id);
    }

    public string GetPerkTitle_Main()
    {
        return LocalizationDB.Dynamic(string.Format("Perk/Category/{0}", category));
    }

    public string GetPerkTitle_Special()
    {
        return LocalizationDB.Dynamic(string.Format("Perk/Title/{0}", id));
    }

    public string GetPerkTitle_Normal()
    {
        return LocalizationDB.Dynamic(string.Format("Perk/Title/{0}", id));
    }

    public string GetPerkFeaturedText_Main()
    {
        return LocalizationDB.Dynamic(string.Format("Perk/Featured/{0}", category));
    }

    public string GetPerkDesc_Special()
    {
        return LocalizationDB.Dynamic(string.Format("Perk/Desc/{0}", id));
    }

    public string GetPerkDesc_Normal()
    {
        return LocalizationDB.Dynamic(string.Format("Perk/Desc/{0}", id));
    }

    public string GetPerkFlavorText_Normal()
    {
        return LocalizationDB.Dynamic(string.Format("Perk/Flavor/{0}", id));
    }

    public Color GetPerkTitleColor()
    {
        return CategoryColors[category >= 0 && category < CategoryColors.Length ? category : 0];
    }

    public Color GetSelectViewPerkItemEffectColor()
    {
        Color color = GetPerkTitleColor();
        color.a = 0.6f;
        return color;
    }
}
