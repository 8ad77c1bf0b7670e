/// <summary>
/// Enumeration with one member, NUM_8, given the value 8.
/// </summary>
public enum AcE_ANNOUNCE_KILL
{
	NUM_8 = 8
}
