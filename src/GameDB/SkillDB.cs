/*
 * Looks up skill rows by id and lists the ids of recovery debuff skills.
 */
using System.Collections.Generic;

/// <summary>
/// GameDB.skill: 스킬.
/// </summary>
public class SkillDB
{
    private readonly List<SkillData> _skills;

    public SkillDB(List<SkillData> skills)
    {
        _skills = skills;
    }

    public SkillData Find(int id)
    {
        return _skills.Find(x => x.id == id);
    }

    public List<int> FindRecoveryDebuffs()
    {
        // Converts the matching skills to their ids, giving an empty list when none match.
        return _skills.FindAll(x => x.IsRecoveryDeduff()).ConvertAll(x => x.id);
    }

    public string GetName(int id)
    {
        SkillData data = Find(id);
        return data == null ? string.Empty : data.GetName();
    }
}
