namespace BlackSurvival.Model
{
	// 성장 퀘스트의 리그 계열: 쥐(1) ~ 여우(6), 홈 화면 항목 순서 그대로
	public enum LeagueTypeDetail
	{
		MOUSE = 1,
		RABBIT,
		HORSE,
		BUFFALO,
		ELEPHANT,
		FOX = 6
	}
}
