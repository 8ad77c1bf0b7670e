/*
 * A static factory that wraps a SkillData in a new StatusEffectContext.
 */
using BlackSurvival.Model;

public class StatusEffectContextFactory
{
	public static StatusEffectContext Create(SkillData skillData)
	{
		return new StatusEffectContext(skillData);
	}
}
