/// <summary>
/// Three path kinds, live, qa and dev, valued 0 to 2 in order.
/// </summary>
public enum AcE_CDN_PATH_TYPE
{
	live,
	qa,
	dev
}
