/// <summary>
/// Two log kinds: EMOJI is 0 and LOG is 1.
/// </summary>
public enum AllLogType
{
	EMOJI,
	LOG
}
