/*
 * Names what a skill belongs to: a character, an item or a potential.
 */
namespace BlackSurvival.Model
{
	public enum SkillHolder
	{
		CHARACTER,
		ITEM,
		POTENTIAL
	}
}
