using System.Collections.Generic;

/// <summary>
/// GameDB.perk: 연구 특성.
/// </summary>
public class PerkDB
{
    public enum AcE_PERK_TYPE
    {
        None,
        Main,
        Normal_1,
        Normal_2
    }

    private readonly List<PerkData> _perks;

    public PerkDB(List<PerkData> perks)
    {
        _perks = perks;
    }

    public PerkData GetPerkData(int id)
    {
        return _perks.Find(x => x.id == id);
    }

    /// <summary>메인 특성들.</summary>
    public List<PerkData> GetPerkDatas()
    {
        return _perks.FindAll(x => !x.isBasePerk());
    }

    /// <summary>프리셋 분야의 기본 특성들 중 그 칸(level: Normal_1 은 2, Normal_2 는 3)의 것.</summary>
    public List<PerkData> GetPerkNormalDatas(PerkApi.PerkPreset preset, AcE_PERK_TYPE type)
    {
        return _perks.FindAll(x => x.isBasePerk() && x.category == preset.category && x.level == (int)type);
    }

    /// <summary>칸의 종류: level 1 은 메인, 2 는 Normal_1, 3 은 Normal_2.</summary>
    public AcE_PERK_TYPE GetPerkType(int level)
    {
        return (AcE_PERK_TYPE)level;
    }

    public bool isPerkSkill(int skillId)
    {
        return _perks.Exists(x => x.skill_id == skillId);
    }
}
