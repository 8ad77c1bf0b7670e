// 가방의 아이템을 골라 쓰는 필드 스킬: 필드 스킬 창을 연다.
public class CharacterSkillContext_UseItem : CharacterSkillContext
{
    public CharacterSkillContext_UseItem( SkillData skillData ) : base( skillData ) { }

    public override bool IsUsePanel() { return true; }

    public string GetPanelTitle() { return skillData.GetName(); }

    public string GetPanelTooltip() { return skillData.GetDesc(); }

    public string GetCastingEndLog(string activeFieldName)
    {
        return string.Format("{0} : {1}", skillData.GetName(), activeFieldName);
    }
}
