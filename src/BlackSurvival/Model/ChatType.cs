namespace BlackSurvival.Model
{
	// 채팅 종류: 입력한 말은 전체(0)와 팀(10)으로 온다 (Ingame_Socket_Notification 의 차단 확인)
	public enum ChatType
	{
		Public = 0,		// 전체 채팅, 필드 스킬 알림(지역이 함께 온다)
		TALK,			// 대기실의 말
		SHOUT,
		NOTICE,
		DEADWORD,
		Emoji,
		Hacking,
		NONE,
		TEAM = 10		// 팀 채팅
	}
}
