/// <summary>
/// Three skill color values, declared in the order blue, green, red.
/// </summary>
public enum SkillColor
{
	BLUE,
	GREEN,
	RED
}
