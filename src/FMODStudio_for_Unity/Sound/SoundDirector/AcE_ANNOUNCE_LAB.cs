/// <summary>
/// Enumeration with a single member, GENERATOR, whose value is 0.
/// </summary>
public enum AcE_ANNOUNCE_LAB
{
	GENERATOR
}
