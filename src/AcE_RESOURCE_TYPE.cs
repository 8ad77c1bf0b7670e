/// <summary>
/// GameObject is the only member, valued zero.
/// </summary>
public enum AcE_RESOURCE_TYPE
{
	GameObject
}
