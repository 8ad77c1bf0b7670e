/*
 * Holds one skill table row and derives display data from it. Localization keys are built from
 * skillId or from the activate type name. Icons fall back to a name made from skillId, and the
 * frame color comes from skillColor. The methods only read the fields and never change them.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

// 스킬 테이블의 한 줄 (GameDB.skill)
public class SkillData
{
    public int skillId;
    public SkillType skillType;
    public SkillHolder holder;
    public SkillActivateType skillActivateType;
    public SkillActiveNotiType skillActiveNotiType;
    public SkillLogNotiType skillLogNotiType;
    public SkillColor skillColor;
    public StackType stackType;
    public MapType mapType;
    public int UISkillId;
    public int coolTime;
    public float castingTime;
    public float duration;
    public bool PlayerTarget;
    public bool alwaysHit;
    public bool criticalHappen;
    public bool allowSameCharacterClass;
    public bool recoveryDebuff;
    public string caseByCaseName;
    public string iconSprite;
    public string fieldEffectIcon;
    public AcE_ATLAS_TYPE atlas = AcE_ATLAS_TYPE.StatusIcons;
    public List<int> statusEffects;

    public int id
    {
        get { return skillId; }
    }

    public string GetName()
    {
        return LocalizationDB.Dynamic(string.Format("Skill/Name/{0}", skillId));
    }

    public string GetColorName()
    {
        // Wraps the name in an [RRGGBB]...[-] color tag made from the frame color's RGB hex, so
        // the name shows in the same tint as the icon frame.
        return string.Format("[{0}]{1}[-]", ColorUtility.ToHtmlStringRGB(GetFrameColor()), GetName());
    }

    public string GetDesc()
    {
        return LocalizationDB.Dynamic(string.Format("Skill/Desc/{0}", skillId));
    }

    public string GetDescAdd()
    {
        return LocalizationDB.Dynamic(string.Format("Skill/DescAdd/{0}", skillId));
    }

    public string GetDescCondition()
    {
        return LocalizationDB.Dynamic(string.Format("Skill/Condition/{0}", skillId));
    }

    public string GetSkillTypeDesc()
    {
        return LocalizationDB.Dynamic(string.Format("SkillActivateType/{0}", skillActivateType));
    }

    public string getCooltimeDesc()
    {
        // A coolTime of zero or less gives an empty string, so GetCooltimeTooltipLabel is empty
        // too; otherwise the label wraps this text in parentheses.
        return coolTime > 0 ? LocalizationDB.StringFormat("쿨타임 {0}초", coolTime) : string.Empty;
    }

    public string GetCooltimeTooltipLabel()
    {
        return coolTime > 0 ? string.Format("({0})", getCooltimeDesc()) : string.Empty;
    }

    public string GetActionLog()
    {
        // Uses IgnoreDynamic, unlike the other text lookups in this class, which use Dynamic or
        // StringFormat.
        return LocalizationDB.IgnoreDynamic(string.Format("actionlog/skill/{0}", skillId));
    }

    public string GetCaseByCaseName()
    {
        return caseByCaseName;
    }

    public string GetIconSprite()
    {
        // When iconSprite is not set, skill 1203 resolves to "Skill_1203".
        return string.IsNullOrEmpty(iconSprite) ? string.Format("Skill_{0}", skillId) : iconSprite;
    }

    public string GetFieldEffectIcon()
    {
        // Falls back to the regular icon, which may itself fall back to the name built from
        // skillId.
        return string.IsNullOrEmpty(fieldEffectIcon) ? GetIconSprite() : fieldEffectIcon;
    }

    public AcE_ATLAS_TYPE GetAtlas()
    {
        return atlas;
    }

    public ArchSprite GetArchSprite()
    {
        // Loads the atlas named by the atlas field, StatusIcons unless it is changed, and takes
        // the icon sprite from it.
        return AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(GetAtlas()).GetArchSprite(GetIconSprite());
    }

    public Color GetFrameColor()
    {
        return skillColor.GetColor();
    }

    public bool IsBuffEffect()
    {
        // Only GREEN counts as a buff; RED and every other color do not.
        return skillColor == SkillColor.GREEN;
    }

    public bool IsRecoveryDeduff()
    {
        return recoveryDebuff;
    }

    public bool IsTeamStimuli()
    {
        // Exact string comparison; a null caseByCaseName matches neither team check.
        return caseByCaseName == "TeamStimuli";
    }

    public bool IsTeamUnstoppable()
    {
        return caseByCaseName == "TeamUnstoppable";
    }
}
