/// <summary>
/// Monster voice choices, with None as the zero value.
/// </summary>
public enum AcE_MONSTER_VOICE
{
	None,
	Blood_Hound,
	Hound,
	Meiji,
	Wickline
}
