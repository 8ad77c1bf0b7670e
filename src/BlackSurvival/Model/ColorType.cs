/*
 * Categories of text that are coloured differently when shown.
 */
namespace BlackSurvival.Model
{
	public enum ColorType
	{
		CharacterSkillName,
		ItemSkillName,
		MonsterName,
		Normal,
		Noun,
		UserNickname
	}
}
