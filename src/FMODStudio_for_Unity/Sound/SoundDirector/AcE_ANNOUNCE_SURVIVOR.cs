/// <summary>
/// Enumeration with a single member, P0, whose value is 0.
/// </summary>
public enum AcE_ANNOUNCE_SURVIVOR
{
	P0
}
