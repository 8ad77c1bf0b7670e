/// <summary>
/// Whether the in-game socket client is closed or connected; Closed is the zero value.
/// </summary>
public enum IngameClientStates
{
	Closed,
	Connected
}
