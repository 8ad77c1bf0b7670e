// 카드모스의 부름: 필드 스킬 창에서 대상을 고른다.
public class CharacterSkillContext_CallOfCadmus : CharacterSkillContext_UseItem
{
    public CharacterSkillContext_CallOfCadmus( SkillData skillData ) : base( skillData ) { }
}
