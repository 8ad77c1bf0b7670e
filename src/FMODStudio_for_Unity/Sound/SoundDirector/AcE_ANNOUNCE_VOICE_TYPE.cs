/// <summary>
/// Eight members: NONE is 0, and the seven alarm kinds take 1 to 7.
/// </summary>
public enum AcE_ANNOUNCE_VOICE_TYPE
{
	NONE,
	alarm_game_select,
	alarm_game_start,
	alarm_kill,
	alarm_lab,
	alarm_megaphone_ban,
	alarm_someone_die,
	alarm_survivor
}
