// Stand-in for Steamworks.SteamApps (Steamworks.NET): with no Steam client, the game language is Steam's default.
namespace Steamworks
{
	public static class SteamApps
	{
		public static string GetCurrentGameLanguage()
		{
			return "english";
		}
	}
}
