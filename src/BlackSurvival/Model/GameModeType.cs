namespace BlackSurvival.Model
{
	public enum GameModeType
	{
		MODE_BATTLE
	}
}
