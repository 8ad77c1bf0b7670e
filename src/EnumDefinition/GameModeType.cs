namespace EnumDefinition
{
	public enum GameModeType
	{
		MODE_BATTLE
	}
}
