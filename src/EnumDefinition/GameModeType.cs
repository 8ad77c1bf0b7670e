namespace EnumDefinition
{
	// 잠재력을 쓸 수 있는 게임 모드 (서버의 bmd)
	public enum GameModeType
	{
		MODE_NORMAL,	// 모든 모드
		MODE_BATTLE		// 팀 모드 전용
	}
}
