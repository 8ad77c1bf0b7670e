/// <summary>
/// None is the only member, valued zero.
/// </summary>
public enum AcE_PRELOAD_TYPE
{
	None
}
