/// <summary>
/// Server kinds that GetServerURL accepts, though each kind gets the same ApiConstants address.
/// </summary>
public enum ServerType
{
	LIVE,
	QA,
	DEV
}
