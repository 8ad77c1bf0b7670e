/*
 * A static factory that wraps a SkillData in a new ItemSkillContext.
 */
using BlackSurvival.Model;

public class ItemSkillContextFactory
{
	public static ItemSkillContext Create(SkillData skillData)
	{
		return new ItemSkillContext(skillData);
	}
}
