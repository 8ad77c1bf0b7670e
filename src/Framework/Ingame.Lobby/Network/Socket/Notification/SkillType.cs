/// <summary>
/// Enumeration with a single member, EFFECT, whose value is 0.
/// </summary>
public enum SkillType
{
	EFFECT
}
