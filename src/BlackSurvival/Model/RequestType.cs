/*
 * Two request kinds: FRIEND_ADD is 0 and GAME_INVITE is 1.
 */
namespace BlackSurvival.Model
{
	public enum RequestType
	{
		FRIEND_ADD,
		GAME_INVITE
	}
}
