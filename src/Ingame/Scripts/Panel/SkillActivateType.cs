/// <summary>
/// Activation categories for a skill; SkillData builds a localization key from the member name.
/// </summary>
public enum SkillActivateType
{
	Combat,
	Field,
	Passive,
	Potential
}
