// Stand-in for SteamManager (Steamworks.NET's global helper): no Steam client runs here, so Steam is never initialised.
public static class SteamManager
{
	public static bool Initialized
	{
		get { return false; }
	}
}
