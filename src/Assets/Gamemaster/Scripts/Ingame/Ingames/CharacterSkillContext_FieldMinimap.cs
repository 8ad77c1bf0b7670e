// 지도를 쓰는 필드 스킬: 이동 대기 중에는 쓸 수 없다.
public class CharacterSkillContext_FieldMinimap : CharacterSkillContext
{
    public CharacterSkillContext_FieldMinimap( SkillData skillData ) : base( skillData )
    {
        isUsingMap = true;
    }
}
