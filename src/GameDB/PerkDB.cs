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
        Normal_2,
        Normal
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

    /// <summary>프리셋 분야의 기본 특성들 중, 다른 칸에 고른 것을 뺀 것.</summary>
    public List<PerkData> GetPerkNormalDatas(PerkApi.PerkPreset preset, AcE_PERK_TYPE type)
    {
        int other = type == AcE_PERK_TYPE.Normal_1 ? preset.baseSecond : preset.baseFirst;
        return _perks.FindAll(x => x.isBasePerk() && x.category == preset.category && x.id != other);
    }

    public AcE_PERK_TYPE GetPerkType(int level)
    {
        return level == 1 ? AcE_PERK_TYPE.Main : AcE_PERK_TYPE.Normal;
    }

    public bool isPerkSkill(int skillId)
    {
        return _perks.Exists(x => x.skill_id == skillId);
    }
}
