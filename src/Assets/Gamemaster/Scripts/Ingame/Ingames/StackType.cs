/// <summary>
/// Stack kinds; CHARGE is the only member and the default value.
/// </summary>
public enum StackType
{
	CHARGE
}
