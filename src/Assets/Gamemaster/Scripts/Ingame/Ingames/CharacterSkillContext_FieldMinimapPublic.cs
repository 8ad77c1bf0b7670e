// 지도를 쓰고, 쓴 위치를 모두에게 알리는 필드 스킬
public class CharacterSkillContext_FieldMinimapPublic : CharacterSkillContext
{
    public CharacterSkillContext_FieldMinimapPublic( SkillData skillData ) : base( skillData )
    {
        isUsingMap = true;
    }

    public override BlackSurvival.Model.VarietyLocation GetVarietyLocation()
    {
        return BlackSurvival.Model.VarietyLocation.PublicMark;
    }
}
