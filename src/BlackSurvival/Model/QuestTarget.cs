namespace BlackSurvival.Model
{
	// 퀘스트 목표. 성장 퀘스트의 목표 이름에는 대상 리그 이름이 들어 있다 (QuestTargetExtension.getLeagueType).
	public enum QuestTarget
	{
		NONE,
		AGLAIA_PAID,
		LOGIN,
		PLAY_GAME,
		MOUSE_PLAY_GAME,
		FOX_PLAY_GAME,
		SHARE_GAME_RESULT,
		CLEAR_WEEKLY_QUEST	// 주간 퀘스트 보상을 받은 수 (주간 달성 보상 1001~1003)
	}
}
