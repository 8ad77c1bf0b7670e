/// <summary>
/// Two facings an SD avatar reports, chosen by whether its local rotation is identity.
/// </summary>
public enum InteractDirection
{
	RIGHT,
	LEFT
}
