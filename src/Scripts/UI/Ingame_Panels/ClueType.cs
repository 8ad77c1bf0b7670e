/// <summary>
/// Two clue kinds: NONE (0) and PASSCODE (1).
/// </summary>
public enum ClueType
{
	NONE,
	PASSCODE
}
