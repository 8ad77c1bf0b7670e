/// <summary>
/// Results a back-key press can lead to.
/// </summary>
public enum BackKeyStatus
{
	NONE,
	CANCEL,
	CLOSE,
	CONFIRM,
	QUIT,
	SUICIDE
}
