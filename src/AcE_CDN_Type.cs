/// <summary>
/// Three choices, valued 0 to 2 in declared order.
/// </summary>
public enum AcE_CDN_Type
{
	AWS,
	CHINA,
	LORDETO
}
