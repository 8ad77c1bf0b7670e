/// <summary>
/// Five map values, with ALL first and therefore equal to 0.
/// </summary>
public enum MapType
{
	ALL,
	LUMIA,
	MAIN,
	SEOUL,
	TEAM
}
