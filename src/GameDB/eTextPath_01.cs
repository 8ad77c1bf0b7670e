/// <summary>
/// First path segment of LocalizationControl text keys, written as the enum name.
/// </summary>
public enum eTextPath_01
{
	Concept,
	Game_LUI,
	Game_Log,
	Lobby_LUI,
	Lobby_RUI
}
