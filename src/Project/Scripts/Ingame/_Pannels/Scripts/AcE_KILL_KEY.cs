/// <summary>
/// Eight kill keys, KILL_1 to KILL_8, valued 0 to 7.
/// </summary>
public enum AcE_KILL_KEY
{
	KILL_1,
	KILL_2,
	KILL_3,
	KILL_4,
	KILL_5,
	KILL_6,
	KILL_7,
	KILL_8
}
